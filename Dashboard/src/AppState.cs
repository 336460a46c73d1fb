/*
 * Shared, process-wide state held in static properties: the current Wallet, the current MainForm
 * and a list of warning texts. Reset empties all three and also clears state kept by the reminder
 * and billing code.
 */
using System.Collections.Generic;

namespace Dashboard
{
    public static class AppState
    {
        public static Wallet Simulation 
        {
            get => simulation;
            set => simulation = value;
        }

        public static MainForm Scenario
        { 
            get => scenario; 
            set => scenario = value;
        }

        public static List<string> Warnings 
        { 
            get => warnings; 
            set => warnings = value;
        }

        private static Wallet simulation;
        private static MainForm scenario;
        private static List<string> warnings = new List<string>();

        public enum Priority
        {
            Low,
            Normal,
            High,
            Critical
        }
        /// <summary>
        /// Warnings is cleared in place, not replaced, so it must not have been set to null before
        /// Reset runs.
        /// </summary>
        public static void Reset()
        {
            Simulation = null;
            Scenario = null;
            Warnings.Clear();
            ReminderScheduler.ClearLastRun();
            BillingCalculator.ResetTotals();
        }
    }
}
