/*
 * Describes one timed run, deriving an end time and a return time from a start time, a duration in
 * hours and two UTC offsets. Initialize removes the first entry's offset from the start, adds the
 * hours and the turnaround minutes, then applies the second entry's offset. The offset-free
 * intermediate times are kept privately and exposed through the Get methods. Hours are either
 * passed in or computed from the comparison's similarity, the offer's speed and a regional factor.
 */
using System;
using StringDecoding;

namespace Dashboard
{
    public class SimulationRun
    {
        public Guid Id
        {
            get => id; set => id = value;
        }

        public PairComparison Config
        {
            get => config; set => config = value;
        }

        public Contract Region
        {
            get => region; set => region = value;
        }

        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }
        public DateTime ReturnTime { get; private set; }
        private DateTime BaseTime { get; set; }
        private DateTime ShiftedTime { get; set; }
        private DateTime ShiftedEndTime { get; set; }

        public bool IsClosed
        {
            get => isClosed; set => isClosed = value;
        }

        public bool IsReverse
        {
            get => isReverse; set => isReverse = value;
        }

        public double Hours { get; private set; }

        public bool IsPrimary
        {
            get => isPrimary; set => isPrimary = value;
        }

        public bool IsLocked
        {
            get => isLocked; set => isLocked = value;
        }

        public string Name
        {
            get => name; set => name = value;
        }

        public Guid? ParentKey
        {
            get => parentKey; set => parentKey = value;
        }

        public Guid Token
        {
            get => token; set => token = value;
        }

        public DateTime? ExpiresAt
        {
            get => expiresAt; set => expiresAt = value;
        }

        private Guid id = Guid.NewGuid();
        private PairComparison config;
        private Contract region;
        private bool isClosed;
        private bool isReverse;
        private bool isPrimary;
        private bool isLocked;
        /// <summary>
        /// The default name comes from StringTable.cjn(), and Id and Token are fresh Guids for each
        /// instance.
        /// </summary>
        private string name = StringTable.cjn();
        private Guid? parentKey;
        private Guid token = Guid.NewGuid();
        private DateTime? expiresAt;

        public SimulationRun(PairComparison comparison, Contract contract, DateTime start, bool primary = false)
        {
            Initialize(comparison, contract, start, null, primary);
        }

        public SimulationRun(PairComparison comparison, Contract contract, DateTime start, double hours, bool primary = false)
        {
            Initialize(comparison, contract, start, hours, primary);
        }

        /// <summary>
        /// Example: start 10:00, First offset +2, Hours 3, Second offset -5, turnaround 45 min.
        /// This gives base 08:00, base end 11:00, EndTime 06:00, base return 11:45 and ReturnTime
        /// 06:45. StartTime keeps the start as given. A null comparison or entry counts as offset
        /// 0, and a null offer as zero turnaround.
        /// </summary>
        private void Initialize(PairComparison comparison, Contract contract, DateTime start, double? hours, bool primary)
        {
            Config = comparison;
            Region = contract;
            IsPrimary = primary;
            DateTime baseStart = RemoveOffset(start, comparison?.First);
            Hours = hours ?? ComputeHours(comparison, contract, start, primary);
            DateTime baseEnd = baseStart.AddHours(Hours);
            StartTime = start;
            EndTime = ApplyOffset(baseEnd, comparison?.Second);
            DateTime baseReturn = baseEnd.AddMinutes(contract?.Offer?.TurnaroundTime ?? 0);
            ReturnTime = ApplyOffset(baseReturn, comparison?.Second);
            BaseTime = baseStart;
            ShiftedTime = baseEnd;
            ShiftedEndTime = baseReturn;
            IsClosed = false;
            IsReverse = false;
        }

        /// <summary>
        /// Returns 0 when the comparison or the offer is missing. Otherwise it divides Similarity
        /// by Speed times a regional factor chosen from the comparison's status and the unadjusted
        /// start's month. Primary runs use the lowered factor and others the raised one; for
        /// example 600 / (200 × 1.5) gives 2 hours.
        /// </summary>
        private double ComputeHours(PairComparison comparison, Contract contract, DateTime start, bool primary)
        {
            if (comparison == null || contract?.Offer == null)
            {
                return 0;
            }

            double rate = contract.Offer.Speed;
            (double raisedFactor, double loweredFactor) = RegionalFactors.GetRegionFactors(comparison.ResolveStatus(), start.Month);
            double factor = primary ? rate * loweredFactor : rate * raisedFactor;
            return comparison.Similarity / factor;
        }

        /// <summary>
        /// A positive offset moves the time later, and RemoveOffset subtracts the same amount.
        /// </summary>
        private DateTime ApplyOffset(DateTime time, CodeEntry entry)
            => time.AddHours(entry?.UtcOffset ?? 0);

        private DateTime RemoveOffset(DateTime time, CodeEntry entry)
            => time.AddHours(-(entry?.UtcOffset ?? 0));

        public DateTime GetBaseTime()
            => BaseTime;

        public DateTime GetShiftedTime()
            => ShiftedTime;

        public DateTime GetShiftedEndTime()
            => ShiftedEndTime;
    }
}
