using System;
using System.Windows.Forms;

namespace Dashboard
{
    internal static class Program
    {
        /// <summary>
        /// Opens the start window; the program ends when it closes or when the game window closes.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new StartForm());
        }
    }
}
