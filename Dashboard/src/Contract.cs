using System;
using StringDecoding;

namespace Dashboard
{
    /// <summary>
    /// One aircraft of the fleet, rented or bought from a ContractOffer: where it stands, what it
    /// is doing, its running costs and the flight-hour counters behind the A to D checks.
    /// </summary>
    public class Contract
    {
        public enum ChargeKind
        {
            Idle,
            Flying,
            Turnaround,
            Maintenance
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public ContractOffer Offer { get; set; }

        /// <summary>
        /// True for a rented aircraft; rented aircraft pay MonthlyRent every month.
        /// </summary>
        public bool IsRented { get; set; }

        /// <summary>
        /// Game date the contract started.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Value of the aircraft (the offer's purchase price).
        /// </summary>
        public decimal PurchasePrice { get; set; }

        /// <summary>
        /// Monthly rent paid while IsRented is set.
        /// </summary>
        public decimal MonthlyRent { get; set; }

        public int ehw { get; set; }
        public int ehx { get; set; }

        public ChargeKind State { get; set; } = ChargeKind.Idle;
        public string Location { get; set; }
        public string Destination { get; set; }
        public Guid? RunId { get; set; }
        public int RemainingMinutes { get; set; }
        public int ActiveMinutes { get; set; }
        public int TotalActiveMinutes { get; set; }
        public int TotalHours { get; set; }
        public int TurnaroundMinutes { get; set; }
        public int IdleMinutes { get; set; }
        public int MaintenanceMinutes { get; set; }

        public int CounterA { get; set; }
        public int CounterB { get; set; }
        public int CounterC { get; set; }
        public int CounterD { get; set; }
        public string PendingCheck { get; set; }

        /// <summary>
        /// Fuel burned per flying minute.
        /// </summary>
        public double BurnRate { get; set; }
        public double FuelUsed { get; set; }
        public decimal FuelCost { get; set; }
        public decimal NavigationCost { get; set; }

        /// <summary>
        /// Airport entry of the home base the aircraft was added at.
        /// </summary>
        public CodeEntry Profile { get; set; }

        public string PlayerName { get; set; }
        public string AirlineName { get; set; }
        public string CompanyName { get; set; }
        public string AirlineType { get; set; }
        public string Kind { get; set; }
        public int LeagueDivision { get; set; }
        public bool IsPrivateCompany { get; set; }
        public bool IsPlayerEliminated { get; set; }
        public decimal ManagerSalary { get; set; }
        public decimal ManagerMonthlyExpense { get; set; }
        public int CaptainRate { get; set; }
        public int FirstOfficerRate { get; set; }
        public int MechanicRate { get; set; }
        public int CeoRate { get; set; }
        public decimal SalaryMultiplier { get; set; } = 1m;
        public decimal CostMultiplier { get; set; } = 1m;
        public string ReleaseNotesPerks { get; set; }

        /// <summary>
        /// Hangar time of a check: A 8 h, B 24 h, C 10 days, D 30 days; an unknown check takes 0.
        /// </summary>
        public int GetCheckHours(string check)
        {
            if (check == StringTable.cnl()) return 8;
            if (check == StringTable.cnm()) return 24;
            if (check == StringTable.cnn()) return 240;
            if (check == StringTable.cno()) return 720;
            return 0;
        }

        /// <summary>
        /// Daily cost of managing one role's staff: the role's hourly rate for an 8-hour day. The
        /// role is its translated name as the receipt lists it; an unknown role costs 0.
        /// </summary>
        public decimal GetDailyEmployeeManagementCost(string role)
        {
            int rate = role == LocalizationManager.T("release_notes_dialog.role_captain") ? CaptainRate
                : role == LocalizationManager.T("release_notes_dialog.role_first_officer") ? FirstOfficerRate
                : role == LocalizationManager.T("release_notes_dialog.role_mechanic") ? MechanicRate
                : role == LocalizationManager.T("release_notes_dialog.role_ceo") ? CeoRate
                : 0;
            return rate * 8m;
        }
    }
}
