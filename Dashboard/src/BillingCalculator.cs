/*
 * Computes a wallet's monthly charges and closes each billing period, writing each step to
 * FileLogger. AccrueCharges totals winnings, bonus, contract, staffing and overhead charges,
 * deducts them from the simulation's coins and keeps the operating and full totals in static
 * fields. CloseBillingPeriod then reads those fields to compute an adjustment, publishes a
 * PeriodSummary and resets the wallet's period fields. SettleAccruals weighs the values those two
 * methods appended to Streaks and Scores and levies part of any surplus. ComputePrimaryCharge and
 * ComputeSecondaryCharge stand apart, returning weighted regional rates with a date-seeded
 * variation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using StringDecoding;

namespace Dashboard
{
    public static class BillingCalculator
    {
        /// <summary>
        /// Filled only by CloseBillingPeriod: FixedCharge carries the wallet's Debt, VariableCharge
        /// the average contract usage, ItemCount the Losses count read before the reset, and
        /// TotalCharge the full total from the latest AccrueCharges.
        /// </summary>
        public sealed class PeriodSummary
        {
            public System.DateTime PeriodStart { get; init; }
            public System.Numerics.BigInteger TotalCharge { get; init; }
            public decimal AverageRatio { get; init; }
            public int ItemCount { get; init; }
            public decimal FixedCharge { get; init; }
            public decimal VariableCharge { get; init; }
            public decimal Adjustment { get; init; }
        }

        /// <summary>
        /// Result of ComputePointAllocation; FirstTierCount plus SecondTierCount always equals
        /// TotalCount, and Amount is their weighted charge.
        /// </summary>
        private class PointAllocation
        {
            public int TotalCount { get; set; }
            public int FirstTierCount { get; set; }
            public int SecondTierCount { get; set; }
            public BigInteger Amount { get; set; }
        }

        /// <summary>
        /// Default weight of the primary charge; with SecondaryWeight's 0.7 the defaults add up to
        /// 1.0, but both are public and can be changed.
        /// </summary>
        public static double PrimaryWeight = 0.3;
        /// <summary>
        /// Set by CloseBillingPeriod and cleared by TakePendingSnapshot or ResetTotals, always
        /// under syncRoot.
        /// </summary>
        private static PeriodSummary pendingSummary;
        /// <summary>
        /// Full period total including fixed costs, written by AccrueCharges and read into the
        /// summary by CloseBillingPeriod.
        /// </summary>
        private static BigInteger lastPeriodTotal = BigInteger.Zero;
        /// <summary>
        /// Total before fixed costs from the latest AccrueCharges; CloseBillingPeriod subtracts it
        /// to get the adjustment, so it holds a stale or zero value if accrual did not run first.
        /// </summary>
        private static BigInteger lastOperatingCharges = BigInteger.Zero;
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Keys not found here fall back to a factor of 1.0 in ComputePrimaryCharge, the same as
        /// the entry for StringTable.cjg().
        /// </summary>
        private static readonly Dictionary<string, double> primaryRegionFactors = new()
        {
            { StringTable.dye(), 1.11 },
            { StringTable.cjh(), 1.1 },
            { StringTable.cji(), 1.04 },
            { StringTable.cjl(), 0.98 },
            { StringTable.cjm(), 1.01 },
            { StringTable.cjk(), 1.07 },
            { StringTable.cjg(), 1.0 }
        };
        public static double SecondaryWeight = 0.7;
        private static readonly Dictionary<string, double> secondaryRegionFactors = new()
        {
            { StringTable.dye(), 1.08 },
            { StringTable.cjh(), 1.12 },
            { StringTable.cji(), 1.04 },
            { StringTable.cjl(), 1.02 },
            { StringTable.cjm(), 1.01 },
            { StringTable.cjk(), 1.01 },
            { StringTable.cjg(), 1.0 }
        };

        /// <summary>
        /// Seeds Random with the date packed as Year*10000 + Month*100 + Day, so day 7 of month 3
        /// of year Y seeds Y*10000 + 307 and a given date gives the same sample on each call; the
        /// result lies in [0.99, 1.01).
        /// </summary>
        private static double PrimaryDailyVariation(DateTime date)
        {
            Random random = new Random(date.Year * 10000 + date.Month * 100 + date.Day);
            double sample = random.NextDouble();
            return 0.99 + sample * 0.02;
        }

        /// <summary>
        /// Blank or whitespace regions use the StringTable.cjg() key; the result is PrimaryWeight
        /// times the region factor times the daily variation, e.g. 0.3 * 1.1 * 1.0 = 0.33.
        /// </summary>
        public static double ComputePrimaryCharge(string region, DateTime date)
        {
            if (string.IsNullOrWhiteSpace(region))
            {
                region = StringTable.cjg();
            }
            if (!primaryRegionFactors.TryGetValue(region, out var factor))
            {
                factor = 1.0;
            }
            double variation = PrimaryDailyVariation(date);
            return PrimaryWeight * factor * variation;
        }

        /// <summary>
        /// Same steps as ComputePrimaryCharge, but with SecondaryWeight, the secondary factor table
        /// and SecondaryDailyVariation; an unknown region gets factor 1.0, e.g. 0.7 * 1.0 * 1.0 =
        /// 0.7.
        /// </summary>
        public static double ComputeSecondaryCharge(string region, DateTime date)
        {
            if (string.IsNullOrWhiteSpace(region))
            {
                region = StringTable.cjg();
            }
            if (!secondaryRegionFactors.TryGetValue(region, out var factor))
            {
                factor = 1.0;
            }
            double variation = SecondaryDailyVariation(date);
            return SecondaryWeight * factor * variation;
        }

        private static double SecondaryDailyVariation(DateTime date)
        {
            Random random = new Random(date.Year * 10000 + date.Month * 100 + date.Day);
            double sample = random.NextDouble();
            return 0.99 + sample * 0.02;
        }

        /// <summary>
        /// Hands out the summary published by CloseBillingPeriod once and clears it, so a second
        /// call returns false until the next period closes.
        /// </summary>
        public static bool TakePendingSnapshot(out PeriodSummary summary)
        {
            lock (syncRoot)
            {
                if (pendingSummary == null)
                {
                    summary = null;
                    return false;
                }
                summary = pendingSummary;
                pendingSummary = null;
                return true;
            }
        }

        /// <summary>
        /// Clears both stored totals and any untaken summary together under the lock.
        /// </summary>
        public static void ResetTotals()
        {
            lock (syncRoot)
            {
                lastPeriodTotal = BigInteger.Zero;
                lastOperatingCharges = BigInteger.Zero;
                pendingSummary = null;
            }
        }

        /// <summary>
        /// Totals the period's charges into a BigInteger, subtracts them from
        /// AppState.Simulation.Coins before fixed costs are added, then records both totals for
        /// CloseBillingPeriod and appends the clamped full total to wallet.Scores.
        /// </summary>
        public static void AccrueCharges(Wallet wallet)
        {
            FileLogger.Log(StringTable.dwd());
            BigInteger total = BigInteger.Zero;
            if (wallet.Winnings > 0)
            {
                // The BigInteger constructor drops the fraction of the weighted decimal, so 1234.9
                // adds 1234.
                decimal weighted = (decimal)wallet.Winnings * wallet.Weight;
                FileLogger.Log(StringTable.dwe() + weighted.ToString(StringTable.cmt()));
                total += new BigInteger(weighted);
            }
            if (wallet.Winnings > 0)
            {
                // The bonus is capped at the current Winnings and taken out of them, so Winnings
                // never goes below zero here.
                BigInteger bonus = wallet.Bonus;
                if (bonus > wallet.Winnings) bonus = wallet.Winnings;
                wallet.Winnings -= bonus;
                FileLogger.Log(StringTable.dwf() + bonus.ToString(StringTable.cmt()));
                total += bonus;
            }
            // staffCount and savedCount stay 0 when there are no contracts, which makes the
            // headcount overhead terms below zero as well.
            int contractCount = wallet.Contracts.Count;
            int staffCount = 0;
            int savedCount = 0;
            if (contractCount > 0)
            {
                BigInteger rentCharges = 0L;
                // Only rented contracts add their MonthlyRent; the rent is added to the total only
                // when that sum is positive.
                foreach (Contract contract in wallet.Contracts)
                {
                    if (contract.IsRented)
                    {
                        rentCharges += new BigInteger(contract.MonthlyRent);
                    }
                }
                foreach (Contract contract in wallet.Contracts)
                {
                    if (contract.IsRented)
                    {
                        FileLogger.Log(StringTable.dwg() + contract.Id + StringTable.dwh() + contract.Offer + StringTable.dwi() + contract.StartDate + StringTable.dwj() + contract.PurchasePrice.ToString(StringTable.cmt()) + StringTable.dwk() + contract.MonthlyRent.ToString(StringTable.cmt()));
                    }
                }
                FileLogger.Log(StringTable.dwl() + contractCount);
                BigInteger conditionCosts = BigInteger.Zero;
                foreach (Contract item in wallet.Contracts)
                {
                    // Null contracts and contracts with a null Offer are skipped and cost nothing.
                    // Any other contract costs 65000 when Capacity >= 250 or Range >= 6000, and 35000
                    // otherwise.
                    if (item?.Offer != null)
                    {
                        int cost = ((item.Offer.Capacity >= 250 || !(item.Offer.Range < 6000)) ? 65000 : 35000);
                        conditionCosts += cost;
                    }
                }
                FileLogger.Log(StringTable.dwm() + conditionCosts.ToString(StringTable.cmt()));
                total += conditionCosts;
                if (rentCharges > 0L)
                {
                    FileLogger.Log(StringTable.dwn() + rentCharges.ToString(StringTable.cmt()));
                    total += rentCharges;
                }
                PointAllocation allocation = ComputePointAllocation(wallet);
                staffCount = allocation.TotalCount;
                FileLogger.Log(StringTable.dwo() + staffCount + StringTable.dwp() + allocation.FirstTierCount + StringTable.dwq() + allocation.SecondTierCount + StringTable.cme());
                FileLogger.Log(StringTable.dwr() + allocation.Amount.ToString(StringTable.cmt()));
                total += allocation.Amount;
                // Each unit from EstimateCostSaved costs 4000, and the count also joins staffCount
                // in the headcount used for overhead.
                savedCount = wallet.EstimateCostSaved();
                BigInteger savedCost = new BigInteger(savedCount) * 4000L;
                FileLogger.Log(StringTable.dws() + savedCount);
                FileLogger.Log(StringTable.dwt() + savedCost.ToString(StringTable.cmt()));
                total += savedCost;
            }
            // Overhead is a 150000 base plus stepped charges: with 5 contracts and a headcount of
            // 120, 12000 + 6500 + 18000 + 14000 + 13000 from the ceilings, 14000 hourly (5 * 8 *
            // 350) and 25000 per contract give 252500; with no contracts it is 150000.
            BigInteger baseCost = new BigInteger(150000L);
            int headcount = staffCount + savedCount;
            BigInteger headcountCostA = new BigInteger((int)Math.Ceiling((double)headcount / 100.0) * 6000);
            BigInteger headcountCostB = new BigInteger((int)Math.Ceiling((double)headcount / 150.0) * 6500);
            BigInteger contractCostA = new BigInteger((int)Math.Ceiling((double)contractCount / 2.0) * 6000);
            BigInteger contractCostB = new BigInteger((int)Math.Ceiling((double)contractCount / 3.0) * 7000);
            BigInteger contractCostC = new BigInteger((int)Math.Ceiling((double)contractCount / 3.0) * 6500);
            double hoursPerDay = 8.0;
            BigInteger hourlyCost = new BigInteger(Math.Round((double)contractCount * hoursPerDay * 350.0));
            BigInteger perContractCost = new BigInteger(contractCount * 5000);
            BigInteger overhead = baseCost + headcountCostA + headcountCostB + contractCostA + contractCostB + contractCostC + hourlyCost + perContractCost;
            FileLogger.Log(StringTable.dwu() + overhead.ToString(StringTable.cmt()));
            total += overhead;
            AppState.Simulation.Coins -= total;
            FileLogger.Log(StringTable.dwv() + total.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dww());
            FileLogger.Log(StringTable.dwx() + wallet.Wins);
            FileLogger.Log(StringTable.dwy() + wallet.Rent.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dwz() + wallet.Salary.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dxa() + wallet.Budget.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dxb() + wallet.Reserve.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dxc() + wallet.Loan.ToString(StringTable.cmt()));
            // Fixed costs are logged here but not deducted from coins; they only join the total
            // stored in lastPeriodTotal and appended to Scores.
            BigInteger fixedCosts = (BigInteger)(wallet.Rent + wallet.Salary + wallet.Budget + wallet.Reserve + wallet.Loan);
            FileLogger.Log(StringTable.dxd() + fixedCosts.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dww());
            if (wallet.Draws > 0)
            {
                // Draws of zero skip the division and log a different line instead.
                decimal ratio = (decimal)wallet.Losses / (decimal)wallet.Draws;
                FileLogger.Log(StringTable.dxe() + ratio.ToString(StringTable.ctf()));
            }
            else
            {
                FileLogger.Log(StringTable.dxf());
            }
            // Operating charges must be saved before fixed costs are added, since
            // CloseBillingPeriod subtracts this figure from the net to get the adjustment.
            lastOperatingCharges = total;
            total += fixedCosts;
            lastPeriodTotal = total;
            FileLogger.Log(StringTable.dxg() + total.ToString(StringTable.cmt()));
            AppState.Scenario?.OnMonthlyBillCharged();
            // The floor check reads wallet.Coins, and falling below it calls
            // UpdateGate.ExitForUpdate before the score is appended.
            if (wallet.Coins < wallet.Floor)
            {
                FileLogger.Log(StringTable.dxh());
                FileLogger.Log(StringTable.dxi() + wallet.Coins.ToString(StringTable.cmt()));
                FileLogger.Log(StringTable.dxj() + wallet.Floor.ToString(StringTable.cmt()));
                UpdateGate.ExitForUpdate(AppState.Simulation);
            }
            wallet.Scores.Add(ClampToInt(total, StringTable.dxk()));
        }

        /// <summary>
        /// Must run after AccrueCharges for the same period, because it reads lastOperatingCharges
        /// and lastPeriodTotal; it computes interest and the adjustment, publishes the summary and
        /// then zeroes the wallet's period fields.
        /// </summary>
        public static void CloseBillingPeriod(Wallet wallet)
        {
            BigInteger total = BigInteger.Zero;
            FileLogger.Log(StringTable.dxl());
            // The yearly Rating is split into a monthly rate: Deposits 10000 with Rating 0.06
            // gives 0.005 and interest of 50, rounded away from zero and added to Deposits.
            double monthlyRate = wallet.Rating / 12.0;
            decimal debt = wallet.Debt;
            // Debt and Losses are copied before the resets at the end so the summary and logs keep
            // the period's values.
            int losses = wallet.Losses;
            if (wallet.Deposits > 0 && monthlyRate > 0.0)
            {
                decimal interest = (decimal)wallet.Deposits * (decimal)monthlyRate;
                BigInteger interestAmount = new BigInteger(Math.Round(interest, MidpointRounding.AwayFromZero));
                FileLogger.Log(StringTable.dxm() + interestAmount.ToString(StringTable.cmt()));
                wallet.Deposits += interestAmount;
                FileLogger.Log(StringTable.dxn() + wallet.Deposits.ToString(StringTable.cmt()));
                total += interestAmount;
            }
            FileLogger.Log(StringTable.dxo() + losses);
            FileLogger.Log(StringTable.dxp() + debt.ToString(StringTable.cmt()));
            // Prices are logged in key order; a key missing from Counters logs the default 0 as
            // its count.
            foreach (KeyValuePair<string, decimal> item in from kv in wallet.Prices
                                                           orderby kv.Key
                                                           select kv)
            {
                wallet.Counters.TryGetValue(item.Key, out var value);
                FileLogger.Log(StringTable.dxq() + item.Key + StringTable.dxr() + value + StringTable.dxs() + item.Value.ToString(StringTable.cmt()));
            }
            // The Streaks entry is interest plus Debt rounded away from zero, not the fixed-cost
            // total.
            total += new BigInteger(Math.Round(debt, MidpointRounding.AwayFromZero));
            FileLogger.Log(StringTable.dxt() + total.ToString(StringTable.cmt()));
            decimal fixedCosts = wallet.Rent + wallet.Salary + wallet.Budget + wallet.Reserve + wallet.Loan;
            decimal net = debt - fixedCosts;
            FileLogger.Log(StringTable.dxu() + debt.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dxd() + fixedCosts.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dxv() + net.ToString(StringTable.cmt()));
            decimal operatingCharges = (decimal)lastOperatingCharges;
            // Example: Debt 500000, fixed costs 200000 and operating charges 252500 give a net of
            // 300000 and an adjustment of 47500.
            decimal adjustment = net - operatingCharges;
            FileLogger.Log(StringTable.dwv() + operatingCharges.ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dxw() + (fixedCosts + operatingCharges).ToString(StringTable.cmt()));
            FileLogger.Log(StringTable.dxx() + adjustment.ToString(StringTable.cmt()));
            // Called before the resets; it also zeroes each contract's ehw and ehx, so it yields
            // usage for this period only.
            decimal averageUsage = ComputeAverageUsage(wallet);
            // The Losses/Draws ratio falls back to zero when there are no draws, and is stored in
            // wallet.Fees as well as the summary.
            decimal ratio = ((wallet.Draws > 0) ? ((decimal)wallet.Losses / (decimal)wallet.Draws) : decimal.Zero);
            wallet.Fees = ratio;
            wallet.Credit = averageUsage;
            PeriodSummary summary = new()
            {
                PeriodStart = new DateTime(wallet.Calendar.Year, wallet.Calendar.Month, 1).AddMonths(-1),
                TotalCharge = lastPeriodTotal,
                AverageRatio = ratio,
                ItemCount = losses,
                FixedCharge = debt,
                VariableCharge = averageUsage,
                Adjustment = adjustment
            };
            // Publishing replaces any summary that TakePendingSnapshot has not taken yet.
            lock (syncRoot)
            {
                pendingSummary = summary;
            }
            wallet.Streaks.Add(ClampToInt(total, StringTable.dxy()));
            wallet.Losses = 0;
            wallet.Debt = decimal.Zero;
            wallet.Counters.Clear();
            wallet.Prices.Clear();
            wallet.Wins = 0;
            wallet.Fee = 0.0;
            wallet.Rent = decimal.Zero;
            wallet.Salary = decimal.Zero;
            wallet.Budget = decimal.Zero;
            wallet.Reserve = decimal.Zero;
            wallet.Loan = decimal.Zero;
            wallet.Draws = 0;
        }

        /// <summary>
        /// Subtracts the summed Scores from the summed Streaks; a positive balance pays a 20% levy
        /// rounded away from zero from wallet.Coins, e.g. 600000 - 400000 = 200000 gives a levy of
        /// 40000 and a logged remainder of 160000. Both lists are then cleared.
        /// </summary>
        public static void SettleAccruals(Wallet wallet)
        {
            FileLogger.Log(StringTable.dxz());
            BigInteger scoreTotal = wallet.Scores.Sum(x => (long)x);
            BigInteger balance = wallet.Streaks.Sum(x => (long)x) - scoreTotal;
            if (balance > 0)
            {
                BigInteger levy = new BigInteger(Math.Round((decimal)balance * 0.20m, MidpointRounding.AwayFromZero));
                wallet.Coins -= levy;
                balance -= levy;
                FileLogger.Log(StringTable.dya() + levy.ToString(StringTable.cmt()));
            }
            FileLogger.Log(StringTable.dyb() + balance.ToString(StringTable.cmt()));
            wallet.Scores.Clear();
            wallet.Streaks.Clear();
        }

        /// <summary>
        /// A null wallet returns all zeros. Otherwise the owed count splits 45/55 with rounding
        /// away from zero, e.g. 11 gives 5 and 6; first-tier units cost 10000 and second-tier
        /// 15000, scaled by a multiplier from unlocked runs. With 4 such runs, 2 lasting 6 hours or
        /// more and 1 meeting the capacity or range test, the factors are 1.125 and 1.0375, the
        /// multiplier 1.1671875, and the amounts 58359 and 105047, totalling 163406.
        /// </summary>
        private static PointAllocation ComputePointAllocation(Wallet wallet)
        {
            PointAllocation allocation = new PointAllocation();
            if (wallet == null)
            {
                return allocation;
            }
            int total = wallet.EstimateCostOwed();
            int firstTier = (int)Math.Round((double)total * 0.45, MidpointRounding.AwayFromZero);
            int secondTier = total - firstTier;
            List<SimulationRun> activeRuns = wallet.Events?.Where(x => x != null && !x.IsLocked).ToList() ?? new List<SimulationRun>();
            int activeCount = activeRuns.Count;
            int longRuns = activeRuns.Count(x => x.Hours >= 6.0);
            int highTierRuns = activeRuns.Count(x => x.Region?.Offer != null && (x.Region.Offer.Capacity >= 250 || !(x.Region.Offer.Range < 6000)));
            decimal longShare = ((activeCount > 0) ? ((decimal)longRuns / (decimal)activeCount) : decimal.Zero);
            decimal highTierShare = ((activeCount > 0) ? ((decimal)highTierRuns / (decimal)activeCount) : decimal.Zero);
            // Each factor blends linearly between 1.0 and its top value by the run share, so no
            // active runs gives a multiplier of exactly 1.
            decimal longFactor = 1.0m * (decimal.One - longShare) + 1.25m * longShare;
            decimal highTierFactor = 1.0m * (decimal.One - highTierShare) + 1.15m * highTierShare;
            decimal multiplier = longFactor * highTierFactor;
            BigInteger firstAmount = new BigInteger(Math.Round((decimal)(firstTier * 10000) * multiplier, MidpointRounding.AwayFromZero));
            BigInteger secondAmount = new BigInteger(Math.Round((decimal)(secondTier * 15000) * multiplier, MidpointRounding.AwayFromZero));
            allocation.TotalCount = total;
            allocation.FirstTierCount = firstTier;
            allocation.SecondTierCount = secondTier;
            allocation.Amount = firstAmount + secondAmount;
            return allocation;
        }

        /// <summary>
        /// Tukar BigInteger kepada int dengan selamat
        /// </summary>
        private static int ClampToInt(BigInteger value, string label)
        {
            if (value > int.MaxValue)
            {
                FileLogger.Log(label + StringTable.dhw() + value + StringTable.cvu() + int.MaxValue);
                return int.MaxValue;
            }
            if (value < int.MinValue)
            {
                FileLogger.Log(label + StringTable.dhw() + value + StringTable.cvu() + int.MinValue);
                return int.MinValue;
            }
            return (int)value;
        }

        /// <summary>
        /// Averages contract usage over the previous month's minutes; null or empty Contracts
        /// returns zero, and a null Calendar falls back to the current local date.
        /// </summary>
        private static decimal ComputeAverageUsage(Wallet wallet)
        {
            if (wallet?.Contracts == null || wallet.Contracts.Count == 0)
            {
                return decimal.Zero;
            }
            SimulatedClock calendar = wallet.Calendar;
            int year = ((calendar != null) ? calendar.Year : DateTime.Now.Year);
            int month;
            if (wallet.Calendar == null)
            {
                month = DateTime.Now.Month;
            }
            else
            {
                month = wallet.Calendar.Month;
            }
            int previousMonth = ((month == 1) ? 12 : (month - 1));
            // January looks back to December of the prior year, 31 days or 44640 minutes; a
            // leap-year February gives 41760.
            int minutesInMonth = DateTime.DaysInMonth((month == 1) ? (year - 1) : year, previousMonth) * 24 * 60;
            if (minutesInMonth <= 0)
            {
                return decimal.Zero;
            }
            // Null contracts add 0 to the sum but still count in the divisor, lowering the
            // average.
            decimal average = (decimal)wallet.Contracts.Sum(x => (x?.ehw ?? 0) + (x?.ehx ?? 0)) / (decimal)(minutesInMonth * wallet.Contracts.Count);
            FileLogger.Log(StringTable.dyc() + average.ToString(StringTable.ctf()));
            foreach (Contract item in wallet.Contracts)
            {
                if (item != null)
                {
                    decimal usage = (decimal)(item.ehw + item.ehx) / (decimal)minutesInMonth;
                    FileLogger.Log(StringTable.dyd() + item.Id + StringTable.dhw() + usage.ToString(StringTable.ctf()));
                    // Resetting ehw and ehx here starts the next period's usage from zero.
                    item.ehw = 0;
                    item.ehx = 0;
                }
            }
            return average;
        }
    }
}
