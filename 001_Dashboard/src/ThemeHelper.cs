using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    /// <summary>
    /// Shared look of the dark screens: button colours and the window frame settings.
    /// </summary>
    public static class ThemeHelper
    {
        public static void ApplyButtonStyle(Guna2Button button)
        {
            button.BorderRadius = 6;
            button.FillColor = Color.FromArgb(58, 70, 112);
            button.ForeColor = Color.White;
            button.HoverState.FillColor = Color.FromArgb(81, 100, 150);
            button.Cursor = Cursors.Hand;
        }

        public static void ApplyPrimaryButtonStyle(Guna2Button button)
        {
            button.BorderRadius = 6;
            button.FillColor = Color.FromArgb(46, 120, 220);
            button.ForeColor = Color.White;
            button.HoverState.FillColor = Color.FromArgb(81, 162, 255);
            button.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Sets the window's placement, frame and caption buttons; a null icon keeps the current one.
        /// </summary>
        public static void ConfigureForm(Form form, FormStartPosition startPosition, FormBorderStyle borderStyle, bool maximizeBox, bool minimizeBox, bool controlBox, bool showIcon, Icon icon)
        {
            form.StartPosition = startPosition;
            form.FormBorderStyle = borderStyle;
            form.MaximizeBox = maximizeBox;
            form.MinimizeBox = minimizeBox;
            form.ControlBox = controlBox;
            form.ShowIcon = showIcon;
            if (icon != null)
            {
                form.Icon = icon;
            }
        }
    }
}
