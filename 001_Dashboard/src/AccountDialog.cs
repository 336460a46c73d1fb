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
            Text = LocalizationManager.T("account_dialog.title");
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(28, 45, 78);
            ForeColor = Color.White;
            Font = new Font(LocalizationManager.GetCurrentFont(), 10F, FontStyle.Regular, GraphicsUnit.Point);
            ClientSize = new Size(460, 450);
            Padding = new Padding(20, 16, 20, 16);

            string amount = LocalizationManager.T("account_dialog.amount_format");
            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45));
            void AddRow(string key, string value)
            {
                int row = table.RowCount++;
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
                table.Controls.Add(new Label { Text = LocalizationManager.T(key), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.FromArgb(193, 208, 235) }, 0, row);
                table.Controls.Add(new Label { Text = value, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight, Font = new Font(LocalizationManager.GetBoldFont(), 10F, FontStyle.Bold, GraphicsUnit.Point) }, 1, row);
            }
            AddRow("account_dialog.airline", wallet.Code);
            AddRow("account_dialog.home_base", wallet.DisplayName);
            AddRow("account_dialog.coins", wallet.Coins.ToString(amount));
            AddRow("account_dialog.credit", wallet.Credit.ToString(amount));
            AddRow("account_dialog.aircraft", contract.Name);
            AddRow("account_dialog.type", contract.Offer?.Name);
            AddRow("account_dialog.rented", LocalizationManager.T(contract.eib ? "account_dialog.yes" : "account_dialog.no"));
            AddRow("account_dialog.monthly_payment", contract.eil.ToString(amount));
            AddRow("account_dialog.hours", contract.TotalHours.ToString(amount));
            AddRow("account_dialog.fuel_cost", contract.FuelCost.ToString(amount));
            AddRow("account_dialog.navigation_cost", contract.NavigationCost.ToString(amount));

            var titleLabel = new Label
            {
                Text = Text,
                Dock = DockStyle.Top,
                Height = 36,
                Font = new Font(LocalizationManager.GetBoldFont(), 14F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleLeft
            };
            var closeButton = new Guna2Button
            {
                Text = LocalizationManager.T("ui.common.close"),
                Dock = DockStyle.Bottom,
                Height = 34,
                FillColor = Color.FromArgb(45, 62, 98),
                Font = new Font(LocalizationManager.GetBoldFont(), 10F, FontStyle.Bold, GraphicsUnit.Point)
            };
            ThemeHelper.ApplyButtonStyle(closeButton);
            closeButton.Click += (s, e) => Close();

            Controls.Add(table);
            Controls.Add(closeButton);
            Controls.Add(titleLabel);
        }
    }
}
