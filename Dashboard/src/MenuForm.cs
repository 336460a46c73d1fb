using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dashboard
{
    /// <summary>
    /// Drop-down under the header's menu button listing the notifications.
    /// </summary>
    public class MenuForm : Form
    {
        private readonly LogMessagePanel messages;

        public MenuForm()
        {
            Text = LocalizationManager.T("menu.title");
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(30, 40, 70);
            ClientSize = new Size(420, 260);
            messages = new LogMessagePanel { Dock = DockStyle.Fill };
            Controls.Add(messages);
        }

        /// <summary>
        /// Shows the given "status|message" entries, replacing what was listed before.
        /// </summary>
        public void ShowWarnings(List<string> warnings)
        {
            messages.ShowMessages(warnings);
        }
    }
}
