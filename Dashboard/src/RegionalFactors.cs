using System.Collections.Generic;
using StringDecoding;

namespace Dashboard
{
    public static class RegionalFactors
    {
        // Airspace of the route's status region: below 1 where routings are longer or slower.
        // The keys are the statuses BillingCalculator prices fuel by; cjg is the default status.
        private static readonly Dictionary<string, double> regionFactors = new()
        {
            { StringTable.dye(), 0.97 },
            { StringTable.cjh(), 0.96 },
            { StringTable.cji(), 0.99 },
            { StringTable.cjl(), 1.0 },
            { StringTable.cjm(), 0.98 },
            { StringTable.cjk(), 0.97 },
            { StringTable.cjg(), 1.0 }
        };

        /// <summary>
        /// Speed factors of a route in a month: the region's factor, raised or lowered
        /// by the season's wind, 4% from December to February, 1% from June to August and
        /// 2% otherwise. An unknown status counts as 1. Example: factor 0.97 in January gives
        /// (1.0088, 0.9312).
        /// </summary>
        public static (double, double) GetRegionFactors(string status, int month)
        {
            if (string.IsNullOrWhiteSpace(status) || !regionFactors.TryGetValue(status, out double region))
            {
                region = 1.0;
            }
            double wind = (month == 12 || month <= 2) ? 0.04 : (month >= 6 && month <= 8) ? 0.01 : 0.02;
            return (region * (1.0 + wind), region * (1.0 - wind));
        }
    }
}
