using System;
using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using StringDecoding;

namespace Dashboard
{
    /// <summary>
    /// The game window: header, section sidebar, the dashboard and the other sections, and the
    /// button that plays one month. It is AppState.Scenario, and tells its subscribers when a
    /// notification arrives or the game data changes.
    /// </summary>
    public class MainForm : Form
    {
        private event Action<string> notified;
        private event Action notifiedPlain;
        private event Action dataChanged;

        private readonly HeaderBar header;
        private readonly NavigationSidebar sidebar;
        private readonly Panel contentPanel;
        private readonly DashboardForm dashboard;
        private readonly LogMessagePanel logsPanel;
        private readonly Label placeholderLabel;
        private readonly Guna2Button advanceButton;
        private readonly Label clockLabel;

        public MainForm()
        {
            // Set first: the header, the dashboard and the simulation reach this form through it.
            AppState.Scenario = this;

            Text = LocalizationManager.T("main.title");
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(25, 35, 60);
            ForeColor = Color.White;
            ClientSize = new Size(1384, 780);

            header = new HeaderBar { Dock = DockStyle.Top };
            header.BindState(this);
            header.AddCloseRequested((s, e) => Close());
            header.AddMinimizeRequested((s, e) => WindowState = FormWindowState.Minimized);
            header.AddMenuRequested((s, e) => RefreshLogs());

            sidebar = new NavigationSidebar { Dock = DockStyle.Left };
            sidebar.AddDashboardSelected((s, e) => ShowSection(dashboard));
            sidebar.AddLogsSelected((s, e) => ShowSection(logsPanel));
            sidebar.AddReportsSelected((s, e) => ShowPlaceholder("main.section.reports"));
            sidebar.AddSettingsSelected((s, e) => ShowPlaceholder("main.section.settings"));
            sidebar.AddExitSelected((s, e) => Close());

            advanceButton = new Guna2Button
            {
                Text = LocalizationManager.T("main.advance_month"),
                Font = new Font(LocalizationManager.GetBoldFont(), 10F, FontStyle.Bold),
                Size = new Size(200, 36),
                Location = new Point(20, 8)
            };
            ThemeHelper.ApplyPrimaryButtonStyle(advanceButton);
            advanceButton.Click += (s, e) => AdvanceMonth();
            clockLabel = new Label
            {
                AutoSize = true,
                Location = new Point(240, 16),
                Font = new Font(LocalizationManager.GetCurrentFont(), 11F),
                ForeColor = Color.FromArgb(193, 208, 235)
            };
            var bottomBar = new Panel { Dock = DockStyle.Bottom, Height = 52, BackColor = Color.FromArgb(30, 40, 70) };
            bottomBar.Controls.Add(advanceButton);
            bottomBar.Controls.Add(clockLabel);

            contentPanel = new Panel { Dock = DockStyle.Fill };
            dashboard = new DashboardForm { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill, Visible = false };
            logsPanel = new LogMessagePanel { Dock = DockStyle.Fill, Visible = false };
            placeholderLabel = new Label
            {
                Dock = DockStyle.Fill,
                Visible = false,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(LocalizationManager.GetCurrentFont(), 14F)
            };
            contentPanel.Controls.Add(dashboard);
            contentPanel.Controls.Add(logsPanel);
            contentPanel.Controls.Add(placeholderLabel);

            Controls.Add(contentPanel);
            Controls.Add(bottomBar);
            Controls.Add(sidebar);
            Controls.Add(header);

            UpdateClock();
            ShowSection(dashboard);
            // The start window stays hidden behind the game, so closing the game ends the program.
            FormClosed += (s, e) => Application.Exit();
        }

        public void AddNotificationHandler(Action<string> handler)
        {
            notified += handler;
        }

        public void AddNotificationHandler(Action handler)
        {
            notifiedPlain += handler;
        }

        public void RemoveNotificationHandler(Action handler)
        {
            notifiedPlain -= handler;
        }

        public void AddDataChangedHandler(Action handler)
        {
            dataChanged += handler;
        }

        public void RemoveDataChangedHandler(Action handler)
        {
            dataChanged -= handler;
        }

        /// <summary>
        /// Called after the monthly bill has been charged: coins and figures are shown afresh.
        /// </summary>
        public void OnMonthlyBillCharged()
        {
            RefreshDashboard();
        }

        public void RefreshDashboard()
        {
            dataChanged?.Invoke();
        }

        /// <summary>
        /// Adds the message to AppState.Warnings with the status LogMessagePanel colours it by
        /// (Low and Normal green, High amber, Critical red) and tells the subscribers.
        /// </summary>
        public void ShowNotification(string message, AppState.Priority priority)
        {
            var status = priority == AppState.Priority.Critical ? StringTable.cjr()
                : priority == AppState.Priority.High ? StringTable.dcw()
                : StringTable.dcv();
            AppState.Warnings.Add(status + "|" + message);
            notified?.Invoke(message);
            notifiedPlain?.Invoke();
            RefreshLogs();
        }

        /// <summary>
        /// Plays one month of the game on the UI thread, then refreshes what shows it.
        /// </summary>
        private void AdvanceMonth()
        {
            Cursor = Cursors.WaitCursor;
            advanceButton.Enabled = false;
            try
            {
                FileLogger.SimulateMonths(AppState.Simulation, 1);
            }
            finally
            {
                advanceButton.Enabled = true;
                Cursor = Cursors.Default;
            }

            UpdateClock();
            RefreshDashboard();
        }

        private void UpdateClock()
        {
            clockLabel.Text = AppState.Simulation.Calendar.ToDateTime().ToString(LocalizationManager.T("main.clock_format"));
        }

        private void ShowSection(Control section)
        {
            foreach (Control control in contentPanel.Controls)
            {
                if (control != section)
                {
                    control.Visible = false;
                }
            }

            section.Visible = true;
            RefreshLogs();
        }

        private void ShowPlaceholder(string titleKey)
        {
            placeholderLabel.Text = LocalizationManager.T(titleKey) + Environment.NewLine + LocalizationManager.T("main.section.empty");
            ShowSection(placeholderLabel);
        }

        private void RefreshLogs()
        {
            if (logsPanel.Visible)
            {
                logsPanel.ShowMessages(AppState.Warnings);
            }
        }
    }
}
