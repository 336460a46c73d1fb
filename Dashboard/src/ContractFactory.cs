using System;

namespace Dashboard
{
    /// <summary>
    /// Builds the contracts for offers: the aircraft a rent or purchase adds to the wallet, and the
    /// preview the receipt shows before any money is spent.
    /// </summary>
    public static class ContractFactory
    {
        /// <summary>
        /// A new aircraft of the offer's type, idle at the wallet's home airport, with zeroed
        /// counters. Its monthly rent is the offer's RentPrice (charged only while IsRented is set).
        /// </summary>
        public static Contract Create(Wallet wallet, ContractOffer offer, string name)
        {
            return new Contract
            {
                Id = Guid.NewGuid().ToString("N").Substring(0, 8),
                Name = name,
                Offer = offer,
                StartDate = wallet.Calendar?.ToDateTime() ?? DateTime.Today,
                PurchasePrice = offer.TotalPurchasePrice,
                MonthlyRent = offer.RentPrice,
                Location = wallet.DisplayName,
                State = Contract.ChargeKind.Idle,
                BurnRate = offer.FuelBurn,
                Profile = wallet.LoadProfile(),
                CaptainRate = offer.CaptainRate,
                FirstOfficerRate = offer.FirstOfficerRate,
                MechanicRate = offer.MechanicRate,
                CeoRate = offer.CeoRate
            };
        }

        /// <summary>
        /// The preview of the offer for the running game (or a blank airline when none runs).
        /// </summary>
        public static Contract BuildReceipt(ContractOffer offer)
        {
            Wallet wallet = AppState.Simulation ?? new Wallet();
            Contract contract = Create(wallet, offer, offer.Name);
            contract.PlayerName = wallet.Phone;
            contract.AirlineName = wallet.Code;
            contract.CompanyName = offer.Manufacturer;
            // The receipt calls ToString on these two, so they are never null.
            contract.AirlineType = offer.Manufacturer ?? string.Empty;
            contract.Kind = offer.Name ?? string.Empty;
            contract.LeagueDivision = wallet.Level;
            contract.IsPrivateCompany = true;
            contract.ManagerSalary = Math.Round(offer.CeoSalary / 30m, 2);
            contract.ManagerMonthlyExpense = offer.CeoSalary;
            return contract;
        }
    }
}
