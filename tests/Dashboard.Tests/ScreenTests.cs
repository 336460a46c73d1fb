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
    [Collection("Dashboard")]
    public class ScreenTests : IDisposable
    {
        public ScreenTests()
        {
            AppState.Reset();
        }

        public void Dispose()
        {
            AppState.Reset();
        }

        private static Wallet NewGame()
        {
            var wallet = new Wallet
            {
                Code = "Test Air",
                DisplayName = "FRA",
                Region = "Europe",
                Phone = "TA",
                Address = "TAX",
                Rank = 70,
                Rating = 0.01,
                Weight = 0.05m,
                Calendar = new SimulatedClock()
            };
            wallet.Coins = wallet.InitialCoins;
            AppState.Simulation = wallet;
            return wallet;
        }

        private static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            return All<T>(root).First(match);
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void StartButtonOpensBookingAndHidesTheStartWindow()
        {
            using (var start = new StartForm())
            {
                start.Show();
                Find<Button>(start, b => b.Text == LocalizationManager.T("start.new_game")).PerformClick();
                Application.DoEvents();

                var booking = Application.OpenForms.OfType<BookingForm>().Single();
                Assert.True(booking.Visible);
                Assert.False(start.Visible);
                booking.Dispose();
            }
        }

        [Fact]
        public void MainWindowIsTheScenarioAndAdvancesOneMonth()
        {
            var wallet = NewGame();
            using (var main = new MainForm())
            {
                main.Show();
                Application.DoEvents();
                Assert.Same(main, AppState.Scenario);

                var clock = Find<Label>(main, l => l.Text == "2026-01-01 00:00");
                Find<Button>(main, b => b.Text == LocalizationManager.T("main.advance_month")).PerformClick();

                Assert.Equal(new DateTime(2026, 2, 1, 3, 0, 0), wallet.Calendar.ToDateTime());
                Assert.Equal("2026-02-01 03:00", clock.Text);
                main.Hide();
            }
        }

        [Theory]
        [InlineData(AppState.Priority.Normal, 1299)]
        [InlineData(AppState.Priority.High, 1300)]
        [InlineData(AppState.Priority.Critical, 1175)]
        public void NotificationIsListedWithItsStatusAndRaisesTheEvent(AppState.Priority priority, int statusSlot)
        {
            NewGame();
            using (var main = new MainForm())
            {
                string raised = null;
                var plain = 0;
                main.AddNotificationHandler(message => raised = message);
                main.AddNotificationHandler(() => plain++);

                main.ShowNotification("A320 checked", priority);

                Assert.Equal(new[] { "~" + statusSlot + "|A320 checked" }, AppState.Warnings);
                Assert.Equal("A320 checked", raised);
                Assert.Equal(1, plain);
            }
        }

        [Fact]
        public void HeaderMenuListsTheNotifications()
        {
            NewGame();
            using (var main = new MainForm())
            {
                main.Show();
                main.ShowNotification("first", AppState.Priority.Low);
                main.ShowNotification("second", AppState.Priority.Critical);
                Find<Button>(main, b => b.Text == StringTable.cku()).PerformClick();

                var menu = Application.OpenForms.OfType<MenuForm>().Single();
                var texts = All<Label>(menu).Select(l => l.Text).ToList();
                Assert.Equal(2, texts.Count);
                Assert.EndsWith("second", texts[1]);
                menu.Dispose();
                main.Hide();
            }
        }

        [Fact]
        public void LogsSectionReplacesAndReleasesItsLabelsOnEachNotification()
        {
            NewGame();
            using (var main = new MainForm())
            {
                main.Show();
                Find<Button>(main, b => b.Text == StringTable.cxp()).PerformClick();
                main.ShowNotification("first", AppState.Priority.Low);
                Label first = Find<Label>(main, l => l.Text.EndsWith("first"));

                main.ShowNotification("second", AppState.Priority.High);

                Assert.True(first.IsDisposed);
                Assert.Equal(2, All<Label>(main).Count(l => l.Text.EndsWith("first") || l.Text.EndsWith("second")));
                main.Hide();
            }
        }

        [Fact]
        public void UnpaidCardOpensTheFleetListWithTheUnpaidContracts()
        {
            var wallet = NewGame();
            wallet.Contracts.Add(new Contract { Name = "Paid", IsRented = true });
            wallet.Contracts.Add(new Contract { Name = "Open 1" });
            wallet.Contracts.Add(new Contract { Name = "Open 2" });
            using (var main = new MainForm())
            {
                main.Show();
                Application.DoEvents();
                var card = Find<MetricCard>(main, c => c.Title == StringTable.cti());

                // The click lands on the card's value label: AddClickHandler covers the whole card.
                string[] names = null;
                var dialog = Assert.Single(WhileModal(
                    () => Click(card.Controls.OfType<Label>().First(l => l.Text == card.Value)),
                    f => names = Find<ListView>(f, l => true).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));

                Assert.IsType<InvoiceListDialog>(dialog);

                Assert.Equal(new[] { "Open 1", "Open 2" }, names);
                main.Hide();
            }
        }
    }
}
