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
        /// <summary>
        /// Keeps the fill the caller chose and adds the shared corners, text colour and hover.
        /// </summary>
        public static void ApplyButtonStyle(Guna2Button button)
        {
            button.BorderRadius = 6;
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

        /// <summary>
        /// Frame, colours and font of the dark dialogs opened over the game window.
        /// </summary>
        public static void ConfigureDialog(Form dialog, string title, Size clientSize)
        {
            dialog.Text = title;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.FormBorderStyle = FormBorderStyle.None;
            dialog.ShowInTaskbar = false;
            dialog.BackColor = Color.FromArgb(28, 45, 78);
            dialog.ForeColor = Color.White;
            dialog.Font = new Font(LocalizationManager.GetCurrentFont(), 10F, FontStyle.Regular, GraphicsUnit.Point);
            dialog.ClientSize = clientSize;
            dialog.Padding = new Padding(20, 16, 20, 16);
        }

        /// <summary>
        /// The title band of a dark dialog; added last so that it docks above the body.
        /// </summary>
        public static Label CreateDialogTitle(string text)
        {
            return new Label
            {
                Text = text,
                Dock = DockStyle.Top,
                Height = 36,
                Font = new Font(LocalizationManager.GetBoldFont(), 14F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        public static Guna2Button CreateDialogButton(string text, int width, int height)
        {
            var button = new Guna2Button
            {
                Text = text,
                Width = width,
                Height = height,
                Margin = new Padding(10, 0, 0, 0),
                FillColor = Color.FromArgb(45, 62, 98),
                Font = new Font(LocalizationManager.GetBoldFont(), 9F, FontStyle.Bold, GraphicsUnit.Point)
            };
            ApplyButtonStyle(button);
            return button;
        }

        /// <summary>
        /// A dark, single-selection list with columns.
        /// </summary>
        public static ListView CreateList()
        {
            return new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                MultiSelect = false,
                HideSelection = false,
                BackColor = Color.FromArgb(17, 25, 44),
                ForeColor = Color.White,
                BorderStyle = BorderStyle.None
            };
        }

        /// <summary>
        /// Appends a row to a two-column figures table: the translated label, then the value in bold.
        /// </summary>
        public static void AddDetailRow(TableLayoutPanel table, string key, string value, ContentAlignment valueAlign)
        {
            int row = table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            table.Controls.Add(new Label { Text = LocalizationManager.T(key), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.FromArgb(193, 208, 235) }, 0, row);
            table.Controls.Add(new Label { Text = value, Dock = DockStyle.Fill, TextAlign = valueAlign, Font = new Font(LocalizationManager.GetBoldFont(), 10F, FontStyle.Bold, GraphicsUnit.Point) }, 1, row);
        }
    }
}
