/*
 * Estimates demand for one simulated run and splits it into four capped tiers. CalculateFare
 * starts from an annual figure, taken from city driver profiles through ProbabilityCalculator or
 * else from a distance table. It adjusts that figure for domestic routes and a seeded monthly
 * factor, turns it into a daily value, adds connection and catchment demand, and scales the sum by
 * price and access factors. The run's share is then sized against same-day capacity, weighted into
 * three tiers, spread into four buckets by a distance-band table and capped by the Margin's tier
 * limits. City driver profiles and stage counts are static state, loaded lazily once per process
 * from XML and reused by later calls.
 */
namespace Dashboard;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Payloads;
using StringDecoding;

public static class FareCalculator
{
    /// <summary>
    /// Passed as the first argument of every CalculationOptions built here, next to the wallet's
    /// current year.
    /// </summary>
    private const int BaseYear = 2000;
    private const double RdmLearningRate = 0.9;
    /// <summary>
    /// Guards the one-time load in EnsureDriversLoaded so that concurrent first callers load the
    /// XML only once.
    /// </summary>
    private static readonly object _driversLock = new();
    private static bool _driversLoaded;
    /// <summary>
    /// Keyed by city name, case-insensitively. LoadAirportDrivers replaces the whole dictionary in
    /// one assignment, so a reader sees either the old map or the fully built one, never a
    /// half-filled map.
    /// </summary>
    private static Dictionary<string, ItemProfile> _cityDrivers = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Counts how many loaded cities fall in each Stage. It is handed to every CalculationOptions
    /// and replaced together with _cityDrivers.
    /// </summary>
    private static Dictionary<Stage, int> _stageCounts = new();

    /// <summary>
    /// Output of CalculateFare. When its inputs are null it comes back with all values zero and
    /// Band at Low, which is the enum's default.
    /// </summary>
    public class FareResult
    {
        public DistanceBand Band { get; set; }
        public double Distance { get; set; }
        public int Points { get; set; }
        public decimal Amount { get; set; }
        public int TripCount { get; set; }
        public decimal Share { get; set; }
        public int Tier1Points { get; set; }
        public int Tier2Points { get; set; }
        public int Tier3Points { get; set; }
        public int CappedTier1 { get; set; }
        public int CappedTier2 { get; set; }
        public int CappedTier3 { get; set; }
        public int CappedTier4 { get; set; }
        /// <summary>
        /// Sum of the four capped buckets. Coverage divides this by the margin's capacity.
        /// </summary>
        public int CappedTotal => CappedTier1 + CappedTier2 + CappedTier3 + CappedTier4;
        public double Coverage { get; set; }
    }

    /// <summary>
    /// Chosen from distance at the 1000, 3000 and 8000 km cut-offs. High and Peak share the same
    /// share table in GetShareTable.
    /// </summary>
    public enum DistanceBand
    {
        Low = 0,
        Medium = 1,
        High = 2,
        Peak = 3,
    }

    /// <summary>
    /// Only collected when logging is on. It records one connecting itinerary's demand so that the
    /// largest ones can be written to the log.
    /// </summary>
    private struct Contribution
    {
        public string Label;
        public double Value;
        public string Category;
    }

    /// <summary>
    /// Per-tier maps from a bucket key to the fraction of that tier's points sent to the bucket.
    /// Distribute reads them.
    /// </summary>
    private struct ShareTable
    {
        public Dictionary<string, decimal> Tier1Shares;
        public Dictionary<string, decimal> Tier2Shares;
        public Dictionary<string, decimal> Tier3Shares;
    }

    /// <summary>
    /// Supplies CalculationOptions with a deterministic source of random values, so the same seed
    /// gives the same annual rate each time.
    /// </summary>
    private sealed class SeededRandom : IBinaryOperation
    {
        private readonly Random _random;

        public SeededRandom(int seed)
        {
            _random = new Random(seed);
        }

        public double Apply(double min, double max)
        {
            // Reversed bounds are swapped, so Apply(5, 2) draws from [2, 5) rather than returning
            // values outside the range.
            if (min > max)
            {
                double oSwap = min;
                min = max;
                max = oSwap;
            }

            // NextDouble is in [0, 1), so the result lies in [min, max). When min equals max the
            // result is exactly min.
            return min + _random.NextDouble() * (max - min);
        }
    }

    public static FareResult CalculateFare(SimulationRun run, Wallet wallet, Margin margin)
    {
        var result = new FareResult();
        // Any missing input gives the zero result rather than an exception.
        if (run?.Config == null || wallet == null || margin == null)
        {
            return result;
        }

        // Similarity is used as the route distance in km for banding, base demand and the price
        // reference.
        double distanceKm = run.Config.Similarity;
        DistanceBand band = ResolveDistanceBand(distanceKm);
        result.Distance = distanceKm;
        result.Band = band;

        // Demande annuelle observée, sinon demande de base par distance.
        if (!TryGetObservedAnnualPoints(run.Config, wallet, out int annual))
        {
            // Used when there is no driver profile for either city, or when the modelled rate is
            // not positive. For example, 500 km gives 0.47 × 200000 = 94000.
            annual = AnnualBasePaxForDistance(distanceKm);
        }

        if (IsDomestic(run.Config))
        {
            // Domestic routes double the annual base, so 94000 becomes 188000.
            annual = (int)Math.Round(annual * 2d, MidpointRounding.AwayFromZero);
        }

        // Falls back to today's date when the wallet has no calendar. The factor is fixed per
        // route and month.
        double seasonal = SeasonalFactor(run.Config, wallet.Calendar?.ToDateTime() ?? DateTime.Today);
        // Uses decimal multiplication and rounds away from zero. For example, 188000 × 1.05 =
        // 197400.
        annual = (int)Math.Round((decimal)annual * (decimal)seasonal, MidpointRounding.AwayFromZero);
        // Annual demand divided by 365 and then by 2. For example, 197400 / 730 ≈ 270.4. Points is
        // later multiplied back by 730.
        double daily = annual / 365d / 2d;

        List<Contribution> contributions = null;
        // The list exists only when logging is on. ComputeConnectionDemand adds to it with ?.Add,
        // so a null list just skips recording.
        if (ApiClient.Settings.EnableLogs)
        {
            contributions = new List<Contribution>();
        }

        double connections = ComputeConnectionDemand(run, wallet, contributions);
        double nearby = ComputeCatchmentDemand(run.Config, wallet);
        double priceFactor = ComputePriceFactor(run.Config);
        double accessFactor = ComputeAccessFactor(wallet, run.Config);
        // Daily demand plus connecting and nearby demand, scaled by the price factor (0.6–1.4) and
        // the access factor (1 to 1.69).
        double points = (daily + connections + nearby) * priceFactor * accessFactor;
        // This floors any negative sum at zero before it feeds Points, Amount and the tier split.
        if (points < 0d)
        {
            points = 0d;
        }

        // Reverses the earlier division by 730 to give an annual figure. Amount keeps the daily
        // value.
        result.Points = (int)Math.Round(points * 365d * 2d, MidpointRounding.AwayFromZero);
        decimal amount = (decimal)points;
        result.Amount = amount;

        int tripCount = CountSameDayRuns(wallet, run);
        result.TripCount = tripCount;

        decimal share;
        int sameDayCapacity = SumSameDayCapacity(wallet, run);
        // With capacity on other same-day runs, the share scales by this margin's part of it. For
        // example, amount 300, TotalCapacity 150 and same-day capacity 200 gives 225. Without
        // capacity, demand is split evenly over the same-day runs, whose count is at least 1.
        if (sameDayCapacity > 0)
        {
            share = amount * ((decimal)margin.TotalCapacity / sameDayCapacity);
        }
        else
        {
            share = tripCount > 0 ? amount / tripCount : amount;
        }

        result.Share = share;

        (decimal tier1Weight, decimal tier2Weight, decimal tier3Weight) = ResolveTierWeights(run.Config);
        // For example, a share of 225 with the default weights gives 45, 135 and 45 tier points.
        result.Tier1Points = (int)Math.Round(share * tier1Weight, MidpointRounding.AwayFromZero);
        result.Tier2Points = (int)Math.Round(share * tier2Weight, MidpointRounding.AwayFromZero);
        result.Tier3Points = (int)Math.Round(share * tier3Weight, MidpointRounding.AwayFromZero);

        ShareTable table = GetShareTable(band);
        int bucket1 = 0;
        int bucket2 = 0;
        int bucket3 = 0;
        int bucket4 = 0;
        // All three tiers add into the same four buckets. Each share is rounded on its own, so
        // bucket totals can differ slightly from the tier points.
        Distribute(result.Tier1Points, table.Tier1Shares, ref bucket1, ref bucket2, ref bucket3, ref bucket4);
        Distribute(result.Tier2Points, table.Tier2Shares, ref bucket1, ref bucket2, ref bucket3, ref bucket4);
        Distribute(result.Tier3Points, table.Tier3Shares, ref bucket1, ref bucket2, ref bucket3, ref bucket4);

        // Moves 70% of buckets 2–4, rounded away from zero, into bucket 1. For example, bucket2 =
        // 10 removes 7, leaving 3 and adding 7 to bucket 1. The total across buckets is unchanged.
        int removeSecond = (int)Math.Round(bucket2 * 0.7, MidpointRounding.AwayFromZero);
        int removeThird = (int)Math.Round(bucket3 * 0.7, MidpointRounding.AwayFromZero);
        int removeFourth = (int)Math.Round(bucket4 * 0.7, MidpointRounding.AwayFromZero);
        bucket2 -= removeSecond;
        bucket3 -= removeThird;
        bucket4 -= removeFourth;
        bucket1 += removeSecond + removeThird + removeFourth;

        // Each bucket is capped by its matching margin tier, so CappedTotal can be below the
        // uncapped total.
        result.CappedTier1 = Math.Min(margin.TierA, bucket1);
        result.CappedTier2 = Math.Min(margin.TierB, bucket2);
        result.CappedTier3 = Math.Min(margin.TierC, bucket3);
        result.CappedTier4 = Math.Min(margin.TierD, bucket4);

        // A capacity of zero or less is treated as 1 to avoid dividing by zero. Coverage is then
        // clamped to at most 1.
        int appliedCapacity = Math.Max(1, margin.TotalCapacity);
        result.Coverage = Math.Min(1d, (double)result.CappedTotal / appliedCapacity);

        if (ApiClient.Settings.EnableLogs)
        {
            // The logged values are the daily, connection and nearby components, rounded to whole
            // numbers.
            int intrinsic = (int)Math.Round(daily, 0, MidpointRounding.AwayFromZero);
            int connectionWeight = (int)Math.Round(connections, 0, MidpointRounding.AwayFromZero);
            int nearbyWeight = (int)Math.Round(nearby, 0, MidpointRounding.AwayFromZero);
            FileLogger.Log($"{StringTable.dva()}{run.Config?.First?.Code}->{run.Config?.Second?.Code}{StringTable.dvb()}{intrinsic}{StringTable.dvc()}{connectionWeight}{StringTable.dvd()}{nearbyWeight}{StringTable.dve()}{priceFactor.ToString(StringTable.dvf())}{StringTable.dvg()}{accessFactor.ToString(StringTable.dvf())}{StringTable.dvh()}{sameDayCapacity}");

            if (contributions != null && contributions.Count > 0)
            {
                // Logs at most the six largest itineraries, and skips those that round to zero.
                foreach (Contribution oContribution in contributions.OrderByDescending(x => x.Value).Take(6))
                {
                    int oValue = (int)Math.Round(oContribution.Value, 0, MidpointRounding.AwayFromZero);
                    if (oValue > 0)
                    {
                        FileLogger.Log($"{StringTable.dvi()}{run.Region?.Name}{StringTable.cjo()}{oContribution.Category}{StringTable.cjo()}{oContribution.Label}{StringTable.dvj()}{oValue}{StringTable.dvk()}");
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The bounds are exclusive upper limits. Exactly 1000 km is Medium, and 8000 km or more is
    /// Peak.
    /// </summary>
    private static DistanceBand ResolveDistanceBand(double distanceKm)
    {
        if (distanceKm < 1000d)
        {
            return DistanceBand.Low;
        }

        if (distanceKm < 3000d)
        {
            return DistanceBand.Medium;
        }

        if (distanceKm < 8000d)
        {
            return DistanceBand.High;
        }

        return DistanceBand.Peak;
    }

    /// <summary>
    /// Uses the same cut-offs as ResolveDistanceBand. The results are 94000, 148000, 226000 or
    /// 254000 per year.
    /// </summary>
    private static int AnnualBasePaxForDistance(double distanceKm)
    {
        double oBase;
        if (distanceKm < 1000d)
        {
            oBase = 0.47d;
        }
        else if (distanceKm < 3000d)
        {
            oBase = 0.74d;
        }
        else if (distanceKm < 8000d)
        {
            oBase = 1.13d;
        }
        else
        {
            oBase = 1.27d;
        }

        return (int)Math.Round(200000d * oBase, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Returns false, with points at 0, whenever the caller should use the distance-based fallback
    /// instead.
    /// </summary>
    private static bool TryGetObservedAnnualPoints(PairComparison route, Wallet wallet, out int points)
    {
        points = 0;
        if (route?.First == null || route?.Second == null || wallet == null)
        {
            return false;
        }

        // The profiles must be loaded before the lookups below, because the dictionary starts
        // empty.
        EnsureDriversLoaded();

        if (!_cityDrivers.TryGetValue(route.First.Code, out ItemProfile oOrigin))
        {
            return false;
        }

        if (!_cityDrivers.TryGetValue(route.Second.Code, out ItemProfile oDestination))
        {
            return false;
        }

        int oYear = wallet.Calendar?.Year ?? DateTime.Today.Year;
        int oMonth = wallet.Calendar?.Month ?? DateTime.Today.Month;

        // The seed mixes the route Id with the year and month, so the random part of the rate
        // stays fixed within a month and changes from month to month.
        SeededRandom oRandom = new SeededRandom(BuildSeed(route, oYear, oMonth));
        CalculationOptions oOptions = new CalculationOptions(BaseYear, oYear, RdmLearningRate, _stageCounts, oRandom);
        double oRate = ProbabilityCalculator.ComputeAnnualRate(oOrigin, oDestination, oOptions);
        if (oRate <= 0d)
        {
            return false;
        }

        // Converts the annual rate with the same 365 × 2 factor that CalculateFare later divides
        // back out.
        points = (int)Math.Round(oRate * 365d * 2d, MidpointRounding.AwayFromZero);
        return true;
    }

    /// <summary>
    /// Used for connecting and catchment pairs. It takes the modelled rate when both cities have
    /// profiles, and the distance-table base divided by 730 otherwise.
    /// </summary>
    private static double GetPairDemand(CodeEntry from, CodeEntry to, Wallet wallet)
    {
        if (from == null || to == null || wallet == null)
        {
            return 0d;
        }

        EnsureDriversLoaded();

        if (_cityDrivers.TryGetValue(from.Code, out ItemProfile oFrom) && _cityDrivers.TryGetValue(to.Code, out ItemProfile oTo))
        {
            CalculationOptions oOptions = BuildOptions(wallet, from.Code, to.Code);
            return ProbabilityCalculator.ComputeAnnualRate(oFrom, oTo, oOptions);
        }

        return AnnualBasePaxForDistance(ProfileStore.GetDistance(from, to)) / 365d / 2d;
    }

    private static CalculationOptions BuildOptions(Wallet wallet, string fromCode, string toCode)
    {
        int oYear = wallet.Calendar?.Year ?? DateTime.Today.Year;
        int oMonth = wallet.Calendar?.Month ?? DateTime.Today.Month;

        // The left shift on the second hash makes the seed for A→B differ from B→A, because a
        // plain XOR would be symmetric. String hash codes are randomized per process on .NET Core
        // and later, so these seeds repeat only within one process.
        int oSeed = (fromCode != null ? fromCode.GetHashCode() : 0)
            ^ ((toCode != null ? toCode.GetHashCode() : 0) << 1)
            ^ (oYear * 397)
            ^ (oMonth * 17);

        return new CalculationOptions(BaseYear, oYear, RdmLearningRate, _stageCounts, new SeededRandom(oSeed));
    }

    /// <summary>
    /// Adds demand from itineraries that connect through this run at either end. Only unlocked runs
    /// in the wallet count, and they are matched by reference equality on CodeEntry.
    /// </summary>
    private static double ComputeConnectionDemand(SimulationRun run, Wallet wallet, List<Contribution> contributions)
    {
        if (run?.Config?.First == null || run.Config.Second == null || wallet == null)
        {
            return 0d;
        }

        CodeEntry origin = run.Config.First;
        CodeEntry destination = run.Config.Second;
        double distanceKm = run.Config.Similarity;
        // The connection window is 100 minutes to 6 hours, used both after arrival and before
        // departure.
        TimeSpan minLayover = TimeSpan.FromMinutes(100d);
        TimeSpan maxLayover = TimeSpan.FromHours(6d);
        DateTime departure = run.StartTime;
        DateTime arrival = run.EndTime;
        DateTime day = run.StartTime.Date;
        double feederTotal = 0d;
        double onwardTotal = 0d;

        // Correspondances au départ de la destination après l'arrivée.
        List<SimulationRun> onward = wallet.Events
            .Where(x => x != null && !x.IsLocked
                && ReferenceEquals(x.Config?.First, destination)
                && x.Config?.Second != null && !ReferenceEquals(x.Config.Second, origin)
                && x.StartTime >= arrival.Add(minLayover)
                && x.StartTime <= arrival.Add(maxLayover))
            .ToList();

        // Apports vers l'origine arrivant avant le départ.
        List<SimulationRun> feeders = wallet.Events
            .Where(x => x != null && !x.IsLocked
                && ReferenceEquals(x.Config?.Second, origin)
                && x.Config?.First != null && !ReferenceEquals(x.Config.First, destination)
                && x.EndTime >= departure.Subtract(maxLayover)
                && x.EndTime <= departure.Subtract(minLayover))
            .ToList();

        // A connection counts only if the two legs together are shorter than three times the
        // direct distance, and fewer than two offers already serve that pair.
        foreach (SimulationRun oNext in onward)
        {
            CodeEntry oTarget = oNext.Config?.Second;
            if (oTarget == null || ReferenceEquals(oTarget, origin))
            {
                continue;
            }

            double oDirect = ProfileStore.GetDistance(origin, oTarget);
            int oServed = CountServingOffers(wallet, origin, oTarget);
            if (oDirect > 0d && oNext.Config.Similarity + distanceKm < oDirect * 3d && oServed < 2)
            {
                // A quarter of the pair's demand, scaled by noise in [0.85, 1.15), counts toward
                // this run.
                double oShare = GetPairDemand(origin, oTarget, wallet) * 0.25 * ConnectionNoise(origin.Code, destination.Code, oTarget.Code, day);
                onwardTotal += oShare;
                contributions?.Add(new Contribution
                {
                    Label = $"{origin.Code}->{destination.Code}->{oTarget.Code}",
                    Value = oShare,
                    Category = StringTable.dvl()
                });
            }
        }

        // Mirrors the onward loop for feeders into the origin, checked against the direct distance
        // from their source to the destination.
        foreach (SimulationRun oPrevious in feeders)
        {
            CodeEntry oSource = oPrevious.Config?.First;
            if (oSource == null || ReferenceEquals(oSource, destination))
            {
                continue;
            }

            double oDirect = ProfileStore.GetDistance(oSource, destination);
            int oServed = CountServingOffers(wallet, oSource, destination);
            if (oDirect > 0d && oPrevious.Config.Similarity + distanceKm < oDirect * 3d && oServed < 2)
            {
                double oShare = GetPairDemand(oSource, destination, wallet) * 0.25 * ConnectionNoise(oSource.Code, origin.Code, destination.Code, day);
                feederTotal += oShare;
                contributions?.Add(new Contribution
                {
                    Label = $"{oSource.Code}->{origin.Code}->{destination.Code}",
                    Value = oShare,
                    Category = StringTable.dvm()
                });
            }
        }

        return feederTotal + onwardTotal;
    }

    /// <summary>
    /// Gives a fixed factor for a three-city itinerary on one day. The shifts of 1 and 2 keep
    /// different orderings of the same codes from colliding.
    /// </summary>
    private static double ConnectionNoise(string first, string second, string third, DateTime day)
    {
        Random oRandom = new Random((first != null ? first.GetHashCode() : 0)
            ^ ((second != null ? second.GetHashCode() : 0) << 1)
            ^ ((third != null ? third.GetHashCode() : 0) << 2)
            ^ (day.Year * 1000 + day.DayOfYear));
        return 0.85 + oRandom.NextDouble() * 0.3;
    }

    /// <summary>
    /// Adds demand from nearby cities that have no offer of their own to the destination.
    /// </summary>
    private static double ComputeCatchmentDemand(PairComparison route, Wallet wallet)
    {
        if (route?.First == null || route?.Second == null || wallet == null)
        {
            return 0d;
        }

        CodeEntry origin = route.First;
        CodeEntry destination = route.Second;
        double maxRadiusKm = 100d;
        double total = 0d;

        foreach (CodeEntry oNeighbour in ProfileStore.Entries.Values)
        {
            if (oNeighbour == null || ReferenceEquals(oNeighbour, origin))
            {
                continue;
            }

            double oDistance = ProfileStore.GetDistance(origin, oNeighbour);
            // Neighbours beyond 100 km, or already served, are skipped. Only those within 50 km
            // add anything.
            if (oDistance > maxRadiusKm || IsServed(wallet, oNeighbour, destination))
            {
                continue;
            }

            double oDemand = GetPairDemand(oNeighbour, destination, wallet);
            if (oDistance <= 50d)
            {
                // For example, a neighbour 30 km away with pair demand 40 adds 6.
                total += oDemand * 0.15;
            }
        }

        return total;
    }

    /// <summary>
    /// Any offer between the two points counts, in either direction, because Connects checks both
    /// orders.
    /// </summary>
    private static bool IsServed(Wallet wallet, CodeEntry endpointA, CodeEntry endpointB)
    {
        if (wallet?.Offers == null || endpointA == null || endpointB == null)
        {
            return false;
        }

        return wallet.Offers.Any(x => Connects(x, endpointA, endpointB));
    }

    private static int CountServingOffers(Wallet wallet, CodeEntry endpointA, CodeEntry endpointB)
    {
        if (wallet?.Offers == null || endpointA == null || endpointB == null)
        {
            return 0;
        }

        return wallet.Offers.Count(x => Connects(x, endpointA, endpointB));
    }

    /// <summary>
    /// Uses reference equality, so the offer must hold the very same CodeEntry instances that are
    /// passed in.
    /// </summary>
    private static bool Connects(PairComparison offer, CodeEntry endpointA, CodeEntry endpointB)
    {
        return offer != null
            && ((ReferenceEquals(offer.First, endpointA) && ReferenceEquals(offer.Second, endpointB))
                || (ReferenceEquals(offer.First, endpointB) && ReferenceEquals(offer.Second, endpointA)));
    }

    /// <summary>
    /// Matches runs by origin and destination code rather than by reference. The run itself is
    /// included when it is unlocked. Only runs whose Region has a Profile add capacity, and
    /// negative capacities count as zero.
    /// </summary>
    private static int SumSameDayCapacity(Wallet wallet, SimulationRun run)
    {
        if (wallet?.Events == null || run?.Config == null)
        {
            return 0;
        }

        DateTime oDay = run.StartTime.Date;
        int oTotal = 0;
        foreach (SimulationRun oOther in wallet.Events)
        {
            if (oOther == null || oOther.IsLocked)
            {
                continue;
            }

            if (oOther.Config?.First?.Code != run.Config?.First?.Code)
            {
                continue;
            }

            if (oOther.Config?.Second?.Code != run.Config?.Second?.Code)
            {
                continue;
            }

            if (oOther.StartTime.Date != oDay)
            {
                continue;
            }

            if (oOther.Region?.Profile != null)
            {
                Margin oFees = FeeCalculator.GetAdjustedFees(oOther.Region);
                oTotal += Math.Max(0, oFees.TotalCapacity);
            }
        }

        return oTotal;
    }

    /// <summary>
    /// The result is at least 1, so CalculateFare can divide by it. A null wallet or run also gives
    /// 1.
    /// </summary>
    private static int CountSameDayRuns(Wallet wallet, SimulationRun run)
    {
        if (wallet?.Events == null || run == null)
        {
            return 1;
        }

        DateTime oDay = run.StartTime.Date;
        return Math.Max(1, wallet.Events.Count(x => x != null && !x.IsLocked
            && x.Config?.First?.Code == run.Config?.First?.Code
            && x.Config?.Second?.Code == run.Config?.Second?.Code
            && x.StartTime.Date == oDay));
    }

    /// <summary>
    /// A rate below the distance reference raises demand and a higher rate lowers it, with a 0.8
    /// exponent, clamped to [0.6, 1.4]. For example, at 1000 km the reference is 19.95, and a rate
    /// of 25 gives about 0.835.
    /// </summary>
    private static double ComputePriceFactor(PairComparison route)
    {
        if (route == null)
        {
            return 1d;
        }

        double oRate = (double)FeeCalculator.GetRate(route);
        if (oRate <= 0d)
        {
            return 1d;
        }

        double oReference = ReferenceRate(route.Similarity);
        if (oReference <= 0d)
        {
            return 1d;
        }

        double oRatio = oReference / oRate;
        double oExponent = 0.8;
        return Clamp(Math.Pow(oRatio, oExponent), 0.6, 1.4);
    }

    /// <summary>
    /// Costs 0.0078 per km. Below the floor of 18 it becomes 18 plus a quarter of the raw rate. So
    /// 1000 km gives 19.95 and 5000 km gives 39.
    /// </summary>
    private static double ReferenceRate(double distanceKm)
    {
        double oRate = distanceKm * 0.0078;
        double oFloor = 18d;
        if (oRate < oFloor)
        {
            oRate = oFloor + oRate / 4d;
        }

        return oRate;
    }

    private static double ComputeAccessFactor(Wallet wallet, PairComparison route)
    {
        if (wallet == null || route == null)
        {
            return 1d;
        }

        // Both endpoints contribute a factor, so two Premium endpoints give 1.3 × 1.3 = 1.69.
        return 1d * AccessFactorFor(wallet, route.First, route) * AccessFactorFor(wallet, route.Second, route);
    }

    private static double AccessFactorFor(Wallet wallet, CodeEntry entry, PairComparison route)
    {
        if (wallet == null || entry == null || route == null)
        {
            return 1d;
        }

        Wallet.AccessLevel oLevel = wallet.GetAccess(entry.Code);
        // Compares with ==, so unlike IsDomestic this is case- and space-sensitive, and two null
        // values count as equal.
        bool oSameCountry = route.First?.Country == route.Second?.Country;
        bool oSameContinent = route.First?.Continent == route.Second?.Continent;

        switch (oLevel)
        {
            case Wallet.AccessLevel.Domestic:
                return oSameCountry ? 1.25 : 1d;
            case Wallet.AccessLevel.Continental:
                return oSameContinent ? 1.2 : 1d;
            case Wallet.AccessLevel.Preferred:
                return 1.2;
            case Wallet.AccessLevel.Premium:
                return 1.3;
            default:
                return 1d;
        }
    }

    private static double Clamp(double value, double min, double max)
    {
        if (value < min)
        {
            return min;
        }

        if (value > max)
        {
            return max;
        }

        return value;
    }

    private static int BuildSeed(PairComparison route, int year, int month)
    {
        // Seeds from the route Id with the same year and month mixing as BuildOptions.
        return (route != null ? route.Id.GetHashCode() : 0) ^ (year * 397) ^ (month * 17);
    }

    /// <summary>
    /// Double-checked locking. The flag is set only after LoadAirportDrivers returns, so an
    /// exception during loading leaves it false and the next call tries again.
    /// </summary>
    private static void EnsureDriversLoaded()
    {
        if (_driversLoaded)
        {
            return;
        }

        lock (_driversLock)
        {
            if (_driversLoaded)
            {
                return;
            }

            LoadAirportDrivers();
            _driversLoaded = true;
        }
    }

    /// <summary>
    /// Builds the new maps locally and publishes them only at the end. If the metrics file is
    /// absent, the cities are kept with empty metric maps.
    /// </summary>
    private static void LoadAirportDrivers()
    {
        Dictionary<string, ItemProfile> oCities = new(StringComparer.OrdinalIgnoreCase);
        Dictionary<Stage, int> oStageCounts = new();
        LoadCityDrivers(oCities, oStageCounts);

        string oPath = ResolveStaticDataPath("é.xml");
        if (string.IsNullOrWhiteSpace(oPath) || !File.Exists(oPath))
        {
            _cityDrivers = oCities;
            _stageCounts = oStageCounts;
            return;
        }

        Dictionary<string, IDictionary<string, int>> oMetrics = new(StringComparer.OrdinalIgnoreCase);
        // Values for the same city and metric key are summed across all entries returned by
        // LoadNestedValues.
        foreach (KeyValuePair<string, IDictionary<string, int>> kv in XmlLoader.LoadNestedValues(oPath))
        {
            if (!oMetrics.TryGetValue(kv.Key, out IDictionary<string, int> oValues))
            {
                oValues = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                oMetrics[kv.Key] = oValues;
            }

            foreach (KeyValuePair<string, int> oMetric in kv.Value)
            {
                if (!oValues.ContainsKey(oMetric.Key))
                {
                    oValues[oMetric.Key] = 0;
                }

                oValues[oMetric.Key] += oMetric.Value;
            }
        }

        // Iterates over a copy because the loop replaces entries in oCities. Each matched profile
        // is rebuilt with its first six values unchanged and the merged metrics.
        foreach (KeyValuePair<string, ItemProfile> oEntry in oCities.ToList())
        {
            if (oMetrics.TryGetValue(oEntry.Key, out IDictionary<string, int> oValues))
            {
                oCities[oEntry.Key] = new ItemProfile(
                    oEntry.Value.ProductName,
                    oEntry.Value.Category,
                    oEntry.Value.Subcategory,
                    oEntry.Value.Region,
                    oEntry.Value.Tier,
                    oEntry.Value.BaseValue,
                    oValues);
            }
        }

        _cityDrivers = oCities;
        _stageCounts = oStageCounts;
    }

    /// <summary>
    /// Checks the base directory first, then two paths under the working directory. It returns an
    /// empty string when none exists.
    /// </summary>
    private static string ResolveStaticDataPath(string fileName)
    {
        string[] candidates =
        {
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", fileName),
            Path.Combine(Directory.GetCurrentDirectory(), "Database", fileName),
            Path.Combine(Directory.GetCurrentDirectory(), "AeroTycoon", "Database", fileName)
        };

        foreach (string oPath in candidates)
        {
            if (File.Exists(oPath))
            {
                return oPath;
            }
        }

        return string.Empty;
    }

    private static void LoadCityDrivers(Dictionary<string, ItemProfile> cities, Dictionary<Stage, int> stageCounts)
    {
        string oPath = ResolveStaticDataPath("bi.xml");
        if (string.IsNullOrWhiteSpace(oPath))
        {
            return;
        }

        // XDocument.Load throws on unreadable or malformed XML, and this method does not catch
        // that.
        XElement oRoot = XDocument.Load(oPath).Root;
        if (oRoot == null)
        {
            return;
        }

        // Cities without a name or a Drivers element are skipped. A repeated name overwrites the
        // earlier entry, but the stage count is incremented for both.
        foreach (XElement oCity in oRoot.Elements("City"))
        {
            string oCityName = (string)oCity.Element("name") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(oCityName))
            {
                continue;
            }

            XElement oDrivers = oCity.Element("Drivers");
            if (oDrivers == null)
            {
                continue;
            }

            string oPrimary = (string)oDrivers.Attribute("primary") ?? string.Empty;
            // A missing weight attribute falls back to a StringTable default before it is parsed.
            string oWeightRaw = (string)oDrivers.Attribute("weight") ?? StringTable.crc();
            string oCountry = (string)oCity.Element("country") ?? string.Empty;
            string oContinent = (string)oCity.Element("continent") ?? string.Empty;
            Stage oStage = ParseStage(oPrimary);
            double oWeight = ParseDouble(oWeightRaw);
            Increment(stageCounts, oStage);

            cities[oCityName] = new ItemProfile(
                oCityName,
                string.Empty,
                oCountry,
                oContinent,
                oStage,
                oWeight,
                new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase));
        }
    }

    private static Stage ParseStage(string rawStage)
    {
        // Matching is done after trimming, lowercasing and removing every occurrence of the cjo
        // separator.
        string oNormalized = (rawStage ?? string.Empty).Trim().ToLowerInvariant().Replace(StringTable.cjo(), string.Empty);

        if (oNormalized == StringTable.dvt())
        {
            return Stage.Huge;
        }

        if (oNormalized == StringTable.dvu())
        {
            return Stage.VeryLarge;
        }

        if (oNormalized == StringTable.dvw())
        {
            return Stage.Large;
        }

        if (oNormalized == StringTable.dvy())
        {
            return Stage.Medium;
        }

        if (oNormalized == StringTable.dvx())
        {
            return Stage.Small;
        }

        if (oNormalized == StringTable.dvv())
        {
            return Stage.VerySmall;
        }

        if (oNormalized == StringTable.dvz())
        {
            return Stage.Tiny;
        }

        // Unrecognized or empty values map to Medium.
        return Stage.Medium;
    }

    private static double SeasonalFactor(PairComparison route, DateTime date)
    {
        // Fixed per route and month, and in [0.9, 1.1).
        Random oRandom = new Random((route != null ? route.Id.GetHashCode() : 0) ^ (date.Year * 100 + date.Month));
        return 0.9 + oRandom.NextDouble() * 0.2;
    }

    /// <summary>
    /// Requires both countries to be present. They are compared trimmed and case-insensitively.
    /// </summary>
    private static bool IsDomestic(PairComparison route)
    {
        CodeEntry oFirst = route?.First;
        CodeEntry oSecond = route?.Second;
        if (oFirst == null || oSecond == null)
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(oFirst.Country) || string.IsNullOrWhiteSpace(oSecond.Country))
        {
            return false;
        }

        return string.Equals(oFirst.Country.Trim(), oSecond.Country.Trim(), StringComparison.OrdinalIgnoreCase);
    }

    private static (decimal Tier1, decimal Tier2, decimal Tier3) ResolveTierWeights(PairComparison route)
    {
        decimal oTier1 = 0.20m;
        decimal oTier2 = 0.60m;
        decimal oTier3 = 0.20m;

        CodeEntry oFirst = route?.First;
        CodeEntry oSecond = route?.Second;
        if (oFirst != null && oSecond != null)
        {
            // Each weight is the mean of the two endpoints' weights, then all three are normalized
            // so they sum to 1. For example, 0.3/0.5/0.2 and 0.1/0.7/0.2 give 0.2/0.6/0.2.
            oTier1 = (oFirst.Tier1Weight + oSecond.Tier1Weight) / 2m;
            oTier2 = (oFirst.Tier2Weight + oSecond.Tier2Weight) / 2m;
            oTier3 = (oFirst.Tier3Weight + oSecond.Tier3Weight) / 2m;
        }

        decimal oTotal = oTier1 + oTier2 + oTier3;
        // A zero or negative total falls back to the defaults, which also avoids dividing by zero.
        if (oTotal <= 0m)
        {
            return (0.20m, 0.60m, 0.20m);
        }

        return (oTier1 / oTotal, oTier2 / oTotal, oTier3 / oTotal);
    }

    /// <summary>
    /// Shorter bands send almost all points to the dwb key, which Distribute maps to bucket 1. Only
    /// the High and Peak table feeds the day key, which maps to bucket 4.
    /// </summary>
    private static ShareTable GetShareTable(DistanceBand band)
    {
        if (band == DistanceBand.Low)
        {
            return new ShareTable
            {
                Tier1Shares = new Dictionary<string, decimal> { { StringTable.dwa(), 0.25m }, { StringTable.dwb(), 0.75m } },
                Tier2Shares = new Dictionary<string, decimal> { { StringTable.dwb(), 0.98m }, { StringTable.dwa(), 0.02m } },
                Tier3Shares = new Dictionary<string, decimal> { { StringTable.dwb(), 0.99m }, { StringTable.dwa(), 0.01m } }
            };
        }

        if (band == DistanceBand.Medium)
        {
            return new ShareTable
            {
                Tier1Shares = new Dictionary<string, decimal> { { StringTable.dwa(), 0.30m }, { StringTable.dax(), 0.08m }, { StringTable.dwb(), 0.62m } },
                Tier2Shares = new Dictionary<string, decimal> { { StringTable.dax(), 0.11m }, { StringTable.dwb(), 0.89m } },
                Tier3Shares = new Dictionary<string, decimal> { { StringTable.dax(), 0.05m }, { StringTable.dwb(), 0.95m } }
            };
        }

        return new ShareTable
        {
            Tier1Shares = new Dictionary<string, decimal> { { StringTable.day(), 0.02m }, { StringTable.dwa(), 0.35m }, { StringTable.dax(), 0.12m }, { StringTable.dwb(), 0.51m } },
            Tier2Shares = new Dictionary<string, decimal> { { StringTable.dwa(), 0.05m }, { StringTable.dax(), 0.15m }, { StringTable.dwb(), 0.80m } },
            Tier3Shares = new Dictionary<string, decimal> { { StringTable.dwa(), 0.02m }, { StringTable.dax(), 0.07m }, { StringTable.dwb(), 0.91m } }
        };
    }

    /// <summary>
    /// Adds to the buckets rather than resetting them, so calls for each tier add up. Each share is
    /// rounded independently. For example, 25 points at 0.98/0.02 gives 25 + 1 = 26. Keys that
    /// match no bucket are ignored.
    /// </summary>
    private static void Distribute(int points, Dictionary<string, decimal> shares, ref int bucket1, ref int bucket2, ref int bucket3, ref int bucket4)
    {
        if (points <= 0 || shares == null)
        {
            return;
        }

        foreach (KeyValuePair<string, decimal> oShare in shares)
        {
            int oCount = (int)Math.Round((decimal)points * oShare.Value, MidpointRounding.AwayFromZero);
            string oKey = oShare.Key;
            if (oKey == StringTable.dwb())
            {
                bucket1 += oCount;
            }
            else if (oKey == StringTable.dax())
            {
                bucket2 += oCount;
            }
            else if (oKey == StringTable.dwa())
            {
                bucket3 += oCount;
            }
            else if (oKey == StringTable.day())
            {
                bucket4 += oCount;
            }
        }
    }

    /// <summary>
    /// Starts a missing key at zero, so the first call leaves a count of 1.
    /// </summary>
    private static void Increment<T>(Dictionary<T, int> map, T key)
    {
        if (!map.TryGetValue(key, out int currentValue))
        {
            currentValue = 0;
            map[key] = currentValue;
        }

        map[key] = currentValue + 1;
    }

    private static double ParseDouble(string rawValue)
    {
        // The parse uses the invariant culture, so the data file's point decimals read the same
        // on every machine. Unparseable text gives 0.
        if (double.TryParse(rawValue, NumberStyles.Float, CultureInfo.InvariantCulture, out double oValue))
        {
            return oValue;
        }

        return 0d;
    }
}
