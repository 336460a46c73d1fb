namespace Dashboard
{
    /// <summary>
    /// One airport of the airport table (ProfileStore). Iata and Code hold its IATA code, Region is
    /// the region it is listed under; UtcOffset is its UTC offset in hours (fractional where the zone
    /// is), UtcOffsetHours the whole hours.
    /// </summary>
    public class CodeEntry
    {
        public string Iata { get; set; }
        public string Code { get; set; }
        public string Icao { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Continent { get; set; }
        public string Region { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double UtcOffset { get; set; }
        public int UtcOffsetHours { get; set; }

        /// <summary>
        /// Share of the airport's passengers in each fare tier.
        /// </summary>
        public decimal Tier1Weight { get; set; }
        public decimal Tier2Weight { get; set; }
        public decimal Tier3Weight { get; set; }
    }
}
