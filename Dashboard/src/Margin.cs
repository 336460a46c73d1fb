namespace Dashboard
{
    /// <summary>
    /// Seat layout of an aircraft: the seats in each of the four tiers.
    /// </summary>
    public class Margin
    {
        public Margin(int tierA, int tierB, int tierC, int tierD)
        {
            TierA = tierA;
            TierB = tierB;
            TierC = tierC;
            TierD = tierD;
        }

        public int TierA { get; }
        public int TierB { get; }
        public int TierC { get; }
        public int TierD { get; }

        public int TotalCapacity => TierA + TierB + TierC + TierD;
    }
}
