using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Windows.Forms;
using Dashboard;
using StringDecoding;
using Xunit;
using static Dashboard.Tests.FormDriver;

namespace Dashboard.Tests
{
    /// <summary>
    /// New game, offers and the Wallet's public calls over the shipped airport and offers tables,
    /// and the rules the data classes carry (distance, saved state, refused purchases).
    /// </summary>
    [Collection("Dashboard")]
    public class DataTests : IDisposable
    {
        public DataTests()
        {
            AppState.Reset();
        }

        public void Dispose()
        {
            // Disposed, not closed: closing MainForm ends the message loop (Application.Exit).
            foreach (var f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            AppState.Reset();
        }

        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        private static void Invoke(object o, string name, params object[] args) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        private static void AnswerYes(Form dialog) => dialog.DialogResult = DialogResult.Yes;

        private static List<ContractOffer> ShippedOffers()
        {
            AppConfig.Offers = null;
            AppConfig.LoadOffers(StringTable.ckd(), null);
            return AppConfig.Offers;
        }

        private static Wallet HomeWallet()
        {
            ProfileStore.LoadAirports(StringTable.cke());
            var wallet = new Wallet { Code = "Test Air", DisplayName = "LHR" };
            wallet.Coins = wallet.InitialCoins;
            return wallet;
        }

        [Fact]
        public void NewGame_ListsShippedRegionsAndAirports_ContinueStartsFromTheSavedWallet()
        {
            AppConfig.Offers = null;
            using (var start = new Form())
            using (var booking = new BookingForm(start))
            {
                Assert.Contains(AppConfig.Offers, o => o.Name == "A320neo");
                var regions = Field<ComboBox>(booking, "regionComboBox");
                var expected = ProfileStore.Entries.Values.Select(e => e.Region).Distinct().OrderBy(r => r, StringComparer.OrdinalIgnoreCase);
                Assert.Equal(expected, regions.Items.Cast<string>());
                Assert.True(regions.Items.Count > 2);

                regions.SelectedItem = "Europe";
                var airports = Field<ComboBox>(booking, "airportComboBox");
                Assert.Equal(ProfileStore.Entries.Values.Count(e => e.Region == "Europe"), airports.Items.Count);
                airports.SelectedItem = airports.Items.Cast<object>().Single(i => i.ToString().StartsWith("LHR"));
                Field<TextBox>(booking, "airlineNameTextBox").Text = "Test Air";
                Field<TextBox>(booking, "iataTextBox").Text = "ta";
                Field<TextBox>(booking, "icaoTextBox").Text = "tst";

                Invoke(booking, "OnContinueClick", null, EventArgs.Empty);
            }

            var wallet = AppState.Simulation;
            Assert.Equal(("Test Air", "LHR", "Europe", "TA", "TST"), (wallet.Code, wallet.DisplayName, wallet.Region, wallet.Phone, wallet.Address));
            Assert.Equal(new BigInteger(500_000_000), wallet.Coins);
            Assert.Equal("Heathrow Airport", wallet.LoadProfile().Name);
            Assert.Equal(new DateTime(2026, 1, 1), wallet.Calendar.ToDateTime());
            Assert.IsType<MainForm>(AppState.Scenario);
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "state.json")));
        }

        [Fact]
        public void Offers_RentAndBuyFromTheGrid_AddTheAircraftAtTheShownPrices()
        {
            var offers = ShippedOffers();
            Assert.True(offers.Count >= 3);
            var wallet = AppState.Simulation = HomeWallet();
            var offer = offers.First(o => o.Name == "A350-900");
            var main = new MainForm();
            main.Show();
            using (var list = new RecordListForm(offers, "Offers"))
            {
                list.Show(main);
                var grid = All<DataGridView>(list).Single();
                var row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Tag == offer);
                int Column(string header) => grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header).Index;
                Assert.Equal(offer.RentPrice, row.Cells[Column(StringTable.RentPriceColumnName())].Value);
                Assert.Equal(offer.TotalPurchasePrice, row.Cells[Column(StringTable.PurchasePriceColumnHeader())].Value);

                void Click(string header) => Assert.Single(WhileModal(() => Invoke(list, "OffersGrid_CellContentClick", grid, new DataGridViewCellEventArgs(Column(header), row.Index)), AnswerYes));
                Click(StringTable.RentButtonText());
                Click(StringTable.BuyButtonText());
            }

            Assert.Equal(new BigInteger(500_000_000 - offer.RentPrice - offer.TotalPurchasePrice), wallet.Coins);
            Assert.Equal(new[] { true, false }, wallet.Contracts.Select(c => c.IsRented));
            foreach (var c in wallet.Contracts)
            {
                Assert.Same(offer, c.Offer);
                Assert.Equal(("Test Air", "LHR", Contract.ChargeKind.Idle, (string)null), (c.Name, c.Location, c.State, c.PendingCheck));
                Assert.Equal(offer.Capacity, FeeCalculator.GetAdjustedFees(c).TierA);
            }
            // The rented aircraft pays its rent every month.
            Assert.Equal(offer.RentPrice, wallet.Contracts[0].MonthlyRent);
            Assert.Equal(2, wallet.Contracts.Select(c => c.Id).Distinct().Count());
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Offers_TooLittleMoney_ShowsTheWarningAndLeavesTheWalletAsItWas(bool rent)
        {
            var offer = ShippedOffers().First();
            var wallet = AppState.Simulation = HomeWallet();
            wallet.Coins = (rent ? offer.RentPrice : offer.TotalPurchasePrice) - 1;
            using (var list = new RecordListForm(new List<ContractOffer> { offer }, "Offers"))
            {
                list.Show();
                var grid = All<DataGridView>(list).Single();
                var header = rent ? StringTable.RentButtonText() : StringTable.BuyButtonText();
                var column = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header).Index;
                // The one dialog is the warning: answering it Yes would buy if it were the confirmation.
                Assert.Single(WhileModal(() => Invoke(list, "OffersGrid_CellContentClick", grid, new DataGridViewCellEventArgs(column, 0)), AnswerYes));
            }
            Assert.Equal(new BigInteger((rent ? offer.RentPrice : offer.TotalPurchasePrice) - 1), wallet.Coins);
            Assert.Empty(wallet.Contracts);

            // The Wallet refuses the same way when called directly.
            Assert.False(rent ? wallet.TryBuyPremium(offer, "X") : wallet.TryBuyStandard(offer, "X"));
            Assert.Equal(new BigInteger((rent ? offer.RentPrice : offer.TotalPurchasePrice) - 1), wallet.Coins);
            Assert.Empty(wallet.Contracts);
        }

        [Fact]
        public void WalletCalls_SpendCancelRestoreAndEstimates()
        {
            var wallet = HomeWallet();
            wallet.Coins = 100;
            Assert.True(wallet.TrySpend(100));
            Assert.False(wallet.TrySpend(1));
            Assert.Equal(BigInteger.Zero, wallet.Coins);

            var a = new Contract { Id = "a", Offer = new ContractOffer { FlightCrewRate = 10, CabinCrewRate = 10 } };
            var b = new Contract { Id = "b", Offer = new ContractOffer { FlightCrewRate = 20, CabinCrewRate = 20 } };
            wallet.Contracts.AddRange(new[] { a, b });
            // No events: summed rates plus 37% (owed) or 17% (saved), rounded up: 30 + 12, 30 + 6.
            Assert.Equal(42, wallet.EstimateCostOwed());
            Assert.Equal(36, wallet.EstimateCostSaved());

            // Cancel charges without a funds check; Restore credits; both truncate and drop the aircraft.
            wallet.Cancel(a, 10.9m);
            Assert.Equal(new BigInteger(-10), wallet.Coins);
            wallet.Restore(b, 25.7m);
            Assert.Equal(new BigInteger(15), wallet.Coins);
            Assert.Empty(wallet.Contracts);
            Assert.Equal(0, wallet.EstimateCostOwed());
        }

        [Theory]
        [InlineData("lhr", false, Wallet.AccessLevel.Owner)]
        [InlineData("lhr", true, Wallet.AccessLevel.Viewer)]
        [InlineData("fra", false, Wallet.AccessLevel.Premium)]
        [InlineData("JFK", false, Wallet.AccessLevel.None)]
        [InlineData(" ", true, Wallet.AccessLevel.None)]
        public void GetAccess_EntryWinsOverOwner_KeysIgnoreCase_BlankIsNone(string user, bool ownerEntry, Wallet.AccessLevel expected)
        {
            var wallet = HomeWallet();
            wallet.Access["FRA"] = Wallet.AccessLevel.Premium;
            if (ownerEntry) wallet.Access["LHR"] = Wallet.AccessLevel.Viewer;
            Assert.Equal(expected, wallet.GetAccess(user));
        }

        [Theory]
        [InlineData("LHR", "JFK", 5540)]
        [InlineData("ist", "FRA", 1838)]
        [InlineData("SYD", "NRT", 7832)]
        [InlineData("DXB", "DXB", 0)]
        public void Distance_IsGreatCircleKmBetweenShippedAirports(string from, string to, double km)
        {
            ProfileStore.LoadAirports(StringTable.cke());
            Assert.Equal(km, ProfileStore.GetDistance(ProfileStore.FindByCode(from), ProfileStore.FindByCode(to)), 0);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("XXX")]
        public void FindByCode_UnknownOrBlankIsNull(string code)
        {
            ProfileStore.LoadAirports(StringTable.cke());
            Assert.Null(ProfileStore.FindByCode(code));
        }

        [Fact]
        public void State_RoundTripKeepsBigValuesSharedOffersAndCaseInsensitiveAccess()
        {
            var offer = ShippedOffers().First();
            var wallet = HomeWallet();
            wallet.Coins = BigInteger.Parse("123456789012345678901234567890");
            wallet.Floor = -5;
            wallet.Calendar = SimulatedClock.FromDateTime(new DateTime(2027, 3, 4, 5, 10, 0));
            wallet.Access["FRA"] = Wallet.AccessLevel.Continental;
            Assert.True(wallet.TryBuyPremium(offer, "A"));
            Assert.True(wallet.TryBuyPremium(offer, "B"));

            StateFile.SaveState(wallet);
            var loaded = StateFile.LoadState();
            StateFile.DeleteStateFiles();

            Assert.Equal(wallet.Coins, loaded.Coins);
            Assert.Equal(new BigInteger(-5), loaded.Floor);
            Assert.Equal(new DateTime(2027, 3, 4, 5, 10, 0), loaded.Calendar.ToDateTime());
            Assert.Equal(Wallet.AccessLevel.Continental, loaded.GetAccess("fra"));
            Assert.Equal(new[] { "A", "B" }, loaded.Contracts.Select(c => c.Name));
            Assert.Same(loaded.Contracts[0].Offer, loaded.Contracts[1].Offer);
            Assert.Equal(offer.TotalPurchasePrice, loaded.Contracts[0].Offer.TotalPurchasePrice);
            Assert.Equal("Heathrow Airport", loaded.Contracts[0].Profile.Name);
            Assert.Throws<FileNotFoundException>(() => StateFile.LoadState());
        }

        [Fact]
        public void OffersTable_Unreadable_ShowsTheErrorOverTheOwnerAndKeepsTheOffers()
        {
            var offers = ShippedOffers();
            using (var owner = new Form())
            {
                owner.Show();
                Form shownOver = null;
                Assert.Single(WhileModal(() => AppConfig.LoadOffers(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "missing-offers"), owner), f => shownOver = f.Owner));
                Assert.Same(owner, shownOver);
            }
            Assert.Same(offers, AppConfig.Offers);
        }
    }
}
