using System;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    /// <summary>
    /// Account figures behind the receipt's retirement card: the running game's airline and
    /// funds beside the contract's own payment and running costs. It only shows them.
    /// </summary>
    public class AccountDialog : Form
    {
        public AccountDialog(Wallet wallet, Contract contract)
        {
            ThemeHelper.ConfigureDialog(this, LocalizationManager.T("account_dialog.title"), new Size(460, 450));

            string amount = LocalizationManager.T("account_dialog.amount_format");
            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45));
            void AddRow(string key, string value) => ThemeHelper.AddDetailRow(table, key, value, ContentAlignment.MiddleRight);
            AddRow("account_dialog.airline", wallet.Code);
            AddRow("account_dialog.home_base", wallet.DisplayName);
            AddRow("account_dialog.coins", wallet.Coins.ToString(amount));
            AddRow("account_dialog.credit", wallet.Credit.ToString(amount));
            AddRow("account_dialog.aircraft", contract.Name);
            AddRow("account_dialog.type", contract.Offer?.Name);
            AddRow("account_dialog.rented", LocalizationManager.T(contract.IsRented ? "account_dialog.yes" : "account_dialog.no"));
            AddRow("account_dialog.monthly_payment", contract.MonthlyRent.ToString(amount));
            AddRow("account_dialog.hours", contract.TotalHours.ToString(amount));
            AddRow("account_dialog.fuel_cost", contract.FuelCost.ToString(amount));
            AddRow("account_dialog.navigation_cost", contract.NavigationCost.ToString(amount));

            var closeButton = ThemeHelper.CreateDialogButton(LocalizationManager.T("ui.common.close"), 0, 34);
            closeButton.Dock = DockStyle.Bottom;
            closeButton.Click += (s, e) => Close();

            Controls.Add(table);
            Controls.Add(closeButton);
            Controls.Add(ThemeHelper.CreateDialogTitle(Text));
        }
    }
}
