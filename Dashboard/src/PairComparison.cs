using System;

namespace Dashboard
{
    /// <summary>
    /// A route between two airports; Similarity is its great-circle distance in km.
    /// </summary>
    public class PairComparison
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public CodeEntry First { get; set; }
        public CodeEntry Second { get; set; }
        public double Similarity { get; set; }

        /// <summary>
        /// The route's status is the continent it departs from; null without an origin.
        /// </summary>
        public string ResolveStatus()
        {
            return First?.Continent;
        }
    }
}
