/*
 * A plain settings holder for a simulation. It carries a generated key, a comparison and contract,
 * a label, durations, a start date, active weekdays, and many optional money, count, ratio and
 * bound values. It only stores these values; nothing here validates, relates or derives them.
 */
using System;
using System.Collections.Generic;

namespace Dashboard
{
    public class SimulationOptions
    {
        public Guid Key
        {
            get => key; set => key = value;
        }

        public PairComparison Config
        {
            get => config; set => config = value;
        }

        public Contract Region
        {
            get => region; set => region = value;
        }

        public string Label
        {
            get => label; set => label = value;
        }

        public TimeSpan Duration
        {
            get => duration; set => duration = value;
        }

        public TimeSpan? OptionalDuration
        {
            get => optionalDuration; set => optionalDuration = value;
        }

        public DateTime? StartDate
        {
            get => startDate; set => startDate = value;
        }

        public List<DayOfWeek> ActiveDays
        {
            get => activeDays; set => activeDays = value;
        }

        public decimal? Budget
        {
            get => budget; set => budget = value;
        }

        public double? Ratio
        {
            get => ratio; set => ratio = value;
        }

        public FareCalculator.DistanceBand? Category
        {
            get => category; set => category = value;
        }

        public decimal? MinCost
        {
            get => minCost; set => minCost = value;
        }

        public decimal? MaxCost
        {
            get => maxCost; set => maxCost = value;
        }

        public decimal? ReserveAmount
        {
            get => reserveAmount; set => reserveAmount = value;
        }

        public decimal? CostCap
        {
            get => costCap; set => costCap = value;
        }

        public decimal? CostFloor
        {
            get => costFloor; set => costFloor = value;
        }

        public int? MinCount
        {
            get => minCount; set => minCount = value;
        }

        public int? MaxCount
        {
            get => maxCount; set => maxCount = value;
        }

        public int? StepCount
        {
            get => stepCount; set => stepCount = value;
        }

        public int? RetryCount
        {
            get => retryCount; set => retryCount = value;
        }

        public int? BatchSize
        {
            get => batchSize; set => batchSize = value;
        }

        public int? TimeoutSeconds
        {
            get => timeoutSeconds; set => timeoutSeconds = value;
        }

        public decimal? Tolerance
        {
            get => tolerance; set => tolerance = value;
        }

        public string Notes
        {
            get => notes; set => notes = value;
        }

        public double? Weight
        {
            get => weight; set => weight = value;
        }

        public decimal? Threshold
        {
            get => threshold; set => threshold = value;
        }

        public decimal? LowerBound
        {
            get => lowerBound; set => lowerBound = value;
        }

        public decimal? UpperBound
        {
            get => upperBound; set => upperBound = value;
        }

        /// <summary>
        /// Each instance gets a new random Guid unless Key is set afterwards.
        /// </summary>
        private Guid key = Guid.NewGuid();
        private PairComparison config;
        /// <summary>
        /// Config and Region are reference values left null until assigned.
        /// </summary>
        private Contract region;
        private string label;
        /// <summary>
        /// Duration is non-nullable and defaults to TimeSpan.Zero. OptionalDuration and StartDate
        /// default to null, so callers must check HasValue before reading them.
        /// </summary>
        private TimeSpan duration;
        private TimeSpan? optionalDuration;
        private DateTime? startDate;
        /// <summary>
        /// ActiveDays starts as an empty list, not null, so days can be added at once; the setter
        /// still accepts null.
        /// </summary>
        private List<DayOfWeek> activeDays = new List<DayOfWeek>();
        /// <summary>
        /// Every nullable number and the band value default to null, which lets callers tell an
        /// unset value from zero.
        /// </summary>
        private decimal? budget;
        private double? ratio;
        private FareCalculator.DistanceBand? category;
        /// <summary>
        /// Paired limits are stored independently: MinCost and MaxCost, CostFloor and CostCap,
        /// MinCount and MaxCount, LowerBound and UpperBound. No order between them is checked here.
        /// </summary>
        private decimal? minCost;
        private decimal? maxCost;
        private decimal? reserveAmount;
        private decimal? costCap;
        private decimal? costFloor;
        private int? minCount;
        private int? maxCount;
        private int? stepCount;
        private int? retryCount;
        /// <summary>
        /// BatchSize, RetryCount, StepCount and TimeoutSeconds accept any int, including zero or
        /// negative values.
        /// </summary>
        private int? batchSize;
        private int? timeoutSeconds;
        private decimal? tolerance;
        /// <summary>
        /// Label and Notes default to null rather than an empty string.
        /// </summary>
        private string notes;
        private double? weight;
        private decimal? threshold;
        private decimal? lowerBound;
        private decimal? upperBound;
    }
}
