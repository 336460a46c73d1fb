using FontAwesome.Sharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using StringDecoding;

namespace Dashboard
{
    public class DashboardForm : Form
    {
        private MainForm host;
        private bool refreshPending;
        private IContainer components;
        private Panel headerPanel;
        private Label titleLabel;
        private Guna2Button usersButton;
        private FlowLayoutPanel contractsPanel;
        private MetricCard totalCard;
        private MetricCard unpaidCard;
        private MetricCard paidCard;
        private Panel separatorPanel;
        private Guna2Button separatorButton;
        private FlowLayoutPanel financePanel;
        private MetricCard creditCard;
        private MetricCard hiddenCard;
        private MetricCard costCard;
        private Panel bottomPanel;
        private Guna2Button bottomButton;
        private DateTime lastRefresh = DateTime.MinValue;
        private static readonly TimeSpan RefreshThrottle = TimeSpan.FromMilliseconds(300);

        public DashboardForm()
        {
            InitializeComponent();
            ApplyTexts();

            totalCard.Icon = IconChar.PlaneUp;
            totalCard.IconColor = Color.FromArgb(173, 214, 255);
            totalCard.IconSize = 48;
            totalCard.AddClickHandler(TotalCardClick);

            unpaidCard.Value = StringTable.csy();
            unpaidCard.Icon = IconChar.PlaneUp;
            unpaidCard.IconColor = Color.FromArgb(173, 214, 255);
            unpaidCard.IconSize = 48;
            unpaidCard.AddClickHandler(UnpaidCardClick);

            paidCard.Value = StringTable.csz();
            paidCard.Icon = IconChar.PlaneUp;
            paidCard.IconColor = Color.FromArgb(173, 214, 255);
            paidCard.IconSize = 48;
            paidCard.AddClickHandler(PaidCardClick);

            creditCard.Value = StringTable.cta();
            creditCard.Icon = IconChar.PlaneDeparture;
            creditCard.IconColor = Color.FromArgb(173, 214, 255);
            creditCard.IconSize = 48;
            creditCard.Title = StringTable.ctb();
            // This second assignment replaces the Value set four lines above.
            creditCard.Value = StringTable.ctc();

            costCard.Value = StringTable.ctd();
            costCard.Icon = IconChar.CreditCard;
            costCard.IconSize = 48;
            costCard.IconColor = Color.FromArgb(173, 214, 255);

            RefreshMetrics();

            Activated += FormActivated;
            VisibleChanged += HandleVisibleChanged;
            HandleDestroyed += FormHandleDestroyed;
        }

        private void ApplyTexts()
        {
            usersButton.Text = StringTable.cte();
            ThemeHelper.ApplyPrimaryButtonStyle(usersButton);
        }

        /// <summary>
        /// Subscriptions exist only while the form is visible, so a hidden dashboard does no
        /// refresh work.
        /// </summary>
        private void HandleVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                AttachHost();
                RequestRefresh(force: true);
                return;
            }

            DetachHost();
        }

        private void AttachHost()
        {
            // Guards against subscribing twice when visibility toggles repeatedly.
            if (host != null)
            {
                return;
            }

            // Falls back to AppState.Scenario when the form is not hosted inside a MainForm.
            host = FindForm() as MainForm ?? AppState.Scenario;
            if (host == null)
            {
                return;
            }

            host.AddNotificationHandler(HostDataChanged);
            host.AddDataChangedHandler(HostDataChanged);
        }

        private void DetachHost()
        {
            if (host == null)
            {
                return;
            }

            host.RemoveNotificationHandler(HostDataChanged);
            host.RemoveDataChangedHandler(HostDataChanged);
            // Clearing host lets a later show attach again.
            host = null;
        }

        private void HostDataChanged()
        {
            RequestRefresh(force: false);
        }

        private void RequestRefresh(bool force)
        {
            // BeginInvoke needs a live window handle, so nothing is queued before the handle
            // exists or once the form is hidden or disposed.
            if (!Visible || IsDisposed || Disposing || !IsHandleCreated)
            {
                return;
            }

            if (refreshPending)
            {
                return;
            }

            refreshPending = true;
            // The refresh is queued on the UI thread, and refreshPending lets only one be in
            // flight, so a burst of change events collapses into a single pass.
            BeginInvoke(new Action(delegate
            {
                refreshPending = false;
                // The form may have been hidden or disposed between queueing and running, so the
                // checks are repeated here.
                if (!Visible || IsDisposed || Disposing)
                {
                    return;
                }
                var now = DateTime.UtcNow;
                // Data-change refreshes within 300 ms of the last one are dropped; forced
                // refreshes from activation or showing always run.
                if (!force && now - lastRefresh < RefreshThrottle)
                {
                    return;
                }
                lastRefresh = now;
                RefreshMetrics();
            }));
        }

        private void RefreshMetrics()
        {
            var wallet = AppState.Simulation;
            // With no simulation the cards show zero counts and amounts instead of failing.
            var contracts = wallet?.Contracts ?? new List<Contract>();
            var totalCount = contracts.Count;
            var unpaidCount = contracts.Count(contract => contract != null && !contract.IsRented);
            var paidCount = contracts.Count(contract => contract != null && contract.IsRented);

            decimal paidTotal = default(decimal);
            decimal fees = default(decimal);
            decimal credit, cost;
            foreach (var contract in contracts)
            {
                // Contracts with a null Offer are counted in the totals above but add neither paid
                // amount nor fee, so the cost can leave out a paid contract that the paid count
                // includes.
                if (contract != null && contract.Offer != null)
                {
                    if (contract.IsRented)
                    {
                        paidTotal += contract.MonthlyRent;
                    }

                    // A contract adds the higher fee of 65000 when Offer.Capacity is at least 250 or
                    // Offer.Range is at least 6000, otherwise 35000. Example: one paid contract with
                    // MonthlyRent 100000 and Capacity 300, plus one unpaid contract with Capacity 100 and Range 5000,
                    // gives cost 100000 + 65000 + 35000 = 200000.
                    var higherFee = contract.Offer.Capacity >= 250 || !(contract.Offer.Range < 6000);
                    fees += higherFee ? 65000m : 35000m;
                }
            }

            // A negative credit balance is shown as zero.
            credit = Math.Max(0m, wallet?.Credit ?? 0m);
            cost = paidTotal + fees;

            totalCard.Value = totalCount.ToString(StringTable.cmp());
            unpaidCard.Value = unpaidCount.ToString(StringTable.cmp());
            paidCard.Value = paidCount.ToString(StringTable.cmp());
            creditCard.Value = credit.ToString(StringTable.ctf());
            costCard.Value = $"{StringTable.cpm()}{cost.ToString(StringTable.cmt())}";
        }

        private void ShowAllContracts()
        {
            var wallet = AppState.Simulation;

            // An empty list shows a message instead of opening an empty dialog.
            if (wallet == null || wallet.Contracts.Count == 0)
            {
                MessageBox.Show(StringTable.ctg());
                return;
            }

            new InvoiceListDialog(wallet.Contracts.ToList(), StringTable.cth()).ShowDialog(owner: this);
        }

        private void ShowUnpaidContracts()
        {
            new InvoiceListDialog(AppState.Simulation.Contracts.Where((Contract x) => !x.IsRented).ToList(), StringTable.cti())
                .ShowDialog(this);
        }

        private void ShowPaidContracts()
        {
            new InvoiceListDialog(AppState.Simulation.Contracts.Where((Contract x) => x.IsRented).ToList(), StringTable.ctj())
                .ShowDialog(this);
        }

        private void UsersButtonClick(object sender, EventArgs e)
        {
            _ = AppState.Simulation;
            new RecordListForm(AppConfig.Offers, StringTable.ctk()).ShowDialog(this);
            // Metrics are recalculated after the modal user list closes.
            RefreshMetrics();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Guna.UI2.WinForms.Suite.CustomizableEdges edges1 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges edges2 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges edges3 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges edges4 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges edges5 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges edges6 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            headerPanel = new System.Windows.Forms.Panel();
            usersButton = new Guna.UI2.WinForms.Guna2Button();
            titleLabel = new System.Windows.Forms.Label();
            contractsPanel = new System.Windows.Forms.FlowLayoutPanel();
            totalCard = new MetricCard();
            unpaidCard = new MetricCard();
            paidCard = new MetricCard();
            separatorPanel = new System.Windows.Forms.Panel();
            separatorButton = new Guna.UI2.WinForms.Guna2Button();
            financePanel = new System.Windows.Forms.FlowLayoutPanel();
            creditCard = new MetricCard();
            hiddenCard = new MetricCard();
            costCard = new MetricCard();
            bottomPanel = new System.Windows.Forms.Panel();
            bottomButton = new Guna.UI2.WinForms.Guna2Button();
            headerPanel.SuspendLayout();
            contractsPanel.SuspendLayout();
            separatorPanel.SuspendLayout();
            financePanel.SuspendLayout();
            bottomPanel.SuspendLayout();
            SuspendLayout();
            headerPanel.BackColor = System.Drawing.Color.Transparent;
            headerPanel.Controls.Add(usersButton);
            headerPanel.Controls.Add(titleLabel);
            headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            headerPanel.Location = new System.Drawing.Point(20, 10);
            headerPanel.Margin = new System.Windows.Forms.Padding(6);
            headerPanel.Name = StringTable.cqx();
            headerPanel.Size = new System.Drawing.Size(1184, 60);
            headerPanel.TabIndex = 0;
            usersButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            usersButton.BorderRadius = 6;
            usersButton.CustomizableEdges = edges1;
            usersButton.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            usersButton.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            usersButton.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            usersButton.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            usersButton.FillColor = System.Drawing.Color.FromArgb(58, 70, 112);
            usersButton.Font = new System.Drawing.Font(StringTable.cjv(), 9F);
            usersButton.ForeColor = System.Drawing.Color.White;
            usersButton.Location = new System.Drawing.Point(874, 10);
            usersButton.Name = StringTable.ctl();
            usersButton.ShadowDecoration.CustomizableEdges = edges2;
            usersButton.Size = new System.Drawing.Size(150, 40);
            usersButton.TabIndex = 1;
            usersButton.Text = StringTable.cri();
            usersButton.Click += new System.EventHandler(UsersButtonClick);
            titleLabel.AutoSize = true;
            titleLabel.Location = new System.Drawing.Point(0, 15);
            titleLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            titleLabel.Name = StringTable.cqy();
            titleLabel.Size = new System.Drawing.Size(226, 32);
            titleLabel.TabIndex = 0;
            titleLabel.Text = StringTable.ctm();
            contractsPanel.Controls.Add(totalCard);
            contractsPanel.Controls.Add(unpaidCard);
            contractsPanel.Controls.Add(paidCard);
            contractsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            contractsPanel.Location = new System.Drawing.Point(20, 70);
            contractsPanel.Name = StringTable.ctn();
            contractsPanel.Size = new System.Drawing.Size(1184, 130);
            contractsPanel.TabIndex = 1;
            contractsPanel.WrapContents = false;
            totalCard.BadgeIcon = FontAwesome.Sharp.IconChar.None;
            totalCard.BadgeColor = System.Drawing.Color.Red;
            totalCard.ShowBadge = false;
            totalCard.Icon = FontAwesome.Sharp.IconChar.Plane;
            totalCard.IconColor = System.Drawing.Color.Gray;
            totalCard.IconSize = 40;
            totalCard.Title = StringTable.csd();
            totalCard.Value = StringTable.crc();
            totalCard.Location = new System.Drawing.Point(30, 2);
            totalCard.Margin = new System.Windows.Forms.Padding(30, 2, 4, 2);
            totalCard.Name = StringTable.cto();
            totalCard.Size = new System.Drawing.Size(250, 119);
            totalCard.TabIndex = 0;
            unpaidCard.BadgeIcon = FontAwesome.Sharp.IconChar.None;
            unpaidCard.BadgeColor = System.Drawing.Color.Red;
            unpaidCard.ShowBadge = false;
            unpaidCard.Icon = FontAwesome.Sharp.IconChar.Plane;
            unpaidCard.IconColor = System.Drawing.Color.Gray;
            unpaidCard.IconSize = 40;
            unpaidCard.Title = StringTable.cti();
            unpaidCard.Value = StringTable.crc();
            unpaidCard.Location = new System.Drawing.Point(314, 2);
            unpaidCard.Margin = new System.Windows.Forms.Padding(30, 2, 4, 2);
            unpaidCard.Name = StringTable.ctp();
            unpaidCard.Size = new System.Drawing.Size(250, 119);
            unpaidCard.TabIndex = 1;
            paidCard.BadgeIcon = FontAwesome.Sharp.IconChar.None;
            paidCard.BadgeColor = System.Drawing.Color.Red;
            paidCard.ShowBadge = false;
            paidCard.Icon = FontAwesome.Sharp.IconChar.Plane;
            paidCard.IconColor = System.Drawing.Color.Gray;
            paidCard.IconSize = 40;
            paidCard.Title = StringTable.ctj();
            paidCard.Value = StringTable.crc();
            paidCard.Location = new System.Drawing.Point(598, 2);
            paidCard.Margin = new System.Windows.Forms.Padding(30, 2, 4, 2);
            paidCard.Name = StringTable.ctq();
            paidCard.Size = new System.Drawing.Size(250, 119);
            paidCard.TabIndex = 2;
            separatorPanel.BackColor = System.Drawing.Color.Transparent;
            separatorPanel.Controls.Add(separatorButton);
            separatorPanel.Dock = System.Windows.Forms.DockStyle.Top;
            separatorPanel.Location = new System.Drawing.Point(20, 200);
            separatorPanel.Margin = new System.Windows.Forms.Padding(6);
            separatorPanel.Name = StringTable.crg();
            separatorPanel.Size = new System.Drawing.Size(1184, 20);
            separatorPanel.TabIndex = 2;
            separatorButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            separatorButton.BorderRadius = 6;
            separatorButton.CustomizableEdges = edges3;
            separatorButton.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            separatorButton.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            separatorButton.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            separatorButton.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            separatorButton.FillColor = System.Drawing.Color.FromArgb(58, 70, 112);
            separatorButton.Font = new System.Drawing.Font(StringTable.cjv(), 9F);
            separatorButton.ForeColor = System.Drawing.Color.White;
            separatorButton.Location = new System.Drawing.Point(1429, -30);
            separatorButton.Name = StringTable.crh();
            separatorButton.ShadowDecoration.CustomizableEdges = edges4;
            separatorButton.Size = new System.Drawing.Size(150, 40);
            separatorButton.TabIndex = 1;
            separatorButton.Text = StringTable.cri();
            financePanel.Controls.Add(creditCard);
            financePanel.Controls.Add(hiddenCard);
            financePanel.Controls.Add(costCard);
            financePanel.Dock = System.Windows.Forms.DockStyle.Top;
            financePanel.Location = new System.Drawing.Point(20, 220);
            financePanel.Name = StringTable.csm();
            financePanel.Size = new System.Drawing.Size(1184, 130);
            financePanel.TabIndex = 3;
            financePanel.WrapContents = false;
            creditCard.BadgeIcon = FontAwesome.Sharp.IconChar.None;
            creditCard.BadgeColor = System.Drawing.Color.Red;
            creditCard.ShowBadge = false;
            creditCard.Icon = FontAwesome.Sharp.IconChar.Plane;
            creditCard.IconColor = System.Drawing.Color.Gray;
            creditCard.IconSize = 40;
            creditCard.Title = StringTable.ctr();
            creditCard.Value = StringTable.crc();
            creditCard.Location = new System.Drawing.Point(30, 2);
            creditCard.Margin = new System.Windows.Forms.Padding(30, 2, 4, 2);
            creditCard.Name = StringTable.cts();
            creditCard.Size = new System.Drawing.Size(250, 119);
            creditCard.TabIndex = 0;
            hiddenCard.BadgeIcon = FontAwesome.Sharp.IconChar.None;
            hiddenCard.BadgeColor = System.Drawing.Color.Red;
            hiddenCard.ShowBadge = false;
            hiddenCard.Icon = FontAwesome.Sharp.IconChar.Plane;
            hiddenCard.IconColor = System.Drawing.Color.Gray;
            hiddenCard.IconSize = 40;
            hiddenCard.Title = StringTable.ctt();
            hiddenCard.Value = StringTable.crc();
            hiddenCard.Location = new System.Drawing.Point(314, 2);
            hiddenCard.Margin = new System.Windows.Forms.Padding(30, 2, 4, 2);
            hiddenCard.Name = StringTable.ctu();
            hiddenCard.Size = new System.Drawing.Size(250, 119);
            hiddenCard.TabIndex = 1;
            hiddenCard.Visible = false;
            costCard.BadgeIcon = FontAwesome.Sharp.IconChar.None;
            costCard.BadgeColor = System.Drawing.Color.Red;
            costCard.ShowBadge = false;
            costCard.Icon = FontAwesome.Sharp.IconChar.Plane;
            costCard.IconColor = System.Drawing.Color.Gray;
            costCard.IconSize = 40;
            costCard.Title = StringTable.ctv();
            costCard.Value = StringTable.crc();
            costCard.Location = new System.Drawing.Point(598, 2);
            costCard.Margin = new System.Windows.Forms.Padding(30, 2, 4, 2);
            costCard.Name = StringTable.ctw();
            costCard.Size = new System.Drawing.Size(250, 119);
            costCard.TabIndex = 2;
            bottomPanel.BackColor = System.Drawing.Color.Transparent;
            bottomPanel.Controls.Add(bottomButton);
            bottomPanel.Dock = System.Windows.Forms.DockStyle.Top;
            bottomPanel.Location = new System.Drawing.Point(20, 350);
            bottomPanel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 10);
            bottomPanel.Name = StringTable.ctx();
            bottomPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            bottomPanel.Size = new System.Drawing.Size(1184, 295);
            bottomPanel.TabIndex = 4;
            bottomButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            bottomButton.BorderRadius = 6;
            bottomButton.CustomizableEdges = edges5;
            bottomButton.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            bottomButton.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            bottomButton.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            bottomButton.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            bottomButton.FillColor = System.Drawing.Color.FromArgb(58, 70, 112);
            bottomButton.Font = new System.Drawing.Font(StringTable.cjv(), 9F);
            bottomButton.ForeColor = System.Drawing.Color.White;
            bottomButton.Location = new System.Drawing.Point(1921, 57);
            bottomButton.Name = StringTable.cty();
            bottomButton.ShadowDecoration.CustomizableEdges = edges6;
            bottomButton.Size = new System.Drawing.Size(150, 40);
            bottomButton.TabIndex = 1;
            bottomButton.Text = StringTable.cri();
            AutoScaleDimensions = new System.Drawing.SizeF(14F, 32F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(25, 35, 60);
            ClientSize = new System.Drawing.Size(1204, 661);
            Controls.Add(bottomPanel);
            Controls.Add(financePanel);
            Controls.Add(separatorPanel);
            Controls.Add(contractsPanel);
            Controls.Add(headerPanel);
            Font = new System.Drawing.Font(StringTable.cjv(), 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            ForeColor = System.Drawing.SystemColors.Control;
            Margin = new System.Windows.Forms.Padding(6);
            Name = StringTable.ctz();
            Padding = new System.Windows.Forms.Padding(20, 10, 0, 10);
            Text = StringTable.ctz();

            headerPanel.ResumeLayout(false);
            headerPanel.PerformLayout();
            contractsPanel.ResumeLayout(false);
            separatorPanel.ResumeLayout(false);
            financePanel.ResumeLayout(false);
            bottomPanel.ResumeLayout(false);
            ResumeLayout(false);

        }

        private void TotalCardClick(object sender, EventArgs e)
        {
            ShowAllContracts();
        }

        private void UnpaidCardClick(object sender, EventArgs e)
        {
            ShowUnpaidContracts();
        }

        private void PaidCardClick(object sender, EventArgs e)
        {
            ShowPaidContracts();
        }

        private void FormActivated(object sender, EventArgs e)
        {
            RequestRefresh(force: true);
        }

        /// <summary>
        /// Unsubscribing here stops the host from holding this form after its window is gone.
        /// </summary>
        private void FormHandleDestroyed(object sender, EventArgs e)
        {
            DetachHost();
        }
    }
}
