using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Security.Cryptography;
using Dashboard;
using Payloads;
using StringDecoding;
using Xunit;

namespace Dashboard.Tests
{
    [Collection("Dashboard")]
    public class SimulationTests : IDisposable
    {
        public SimulationTests()
        {
            AppState.Reset();
        }

        public void Dispose()
        {
            AppState.Reset();
        }

        private static string Shipped(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        private static Wallet NewGame(DateTime start)
        {
            ProfileStore.LoadAirports(Shipped(StringTable.cke()));
            var wallet = new Wallet { Code = "Test Air", DisplayName = "FRA", Calendar = SimulatedClock.FromDateTime(start) };
            wallet.Coins = wallet.InitialCoins;
            AppState.Simulation = wallet;
            return wallet;
        }

        private static PairComparison Route(string from, string to)
        {
            CodeEntry a = ProfileStore.FindByCode(from);
            CodeEntry b = ProfileStore.FindByCode(to);
            return new PairComparison { First = a, Second = b, Similarity = ProfileStore.GetDistance(a, b) };
        }

        private static string LogFile => StringTable.dyn();

        private static long LogLength => File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;

        private static string LogSince(long length)
        {
            using var stream = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            stream.Seek(length, SeekOrigin.Begin);
            return new StreamReader(stream).ReadToEnd();
        }

        [Fact]
        public void SimulateMonths_FliesSettlesTurnsRoundMaintainsBillsAndSettlesTheYear()
        {
            Wallet wallet = NewGame(new DateTime(2026, 12, 5, 6, 0, 0));
            AppConfig.Offers = null;
            AppConfig.LoadOffers(Shipped(StringTable.ckd()), null);
            ContractOffer offer = AppConfig.Offers.First(o => o.Name == "A320neo");
            Assert.True(wallet.TryBuyPremium(offer, "TA-001"));
            BigInteger afterRent = wallet.Coins;
            Contract plane = wallet.Contracts.Single();
            // One more flight hour makes the A check due.
            plane.CounterA = offer.ThresholdA - 1;
            // Start times are local at the origin: 12:00 in London is 13:00 at the Frankfurt base.
            var outbound = new SimulationRun(Route("FRA", "LHR"), plane, new DateTime(2026, 12, 5, 8, 0, 0));
            var inbound = new SimulationRun(Route("LHR", "FRA"), plane, new DateTime(2026, 12, 5, 12, 0, 0));
            wallet.Events.Add(outbound);
            wallet.Events.Add(inbound);
            // Last year's income and charges: the settlement on 1 January levies 20% of 40000.
            wallet.Streaks.Add(50000);
            wallet.Scores.Add(10000);
            long logStart = LogLength;

            FileLogger.SimulateMonths(wallet, 1);

            Assert.Equal(new DateTime(2027, 1, 1, 3, 0, 0), wallet.Calendar.ToDateTime());
            Assert.True(outbound.IsReverse && inbound.IsReverse);
            Assert.Equal("FRA", plane.Location);
            Assert.Equal(Contract.ChargeKind.Idle, plane.State);
            Assert.Null(plane.RunId);
            Assert.Equal(2 * offer.TurnaroundTime, plane.IdleMinutes);
            Assert.Equal(100, plane.TotalActiveMinutes);
            // The A check ran at the base after the second flight; B is not reset by it.
            Assert.Equal(0, plane.CounterA);
            Assert.Equal(1, plane.CounterB);
            Assert.Null(plane.PendingCheck);

            Assert.True(BillingCalculator.TakePendingSnapshot(out BillingCalculator.PeriodSummary summary));
            Assert.InRange(summary.ItemCount, 1, 2 * offer.Capacity);
            Assert.Equal(summary.ItemCount / (decimal)(2 * offer.Capacity), summary.AverageRatio);
            Assert.True(summary.FixedCharge > 0m);
            Assert.Equal(new[] { (int)Math.Round(summary.FixedCharge, MidpointRounding.AwayFromZero) }, wallet.Streaks);
            Assert.Equal(new[] { (int)summary.TotalCharge }, wallet.Scores);
            // Coins: fares in; flight charges, the month's bill and the levy out (each charge and
            // fare is taken in whole coins, hence the small tolerance).
            BigInteger expected = afterRent + new BigInteger(summary.FixedCharge) - summary.TotalCharge - 8000;
            Assert.InRange((long)(wallet.Coins - expected), -2, 40);

            string log = LogSince(logStart);
            string name = StringTable.dtp() + plane.Name;
            Assert.Contains(name + StringTable.cjo() + "FRA" + StringTable.ddj() + "LHR", log);
            Assert.Contains(name + StringTable.cjo() + "LHR" + StringTable.ddj() + "FRA", log);
            Assert.Contains(name + StringTable.duk() + "LHR" + StringTable.dug(), log);
            Assert.Contains(name + StringTable.duq() + "FRA" + StringTable.dug(), log);
            Assert.Contains(name + StringTable.duu() + StringTable.cnl() + StringTable.duv() + "FRA" + StringTable.duw() + offer.CostA + StringTable.dug(), log);
            // The yearly settlement (00:00) comes before that day's monthly billing (03:00).
            Assert.InRange(log.IndexOf(StringTable.dxz()), 0, log.IndexOf(StringTable.dyr()));
        }

        [Theory]
        [InlineData(1_000_000L, true)]
        [InlineData(-900_000L, false)]
        public void Billing_CoinsBelowTheFloorEndTheGame(long coins, bool active)
        {
            var wallet = new Wallet { Coins = coins, IsActive = true };
            AppState.Simulation = wallet;

            BillingCalculator.AccrueCharges(wallet);

            Assert.Equal(coins - 150000, (long)wallet.Coins);
            Assert.Equal(active, wallet.IsActive);
        }

        [Fact]
        public void ReminderScheduler_HandlesEachTickOnce()
        {
            Wallet wallet = NewGame(new DateTime(2026, 3, 2, 8, 0, 0));
            var plane = new Contract { Offer = new ContractOffer { Speed = 800 }, Location = "FRA" };
            var run = new SimulationRun(Route("FRA", "CDG"), plane, new DateTime(2026, 3, 2, 8, 0, 0), 1.25);
            wallet.Events.Add(run);
            ReminderScheduler.RunForOwner(wallet);
            Assert.Equal(Contract.ChargeKind.Flying, plane.State);
            Assert.Equal(75, plane.RemainingMinutes);
            Assert.Equal("CDG", plane.Destination);
            Assert.Equal(run.Id, plane.RunId);

            // Back at the origin in the same tick: nothing starts until the scheduler is cleared.
            plane.State = Contract.ChargeKind.Idle;
            plane.RunId = null;
            ReminderScheduler.RunForOwner(wallet);
            Assert.Null(plane.RunId);
            ReminderScheduler.ClearLastRun();
            ReminderScheduler.RunForOwner(wallet);
            Assert.Equal(run.Id, plane.RunId);
        }

        [Theory]
        [InlineData(2026, 2, 28, 2026, 3, 1)]
        [InlineData(2024, 2, 28, 2024, 2, 29)]
        [InlineData(2000, 2, 28, 2000, 2, 29)]
        [InlineData(2100, 2, 28, 2100, 3, 1)]
        [InlineData(2024, 2, 29, 2024, 3, 1)]
        [InlineData(2026, 12, 31, 2027, 1, 1)]
        public void SimulatedClock_RollsOverMonthsAndLeapYears(int year, int month, int day, int nextYear, int nextMonth, int nextDay)
        {
            SimulatedClock clock = SimulatedClock.FromDateTime(new DateTime(year, month, day, 23, 50, 0));
            clock.Advance();
            Assert.Equal(new DateTime(nextYear, nextMonth, nextDay, 0, 0, 0), clock.ToDateTime());
        }

        [Theory]
        [InlineData(0L, 150800)]
        [InlineData(3_000_000_000L, int.MaxValue)]
        public void Billing_TotalsChargesAndClampsTheRecordedScore(long fixedCosts, int score)
        {
            var wallet = new Wallet { Winnings = 1000, Weight = 0.3m, Bonus = 500, Rent = fixedCosts, Coins = 1_000_000 };
            AppState.Simulation = wallet;

            // Weighted winnings 300, bonus 500 and the 150000 base: fixed costs were paid as they
            // arose, so they enter the total but are not taken again.
            BillingCalculator.AccrueCharges(wallet);
            Assert.Equal(1_000_000 - 150800, (long)wallet.Coins);
            Assert.Equal(500, (long)wallet.Winnings);
            Assert.Equal(new[] { score }, wallet.Scores);

            BillingCalculator.CloseBillingPeriod(wallet);
            Assert.True(BillingCalculator.TakePendingSnapshot(out BillingCalculator.PeriodSummary summary));
            Assert.Equal(150800 + fixedCosts, (long)summary.TotalCharge);
            Assert.Equal(0m, wallet.Rent);
            Assert.False(BillingCalculator.TakePendingSnapshot(out _));
        }

        [Fact]
        public void ChargeFunctions_ScaleByRegionAndShareTheDailyVariation()
        {
            var day = new DateTime(2026, 5, 17);
            double primary = BillingCalculator.ComputePrimaryCharge(null, day);
            Assert.InRange(primary, 0.3 * 0.99, 0.3 * 1.01);
            Assert.Equal(primary / 0.3 * 0.7, BillingCalculator.ComputeSecondaryCharge(" ", day), 12);
            Assert.Equal(primary * 1.1, BillingCalculator.ComputePrimaryCharge(StringTable.cjh(), day), 12);
            Assert.Equal(primary, BillingCalculator.ComputePrimaryCharge(StringTable.cjg(), day));
        }

        [Theory]
        [InlineData('A', 0, 7, 7, 7)]
        [InlineData('B', 0, 0, 7, 7)]
        [InlineData('D', 0, 0, 0, 0)]
        public void Maintenance_HeaviestDueCheckRunsAtBaseAndResetsLighterCounters(char check, int a, int b, int c, int d)
        {
            var offer = new ContractOffer { ThresholdA = 10, ThresholdB = 20, ThresholdC = 30, ThresholdD = 40, CostA = 1, CostB = 2, CostC = 3, CostD = 4 };
            // Every counter up to the check is due (A and D are both due in the last case).
            var plane = new Contract
            {
                Offer = offer,
                Location = "FRA",
                CounterA = 10,
                CounterB = check >= 'B' ? 20 : 7,
                CounterC = check >= 'C' ? 30 : 7,
                CounterD = check >= 'D' ? 40 : 7
            };
            var wallet = new Wallet { DisplayName = "FRA", Coins = 100 };
            wallet.Contracts.Add(plane);
            AppState.Simulation = wallet;
            string[] names = { StringTable.cnl(), StringTable.cnm(), StringTable.cnn(), StringTable.cno() };

            PatientSystem.ProcessFleet(wallet);
            Assert.Equal(Contract.ChargeKind.Maintenance, plane.State);
            Assert.Equal(names[check - 'A'], plane.PendingCheck);
            Assert.Equal(100 - (check - 'A' + 1), (long)wallet.Coins);

            for (int i = 0; i < 10000 && plane.State == Contract.ChargeKind.Maintenance; i++)
            {
                PatientSystem.ProcessFleet(wallet);
            }
            Assert.Equal(new[] { a, b, c, d }, new[] { plane.CounterA, plane.CounterB, plane.CounterC, plane.CounterD });
            Assert.Equal(Contract.ChargeKind.Idle, plane.State);
        }

        [Fact]
        public void ProcessPatients_PassesOverAnEmptyEntryAndEndsAZeroTurnaround()
        {
            var plane = new Contract { Offer = new ContractOffer(), Location = "FRA", State = Contract.ChargeKind.Turnaround };
            var wallet = new Wallet { DisplayName = "FRA" };
            wallet.Contracts.Add(null);
            wallet.Contracts.Add(plane);
            AppState.Simulation = wallet;

            PatientSystem.ProcessFleet(wallet);

            Assert.Equal(Contract.ChargeKind.Idle, plane.State);
            Assert.Equal(0, plane.IdleMinutes);
        }

        [Fact]
        public void CalculateFare_ReadsTheCityDataAlikeInEveryCulture()
        {
            Wallet wallet = NewGame(new DateTime(2026, 6, 1, 0, 0, 0));
            var run = new SimulationRun(Route("IST", "DXB"), null, new DateTime(2026, 6, 1, 9, 0, 0), 1);
            CultureInfo culture = CultureInfo.CurrentCulture;
            var amounts = new decimal[2];
            try
            {
                // The comma-decimal culture first, so the data stays loaded as the invariant one reads it.
                string[] cultures = { "de-DE", "" };
                for (int i = 0; i < 2; i++)
                {
                    CultureInfo.CurrentCulture = new CultureInfo(cultures[i]);
                    // The city data is read once per process: this makes the next fare read it again.
                    typeof(FareCalculator).GetField("_driversLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                    amounts[i] = FareCalculator.CalculateFare(run, wallet, new Margin(1000, 1000, 1000, 1000)).Amount;
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(amounts[1], amounts[0]);
        }

        [Fact]
        public void CalculateFare_CapsEachClassBySeats()
        {
            Wallet wallet = NewGame(new DateTime(2026, 6, 1, 0, 0, 0));
            var run = new SimulationRun(Route("FRA", "LHR"), null, new DateTime(2026, 6, 1, 9, 0, 0), 1);

            // Under 1000 km no demand reaches the second or fourth class.
            FareCalculator.FareResult fare = FareCalculator.CalculateFare(run, wallet, new Margin(2, 1, 1, 5));
            Assert.Equal(FareCalculator.DistanceBand.Low, fare.Band);
            Assert.Equal(new[] { 2, 0, 1, 0 }, new[] { fare.CappedTier1, fare.CappedTier2, fare.CappedTier3, fare.CappedTier4 });
            Assert.Equal(3.0 / 9.0, fare.Coverage, 12);
            Assert.Equal(0m, FareCalculator.CalculateFare(run, wallet, null).Amount);
        }

        [Fact]
        public void CalculateFare_PriceFactorStopsAtItsFloor()
        {
            Wallet wallet = NewGame(new DateTime(2026, 6, 1, 0, 0, 0));
            // Two airports without city data, far from every shipped one: the demand is the
            // distance base (94000 a year under 1000 km) times the season (0.9 to 1.1). The fare
            // for 500 km (95) is five times the reference (19), which would give 0.28: the factor
            // stops at 0.6.
            var route = new PairComparison { First = new CodeEntry { Code = "XXA" }, Second = new CodeEntry { Code = "XXB" }, Similarity = 500 };
            var run = new SimulationRun(route, null, new DateTime(2026, 6, 1, 9, 0, 0), 1);
            double daily = 94000 / 365d / 2d;

            FareCalculator.FareResult fare = FareCalculator.CalculateFare(run, wallet, new Margin(100, 0, 0, 0));
            Assert.InRange((double)fare.Amount, daily * 0.6 * 0.9 - 0.01, daily * 0.6 * 1.1);
        }

        [Theory]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        [InlineData(false, false, true)]
        public void VerifyAgainstRemote_ComparesTheProgramHash(bool publishSha256, bool checkSha256, bool expected)
        {
            string program = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            byte[] hash;
            using (HashAlgorithm hasher = publishSha256 ? (HashAlgorithm)SHA256.Create() : MD5.Create())
            using (FileStream stream = File.OpenRead(program))
            {
                hash = hasher.ComputeHash(stream);
            }
            string published = Path.GetTempFileName();
            try
            {
                // Published in upper case with surrounding blanks, in the program's own hex layout.
                File.WriteAllText(published, "  " + BitConverter.ToString(hash).Replace(StringTable.cpm(), StringTable.cjn()) + "\n");
                Assert.Equal(expected, FileVerifier.VerifyAgainstRemote(new Uri(published).AbsoluteUri, checkSha256));
            }
            finally
            {
                File.Delete(published);
            }
            Assert.False(FileVerifier.VerifyAgainstRemote(new Uri(published).AbsoluteUri));
        }

        [Fact]
        public void FileLogger_WritesOnlyWhileTheSettingsSaySo()
        {
            // The shipped settings file switches logging on.
            Assert.True(ApiClient.Settings.EnableLogs);
            string on = "on " + Guid.NewGuid();
            string off = "off " + Guid.NewGuid();
            long start = LogLength;
            try
            {
                FileLogger.Log(on);
                ApiClient.Settings.EnableLogs = false;
                FileLogger.Log(off);
            }
            finally
            {
                ApiClient.Settings.EnableLogs = true;
            }
            string log = LogSince(start);
            Assert.Contains(on, log);
            Assert.DoesNotContain(off, log);
        }

        [Fact]
        public void SimulationRun_TimesFollowOffsetsSpeedAndSeason()
        {
            var plane = new Contract { Offer = new ContractOffer { Speed = 800, TurnaroundTime = 45 } };
            var route = new PairComparison { First = new CodeEntry { UtcOffset = 2 }, Second = new CodeEntry { UtcOffset = -1 }, Similarity = 800 * 1.04 };
            var start = new DateTime(2026, 1, 10, 10, 0, 0);

            // 10:00 at +2 is 08:00 base; 3 hours later is 11:00 base, 10:00 at -1.
            var run = new SimulationRun(route, plane, start, 3);
            Assert.Equal(new DateTime(2026, 1, 10, 10, 0, 0), run.EndTime);
            Assert.Equal(new DateTime(2026, 1, 10, 10, 45, 0), run.ReturnTime);
            // Winter wind: 4% faster for ordinary runs, 4% slower for primary ones; 1% in summer.
            Assert.Equal(1.0, new SimulationRun(route, plane, start).Hours, 9);
            Assert.Equal(1.04 / 0.96, new SimulationRun(route, plane, start, true).Hours, 9);
            Assert.Equal(1.04 / 1.01, new SimulationRun(route, plane, new DateTime(2026, 7, 10, 10, 0, 0)).Hours, 9);
            Assert.Equal(0.0, new SimulationRun(route, null, start).Hours);
        }

        [Theory]
        [InlineData(600, 300, 50)]
        [InlineData(600, -10, 0)]
        [InlineData(600, 700, 100)]
        [InlineData(200, 1, 1)]
        [InlineData(0, 5, 100)]
        public void Progress_PercentElapsedIsClampedAndRounded(int totalMinutes, int elapsedMinutes, int percent)
        {
            var start = new DateTime(2026, 4, 1, 3, 0, 0);
            Assert.Equal(percent, FileLogger.ComputePercentElapsed(start, start.AddMinutes(totalMinutes), start.AddMinutes(elapsedMinutes)));
        }

        [Theory]
        [InlineData(-1, 0)]
        [InlineData(0, 1)]
        [InlineData(32, 2)]
        [InlineData(200, 2)]
        public void Progress_MonthsWithinAreCappedAtTheCount(int days, int months)
        {
            var start = new DateTime(2026, 4, 1, 3, 0, 0);
            Assert.Equal(months, FileLogger.CountMonthsWithin(start, start.AddDays(days), 2));
        }
    }
}
