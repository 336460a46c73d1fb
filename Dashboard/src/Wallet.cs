/*
 * Keeps a wallet's state: a BigInteger coin balance, many numeric and list properties each backed
 * by a private field, an access map and the contracts the wallet holds. Purchases call TrySpend
 * first. Only when the balance covers the price does ContractFactory build the contract,
 * FeeCalculator set its fees from the offer's capacity, and the contract get added to Contracts
 * and logged. Cancel subtracts an amount and Restore adds one, and both drop the contract.
 * EstimateCostOwed and EstimateCostSaved share one estimator that matches Contracts against the
 * Events list over seven days starting at Calendar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text.Json;
using System.Windows.Forms;
using FontAwesome.Sharp;


namespace Dashboard
{
    public class Wallet
    {
        public String Code
        {
            get => code;
            set
            {
                code = value;
            }
        }


        public String DisplayName
        {
            get => displayName;
            set
            {
                displayName = value;
            }
        }

        public String Region
        {
            get => region;
            set
            {
                region = value;
            }
        }

        public String Phone
        {
            get => phone;
            set
            {
                phone = value;
            }
        }
        public String Address
        {
            get => address;
            set
            {
                address = value;
            }
        }
        /// <summary>
        /// InitialCoins defaults to 500,000,000 while Coins starts at 0, and no code in this class
        /// copies one into the other.
        /// </summary>
        public BigInteger InitialCoins { get => initialCoins; set => initialCoins = value; }
        public BigInteger Coins { get => coins; set => coins = value; }
        public bool IsActive { get => isActive; set => isActive = value; }
        public int Level { get => level; set => level = value; }
        public SimulatedClock Calendar { get => calendar; set => calendar = value; }
        public BigInteger Deposits { get => deposits; set => deposits = value; }
        public BigInteger Winnings { get => winnings; set => winnings = value; }
        public int Rank { get => rank; set => rank = value; }
        public double Rating { get => rating; set => rating = value; }
        public BigInteger Bonus { get => bonus; set => bonus = value; }
        public decimal Weight { get => weight; set => weight = value; }
        public List<int> Scores { get => scores; set => scores = value; }
        public List<int> Streaks { get => streaks; set => streaks = value; }
        public double Fee { get => fee; set => fee = value; }
        public decimal Rent { get => rent; set => rent = value; }
        public decimal Salary { get => salary; set => salary = value; }
        public decimal Budget { get => budget; set => budget = value; }
        public decimal Reserve { get => reserve; set => reserve = value; }
        public decimal Loan { get => loan; set => loan = value; }
        public int Wins { get => wins; set => wins = value; }
        public int Losses { get => losses; set => losses = value; }
        public int Draws { get => draws; set => draws = value; }
        public decimal Fees { get => fees; set => fees = value; }
        public decimal Credit { get => credit; set => credit = value; }
        public decimal Debt { get => debt; set => debt = value; }
        public Dictionary<String, int> Counters { get => counters; set => counters = value; }
        public Dictionary<String, decimal> Prices { get => prices; set => prices = value; }
        /// <summary>
        /// The default dictionary compares user keys case-insensitively, but a dictionary assigned
        /// through this setter keeps whatever comparer it was built with.
        /// </summary>
        public Dictionary<String, AccessLevel> Access { get => access; set => access = value; }
        /// <summary>
        /// None is the first member, so it has value 0 and is the enum's default.
        /// </summary>
        public enum AccessLevel
        {
            None, Viewer, Editor, Owner, Admin, Domestic, Continental, Preferred, Premium
        }
        public BigInteger Reserved { get => reserved; set => reserved = value; }

        public CodeEntry LoadProfile()
        {
            // Passes DisplayName as the lookup key to ProfileStore.FindByCode and returns its
            // result unchanged.
            return ProfileStore.FindByCode(DisplayName);
        }

        /// <summary>
        /// Resolves in a fixed order: a blank user gets None, an explicit Access entry wins even
        /// when it is None, a case-insensitive match with DisplayName gets Owner, and anything else
        /// gets None. Example: with Access empty and DisplayName "alpha", user "ALPHA" gets Owner.
        /// </summary>
        public AccessLevel GetAccess(String user)
        {
            if (String.IsNullOrWhiteSpace(user))
            {
                return AccessLevel.None;
            }

            AccessLevel level;
            // The null check is needed because the Access setter accepts null.
            if (Access != null && Access.TryGetValue(user, out level))
            {
                return level;
            }

            if (!String.IsNullOrWhiteSpace(DisplayName) && String.Equals(DisplayName, user, StringComparison.OrdinalIgnoreCase))
            {
                return AccessLevel.Owner;
            }

            return AccessLevel.None;
        }

        public BigInteger Floor { get => floor; set => floor = value; }
        public List<PairComparison> Offers { get => offers; set => offers = value; }
        public List<SimulationRun> Events { get => events; set => events = value; }
        public List<SimulationOptions> Notices { get => notices; set => notices = value; }

        public int EstimateCostOwed()
        {
            return EstimateCost(true);
        }

        public int EstimateCostSaved()
        {
            return EstimateCost(false);
        }
        public List<Contract> Contracts { get => contracts; set => contracts = value; }

        /// <summary>
        /// Weekly cost estimate over seven simulated days starting at the calendar date, or today
        /// when no calendar is set. owed selects FlightCrewRate with the 10h daily and 50h weekly
        /// rest thresholds; otherwise CabinCrewRate with 11h and 55h. Returns 0 when there are no contracts.
        /// </summary>
        private int EstimateCost(bool owed)
        {
            int days = 7;
            // A null Calendar falls back to today. The window is inclusive, so it runs from
            // startDay through startDay plus six days.
            DateTime startDay = Calendar?.ToDateTime().Date ?? DateTime.Today;
            DateTime endDay = startDay.AddDays(days - 1);

            // With no contracts the result is 0, and Events is never examined.
            if (Contracts == null || Contracts.Count == 0)
                return 0;

            // Basit fallback
            if (Events == null || Events.Count == 0)
            {
                // Contracts with a null Offer count as 0. Example, owed with rates 100 and 50: sum
                // 150, share ceil(150 × 0.37) = ceil(55.5) = 56, result 206.
                int rateSum = Contracts.Sum(e => owed ? (e.Offer?.FlightCrewRate ?? 0) : (e.Offer?.CabinCrewRate ?? 0));
                int rateShare = (int)Math.Ceiling(rateSum * (owed ? 0.37 : 0.17));
                return rateSum + rateShare;
            }

            int totalTotal = 0;
            foreach (var e in Contracts)
            {
                // Contracts with no Offer or a non-positive rate add nothing to the total.
                if (e?.Offer == null) continue;
                int dailyF = owed ? e.Offer.FlightCrewRate : e.Offer.CabinCrewRate;
                if (dailyF <= 0) continue;

                int maxD = 0;
                int maxT = 0;
                double sumH = 0;

                for (DateTime current = startDay; current <= endDay; current = current.AddDays(1))
                {
                    // Picks the unlocked events whose Region is this contract and whose start
                    // falls on the current day. The whole Events list is filtered again for each
                    // day of each contract.
                    var acts = Events.Where(x => x != null && x.Region == e && !x.IsLocked && x.StartTime.Date == current).ToList();
                    if (acts.Count > 0)
                    {
                        int dayRate = 0;
                        bool isRollOver = false;
                        foreach (var act in acts)
                        {
                            double h = act.Hours;
                            if (h > 8) isRollOver = true;
                            int f = 0;
                            int t = 0;
                            // Surcharge tiers: over 12 hours adds 2 to the owed rate or 4 to the
                            // saved rate, and over 8 hours adds 1 or 2. dayRate keeps the highest
                            // adjusted rate among the day's events.
                            if (h > 12) { f = 2; t = 4; }
                            else if (h > 8) { f = 1; t = 2; }
                            
                            int adjustedRate = dailyF + (owed ? f : t);
                            if (adjustedRate > dayRate) dayRate = adjustedRate;
                        }

                        // Each event adds 0.75 hours of turnaround, so two 6-hour events count as
                        // 13.5 hours.
                        double totalHoursInDay = acts.Sum(x => x.Hours + 0.75); // Add ~45min turnaround per flight
                        sumH += totalHoursInDay;
                        double minRestHrs = owed ? 10.0 : 11.0;
                        // At least one check-in per active day. Example, owed with 6 h and 7 h
                        // events: (6.75 + 7.75) / 10 = 1.45, which rounds up to 2.
                        int dayCheckInTime = (int)Math.Ceiling(Math.Max(1, totalHoursInDay / minRestHrs));
                        // Any event over 8 hours forces at least two check-ins, even when the
                        // hours alone give one.
                        if (isRollOver) dayCheckInTime = Math.Max(dayCheckInTime, 2);
                        
                        int dailyTotal = dayRate * dayCheckInTime;
                        // maxD keeps the highest day total in the window, and maxT keeps the
                        // highest day rate. A rate can be peak without its day being the peak
                        // total.
                        if (dailyTotal > maxD) maxD = dailyTotal;
                        if (dayRate > maxT) maxT = dayRate;
                    }
                }
                double weeklyRestHrs = owed ? 50.0 : 55.0;
                // Uses all hours in the window. Example, owed with sumH = 120: 120 / 50 = 2.4,
                // which rounds up to 3 weekly check-ins.
                int weekCheckInTime = (int)Math.Ceiling(Math.Max(1, sumH / weeklyRestHrs));
                int weeklyTotal = maxT * weekCheckInTime;
                // A contract adds the larger of its peak daily total and its peak rate times
                // weekly check-ins. A contract with no events in the window adds max(0, 0) = 0.
                totalTotal += Math.Max(maxD, weeklyTotal);
            }
            double bufferPerc = owed ? 0.35 : 0.20;
            // The buffer rises by 10 points if any contract with an Offer has an unlocked event over 8
            // hours on any date, not only within the seven days. Example: total 100 owed with such
            // an event gives 100 + ceil(45) = 145.
            if (Contracts.Any(e => e?.Offer != null && Events.Any(x => x != null && x.Region == e && !x.IsLocked && x.Hours > 8))) bufferPerc += 0.10;
            // The base buffer is 35% for owed and 20% for saved, and the amount is rounded up.
            int bufAmt = (int)Math.Ceiling(totalTotal * bufferPerc);
            return totalTotal + bufAmt;
        }

        /// <summary>
        /// An amount equal to the balance succeeds and leaves Coins at 0. A larger amount returns
        /// false and changes nothing.
        /// </summary>
        public bool TrySpend(BigInteger amount)
        {
            if (Coins >= amount)
            {
                Coins -= amount;
                return true;
            }

            return false;
        }

        public bool TryBuyStandard(ContractOffer offer, String name)
        {
            // Charges the standard price TotalPurchasePrice. The contract is built, priced and added only after
            // payment succeeds; a failed payment leaves the wallet unchanged.
            if (TrySpend(new BigInteger(offer.TotalPurchasePrice)))
            {
                // The factory receives this wallet along with the offer and name.
                Contract contract = ContractFactory.Create(this, offer, name);

                // A negative or missing Capacity is clamped to 0 before it becomes the margin.
                int capacity = Math.Max(0, offer?.Capacity ?? 0);
                // Only the first Margin argument carries a value, taken from the clamped capacity,
                // and the other three are 0.
                FeeCalculator.SetAdjustedFees(contract, new Margin(capacity, 0, 0, 0));

                Contracts.Add(contract);

                // The log entry is a prefix from StringTable followed by the contract Id.
                FileLogger.Log(StringDecoding.StringTable.dyv() + contract.Id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same flow as the standard purchase but charged at RentPrice, and the contract is flagged with
        /// IsRented.
        /// </summary>
        public bool TryBuyPremium(ContractOffer offer, String name)
        {
            if (TrySpend(new BigInteger(offer.RentPrice)))
            {
                Contract contract = ContractFactory.Create(this, offer, name);

                int capacity = Math.Max(0, offer?.Capacity ?? 0);
                FeeCalculator.SetAdjustedFees(contract, new Margin(capacity, 0, 0, 0));

                // IsRented is set after fees are calculated and before the contract is stored.
                contract.IsRented = true;

                Contracts.Add(contract);

                FileLogger.Log(StringDecoding.StringTable.dyw() + contract.Id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the purchases, Cancel does not check the balance, so Coins can go negative. The
        /// decimal amount is truncated toward zero when it is converted to BigInteger.
        /// </summary>
        public void Cancel(Contract contract, decimal amount)
        {
            Coins -= new BigInteger(amount);
            // Remove's result is ignored, so the coins are adjusted even if the contract was not
            // in the list.
            Contracts.Remove(contract);
            FileLogger.Log(StringDecoding.StringTable.dyx() + contract.Id);
        }

        public void Restore(Contract contract, decimal amount)
        {
            // Adds the truncated amount back to Coins. As in Cancel, the contract is removed and
            // the change is logged whether or not it was present.
            Coins += new BigInteger(amount);
            Contracts.Remove(contract);
            FileLogger.Log(StringDecoding.StringTable.dyy() + contract.Id);
        }

        private String code;
        private String displayName;
        private String region;
        private String phone;
        private String address;
        private BigInteger initialCoins = (BigInteger)500_000_000;
        private BigInteger coins = 0;
        private BigInteger floor = -1_000_000;
        private bool isActive = false;
        private int level = 0;
        /// <summary>
        /// Calendar is created up front, so EstimateCost uses it unless it has been set to null.
        /// </summary>
        SimulatedClock calendar = new SimulatedClock();
        private BigInteger deposits = 0;
        private BigInteger winnings = 0;
        private int rank = 0;
        private double rating = 0;
        private BigInteger bonus;
        private decimal weight = 0;
        private List<int> scores = new List<int>();
        private List<int> streaks = new List<int>();
        private Dictionary<String, int> counters = new Dictionary<String, int>();
        private Dictionary<String, decimal> prices = new Dictionary<String, decimal>();
        /// <summary>
        /// The case-insensitive comparer lets GetAccess find entries regardless of how the user
        /// name is cased.
        /// </summary>
        private Dictionary<String, AccessLevel> access = new Dictionary<String, AccessLevel>(StringComparer.OrdinalIgnoreCase);
        private double fee = 0;
        private decimal rent = 0;
        private decimal salary = 0;
        private decimal budget = 0;
        private decimal reserve = 0;
        private decimal loan = 0;
        private int wins;
        private int losses;
        private int draws = 0;
        private decimal fees = 0;
        private decimal credit = 0;
        private decimal debt = 0;
        BigInteger reserved = 0;
        private List<PairComparison> offers = new List<PairComparison>();
        private List<SimulationRun> events = new List<SimulationRun>();
        private List<SimulationOptions> notices = new List<SimulationOptions>();
        /// <summary>
        /// Contracts starts empty, so purchases can add to it without a null check unless the
        /// setter assigns null.
        /// </summary>
        private List<Contract> contracts = new List<Contract>();
    }
}
