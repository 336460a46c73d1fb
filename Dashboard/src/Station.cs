namespace Dashboard
{
    /// <summary>
    /// An airport as the destination picker lists it.
    /// </summary>
    public class Station
    {
        public string IataCode { get; set; }
        public string Icao { get; set; }
        public string City { get; set; }
        public string Name { get; set; }
    }
}
