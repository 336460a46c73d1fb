using System;
using System.Collections.Generic;
using System.Numerics;
using StringDecoding;

namespace Dashboard
{
    public static class FeeCalculator
    {
        private const decimal BaseFare = 60m;
        private const decimal FarePerKm = 0.07m;
        // Ticket price of each class as a multiple of the route's fare, economy to first.
        private static readonly decimal[] ClassFactors = { 1m, 1.5m, 3m, 5m };
        private static readonly Dictionary<Contract, Margin> layouts = new Dictionary<Contract, Margin>();

        /// <summary>
        /// The aircraft's seat layout; one never set has every seat of its type in economy.
        /// </summary>
        public static Margin GetAdjustedFees(Contract contract)
        {
            if (contract != null && layouts.TryGetValue(contract, out Margin margin))
            {
                return margin;
            }
            return new Margin(Math.Max(0, contract?.Offer?.Capacity ?? 0), 0, 0, 0);
        }

        public static void SetAdjustedFees(Contract contract, Margin margin)
        {
            layouts[contract] = margin;
        }

        /// <summary>
        /// Economy fare of a route: 60 plus 0.07 per km, rounded to whole coins. Example: 2000 km
        /// gives 200.
        /// </summary>
        public static decimal GetRate(PairComparison route)
        {
            return Math.Round(BaseFare + (decimal)route.Similarity * FarePerKm, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Settles a flown run: the passengers of each class come from the fare calculation (demand
        /// capped by the seat layout), each pays its class price, and the revenue is credited to
        /// the wallet's coins. The period figures that billing closes are kept on the wallet:
        /// revenue (Debt), passengers (Losses), seats flown (Draws), and passengers (Counters) and
        /// revenue (Prices) per class.
        /// </summary>
        public static CalculationResult RecordResult(SimulationRun run, Wallet wallet)
        {
            Margin margin = GetAdjustedFees(run.Region);
            FareCalculator.FareResult fare = FareCalculator.CalculateFare(run, wallet, margin);
            decimal rate = GetRate(run.Config);
            int[] units = { fare.CappedTier1, fare.CappedTier2, fare.CappedTier3, fare.CappedTier4 };
            decimal[] prices = new decimal[4];
            decimal[] revenue = new decimal[4];
            for (int i = 0; i < 4; i++)
            {
                prices[i] = rate * ClassFactors[i];
                revenue[i] = prices[i] * units[i];
            }
            var result = new CalculationResult
            {
                Band = fare.Band,
                BaseFee = fare.Points,
                Surcharge = fare.TripCount,
                Commission = fare.Share,
                Rate = fare.Coverage,
                Amount = rate,
                Premium = prices[0],
                Tax = prices[1],
                Levy = prices[2],
                Duty = prices[3],
                Units = units[0],
                Bonus = units[1],
                Extra = units[2],
                Reserve = units[3],
                UnitPremium = revenue[0],
                BonusPremium = revenue[1],
                ExtraPremium = revenue[2],
                ReservePremium = revenue[3]
            };

            wallet.Coins += new BigInteger(result.TotalPremium);
            wallet.Debt += result.TotalPremium;
            wallet.Losses += result.TotalUnits;
            wallet.Draws += margin.TotalCapacity;
            // The class keys are the fare tables' bucket names, economy to first.
            string[] classes = { StringTable.dwb(), StringTable.dax(), StringTable.dwa(), StringTable.day() };
            for (int i = 0; i < 4; i++)
            {
                wallet.Counters.TryGetValue(classes[i], out int count);
                wallet.Counters[classes[i]] = count + units[i];
                wallet.Prices.TryGetValue(classes[i], out decimal amount);
                wallet.Prices[classes[i]] = amount + revenue[i];
            }
            return result;
        }
    }
}
