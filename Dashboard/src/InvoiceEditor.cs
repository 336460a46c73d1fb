using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    /// <summary>
    /// Seat layout editor: the four seat tiers of the contract's margin. The layout may not hold
    /// more seats than the aircraft's capacity; OK stores it and closes with DialogResult.OK.
    /// </summary>
    public class InvoiceEditor : Form
    {
        private readonly Contract contract;
        private readonly NumericUpDown[] tiers = new NumericUpDown[4];
        private readonly Label totalLabel;
        private readonly Guna2Button okButton;
        private readonly int capacity;

        public InvoiceEditor(Contract contract)
        {
            this.contract = contract;
            capacity = contract.Offer?.Capacity ?? 0;
            ThemeHelper.ConfigureDialog(this, LocalizationManager.T("invoice_editor.title"), new Size(420, 290));

            var margin = FeeCalculator.GetAdjustedFees(contract);
            int[] values = { margin?.TierA ?? 0, margin?.TierB ?? 0, margin?.TierC ?? 0, margin?.TierD ?? 0 };

            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            for (int i = 0; i < tiers.Length; i++)
            {
                tiers[i] = new NumericUpDown
                {
                    Maximum = capacity > 0 ? capacity : 100000,
                    Value = Math.Max(0, Math.Min(values[i], capacity > 0 ? capacity : 100000)),
                    Dock = DockStyle.Fill,
                    BackColor = Color.FromArgb(17, 25, 44),
                    ForeColor = Color.White
                };
                tiers[i].ValueChanged += (s, e) => UpdateTotal();
                table.RowStyles.Add(new RowStyle(SizeType.Absolute, 34));
                table.Controls.Add(new Label { Text = LocalizationManager.T("invoice_editor.tier" + (i + 1)), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, i);
                table.Controls.Add(tiers[i], 1, i);
            }
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 34));
            table.Controls.Add(new Label { Text = LocalizationManager.T("invoice_editor.total"), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, 4);
            totalLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight, Font = new Font(LocalizationManager.GetBoldFont(), 10F, FontStyle.Bold, GraphicsUnit.Point) };
            table.Controls.Add(totalLabel, 1, 4);

            var buttonRow = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 42, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 6, 0, 0) };
            var cancelButton = ThemeHelper.CreateDialogButton(LocalizationManager.T("invoice_editor.cancel"), 110, 30);
            cancelButton.DialogResult = DialogResult.Cancel;
            okButton = ThemeHelper.CreateDialogButton(LocalizationManager.T("invoice_editor.ok"), 110, 30);
            okButton.Click += OnOkClick;
            buttonRow.Controls.AddRange(new Control[] { cancelButton, okButton });
            CancelButton = cancelButton;

            Controls.Add(table);
            Controls.Add(buttonRow);
            Controls.Add(ThemeHelper.CreateDialogTitle($"{Text} - {contract.Name}"));
            UpdateTotal();
        }

        private int Total => tiers.Sum(t => (int)t.Value);

        private void UpdateTotal()
        {
            bool fits = capacity <= 0 || Total <= capacity;
            totalLabel.Text = capacity > 0 ? $"{Total} / {capacity}" : Total.ToString();
            totalLabel.ForeColor = fits ? Color.White : Color.FromArgb(255, 120, 120);
            okButton.Enabled = fits;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            FeeCalculator.SetAdjustedFees(contract, new Margin((int)tiers[0].Value, (int)tiers[1].Value, (int)tiers[2].Value, (int)tiers[3].Value));
            DialogResult = DialogResult.OK;
        }
    }
}
