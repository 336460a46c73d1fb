namespace Dashboard
{
    /// <summary>
    /// An aircraft type on offer, one row of the offers table (AppConfig.Offers). RentPrice is the
    /// monthly rent (charged when renting and then every month), TotalPurchasePrice the price of
    /// buying it.
    /// </summary>
    public class ContractOffer
    {
        public string Name { get; set; }
        public string Manufacturer { get; set; }

        /// <summary>
        /// Seats.
        /// </summary>
        public int Capacity { get; set; }

        /// <summary>
        /// Range in km.
        /// </summary>
        public int Range { get; set; }

        /// <summary>
        /// Cruise speed in km/h.
        /// </summary>
        public double Speed { get; set; }

        public long RentPrice { get; set; }
        public long TotalPurchasePrice { get; set; }

        /// <summary>
        /// Minutes on the ground between two flights.
        /// </summary>
        public int TurnaroundTime { get; set; }

        /// <summary>
        /// Fuel burned per flying minute (kg).
        /// </summary>
        public double FuelBurn { get; set; }

        /// <summary>
        /// Daily crew rates for the weekly cost estimate.
        /// </summary>
        public int FlightCrewRate { get; set; }
        public int CabinCrewRate { get; set; }

        /// <summary>
        /// Flight hours after which the A to D checks fall due, and what each check costs.
        /// </summary>
        public int ThresholdA { get; set; }
        public int ThresholdB { get; set; }
        public int ThresholdC { get; set; }
        public int ThresholdD { get; set; }
        public int CostA { get; set; }
        public int CostB { get; set; }
        public int CostC { get; set; }
        public int CostD { get; set; }

        public decimal GrossDailyProfit { get; set; }
        public decimal NetDailyProfit { get; set; }
        public decimal InflationPercent { get; set; }
        public decimal TotalCashGenerated { get; set; }
        public int FinalPosition { get; set; }
        public int FilledSeats { get; set; }
        public int TotalSeats { get; set; }

        public int CaptainRate { get; set; }
        public int FirstOfficerRate { get; set; }
        public int MechanicRate { get; set; }
        public int CeoRate { get; set; }
        public decimal CaptainSalary { get; set; }
        public decimal FirstOfficerSalary { get; set; }
        public decimal MechanicSalary { get; set; }
        public decimal CeoSalary { get; set; }

        /// <summary>
        /// The type's name, as log lines show the offer.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
