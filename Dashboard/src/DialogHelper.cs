using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    public static class DialogHelper
    {
        /// <summary>
        /// Shows a message box over the owner and returns the button the user chose.
        /// </summary>
        public static DialogResult ShowMessage(Form owner, string text, string caption, MessageDialogIcon icon, MessageDialogButtons buttons, MessageDialogStyle style)
        {
            return new Guna2MessageDialog
            {
                Parent = owner,
                Text = text,
                Caption = caption,
                Icon = icon,
                Buttons = buttons,
                Style = style
            }.Show();
        }
    }
}
