using System;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    /// <summary>
    /// Route details for the picked destination: both airports and the great-circle distance
    /// between them, taken from the airport table.
    /// </summary>
    public class ContactDetailsDialog : Form
    {
        public ContactDetailsDialog(Wallet wallet, Station origin, Station destination)
        {
            Text = LocalizationManager.T("contact_details.title");
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(28, 45, 78);
            ForeColor = Color.White;
            Font = new Font(LocalizationManager.GetCurrentFont(), 10F, FontStyle.Regular, GraphicsUnit.Point);
            ClientSize = new Size(680, 260);
            Padding = new Padding(20, 16, 20, 16);

            var from = ProfileStore.FindByCode(origin.IataCode);
            var to = ProfileStore.FindByCode(destination.IataCode);
            // Unknown airports have no coordinates, so no distance is shown for them.
            string distance = from != null && to != null
                ? ProfileStore.GetDistance(from, to).ToString(LocalizationManager.T("contact_details.distance_format"))
                : LocalizationManager.T("contact_details.unknown");

            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            void AddRow(string key, string value)
            {
                int row = table.RowCount++;
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
                table.Controls.Add(new Label { Text = LocalizationManager.T(key), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.FromArgb(193, 208, 235) }, 0, row);
                table.Controls.Add(new Label { Text = value, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(LocalizationManager.GetBoldFont(), 10F, FontStyle.Bold, GraphicsUnit.Point) }, 1, row);
            }
            AddRow("contact_details.airline", wallet.Code);
            AddRow("contact_details.origin", Describe(origin));
            AddRow("contact_details.destination", Describe(destination));
            AddRow("contact_details.distance", distance);

            var titleLabel = new Label
            {
                Text = Text,
                Dock = DockStyle.Top,
                Height = 36,
                Font = new Font(LocalizationManager.GetBoldFont(), 14F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleLeft
            };
            var closeButton = new Guna2Button
            {
                Text = LocalizationManager.T("ui.common.close"),
                Dock = DockStyle.Bottom,
                Height = 34,
                FillColor = Color.FromArgb(45, 62, 98),
                Font = new Font(LocalizationManager.GetBoldFont(), 10F, FontStyle.Bold, GraphicsUnit.Point)
            };
            ThemeHelper.ApplyButtonStyle(closeButton);
            closeButton.Click += (s, e) => Close();

            Controls.Add(table);
            Controls.Add(closeButton);
            Controls.Add(titleLabel);
        }

        private static string Describe(Station s)
        {
            return $"{s.IataCode} / {s.Icao} - {s.Name}, {s.City}";
        }
    }
}
