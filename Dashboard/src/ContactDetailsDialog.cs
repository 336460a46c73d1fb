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
            ThemeHelper.ConfigureDialog(this, LocalizationManager.T("contact_details.title"), new Size(680, 260));

            var from = ProfileStore.FindByCode(origin.IataCode);
            var to = ProfileStore.FindByCode(destination.IataCode);
            // Unknown airports have no coordinates, so no distance is shown for them.
            string distance = from != null && to != null
                ? ProfileStore.GetDistance(from, to).ToString(LocalizationManager.T("contact_details.distance_format"))
                : LocalizationManager.T("contact_details.unknown");

            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            void AddRow(string key, string value) => ThemeHelper.AddDetailRow(table, key, value, ContentAlignment.MiddleLeft);
            AddRow("contact_details.airline", wallet.Code);
            AddRow("contact_details.origin", Describe(origin));
            AddRow("contact_details.destination", Describe(destination));
            AddRow("contact_details.distance", distance);

            var closeButton = ThemeHelper.CreateDialogButton(LocalizationManager.T("ui.common.close"), 0, 34);
            closeButton.Dock = DockStyle.Bottom;
            closeButton.Click += (s, e) => Close();

            Controls.Add(table);
            Controls.Add(closeButton);
            Controls.Add(ThemeHelper.CreateDialogTitle(Text));
        }

        private static string Describe(Station s)
        {
            return $"{s.IataCode} / {s.Icao} - {s.Name}, {s.City}";
        }
    }
}
