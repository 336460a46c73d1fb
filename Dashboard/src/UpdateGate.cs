using System;
using System.Windows.Forms;
using StringDecoding;

namespace Dashboard
{
    public static class UpdateGate
    {
        /// <summary>
        /// The game is lost once coins fall below the floor: the wallet stops being active and, when
        /// the game window is open, the player is told and the window closes after the current
        /// step has finished, which ends the program.
        /// </summary>
        public static void ExitForUpdate(Wallet wallet)
        {
            wallet.IsActive = false;
            MainForm form = AppState.Scenario;
            if (form == null)
            {
                return;
            }
            MessageBox.Show(form, StringTable.dxh());
            form.BeginInvoke(new Action(form.Close));
        }
    }
}
