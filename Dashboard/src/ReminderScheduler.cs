using System;
using StringDecoding;

namespace Dashboard
{
    /// <summary>
    /// Starts the scheduled runs whose departure time has come.
    /// </summary>
    public static class ReminderScheduler
    {
        private static DateTime? lastRun;

        public static void ClearLastRun()
        {
            lastRun = null;
        }

        /// <summary>
        /// Once per game tick: every open run (not closed, locked or already settled) whose aircraft
        /// is idle at the run's origin departs when its start time has come. StartTime is local
        /// time at the origin while the game clock runs on home-base time, so the clock is shifted
        /// by the difference of the two UTC offsets first.
        /// </summary>
        public static void RunForOwner(Wallet wallet)
        {
            DateTime now = wallet.Calendar.ToDateTime();
            if (lastRun == now)
            {
                return;
            }
            lastRun = now;

            int homeOffset = ProfileStore.FindByCode(wallet.DisplayName)?.UtcOffsetHours ?? 0;
            foreach (SimulationRun run in wallet.Events)
            {
                Contract contract = run?.Region;
                CodeEntry origin = run?.Config?.First;
                if (contract == null || origin == null || run.IsClosed || run.IsLocked || run.IsReverse || contract.State != Contract.ChargeKind.Idle)
                {
                    continue;
                }
                if (!string.Equals(origin.Code, contract.Location, StringComparison.OrdinalIgnoreCase) || run.StartTime > now.AddHours(origin.UtcOffsetHours - homeOffset))
                {
                    continue;
                }

                contract.State = Contract.ChargeKind.Flying;
                contract.RemainingMinutes = (int)Math.Round(run.Hours * 60.0, MidpointRounding.AwayFromZero);
                contract.Destination = run.Config.Second?.Code;
                contract.RunId = run.Id;
                FileLogger.Log(StringTable.dtp() + contract.Name + StringTable.cjo() + origin.Code + StringTable.ddj() + contract.Destination);
            }
        }
    }
}
