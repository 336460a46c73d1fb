using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dashboard;
using StringDecoding;
using Xunit;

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

        private static IEnumerable<Control> All(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var inner in All(child))
                {
                    yield return inner;
                }
            }
        }

        private static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            return All(root).OfType<T>().First(match);
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action, which opens a modal form of type T, and closes that form from a timer
        /// tick inside its modal loop; returns what inspect read from it.
        /// </summary>
        private static TResult WhileModal<T, TResult>(Action open, Func<T, TResult> inspect) where T : Form
        {
            TResult result = default;
            var seen = false;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (form == null || seen) return;
                    seen = true;
                    result = inspect(form);
                    form.Close();
                };
                timer.Start();
                open();
            }
            Assert.True(seen, typeof(T).Name + " was not shown");
            return result;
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
                main.bbu(message => raised = message);
                main.bbu(() => plain++);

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
                var texts = All(menu).OfType<Label>().Select(l => l.Text).ToList();
                Assert.Equal(2, texts.Count);
                Assert.EndsWith("second", texts[1]);
                menu.Dispose();
                main.Hide();
            }
        }

        [Fact]
        public void UnpaidCardOpensTheFleetListWithTheUnpaidContracts()
        {
            var wallet = NewGame();
            wallet.Contracts.Add(new Contract { Name = "Paid", eib = true });
            wallet.Contracts.Add(new Contract { Name = "Open 1" });
            wallet.Contracts.Add(new Contract { Name = "Open 2" });
            using (var main = new MainForm())
            {
                main.Show();
                Application.DoEvents();
                var card = Find<MetricCard>(main, c => c.eed == StringTable.cti());

                // The click lands on the card's value label: aqh covers the whole card.
                var names = WhileModal<InvoiceListDialog, string[]>(
                    () => Click(card.Controls.OfType<Label>().First(l => l.Text == card.eee)),
                    dialog => Find<ListView>(dialog, l => true).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

                Assert.Equal(new[] { "Open 1", "Open 2" }, names);
                main.Hide();
            }
        }
    }
}
