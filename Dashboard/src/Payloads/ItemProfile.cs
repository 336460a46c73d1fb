using System.Collections.Generic;

namespace Payloads
{
    /// <summary>
    /// One city of the demand model: its name, country (Subcategory), continent (Region), size
    /// class, weight and its metrics (indices from 0 to 100, keyed by metric name).
    /// </summary>
    public class ItemProfile
    {
        public ItemProfile(string productName, string category, string subcategory, string region, Stage tier, double baseValue, IDictionary<string, int> metrics)
        {
            ProductName = productName;
            Category = category;
            Subcategory = subcategory;
            Region = region;
            Tier = tier;
            BaseValue = baseValue;
            Metrics = metrics;
        }

        public string ProductName { get; }
        public string Category { get; }
        public string Subcategory { get; }
        public string Region { get; }
        public Stage Tier { get; }
        public double BaseValue { get; }
        public IDictionary<string, int> Metrics { get; }
    }
}
