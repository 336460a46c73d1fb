/*
 * Advances every contract in a fleet by one fixed ten-minute tick. Contracts move between flying,
 * turnaround, maintenance and idle states, and each step's costs go to the shared
 * AppState.Simulation wallet rather than to the wallet passed in. ProcessFleet first lets
 * CheckMaintenance recompute the pending check and perhaps start maintenance, then dispatches on
 * the state as it now stands. AdvanceFlight accrues fuel and route costs per tick. On arrival it
 * settles the linked run through FeeCalculator, charges handling, landing and parking, fills a
 * matching notice and logs the next departure. Hour counters raised in flight pick the maintenance
 * check, and AdvanceMaintenance resets them.
 */
using Payloads;
using StringDecoding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Dashboard
{
    public static class PatientSystem
    {
        /// <summary>
        /// Length of one simulation step. Each Advance method subtracts it once per call, and
        /// ComputeRouteFee scales its per-minute fee by it.
        /// </summary>
        private const int TickMinutes = 10;

        public static void ProcessFleet(Wallet wallet)
        {
            foreach (Contract contract in wallet.Contracts)
            {
                // A null contract skips CheckMaintenance, and the switch below sees a null State,
                // which matches no case.
                if (contract != null)
                {
                    CheckMaintenance(contract);
                }
                // State is read after CheckMaintenance, so a contract it has just put into
                // maintenance is advanced by AdvanceMaintenance in the same tick. No case here
                // advances an Idle contract.
                switch (contract?.State)
                {
                    case Contract.ChargeKind.Flying:
                        AdvanceFlight(contract);
                        break;
                    case Contract.ChargeKind.Turnaround:
                        AdvanceTurnaround(contract);
                        break;
                    case Contract.ChargeKind.Maintenance:
                        AdvanceMaintenance(contract);
                        break;
                }
            }
        }

        /// <summary>
        /// Does nothing once RemainingMinutes is zero or less. For example, 25 remaining minutes
        /// become 15, then 5, then -5, so arrival happens on the third tick and the overshoot is
        /// clamped to 0 below.
        /// </summary>
        private static void AdvanceFlight(Contract contract)
        {
            if (contract.RemainingMinutes > 0)
            {
                contract.RemainingMinutes -= TickMinutes;
                contract.ActiveMinutes += TickMinutes;
                contract.TotalActiveMinutes += TickMinutes;
                // Example: a BurnRate of 3.5 gives 35 fuel units this tick, which are then priced
                // at the current fuel price.
                double fuel = contract.BurnRate * TickMinutes;
                double fuelPrice = GetFuelPrice(contract);
                decimal fuelCost = (decimal)(fuel * fuelPrice);
                decimal routeFee = ComputeRouteFee(contract);
                contract.FuelCost += fuelCost;
                contract.FuelUsed += fuel;
                contract.NavigationCost += routeFee;
                // These are running wallet totals. The explicit decimal-to-BigInteger casts drop
                // the fraction, so a fee of 12.9 adds 12.9 to its total but removes only 12 coins.
                AppState.Simulation.Fee += fuel;
                AppState.Simulation.Rent += fuelCost;
                AppState.Simulation.Salary += routeFee;
                AppState.Simulation.Coins -= (BigInteger)routeFee;
                AppState.Simulation.Coins -= (BigInteger)fuelCost;
                // The hour counters rise only when ActiveMinutes crosses a whole hour. Because
                // each tick adds 10, this happens every sixth tick, provided ActiveMinutes started
                // on a multiple of 10. Counters A to D feed the maintenance thresholds in
                // UpdatePendingCheck.
                if (contract.ActiveMinutes % 60 == 0)
                {
                    contract.TotalHours++;
                    contract.CounterA++;
                    contract.CounterB++;
                    contract.CounterC++;
                    contract.CounterD++;
                }
                // Mid-flight ticks stop here. Everything below runs once, on the arrival tick.
                if (contract.RemainingMinutes > 0)
                {
                    return;
                }
                contract.RemainingMinutes = 0;
                contract.Location = contract.Destination;
                contract.Destination = null;
                contract.State = Contract.ChargeKind.Turnaround;
                // Starts the turnaround countdown that AdvanceTurnaround consumes.
                contract.TurnaroundMinutes = contract.Offer.TurnaroundTime;
                // These defaults apply when no run is settled. A null result gives zero units, so
                // parking costs 0 and the profit section is skipped.
                CalculationResult result = null;
                int handlingTotal = 0;
                SimulationRun run = null;
                Margin margin = null;
                Guid? runId = contract.RunId;
                if (runId != null)
                {
                    SimulationRun match = null;
                    Wallet wallet = AppState.Simulation;
                    if (wallet != null)
                    {
                        // Linear search by Id that takes only the first match. A missing run
                        // leaves run and result null.
                        match = wallet.Events.FirstOrDefault((SimulationRun r) => r.Id == contract.RunId.Value);
                    }
                    SimulationRun flown = match;
                    if (flown != null)
                    {
                        run = flown;
                    }
                    // IsReverse marks a run as settled and is set below, so fees for a run are
                    // recorded at most once. An already-settled run still supplies the distance
                    // rate and return time.
                    if (flown != null && !flown.IsReverse)
                    {
                        result = FeeCalculator.RecordResult(flown, AppState.Simulation);
                        Margin adjusted = FeeCalculator.GetAdjustedFees(contract);
                        margin = adjusted;
                        // Example: base 2000, a distance of 2000 gives factor 1.3, and a large
                        // offer gives 1.4, so the landing fee is 3640.
                        int landingFee = ComputeLandingFee(contract.Offer, flown.Config);
                        int handlingCost = ComputeHandlingCost(result) + landingFee;
                        handlingTotal = handlingCost;
                        // The same handling total is subtracted from Coins and added to Loan.
                        AppState.Simulation.Coins -= handlingCost;
                        AppState.Simulation.Loan += handlingCost;
                        // Logging only: these lines read result and adjusted but change no state.
                        if (ApiClient.Settings.DebugLogging)
                        {
                            int commission = (int)Math.Round(result.Commission, 0, MidpointRounding.AwayFromZero);
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.dtq()}{result.Band}{StringTable.dtr()}{result.BaseFee}{StringTable.dts()}{result.Surcharge}{StringTable.dtt()}{commission}{StringTable.dtu()}{result.Rate.ToString(StringTable.dtv())}");
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.dtw()}{result.Amount.ToString(StringTable.dbb())}{StringTable.dtx()}{result.Premium.ToString(StringTable.dbb())}{StringTable.dae()}{result.Tax.ToString(StringTable.dbb())}{StringTable.dai()}{result.Levy.ToString(StringTable.dbb())}{StringTable.dah()}{result.Duty.ToString(StringTable.dbb())}{StringTable.dty()}{adjusted.TierA}{StringTable.dae()}{adjusted.TierB}{StringTable.dai()}{adjusted.TierC}{StringTable.dah()}{adjusted.TierD}");
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.dtz()}{result.Units}{StringTable.dae()}{result.Bonus}{StringTable.dai()}{result.Extra}{StringTable.dah()}{result.Reserve}");
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.dua()}{result.UnitPremium.ToString(StringTable.dbb())}{StringTable.dae()}{result.BonusPremium.ToString(StringTable.dbb())}{StringTable.dai()}{result.ExtraPremium.ToString(StringTable.dbb())}{StringTable.dah()}{result.ReservePremium.ToString(StringTable.dbb())}{StringTable.dub()}{result.TotalPremium.ToString(StringTable.dbb())}");
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.duc()}{handlingCost}");
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.cjo()}{flown.Config?.First?.Code}{StringTable.ddj()}{flown.Config?.Second?.Code}{StringTable.dud()}{result.Rate.ToString(StringTable.dtv())}{StringTable.due()}{result.TotalUnits}{StringTable.dal()}{result.TotalPremium.ToString(StringTable.cmt())}");
                        }
                        flown.IsReverse = true;
                        AppState.Simulation.Wins++;
                    }
                    // The link is cleared even when no run matched, so later calls to
                    // ComputeRouteFee and GetFuelPrice fall back to their defaults.
                    contract.RunId = null;
                }
                // Parking is sizeFactor × units × hourRate × distanceRate. Example: a small offer
                // (8), 150 units, hour 7 (1.85) and distance 2000 (2.95) cost 6549.
                decimal hourRate = GetHourRate(AppState.Simulation.Calendar.Hour);
                // A null run Id makes GetDistanceRate return its 1.3 default.
                decimal distanceRate = GetDistanceRate(contract, run?.Id);
                decimal sizeFactor = ((!IsLarge(contract.Offer)) ? 8 : 11);
                int units = (result?.TotalUnits).GetValueOrDefault();
                decimal parkingCost = sizeFactor * (decimal)units * hourRate * distanceRate;
                AppState.Simulation.Coins -= (BigInteger)parkingCost;
                AppState.Simulation.Budget += parkingCost;
                // Per-flight totals are logged here, before the reset at the end of the arrival
                // branch.
                FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.duf()}{Math.Round(contract.FuelUsed, 0, MidpointRounding.AwayFromZero).ToString(StringTable.cmp())}{StringTable.dug()}");
                FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.duh()}{Math.Round(contract.FuelCost, 0, MidpointRounding.AwayFromZero).ToString(StringTable.cmt())}{StringTable.dug()}");
                FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.dui()}{Math.Round(contract.NavigationCost, 0, MidpointRounding.AwayFromZero).ToString(StringTable.cmt())}{StringTable.dug()}");
                FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.duj()}{Math.Round(parkingCost, 0, MidpointRounding.AwayFromZero).ToString(StringTable.cmt())}{StringTable.dug()}");
                FileLogger.Log(StringTable.dtp() + contract.Name + StringTable.duk() + contract.Location + StringTable.dug());
                // Profit is only worked out when a run was settled on this tick.
                if (result != null)
                {
                    // Example: fuel 5000, navigation 2000, parking 6549 and handling 1614 total
                    // 15163. A TotalPremium of 20000 then leaves a profit of 4837.
                    decimal totalCost = contract.FuelCost + contract.NavigationCost + parkingCost + (decimal)handlingTotal;
                    decimal profit = result.TotalPremium - totalCost;
                    // Any exception while filling the notice is swallowed, so the arrival still
                    // finishes.
                    try
                    {
                        if (run?.ParentKey.HasValue ?? false)
                        {
                            // The notice is found by a Key equal to the run's ParentKey, and only
                            // the first match is filled.
                            SimulationOptions options = (from x in AppState.Simulation?.Notices
                                                         where x?.Key == run.ParentKey.Value
                                                         select x).FirstOrDefault();
                            if (options != null)
                            {
                                // Settlement figures are copied into the notice field by field:
                                // profit, rate, band, the four result amounts, the margin tiers,
                                // handling, units, premium, route text and the flight cost totals.
                                options.Budget = profit;
                                options.Ratio = result.Rate;
                                options.Category = result.Band;
                                options.MinCost = result.Amount;
                                options.MaxCost = result.Premium;
                                options.ReserveAmount = result.Tax;
                                options.CostCap = result.Levy;
                                options.CostFloor = result.Duty;
                                options.MinCount = margin?.TierA;
                                options.MaxCount = margin?.TierB;
                                options.StepCount = margin?.TierC;
                                options.RetryCount = margin?.TierD;
                                options.BatchSize = handlingTotal;
                                options.TimeoutSeconds = result.TotalUnits;
                                options.Tolerance = result.TotalPremium;
                                // Route text joins both config codes, and StringTable.cot stands
                                // in for any missing code.
                                options.Notes = (run?.Config?.First?.Code ?? StringTable.cot()) + StringTable.ddj() + (run?.Config?.Second?.Code ?? StringTable.cot());
                                options.Weight = contract.FuelUsed;
                                options.Threshold = contract.FuelCost;
                                options.LowerBound = contract.NavigationCost;
                                options.UpperBound = parkingCost;
                            }
                        }
                    }
                    catch
                    {
                    }
                    if (ApiClient.Settings.DebugLogging)
                    {
                        // Guards against dividing by a zero or negative premium. Without a
                        // positive premium only the profit is logged.
                        if (result.TotalPremium > 0m)
                        {
                            decimal profitMargin = profit / result.TotalPremium;
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.dul()}{profit.ToString(StringTable.dbb())}{StringTable.dar()}{profitMargin.ToString(StringTable.ctf())}");
                        }
                        else
                        {
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.dul()}{profit.ToString(StringTable.dbb())}{StringTable.das()}");
                        }
                    }
                }
                // Finds and logs the next departure for this contract. Failures are swallowed so
                // the per-flight reset below still runs.
                try
                {
                    Wallet owner = AppState.Simulation;
                    if (owner != null)
                    {
                        DateTime now = DateTime.Now;
                        // A null Calendar falls back to the machine's local clock.
                        DateTime current = owner.Calendar?.ToDateTime() ?? now;
                        // Simulation time is shifted from the home offset, looked up by the
                        // wallet's DisplayName, to UTC and then to the arrival location's offset.
                        // A missing entry counts as offset 0. Example: home +2 and location -5
                        // turn 14:00 into 12:00 UTC and then 07:00 local.
                        CodeEntry homeEntry = ProfileStore.FindByCode(owner.DisplayName);
                        int homeOffset = ((homeEntry != null) ? homeEntry.UtcOffsetHours : 0);
                        DateTime utcTime = current.AddHours(-(double)homeOffset);
                        CodeEntry localEntry = ProfileStore.FindByCode(contract.Location);
                        int localOffset = ((localEntry != null) ? localEntry.UtcOffsetHours : 0);
                        DateTime localTime = utcTime.AddHours(localOffset);
                        // Earliest departure is local arrival plus turnaround, but a linked run's
                        // ReturnTime replaces it.
                        DateTime earliest = localTime.AddMinutes((double)((contract.Offer != null) ? contract.Offer.TurnaroundTime : 0));
                        if (run != null)
                        {
                            earliest = run.ReturnTime;
                        }
                        // Candidates must belong to this contract, be neither locked nor settled,
                        // leave from the current location (case-insensitive) and start no earlier
                        // than the earliest time. The one with the earliest StartTime is chosen.
                        SimulationRun next = owner.Events
                            .Where((SimulationRun r) => r != null && !r.IsLocked && !r.IsReverse && r.Region == contract && string.Equals(r.Config?.First?.Code, contract.Location, StringComparison.OrdinalIgnoreCase) && r.StartTime >= earliest)
                            .OrderBy((SimulationRun r) => r.StartTime)
                            .FirstOrDefault();
                        if (next != null)
                        {
                            // The wait is clamped at zero, because ReturnTime can lie before the
                            // local arrival time.
                            double totalHours = (next.StartTime - localTime).TotalHours;
                            if (totalHours < 0.0)
                            {
                                totalHours = 0.0;
                            }
                            FileLogger.Log($"{StringTable.dtp()}{contract.Name}{StringTable.dum()}{totalHours.ToString(StringTable.dun())}{StringTable.duo()}{next.Config?.First?.Code}{StringTable.ddj()}{next.Config?.Second?.Code}{StringTable.drc()}{next.StartTime.ToString(StringTable.dup())}{StringTable.cme()}");
                        }
                    }
                }
                catch
                {
                }
                // Per-flight accumulators are reset only after logging and profit have used them,
                // so the next flight starts from zero.
                contract.FuelUsed = 0.0;
                contract.FuelCost = 0m;
                contract.NavigationCost = 0m;
            }
        }

        /// <summary>
        /// Returns one tick's share of the run's route fee, or 0 without a simulation, run, config
        /// or offer. Example: distance 2000 uses 0.61 per unit plus 400, and a small offer's 1.2
        /// factor gives 1944. Over a 3-hour run (180 minutes) that is 108 per tick.
        /// </summary>
        private static decimal ComputeRouteFee(Contract contract)
        {
            if (AppState.Simulation == null)
            {
                return 0m;
            }
            try
            {
                if (contract.RunId.HasValue)
                {
                    SimulationRun run = AppState.Simulation.Events.FirstOrDefault((SimulationRun r) => r.Id == contract.RunId.Value);
                    if (run?.Config == null || contract.Offer == null)
                    {
                        return 0m;
                    }
                    double distance = run.Config.Similarity;
                    decimal factor = (IsLarge(contract.Offer) ? 1.7m : 1.2m);
                    decimal perUnit;
                    decimal baseFee;
                    if (distance < 500.0)
                    {
                        perUnit = 0.22m;
                        baseFee = 120m;
                    }
                    else if (distance < 3000.0)
                    {
                        perUnit = 0.61m;
                        baseFee = 400m;
                    }
                    else if (distance < 8000.0)
                    {
                        perUnit = 0.71m;
                        baseFee = 1000m;
                    }
                    else
                    {
                        perUnit = 0.84m;
                        baseFee = 1200m;
                    }
                    decimal fee = ((decimal)distance * perUnit + baseFee) * factor;
                    // At least one minute, so a zero or negative Hours cannot cause a division by
                    // zero.
                    int minutes = (int)Math.Max(1.0, Math.Ceiling(run.Hours * 60.0));
                    return fee / (decimal)minutes * TickMinutes;
                }
            }
            catch
            {
            }
            return 0m;
        }

        /// <summary>
        /// Fuel price comes from BillingCalculator.ComputeSecondaryCharge, using the run config's
        /// resolved status and the simulation time. Status falls back to StringTable.cjg when no
        /// run or status is found. Without a simulation it returns the fixed SecondaryWeight.
        /// </summary>
        private static double GetFuelPrice(Contract contract)
        {
            if (AppState.Simulation == null)
            {
                return BillingCalculator.SecondaryWeight;
            }
            string status = StringTable.cjg();
            try
            {
                if (contract.RunId.HasValue)
                {
                    string resolved = AppState.Simulation.Events.FirstOrDefault((SimulationRun r) => r.Id == contract.RunId.Value)?.Config?.ResolveStatus();
                    if (resolved == null)
                    {
                        resolved = StringTable.cjg();
                    }
                    status = resolved;
                }
            }
            catch
            {
            }
            DateTime now = DateTime.Now;
            DateTime current = AppState.Simulation.Calendar?.ToDateTime() ?? now;
            return BillingCalculator.ComputeSecondaryCharge(status, current);
        }

        /// <summary>
        /// An offer counts as large with a Capacity of at least 250 or a Range not below 6000. A
        /// null offer is small.
        /// </summary>
        private static bool IsLarge(ContractOffer offer)
        {
            if (offer == null)
            {
                return false;
            }
            return offer.Capacity >= 250 || !(offer.Range < 6000);
        }

        /// <summary>
        /// Weighted unit count. Example: Units 100, Bonus 20, Extra 5 and Reserve 2 give 1100 + 280
        /// + 140 + 94 = 1614.
        /// </summary>
        private static int ComputeHandlingCost(CalculationResult result)
        {
            if (result == null)
            {
                return 0;
            }
            return 0 + result.Units * 11 + result.Bonus * 14 + result.Extra * 28 + result.Reserve * 47;
        }

        /// <summary>
        /// Distance factor is 1.2 below 1000, 1.3 from 1000 to below 3000, and 1.6 from 3000 up.
        /// The result is rounded half away from zero to an int.
        /// </summary>
        private static int ComputeLandingFee(ContractOffer offer, PairComparison route)
        {
            if (offer == null || route == null)
            {
                return 0;
            }
            decimal baseFee = 2000m;
            double distance = route.Similarity;
            decimal distanceFactor = ((distance < 1000.0) ? 1.2m : ((!(distance < 3000.0)) ? 1.6m : 1.3m));
            decimal sizeFactor = (IsLarge(offer) ? 1.4m : 1.1m);
            return (int)Math.Round(baseFee * distanceFactor * sizeFactor, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Night (22 to 5) is 1.35, 6 to 8 is 1.85, 16 to 18 is 1.5, and every other hour is 1.0.
        /// </summary>
        private static decimal GetHourRate(int hour)
        {
            if (hour >= 22 || hour < 6)
            {
                return 1.35m;
            }
            if (hour >= 6 && hour < 9)
            {
                return 1.85m;
            }
            if (hour >= 16 && hour < 19)
            {
                return 1.5m;
            }
            return 1.0m;
        }

        /// <summary>
        /// Returns 1.3 when there is no contract, run Id, run or config. Otherwise distance sets
        /// the rate: 1.95 below 1000, 2.95 below 3000, and 4.95 from 3000 up.
        /// </summary>
        private static decimal GetDistanceRate(Contract contract, Guid? runId)
        {
            if (contract == null || !runId.HasValue)
            {
                return 1.3m;
            }
            Wallet wallet = AppState.Simulation;
            SimulationRun match;
            if (wallet == null)
            {
                match = null;
            }
            else
            {
                List<SimulationRun> events = wallet.Events;
                match = ((events != null) ? events.FirstOrDefault((SimulationRun r) => r.Id == runId.Value) : null);
            }
            SimulationRun run = match;
            if (run?.Config == null)
            {
                return 1.3m;
            }
            double distance = run.Config.Similarity;
            if (distance < 1000.0)
            {
                return 1.95m;
            }
            if (distance < 3000.0)
            {
                return 2.95m;
            }
            return 4.95m;
        }

        /// <summary>
        /// A contract with no turnaround minutes left goes idle on its next call. IdleMinutes gains
        /// a full tick even when the countdown overshoots, as with 5 minutes left becoming -5 and
        /// then clamped to 0.
        /// </summary>
        private static void AdvanceTurnaround(Contract contract)
        {
            if (contract.TurnaroundMinutes > 0)
            {
                contract.TurnaroundMinutes -= TickMinutes;
                contract.IdleMinutes += TickMinutes;
            }
            if (contract.TurnaroundMinutes <= 0)
            {
                contract.TurnaroundMinutes = 0;
                contract.State = Contract.ChargeKind.Idle;
                FileLogger.Log(StringTable.dtp() + contract.Name + StringTable.duq() + contract.Location + StringTable.dug());
            }
        }

        /// <summary>
        /// Contracts already in maintenance are skipped, so PendingCheck stays fixed while
        /// AdvanceMaintenance still needs it. Maintenance starts automatically only for an idle
        /// contract at the wallet's DisplayName location with no open run assigned.
        /// </summary>
        private static void CheckMaintenance(Contract contract)
        {
            if (contract == null || contract.Offer == null)
            {
                return;
            }
            if (contract.State == Contract.ChargeKind.Maintenance)
            {
                return;
            }
            UpdatePendingCheck(contract);
            if (contract.PendingCheck != null && contract.State == Contract.ChargeKind.Idle)
            {
                Wallet wallet = AppState.Simulation;
                if (wallet == null)
                {
                    return;
                }
                if (!string.Equals(contract.Location, wallet.DisplayName, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                // A run counts as open when it is not settled, locked or closed.
                if (!wallet.Events.Any((SimulationRun r) => r.Region == contract && !r.IsReverse && !r.IsLocked && !r.IsClosed))
                {
                    StartMaintenance(contract, contract.PendingCheck);
                }
            }
        }

        /// <summary>
        /// Thresholds are checked from D down to A, so the heaviest reached check wins. For
        /// example, reaching both ThresholdA and ThresholdC picks the C-level check, and reaching
        /// none clears PendingCheck.
        /// </summary>
        public static void UpdatePendingCheck(Contract contract)
        {
            if (contract == null || contract.Offer == null)
            {
                return;
            }
            if (contract.CounterD >= contract.Offer.ThresholdD)
            {
                contract.PendingCheck = StringTable.cno();
            }
            else if (contract.CounterC >= contract.Offer.ThresholdC)
            {
                contract.PendingCheck = StringTable.cnn();
            }
            else if (contract.CounterB >= contract.Offer.ThresholdB)
            {
                contract.PendingCheck = StringTable.cnm();
            }
            else if (contract.CounterA >= contract.Offer.ThresholdA)
            {
                contract.PendingCheck = StringTable.cnl();
            }
            else
            {
                contract.PendingCheck = null;
            }
        }

        /// <summary>
        /// Manual start. It needs the same idle state, pending check and home location as the
        /// automatic path, but it does not check for open runs and uses PendingCheck as last
        /// computed.
        /// </summary>
        public static bool TryDispatchMaintenance(Contract contract)
        {
            if (contract == null || contract.Offer == null)
            {
                return false;
            }
            if (contract.State != Contract.ChargeKind.Idle)
            {
                return false;
            }
            if (string.IsNullOrEmpty(contract.PendingCheck))
            {
                return false;
            }
            Wallet wallet = AppState.Simulation;
            if (wallet == null)
            {
                return false;
            }
            if (!string.Equals(contract.Location, wallet.DisplayName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            StartMaintenance(contract, contract.PendingCheck);
            return true;
        }

        /// <summary>
        /// Callers have already checked AppState.Simulation. Cost is picked by matching the check
        /// against the four StringTable values, and an unmatched check costs 0. The cost leaves
        /// Coins and is added to Reserve.
        /// </summary>
        private static void StartMaintenance(Contract contract, string check)
        {
            contract.State = Contract.ChargeKind.Maintenance;
            // Clears any flight leg so the contract holds no unfinished route while in
            // maintenance.
            contract.RemainingMinutes = 0;
            contract.Destination = null;
            int cost = ((check == StringTable.cnl()) ? contract.Offer.CostA : ((check == StringTable.cnm()) ? contract.Offer.CostB : ((check == StringTable.cnn()) ? contract.Offer.CostC : ((!(check == StringTable.cno())) ? 0 : contract.Offer.CostD))));
            // Duration in whole hours from the contract, converted to the minutes that
            // AdvanceMaintenance counts down.
            int hours = contract.GetCheckHours(check);
            contract.MaintenanceMinutes = hours * 60;
            AppState.Simulation.Coins -= cost;
            AppState.Simulation.Reserve += (decimal)cost;
            MainForm form = AppState.Scenario;
            if (form != null)
            {
                form.ShowNotification($"{StringTable.dgy()}{contract.Name}{StringTable.dur()}{check}{StringTable.dus()}{hours}{StringTable.dut()}{cost.ToString(StringTable.cmp())}{StringTable.cme()}", AppState.Priority.High);
            }
            FileLogger.Log(StringTable.dtp() + contract.Name + StringTable.duu() + check + StringTable.duv() + contract.Location + StringTable.duw() + cost.ToString() + StringTable.dug());
        }

        /// <summary>
        /// Counts down one tick at a time. The tick that reaches zero resets counters, clears the
        /// check and returns the contract to Idle.
        /// </summary>
        private static void AdvanceMaintenance(Contract contract)
        {
            if (contract.MaintenanceMinutes > 0)
            {
                contract.MaintenanceMinutes -= TickMinutes;
                if (contract.MaintenanceMinutes <= 0)
                {
                    contract.MaintenanceMinutes = 0;
                    string check = contract.PendingCheck;
                    // Each check resets its own counter and every lighter one. This matches the
                    // order in UpdatePendingCheck, so a heavier check also satisfies the lighter
                    // ones.
                    if (check == StringTable.cnl())
                    {
                        contract.CounterA = 0;
                    }
                    else if (check == StringTable.cnm())
                    {
                        contract.CounterB = 0;
                        contract.CounterA = 0;
                    }
                    else if (check == StringTable.cnn())
                    {
                        contract.CounterC = 0;
                        contract.CounterB = 0;
                        contract.CounterA = 0;
                    }
                    else if (check == StringTable.cno())
                    {
                        contract.CounterD = 0;
                        contract.CounterC = 0;
                        contract.CounterB = 0;
                        contract.CounterA = 0;
                    }
                    // Cleared here, then recomputed by UpdatePendingCheck on the next tick's
                    // CheckMaintenance.
                    contract.PendingCheck = null;
                    contract.State = Contract.ChargeKind.Idle;
                    AppState.Scenario?.ShowNotification(StringTable.dux() + contract.Name, AppState.Priority.Normal);
                    FileLogger.Log(StringTable.dtp() + contract.Name + StringTable.duy() + contract.Location + StringTable.dug());
                }
            }
        }
    }
}
