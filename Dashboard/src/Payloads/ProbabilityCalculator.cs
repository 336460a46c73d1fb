using System;
using System.Linq;

namespace Payloads
{
    /// <summary>
    /// The gravity model behind observed route demand: two cities attract passengers in proportion
    /// to the product of their masses.
    /// </summary>
    public static class ProbabilityCalculator
    {
        private const double PassengersPerMass = 10.0;
        private const double AnnualGrowth = 0.02;

        /// <summary>
        /// One-way passengers per day between the two cities. A city's mass is its size class
        /// weight relative to the mean weight of all loaded cities, times the square root of its
        /// weight, times 1 plus the mean of its metrics / 100. Demand grows 2% a year from the
        /// base year, and LearningRate keeps that share of the figure fixed while the rest is
        /// drawn, so 0.9 gives a figure within ±10%.
        /// </summary>
        public static double ComputeAnnualRate(ItemProfile origin, ItemProfile destination, CalculationOptions options)
        {
            double mean = MeanStageWeight(options);
            double growth = Math.Pow(1.0 + AnnualGrowth, options.Year - options.BaseYear);
            double draw = options.LearningRate + (1.0 - options.LearningRate) * options.Random.Apply(0.0, 2.0);
            return PassengersPerMass * Mass(origin, mean) * Mass(destination, mean) * growth * draw;
        }

        private static double Mass(ItemProfile city, double meanStageWeight)
        {
            double metrics = city.Metrics != null && city.Metrics.Count > 0 ? city.Metrics.Values.Average() / 100.0 : 0.0;
            return StageWeight(city.Tier) / meanStageWeight * Math.Sqrt(Math.Max(0.0, city.BaseValue)) * (1.0 + metrics);
        }

        /// <summary>
        /// Mean size class weight over the loaded cities; 1 (Medium) when none are counted.
        /// </summary>
        private static double MeanStageWeight(CalculationOptions options)
        {
            int count = options.StageCounts?.Values.Sum() ?? 0;
            if (count <= 0)
            {
                return 1.0;
            }
            return options.StageCounts.Sum(x => StageWeight(x.Key) * x.Value) / count;
        }

        private static double StageWeight(Stage stage)
        {
            switch (stage)
            {
                case Stage.Tiny: return 0.25;
                case Stage.VerySmall: return 0.5;
                case Stage.Small: return 0.75;
                case Stage.Large: return 1.5;
                case Stage.VeryLarge: return 2.0;
                case Stage.Huge: return 3.0;
                default: return 1.0;
            }
        }
    }
}
