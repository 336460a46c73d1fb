/*
 * Builds a vertical sidebar of docked Guna2 buttons and turns their clicks into notifications.
 * Each of the five wired click handlers resets every button in the control tree to the base fill,
 * highlights the clicked one, then raises its own EventHandler. Callers attach to these handlers
 * through the Add and Remove methods. SetNavigationLocked walks the same tree to enable or disable
 * all buttons together. Subscribers receive the sidebar, not the button, as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using Guna.UI2.WinForms.Suite;
using StringDecoding;

namespace Dashboard
{
    public class NavigationSidebar : UserControl
    {
        /// <summary>
        /// Multicast delegate, null until a handler is added, hence the ?.Invoke calls; adding the
        /// same handler twice makes it run twice and need two removes.
        /// </summary>
        private EventHandler? dashboardSelected;

        private EventHandler? reportsSelected;

        private EventHandler? settingsSelected;

        private EventHandler? logsSelected;

        private EventHandler? exitSelected;

        private EventHandler? helpSelected;

        private EventHandler? aboutSelected;

        private System.ComponentModel.IContainer? components;

        private Guna2Panel navigationPanel;

        private Guna2Button dashboardButton;

        private Guna2Button reportsButton;

        private Guna2Button settingsButton;

        private Guna2Button extraButton;

        private Guna2Button exitButton;

        private Guna2Button logsButton;

        /// <summary>
        /// Removing a handler that was never added leaves the delegate unchanged.
        /// </summary>
        public void AddDashboardSelected(EventHandler handler)
        {
            dashboardSelected += handler;
        }

        public void RemoveDashboardSelected(EventHandler handler)
        {
            dashboardSelected -= handler;
        }

        public void AddReportsSelected(EventHandler handler)
        {
            reportsSelected += handler;
        }

        public void RemoveReportsSelected(EventHandler handler)
        {
            reportsSelected -= handler;
        }

        public void AddSettingsSelected(EventHandler handler)
        {
            settingsSelected += handler;
        }

        public void RemoveSettingsSelected(EventHandler handler)
        {
            settingsSelected -= handler;
        }

        public void AddLogsSelected(EventHandler handler)
        {
            logsSelected += handler;
        }

        public void RemoveLogsSelected(EventHandler handler)
        {
            logsSelected -= handler;
        }

        public void AddExitSelected(EventHandler handler)
        {
            exitSelected += handler;
        }

        public void RemoveExitSelected(EventHandler handler)
        {
            exitSelected -= handler;
        }

        public void AddHelpSelected(EventHandler handler)
        {
            helpSelected += handler;
        }

        public void RemoveHelpSelected(EventHandler handler)
        {
            helpSelected -= handler;
        }

        public void AddAboutSelected(EventHandler handler)
        {
            aboutSelected += handler;
        }

        public void RemoveAboutSelected(EventHandler handler)
        {
            aboutSelected -= handler;
        }

        public NavigationSidebar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resetting must come first, because doing it after would erase the new highlight;
        /// afterward only the passed button has the highlight fill.
        /// </summary>
        private void HighlightButton(Guna2Button button)
        {
            ResetButtonColors(this);
            button.FillColor = Color.FromArgb(58, 70, 112);
        }

        /// <summary>
        /// Recursion reaches the buttons nested in navigationPanel, which are not direct children
        /// of the sidebar. The base fill equals the one InitializeComponent gives each button.
        /// </summary>
        private void ResetButtonColors(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is Guna2Button button)
                {
                    button.FillColor = Color.FromArgb(30, 40, 70);
                }

                if (child.HasChildren)
                {
                    ResetButtonColors(child);
                }
            }
        }

        private void DashboardButton_Click(object? sender, EventArgs e)
        {
            // The cast holds because this handler is attached only to dashboardButton; the
            // highlight is applied before subscribers run.
            HighlightButton((Guna2Button)sender!);
            this.dashboardSelected?.Invoke(this, EventArgs.Empty);
        }

        private void ReportsButton_Click(object? sender, EventArgs e)
        {
            HighlightButton((Guna2Button)sender!);
            this.reportsSelected?.Invoke(this, EventArgs.Empty);
        }

        private void SettingsButton_Click(object? sender, EventArgs e)
        {
            HighlightButton((Guna2Button)sender!);
            this.settingsSelected?.Invoke(this, EventArgs.Empty);
        }

        private void LogsButton_Click(object? sender, EventArgs e)
        {
            HighlightButton((Guna2Button)sender!);
            this.logsSelected?.Invoke(this, EventArgs.Empty);
        }

        private void ExitButton_Click(object? sender, EventArgs e)
        {
            HighlightButton((Guna2Button)sender!);
            this.exitSelected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The argument is inverted, so true disables every Guna2Button in the tree, and the
        /// disabled buttons then show their DisabledState colors.
        /// </summary>
        public void SetNavigationLocked(bool disabled)
        {
            SetButtonsEnabled(this, !disabled);
        }

        private static void SetButtonsEnabled(Control control, bool enabled)
        {
            foreach (Control child in control.Controls)
            {
                if (child is Guna2Button button)
                {
                    button.Enabled = enabled;
                }

                if (child.HasChildren)
                {
                    SetButtonsEnabled(child, enabled);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons dock Top and are added in reverse visual order, because with Top docking the
        /// last-added control ends up highest. That puts dashboardButton at Y 0 and extraButton at
        /// 225, in 45-pixel steps.
        /// </summary>
        private void InitializeComponent()
        {
            CustomizableEdges customizableEdges1 = new CustomizableEdges();
            CustomizableEdges customizableEdges2 = new CustomizableEdges();
            CustomizableEdges customizableEdges3 = new CustomizableEdges();
            CustomizableEdges customizableEdges4 = new CustomizableEdges();
            CustomizableEdges customizableEdges5 = new CustomizableEdges();
            CustomizableEdges customizableEdges6 = new CustomizableEdges();
            CustomizableEdges customizableEdges7 = new CustomizableEdges();
            CustomizableEdges customizableEdges8 = new CustomizableEdges();
            CustomizableEdges customizableEdges9 = new CustomizableEdges();
            CustomizableEdges customizableEdges10 = new CustomizableEdges();
            CustomizableEdges customizableEdges11 = new CustomizableEdges();
            CustomizableEdges customizableEdges12 = new CustomizableEdges();
            CustomizableEdges customizableEdges13 = new CustomizableEdges();
            CustomizableEdges customizableEdges14 = new CustomizableEdges();
            navigationPanel = new Guna2Panel();
            extraButton = new Guna2Button();
            exitButton = new Guna2Button();
            logsButton = new Guna2Button();
            settingsButton = new Guna2Button();
            reportsButton = new Guna2Button();
            dashboardButton = new Guna2Button();
            navigationPanel.SuspendLayout();
            SuspendLayout();
            // 
            // navigationPanel
            // 
            navigationPanel.BackColor = Color.FromArgb(30, 40, 70);
            navigationPanel.Controls.Add(extraButton);
            navigationPanel.Controls.Add(exitButton);
            navigationPanel.Controls.Add(logsButton);
            navigationPanel.Controls.Add(settingsButton);
            navigationPanel.Controls.Add(reportsButton);
            navigationPanel.Controls.Add(dashboardButton);
            navigationPanel.CustomizableEdges = customizableEdges1;
            navigationPanel.Dock = DockStyle.Fill;
            navigationPanel.FillColor = Color.FromArgb(30, 40, 70);
            navigationPanel.Location = new Point(0, 0);
            navigationPanel.Name = StringTable.dcl();
            navigationPanel.ShadowDecoration.CustomizableEdges = customizableEdges2;
            navigationPanel.Size = new Size(180, 469);
            navigationPanel.TabIndex = 0;
            // 
            // extraButton
            // 
            extraButton.CustomizableEdges = customizableEdges3;
            extraButton.DisabledState.BorderColor = Color.DarkGray;
            extraButton.DisabledState.CustomBorderColor = Color.DarkGray;
            extraButton.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            extraButton.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            extraButton.Dock = DockStyle.Top;
            extraButton.FillColor = Color.FromArgb(30, 40, 70);
            extraButton.Font = new Font(StringTable.cjv(), 10F);
            extraButton.ForeColor = Color.White;
            extraButton.ImageOffset = new Point(-10, 0);
            extraButton.ImageSize = new Size(25, 25);
            extraButton.Location = new Point(0, 225);
            extraButton.Name = StringTable.cty();
            extraButton.ShadowDecoration.CustomizableEdges = customizableEdges4;
            extraButton.Size = new Size(180, 45);
            extraButton.TabIndex = 7;
            extraButton.Text = StringTable.dcm();
            extraButton.TextOffset = new Point(-5, 0);
            // 
            // exitButton
            // 
            exitButton.CustomizableEdges = customizableEdges5;
            exitButton.DisabledState.BorderColor = Color.DarkGray;
            exitButton.DisabledState.CustomBorderColor = Color.DarkGray;
            exitButton.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            exitButton.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            exitButton.Dock = DockStyle.Top;
            exitButton.FillColor = Color.FromArgb(30, 40, 70);
            exitButton.Font = new Font(StringTable.cjv(), 10F);
            exitButton.ForeColor = Color.White;
            exitButton.ImageOffset = new Point(-10, 0);
            exitButton.ImageSize = new Size(25, 25);
            exitButton.Location = new Point(0, 180);
            exitButton.Name = StringTable.dcn();
            exitButton.ShadowDecoration.CustomizableEdges = customizableEdges6;
            exitButton.Size = new Size(180, 45);
            exitButton.TabIndex = 6;
            exitButton.Text = StringTable.dco();
            exitButton.TextOffset = new Point(-5, 0);
            exitButton.Click += ExitButton_Click;
            // 
            // logsButton
            // 
            logsButton.CustomizableEdges = customizableEdges7;
            logsButton.DisabledState.BorderColor = Color.DarkGray;
            logsButton.DisabledState.CustomBorderColor = Color.DarkGray;
            logsButton.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            logsButton.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            logsButton.Dock = DockStyle.Top;
            logsButton.FillColor = Color.FromArgb(30, 40, 70);
            logsButton.Font = new Font(StringTable.cjv(), 10F);
            logsButton.ForeColor = Color.White;
            logsButton.ImageOffset = new Point(-10, 0);
            logsButton.ImageSize = new Size(25, 25);
            logsButton.Location = new Point(0, 135);
            logsButton.Name = StringTable.dcp();
            logsButton.ShadowDecoration.CustomizableEdges = customizableEdges8;
            logsButton.Size = new Size(180, 45);
            logsButton.TabIndex = 5;
            logsButton.Text = StringTable.cxp();
            logsButton.TextOffset = new Point(-5, 0);
            logsButton.Click += LogsButton_Click;
            // 
            // settingsButton
            // 
            settingsButton.CustomizableEdges = customizableEdges9;
            settingsButton.DisabledState.BorderColor = Color.DarkGray;
            settingsButton.DisabledState.CustomBorderColor = Color.DarkGray;
            settingsButton.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            settingsButton.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            settingsButton.Dock = DockStyle.Top;
            settingsButton.FillColor = Color.FromArgb(30, 40, 70);
            settingsButton.Font = new Font(StringTable.cjv(), 10F);
            settingsButton.ForeColor = Color.White;
            settingsButton.ImageOffset = new Point(-10, 0);
            settingsButton.ImageSize = new Size(25, 25);
            settingsButton.Location = new Point(0, 90);
            settingsButton.Name = StringTable.dcq();
            settingsButton.ShadowDecoration.CustomizableEdges = customizableEdges10;
            settingsButton.Size = new Size(180, 45);
            settingsButton.TabIndex = 4;
            settingsButton.Text = StringTable.cqn();
            settingsButton.TextOffset = new Point(-5, 0);
            settingsButton.Click += SettingsButton_Click;
            // 
            // reportsButton
            // 
            reportsButton.CustomizableEdges = customizableEdges11;
            reportsButton.DisabledState.BorderColor = Color.DarkGray;
            reportsButton.DisabledState.CustomBorderColor = Color.DarkGray;
            reportsButton.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            reportsButton.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            reportsButton.Dock = DockStyle.Top;
            reportsButton.FillColor = Color.FromArgb(30, 40, 70);
            reportsButton.Font = new Font(StringTable.cjv(), 10F);
            reportsButton.ForeColor = Color.White;
            reportsButton.ImageOffset = new Point(-10, 0);
            reportsButton.ImageSize = new Size(25, 25);
            reportsButton.Location = new Point(0, 45);
            reportsButton.Name = StringTable.dcr();
            reportsButton.ShadowDecoration.CustomizableEdges = customizableEdges12;
            reportsButton.Size = new Size(180, 45);
            reportsButton.TabIndex = 3;
            reportsButton.Text = StringTable.dcs();
            reportsButton.TextOffset = new Point(-5, 0);
            reportsButton.Click += ReportsButton_Click;
            // 
            // dashboardButton
            // 
            dashboardButton.CustomizableEdges = customizableEdges13;
            dashboardButton.DisabledState.BorderColor = Color.DarkGray;
            dashboardButton.DisabledState.CustomBorderColor = Color.DarkGray;
            dashboardButton.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            dashboardButton.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            dashboardButton.Dock = DockStyle.Top;
            dashboardButton.FillColor = Color.FromArgb(30, 40, 70);
            dashboardButton.Font = new Font(StringTable.cjv(), 10F);
            dashboardButton.ForeColor = Color.White;
            dashboardButton.ImageOffset = new Point(-10, 0);
            dashboardButton.ImageSize = new Size(25, 25);
            dashboardButton.Location = new Point(0, 0);
            dashboardButton.Name = StringTable.dct();
            dashboardButton.ShadowDecoration.CustomizableEdges = customizableEdges14;
            dashboardButton.Size = new Size(180, 45);
            dashboardButton.TabIndex = 0;
            dashboardButton.Text = StringTable.csn();
            dashboardButton.TextOffset = new Point(-5, 0);
            dashboardButton.Click += DashboardButton_Click;
            // 
            // NavigationSidebar
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(navigationPanel);
            Name = StringTable.dcu();
            Size = new Size(180, 469);
            navigationPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
