/*
 * Writes timestamped log lines to a file and runs the simulation month by month. SimulateMonths
 * advances a wallet's clock one tick at a time, runs the reminder, patient and billing steps on
 * each tick, and sends throttled progress to an optional IProgress. ReportProgress keeps its last
 * percent, month count and report time in a ProgressState passed by reference, so these persist
 * across calls. The run's real duration is logged at the end whatever the logging setting.
 */
using System;
using System.IO;
using Payloads;
using StringDecoding;

namespace Dashboard
{
    public static class FileLogger
    {
        /// <summary>
        /// Does nothing unless ApiClient.Settings.EnableLogs is on. It then echoes the message to
        /// the console and appends one line, stamped with local time, to the path StringTable.dyn()
        /// returns. File.AppendAllText creates that file if it is missing.
        /// </summary>
        public static void Log(string message)
        {
            if (!ApiClient.Settings.EnableLogs)
            {
                return;
            }

            Console.WriteLine(message);

            string file = StringTable.dyn();

            string log = $"{StringTable.dyo()}{DateTime.Now:yyyy-MM-dd HH:mm:ss}{StringTable.dyq()}{message}{Environment.NewLine}";
            File.AppendAllText(file, log);
        }

        /// <summary>
        /// Same line format and file as Log, but it ignores the EnableLogs setting and writes
        /// nothing to the console.
        /// </summary>
        public static void WriteToFile(string message)
        {
            string file = StringTable.dyn();

            string log = $"{StringTable.dyo()}{DateTime.Now:yyyy-MM-dd HH:mm:ss}{StringTable.dyq()}{message}{Environment.NewLine}";
            File.AppendAllText(file, log);
        }

        public static void SimulateMonths(Wallet wallet, int months, bool runSystems = true, IProgress<ProgressInfo> progress = null)
        {
            var state = new ProgressState
            {
                progress = progress,
                monthCount = months
            };

            if (wallet == null || state.monthCount <= 0)
            {
                return;
            }

            DateTime realStart = DateTime.UtcNow;

            state.startDate = wallet.Calendar.ToDateTime();
            // The run ends at 03:00 on the first day of the month that lies months ahead of the
            // clock's month. Example: clock on Jan 10 with months = 2 gives firstMonthEnd Feb 1
            // 03:00 and endDate Mar 1 03:00. The loop condition is checked only after a tick has
            // run its systems, so the tick that reaches endDate still gets its billing.
            DateTime firstOfCurrent = new DateTime(state.startDate.Year, state.startDate.Month, 1, 03, 0, 0);

            state.firstMonthEnd = firstOfCurrent.AddMonths(1);
            state.endDate = state.firstMonthEnd.AddMonths(state.monthCount - 1);

            state.lastPercent = -1;
            state.lastMonthsDone = -1;
            state.lastReportTime = DateTime.MinValue;

            int i = 0;
            ReportProgress(state.startDate, true, ref state);

            while (wallet.Calendar.ToDateTime() < state.endDate)
            {
                wallet.Calendar.Advance();
                i += 1;

                // With runSystems set, AppState.Simulation must be non-null, because the billing
                // checks read its calendar rather than the wallet argument's.
                if (runSystems)
                {
                    ReminderScheduler.RunForOwner(wallet);
                    PatientSystem.ProcessFleet(wallet);

                    // Billing runs on the tick that lands exactly on day 1 at 03:00 and is skipped
                    // for January 2026. A tick that steps over 03:00 without landing on it bills
                    // nothing.
                    if ((AppState.Simulation.Calendar.Day == 1) && (AppState.Simulation.Calendar.Hour == 3) && (AppState.Simulation.Calendar.Minute == 0))
                    {
                        if ((AppState.Simulation.Calendar.Month != 1) || (AppState.Simulation.Calendar.Year != 2026))
                        {
                            Log(StringTable.dyr());
                            BillingCalculator.AccrueCharges(AppState.Simulation);
                            BillingCalculator.CloseBillingPeriod(AppState.Simulation);
                        }
                    }

                    // Accrual settlement runs only on a tick that lands exactly on January 1 at
                    // 00:00.
                    if ((AppState.Simulation.Calendar.Month == 1) && (AppState.Simulation.Calendar.Day == 1) && (AppState.Simulation.Calendar.Hour == 0) && (AppState.Simulation.Calendar.Minute == 0))
                    {
                        BillingCalculator.SettleAccruals(AppState.Simulation);
                    }
                }

                // Progress is offered every 60 ticks, which is ten game hours at the default step,
                // and ReportProgress may still drop it.
                if (i % 60 == 0)
                {
                    ReportProgress(wallet.Calendar.ToDateTime(), false, ref state);
                }
            }

            // This forced final report at endDate gives 100 percent and monthsDone equal to
            // monthCount.
            ReportProgress(state.endDate, true, ref state);

            TimeSpan duration = DateTime.UtcNow - realStart;
            WriteToFile
                ($"{StringTable.dys()}{state.monthCount}{StringTable.dyt()}{duration:mm\\:ss\\:fff}{StringTable.dyu()}{runSystems}{StringTable.cme()}");
        }

        /// <summary>
        /// Returns without an IProgress. A non-forced call is dropped within 90 ms of the last
        /// report, or when neither percent nor months done has changed. A forced call always
        /// reports and restarts the 90 ms window.
        /// </summary>
        private static void ReportProgress(DateTime current, bool force, ref ProgressState state)
        {
            if (state.progress == null)
            {
                return;
            }

            DateTime now = DateTime.UtcNow;
            if ((force == false) && (state.lastReportTime != DateTime.MinValue))
            {
                var elapsed = now - state.lastReportTime;
                if (elapsed.TotalMilliseconds < 90)
                {
                    return;
                }
            }

            int percent = ComputePercentElapsed(state.startDate, state.endDate, current);
            int monthsDone = CountMonthsWithin(state.firstMonthEnd, current, state.monthCount);

            if ((force == false) && (percent == state.lastPercent) && (monthsDone == state.lastMonthsDone))
            {
                return;
            }

            {
                state.lastPercent = percent;
                state.lastMonthsDone = monthsDone;
                state.lastReportTime = now;

                state.progress.Report(new ProgressInfo(percent, monthsDone, state.monthCount, current));
            }
        }

        /// <summary>
        /// Gives the share of the start-to-end span that current has reached, clamped to 0–100 and
        /// rounded half away from zero, so 49.5 becomes 50. A zero or negative span counts as
        /// finished and gives 100.
        /// </summary>
        internal static int ComputePercentElapsed(DateTime start, DateTime end, DateTime current)
        {
            double total = (end - start).TotalMinutes;
            if (total <= 0)
            {
                return 100;
            }

            double elapsed = (current - start).TotalMinutes;
            double percent = Math.Min(Math.Max(elapsed / total, 0), 1) * 100.0;

            return (int)Math.Round(percent, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Counts the month boundaries start, start + 1 month and so on that current has reached,
        /// capped at maxMonths. Example: with start Feb 1 03:00 and current Mar 5, Feb 1 and Mar 1
        /// are reached but Apr 1 is not, so the result is 2.
        /// </summary>
        internal static int CountMonthsWithin(DateTime start, DateTime current, int maxMonths)
        {
            if (current < start)
            {
                return 0;
            }

            int count = 0;
            for (DateTime month = start; count < maxMonths && current >= month; count++, month = month.AddMonths(1))
            {
            }

            return Math.Min(Math.Max(count, 0), maxMonths);
        }

        /// <summary>
        /// Passed by ref so that ReportProgress updates the caller's copy. Auto layout lets the
        /// runtime order the fields.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        private struct ProgressState
        {
            public int monthCount;
            public IProgress<ProgressInfo> progress;
            public DateTime lastReportTime;
            public DateTime startDate;
            public DateTime endDate;
            public DateTime firstMonthEnd;
            public int lastPercent;
            public int lastMonthsDone;
        }

        public readonly struct ProgressInfo
        {
            private readonly int percent;
            private readonly int monthsDone;
            private readonly int monthsTotal;
            private readonly DateTime timestamp;

            public ProgressInfo(int percent, int monthsDone, int monthsTotal, DateTime timestamp)
            {
                this.percent = percent;
                this.monthsDone = monthsDone;
                this.monthsTotal = monthsTotal;
                this.timestamp = timestamp;
            }

            public int Percent => percent;
            public int MonthsDone => monthsDone;
            public int MonthsTotal => monthsTotal;
            public DateTime Timestamp => timestamp;
        }
    }
}
