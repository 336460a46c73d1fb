namespace Dashboard
{
    /// <summary>
    /// The settlement of one flown run (FeeCalculator.RecordResult). The four classes, from
    /// economy to first, are Units/Bonus/Extra/Reserve (passengers), Premium/Tax/Levy/Duty
    /// (ticket prices) and UnitPremium/BonusPremium/ExtraPremium/ReservePremium (revenue).
    /// </summary>
    public class CalculationResult
    {
        public FareCalculator.DistanceBand Band { get; set; }

        /// <summary>
        /// Yearly round-trip demand of the route.
        /// </summary>
        public int BaseFee { get; set; }

        /// <summary>
        /// Runs on the same route that day, which share the demand.
        /// </summary>
        public int Surcharge { get; set; }

        /// <summary>
        /// This run's share of the day's one-way demand.
        /// </summary>
        public decimal Commission { get; set; }

        /// <summary>
        /// Load factor: seats filled / seats, from 0 to 1.
        /// </summary>
        public double Rate { get; set; }

        /// <summary>
        /// The route's fare (FeeCalculator.GetRate), which the class prices multiply.
        /// </summary>
        public decimal Amount { get; set; }

        public decimal Premium { get; set; }
        public decimal Tax { get; set; }
        public decimal Levy { get; set; }
        public decimal Duty { get; set; }

        public int Units { get; set; }
        public int Bonus { get; set; }
        public int Extra { get; set; }
        public int Reserve { get; set; }

        public decimal UnitPremium { get; set; }
        public decimal BonusPremium { get; set; }
        public decimal ExtraPremium { get; set; }
        public decimal ReservePremium { get; set; }

        public decimal TotalPremium => UnitPremium + BonusPremium + ExtraPremium + ReservePremium;
        public int TotalUnits => Units + Bonus + Extra + Reserve;
    }
}
