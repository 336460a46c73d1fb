using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    /// <summary>
    /// Fleet list opened from the dashboard cards: shows the contracts it is given and, for the
    /// chosen aircraft, opens the destination picker or starts the pending maintenance by hand.
    /// </summary>
    public class InvoiceListDialog : Form
    {
        private readonly ListView fleetList;
        private readonly Guna2Button destinationsButton;
        private readonly Guna2Button maintenanceButton;

        public InvoiceListDialog(List<Contract> contracts, string title)
        {
            ThemeHelper.ConfigureDialog(this, title, new Size(720, 460));

            fleetList = ThemeHelper.CreateList();
            fleetList.Columns.Add(LocalizationManager.T("invoice_list.name"), 300);
            fleetList.Columns.Add(LocalizationManager.T("invoice_list.location"), 160);
            fleetList.Columns.Add(LocalizationManager.T("invoice_list.state"), 200);
            foreach (var contract in contracts ?? new List<Contract>())
            {
                if (contract == null) continue;
                var item = new ListViewItem(new[] { contract.Name ?? string.Empty, string.Empty, string.Empty }) { Tag = contract };
                fleetList.Items.Add(item);
                RefreshItem(item);
            }
            fleetList.SelectedIndexChanged += (s, e) => UpdateButtons();
            fleetList.ItemActivate += OnDestinationsClick;

            var buttonRow = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                Height = 46,
                FlowDirection = FlowDirection.RightToLeft,
                Padding = new Padding(0, 8, 0, 0)
            };
            var closeButton = ThemeHelper.CreateDialogButton(LocalizationManager.T("ui.common.close"), 150, 32);
            closeButton.Click += (s, e) => Close();
            destinationsButton = ThemeHelper.CreateDialogButton(LocalizationManager.T("invoice_list.destinations"), 150, 32);
            destinationsButton.Click += OnDestinationsClick;
            maintenanceButton = ThemeHelper.CreateDialogButton(LocalizationManager.T("invoice_list.maintenance"), 150, 32);
            maintenanceButton.Click += OnMaintenanceClick;
            buttonRow.Controls.AddRange(new Control[] { closeButton, destinationsButton, maintenanceButton });

            Controls.Add(fleetList);
            Controls.Add(buttonRow);
            Controls.Add(ThemeHelper.CreateDialogTitle(title));
            UpdateButtons();
        }

        private Contract SelectedContract => fleetList.SelectedItems.Count > 0 ? fleetList.SelectedItems[0].Tag as Contract : null;

        private static void RefreshItem(ListViewItem item)
        {
            var contract = (Contract)item.Tag;
            item.SubItems[1].Text = contract.Location ?? string.Empty;
            item.SubItems[2].Text = LocalizationManager.T("invoice_list.state." + contract.State.ToString().ToLowerInvariant());
        }

        private void UpdateButtons()
        {
            destinationsButton.Enabled = maintenanceButton.Enabled = SelectedContract != null;
        }

        /// <summary>
        /// Opens the destination picker for the chosen aircraft: its location's airport is the
        /// origin and every airport of the table is a candidate.
        /// </summary>
        private void OnDestinationsClick(object sender, EventArgs e)
        {
            var contract = SelectedContract;
            if (contract == null) return;

            var stations = (ProfileStore.Entries?.Values ?? Enumerable.Empty<CodeEntry>()).Select(ToStation).ToList();
            var entry = string.IsNullOrWhiteSpace(contract.Location) ? null : ProfileStore.FindByCode(contract.Location);
            var origin = entry != null ? ToStation(entry) : new Station { IataCode = contract.Location };

            using (var picker = new ContactPickerForm(origin, stations, contract.Name))
            {
                picker.ShowDialog(this);
            }
        }

        /// <summary>
        /// The manual dispatch path: starts the aircraft's pending check now, or tells why not.
        /// </summary>
        private void OnMaintenanceClick(object sender, EventArgs e)
        {
            var contract = SelectedContract;
            if (contract == null) return;

            if (PatientSystem.TryDispatchMaintenance(contract))
            {
                RefreshItem(fleetList.SelectedItems[0]);
                return;
            }

            DialogHelper.ShowMessage(this,
                LocalizationManager.T("invoice_list.maintenance.refused"),
                LocalizationManager.T("invoice_list.maintenance"),
                MessageDialogIcon.Information,
                MessageDialogButtons.OK,
                MessageDialogStyle.Default);
        }

        private static Station ToStation(CodeEntry entry)
        {
            return new Station { IataCode = entry.Iata, Icao = entry.Icao, City = entry.City, Name = entry.Name };
        }
    }
}
