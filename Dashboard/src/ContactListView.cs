using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    /// <summary>
    /// Searchable list of destination airports. Activating a row (double-click or Enter) asks
    /// the owner to preview the route from the origin to that airport.
    /// </summary>
    public class ContactListView : UserControl
    {
        public class ContactSelectedEventArgs : EventArgs
        {
            public ContactSelectedEventArgs(Station origin, Station destination)
            {
                Origin = origin;
                Destination = destination;
            }

            public Station Origin { get; }
            public Station Destination { get; }
        }

        public event EventHandler<ContactSelectedEventArgs> AirportPreviewRequested;

        private readonly Station origin;
        private readonly List<Station> stations;
        private readonly Guna2TextBox searchBox;
        private readonly ListView airportList;

        public ContactListView(Station origin, List<Station> stations)
        {
            this.origin = origin;
            this.stations = stations ?? new List<Station>();
            BackColor = Color.Transparent;

            searchBox = new Guna2TextBox
            {
                Dock = DockStyle.Fill,
                FillColor = Color.FromArgb(17, 25, 44),
                ForeColor = Color.White,
                Font = new Font(LocalizationManager.GetCurrentFont(), 10F, FontStyle.Regular, GraphicsUnit.Point)
            };
            searchBox.TextChanged += (s, e) => Fill();

            airportList = ThemeHelper.CreateList();
            airportList.Columns.Add(LocalizationManager.T("contact_list.iata"), 80);
            airportList.Columns.Add(LocalizationManager.T("contact_list.icao"), 80);
            airportList.Columns.Add(LocalizationManager.T("contact_list.city"), 220);
            airportList.Columns.Add(LocalizationManager.T("contact_list.name"), 420);
            airportList.ItemActivate += OnItemActivate;

            var searchRow = new Panel { Dock = DockStyle.Top, Height = 34, Padding = new Padding(0, 0, 0, 8) };
            searchRow.Controls.Add(searchBox);
            searchRow.Controls.Add(new Label { Text = LocalizationManager.T("contact_list.search"), Dock = DockStyle.Left, AutoSize = true, Padding = new Padding(0, 4, 10, 0), ForeColor = Color.FromArgb(193, 208, 235) });

            Controls.Add(airportList);
            Controls.Add(searchRow);
            Fill();
        }

        /// <summary>
        /// Shows the stations whose code, city or name contains the search text (any case), in
        /// the order they were given.
        /// </summary>
        private void Fill()
        {
            string text = searchBox.Text.Trim();
            airportList.BeginUpdate();
            airportList.Items.Clear();
            foreach (var s in stations.Where(s => s != null && (text.Length == 0
                || new[] { s.IataCode, s.Icao, s.City, s.Name }.Any(f => f != null && f.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))))
            {
                airportList.Items.Add(new ListViewItem(new[] { s.IataCode ?? string.Empty, s.Icao ?? string.Empty, s.City ?? string.Empty, s.Name ?? string.Empty }) { Tag = s });
            }
            airportList.EndUpdate();
        }

        internal void OnItemActivate(object sender, EventArgs e)
        {
            if (airportList.SelectedItems.Count == 0) return;
            AirportPreviewRequested?.Invoke(this, new ContactSelectedEventArgs(origin, (Station)airportList.SelectedItems[0].Tag));
        }
    }
}
