using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dashboard;
using StringDecoding;
using Xunit;
using static Dashboard.Tests.FormDriver;

namespace Dashboard.Tests
{
    /// <summary>
    /// Drives the fleet list, destination list, route details and the receipt's two dialogs as
    /// the program joins them. Modal dialogs are inspected and closed by a timer, so no test
    /// waits on a user.
    /// </summary>
    [Collection("Dashboard")]
    public class ScreenDialogTests : IDisposable
    {
        public ScreenDialogTests()
        {
            AppState.Reset();
        }

        public void Dispose()
        {
            AppState.Reset();
        }

        private static Button ButtonWith(Control root, string key) => All<Button>(root).Single(b => b.Text == LocalizationManager.T(key));

        private static List<string> Texts(Control root) => All<Label>(root).Select(l => l.Text).ToList();

        private static Station Station(string iata, string city) => new Station { IataCode = iata, Icao = "K" + iata, City = city, Name = city + " Airport" };

        [Fact]
        public void FleetList_ListsContracts_OpensPickerForChosenAircraft_AndDispatchesMaintenance()
        {
            ProfileStore.LoadAirports(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.cke()));
            var home = ProfileStore.Entries.Values.First();
            AppState.Simulation = new Wallet { Code = "Test Air", DisplayName = home.Iata };
            var offer = AppConfigOffer();
            var idle = new Contract { Name = "HL7001", Location = home.Iata, State = Contract.ChargeKind.Idle, Offer = offer, PendingCheck = StringTable.cnl() };
            var flying = new Contract { Name = "HL7002", Location = home.Iata, State = Contract.ChargeKind.Flying, Offer = offer };

            using (var dialog = new InvoiceListDialog(new List<Contract> { idle, flying }, "Fleet"))
            {
                dialog.Show();
                var list = All<ListView>(dialog).Single();
                Assert.Equal(new[] { "HL7001", "HL7002" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                list.Items[0].Selected = true;

                int airports = 0;
                List<string> shown = null;
                var picker = WhileModal(() => ButtonWith(dialog, "invoice_list.destinations").PerformClick(), f =>
                {
                    airports = All<ListView>(f).Single().Items.Count;
                    shown = Texts(f);
                }).Single();
                Assert.IsType<ContactPickerForm>(picker);
                // Every airport but the aircraft's own location is a candidate; the title names the aircraft.
                Assert.Equal(ProfileStore.Entries.Count - 1, airports);
                Assert.Contains(shown, t => t.StartsWith("HL7001 "));

                ButtonWith(dialog, "invoice_list.maintenance").PerformClick();
                Assert.Equal(Contract.ChargeKind.Maintenance, idle.State);
                Assert.Equal(LocalizationManager.T("invoice_list.state.maintenance"), list.Items[0].SubItems[2].Text);

                // The flying aircraft is refused: the list says so and leaves it flying.
                list.Items[1].Selected = true;
                Assert.Single(WhileModal(() => ButtonWith(dialog, "invoice_list.maintenance").PerformClick()));
                Assert.Equal(Contract.ChargeKind.Flying, flying.State);
            }
        }

        private static ContractOffer AppConfigOffer()
        {
            AppConfig.LoadOffers(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.ckd()), null);
            return AppConfig.Offers.First();
        }

        [Fact]
        public void DestinationPicker_FiltersSortedAirports_AndOpensRouteDetails()
        {
            ProfileStore.LoadAirports(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.cke()));
            var entries = ProfileStore.Entries.Values.Take(3).ToList();
            var stations = entries.Select(e => Station(e.Iata, e.City)).Reverse().ToList();
            var origin = stations.Last();
            AppState.Simulation = new Wallet { Code = "Test Air", DisplayName = origin.IataCode };

            using (var picker = new ContactPickerForm(origin, stations, "HL7001"))
            {
                picker.Show();
                var view = All<ContactListView>(picker).Single();
                var list = All<ListView>(view).Single();
                var expected = stations.Take(2).OrderBy(s => s.City, StringComparer.OrdinalIgnoreCase).Select(s => s.IataCode).ToList();
                Assert.Equal(expected, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                All<TextBox>(view).Single().Text = expected[1].ToLowerInvariant();
                Assert.Equal(new[] { expected[1] }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                ContactListView.ContactSelectedEventArgs args = null;
                view.AirportPreviewRequested += (s, e) => args = e;
                list.Items[0].Selected = true;
                List<string> shown = null;
                var details = WhileModal(() => view.OnItemActivate(list, EventArgs.Empty), f => shown = Texts(f)).Single();
                Assert.Same(origin, args.Origin);
                Assert.Equal(expected[1], args.Destination.IataCode);
                Assert.IsType<ContactDetailsDialog>(details);
                var km = ProfileStore.GetDistance(ProfileStore.FindByCode(origin.IataCode), ProfileStore.FindByCode(expected[1]));
                Assert.Contains(km.ToString(LocalizationManager.T("contact_details.distance_format")), shown);
            }
        }

        [Fact]
        public void Receipt_SeatLayoutOk_StoresMarginAndRecomputesSeats_RetirementShowsAccount()
        {
            AppState.Simulation = new Wallet { Code = "Test Air", DisplayName = "ICN" };
            var offer = AppConfigOffer();
            var contract = ContractFactory.BuildReceipt(offer);

            using (var receipt = new ReceiptForm(contract))
            {
                receipt.Show();
                bool okWhenOverCapacity = true;
                var editor = WhileModal(() => ButtonWith(receipt, "release_notes_dialog.fleet_review").PerformClick(), f =>
                {
                    var tiers = All<NumericUpDown>(f).ToList();
                    tiers[0].Value = offer.Capacity - 10;
                    tiers[1].Value = 20;
                    okWhenOverCapacity = ButtonWith(f, "invoice_editor.ok").Enabled;
                    tiers[1].Value = 10;
                    ButtonWith(f, "invoice_editor.ok").PerformClick();
                }).Single();
                Assert.IsType<InvoiceEditor>(editor);
                Assert.False(okWhenOverCapacity);
                Assert.Equal(DialogResult.OK, editor.DialogResult);
                var margin = FeeCalculator.GetAdjustedFees(contract);
                Assert.Equal((offer.Capacity - 10, 10, 0, 0), (margin.TierA, margin.TierB, margin.TierC, margin.TierD));
                Assert.Contains(margin.TotalCapacity.ToString(LocalizationManager.T("release_notes_dialog.number_format")), Texts(receipt));

                List<string> shown = null;
                var account = WhileModal(() => ButtonWith(receipt, "release_notes_dialog.retirement_card").PerformClick(), f => shown = Texts(f)).Single();
                Assert.IsType<AccountDialog>(account);
                Assert.Contains("Test Air", shown);
            }
        }
    }
}
