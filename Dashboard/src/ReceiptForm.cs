/*
 * Builds a borderless dialog with rounded corners and a shadow, entirely in code, that shows one
 * contract as labelled rows grouped under section headings in a two-column table. The constructor
 * creates every control and fills the table through the local helpers AddSection, AddRow and
 * AddRowWithLabel. It then docks a header row with buttons above a scrolling details panel. While
 * the player is not eliminated, extra buttons open an AccountDialog for the current simulation and
 * an InvoiceEditor, and an OK result from the InvoiceEditor refreshes a live capacity label. When
 * the player is eliminated, those buttons and rows are left out and the form height is fitted to
 * the content.
 */
using Guna.UI2.WinForms;

namespace Dashboard;


public partial class ReceiptForm : Form
{
    /// <summary>
    /// The contract that feeds every row; it is never null after construction and is also handed to
    /// the fee calculator, the editor and the account dialog.
    /// </summary>
    private readonly Contract _contract;
    /// <summary>
    /// Rounds the form's corners to a 14-pixel radius; kept in a field so the Disposed handler can
    /// release it.
    /// </summary>
    private readonly Guna2Elipse _elipse;
    /// <summary>
    /// Draws a shadow around the borderless form; released together with the form.
    /// </summary>
    private readonly Guna2ShadowForm _shadowForm;

    public ReceiptForm(Contract contract)
    {
        // Runs first so the settings below override its 800x450 size, border and text; the client
        // area becomes 760x660.
        InitializeComponent();

        // A null contract throws before any control is built.
        _contract = contract ?? throw new ArgumentNullException(nameof(contract));
        Text = LocalizationManager.T("release_notes_dialog.title");

        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.CenterParent;
        ShowInTaskbar = false;
        ClientSize = new Size(760, 660);
        BackColor = Color.FromArgb(17, 25, 44);
        ForeColor = Color.White;
        Font = new Font(LocalizationManager.GetCurrentFont(), 9f);
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        UpdateStyles();

        // Removes anything added so far, so the layout built below is the form's only content.
        Controls.Clear();

        _elipse = new Guna2Elipse
        {
            BorderRadius = 14,
            TargetControl = this
        };

        _shadowForm = new Guna2ShadowForm();
        _shadowForm.SetShadowForm(this);
        // The two Guna components are created with new and are not added to the components
        // container, so the Dispose override does not release them; this handler does.
        Disposed += (_, _) =>
        {
            _elipse?.Dispose();
            _shadowForm?.Dispose();
        };

        // Nesting is backgroundPanel, then cardPanel, then contentLayout holding actionRow and
        // contentPanel; the pieces are joined only after the table is filled.
        var backgroundPanel = new Guna2GradientPanel
        {
            Dock = DockStyle.Fill,
            FillColor = Color.FromArgb(15, 26, 48),
            FillColor2 = Color.FromArgb(24, 39, 68)
        };

        var cardPanel = new Guna2Panel
        {
            Dock = DockStyle.Fill,
            Margin = new Padding(14),
            Padding = new Padding(16, 12, 16, 12),
            FillColor = Color.FromArgb(28, 45, 78),
            BorderRadius = 12,
            BorderColor = Color.FromArgb(67, 95, 144),
            BorderThickness = 1
        };

        var contentLayout = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            ColumnCount = 1,
            RowCount = 2,
            BackColor = Color.Transparent
        };
        contentLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        // A fixed 50-pixel header row; the same 50 appears in the height calculation for
        // eliminated players.
        contentLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
        contentLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

        // Without a player name, only the airline name is shown. Otherwise the airline name is
        // followed by the player name in translated brackets.
        var subtitle = new Label
        {
            Text = string.IsNullOrEmpty(_contract.PlayerName)
                ? _contract.AirlineName
                : string.Concat(_contract.AirlineName, " ", LocalizationManager.T("ui.parentheses.open"), _contract.PlayerName, LocalizationManager.T("ui.parentheses.close")),
            Dock = DockStyle.Fill,
            ForeColor = Color.White,
            Font = new Font(LocalizationManager.GetBoldFont(), 13f, FontStyle.Bold),
            TextAlign = ContentAlignment.MiddleLeft,
            BackColor = Color.Transparent
        };

        var status = new Label
        {
            Text = LocalizationManager.T("release_notes_dialog.viewing_notes_from_the_past"),
            Dock = DockStyle.Fill,
            ForeColor = Color.FromArgb(193, 208, 235),
            Font = new Font(LocalizationManager.GetCurrentFont(), 9f),
            TextAlign = ContentAlignment.MiddleLeft,
            BackColor = Color.Transparent
        };

        // Read once and captured by RefreshStatus and by the row values below.
        var numberFormat = LocalizationManager.T("release_notes_dialog.number_format");
        var amountFormat = LocalizationManager.T("release_notes_dialog.amount_format");
        // Stays null for an eliminated player, which turns RefreshStatus into a no-op; otherwise
        // it is assigned before RefreshStatus first runs.
        Label? statusLabel = null;

        var actionRow = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            ColumnCount = 2,
            RowCount = 2,
            BackColor = Color.Transparent
        };
        actionRow.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        // The button column is 120 pixels when only Close is shown. With three buttons it is 420
        // pixels: 132+10 and 132+10 for the first two plus 112 for Close makes 396.
        actionRow.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, _contract.IsPlayerEliminated ? 120f : 420f));
        actionRow.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
        // The two rows add up to 30 + 20 = 50 pixels, matching the header row height.
        actionRow.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));

        var actionButtons = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false,
            BackColor = Color.Transparent,
            Margin = new Padding(0),
            Padding = new Padding(0)
        };

        Guna2Button? reviewButton = null;
        // Retirement and review actions are offered only while the player is still in play.
        if (!_contract.IsPlayerEliminated)
        {
            var retirementButton = new Guna2Button
            {
                Text = LocalizationManager.T("release_notes_dialog.retirement_card"),
                Width = 132, Height = 30, Margin = new Padding(0, 6, 10, 6),
                Font = new Font(LocalizationManager.GetBoldFont(), 9f, FontStyle.Bold),
                FillColor = Color.FromArgb(45, 62, 98)
            };
            ThemeHelper.ApplyButtonStyle(retirementButton);
            retirementButton.Click += RetirementButton_Click;

            reviewButton = new Guna2Button
            {
                Text = LocalizationManager.T("release_notes_dialog.fleet_review"),
                Width = 132, Height = 30, Margin = new Padding(0, 6, 10, 6),
                Font = new Font(LocalizationManager.GetBoldFont(), 9f, FontStyle.Bold),
                FillColor = Color.FromArgb(45, 62, 98)
            };
            ThemeHelper.ApplyButtonStyle(reviewButton);
            // OpenEditDialog is a local function declared further down; C# lets it be used before
            // its declaration, and it captures this form and the contract.
            reviewButton.Click += OpenEditDialog;

            actionButtons.Controls.Add(retirementButton);
            actionButtons.Controls.Add(reviewButton);
        }

        var closeButton = new Guna2Button
        {
            Text = LocalizationManager.T("common.close"), Width = 112, Height = 30, Margin = new Padding(0, 6, 0, 6),
            Font = new Font(LocalizationManager.GetBoldFont(), 9f, FontStyle.Bold),
            FillColor = Color.FromArgb(45, 62, 98)
        };
        ThemeHelper.ApplyButtonStyle(closeButton);
        closeButton.Click += CloseButton_Click;
        actionButtons.Controls.Add(closeButton);

        actionRow.Controls.Add(subtitle, 0, 0);
        actionRow.Controls.Add(status, 0, 1);
        actionRow.Controls.Add(actionButtons, 1, 0);
        // The buttons span both rows, so they sit beside both the subtitle and the status text.
        actionRow.SetRowSpan(actionButtons, 2);

        // The details table docks to the top and sizes itself, so long content scrolls inside this
        // panel instead of stretching the form.
        var contentPanel = new Panel
        {
            Dock = DockStyle.Fill,
            AutoScroll = true,
            Padding = new Padding(0, 4, 0, 0),
            BackColor = Color.Transparent
        };

        var detailsTable = new TableLayoutPanel
        {
            Dock = DockStyle.Top,
            ColumnCount = 2,
            Padding = new Padding(0),
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            BackColor = Color.Transparent
        };
        detailsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 36f));
        detailsTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 64f));
        contentPanel.Controls.Add(detailsTable);

        // Recomputes the displayed capacity from the contract's adjusted fees, formatted with
        // numberFormat. It runs once right after the label is created and again after each OK from
        // the editor.
        void RefreshStatus()
        {
            if (statusLabel is null)
            {
                return;
            }

            statusLabel.Text = FeeCalculator.GetAdjustedFees(_contract).TotalCapacity.ToString(numberFormat);
        }

        // Shows the editor modally and disposes it on return; only an OK result refreshes the
        // label, and any other result leaves it unchanged.
        void OpenEditDialog(object? _, EventArgs __)
        {
            using var editor = new InvoiceEditor(_contract);
            if (editor.ShowDialog(this) == DialogResult.OK)
            {
                RefreshStatus();
            }
        }

        // RowCount++ returns the old count, which becomes the new row's index, and grows the table
        // by one row. The heading gets a fixed 30-pixel row and spans both columns.
        void AddSection(string label)
        {
            var row = detailsTable.RowCount++;
            detailsTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));

            var heading = new Label
            {
                Text = label,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font(LocalizationManager.GetBoldFont(), 9f, FontStyle.Bold),
                ForeColor = Color.White,
                BackColor = Color.FromArgb(45, 62, 98),
                BorderStyle = BorderStyle.FixedSingle,
                Padding = new Padding(8, 3, 8, 3),
                Margin = new Padding(0, 6, 0, 2)
            };

            detailsTable.Controls.Add(heading, 0, row);
            detailsTable.SetColumnSpan(heading, 2);
        }

        void AddRow(string label, string? value)
        {
            // Rows with a null, empty or whitespace value, or a value equal to the localized
            // placeholder text, are skipped entirely.
            if (string.IsNullOrWhiteSpace(value) || value == LocalizationManager.T("release_notes_dialog._"))
            {
                return;
            }

            var row = detailsTable.RowCount++;
            detailsTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            detailsTable.Controls.Add(new Label
            {
                Text = label,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(218, 228, 245),
                Font = new Font(LocalizationManager.GetCurrentFont(), 9f),
                AutoSize = true,
                Margin = new Padding(0, 1, 0, 1)
            }, 0, row);
            detailsTable.Controls.Add(new Label
            {
                Text = value,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.White,
                Font = new Font(LocalizationManager.GetBoldFont(), 9f, FontStyle.Bold),
                AutoSize = true,
                Margin = new Padding(0, 1, 0, 1)
            }, 1, row);
        }

        // Like AddRow, but the caller supplies the value label so it can keep a reference and
        // update it later. There is no skip check, so this row always appears, even before its
        // text is set.
        void AddRowWithLabel(string label, Label value)
        {
            var row = detailsTable.RowCount++;
            detailsTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            detailsTable.Controls.Add(new Label
            {
                Text = label,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                ForeColor = Color.FromArgb(218, 228, 245),
                Font = new Font(LocalizationManager.GetCurrentFont(), 9f),
                AutoSize = true,
                Margin = new Padding(0, 1, 0, 1)
            }, 0, row);

            // Styling is applied here so the caller only needs to create a bare Label.
            value.Dock = DockStyle.Fill;
            value.TextAlign = ContentAlignment.MiddleLeft;
            value.ForeColor = Color.White;
            value.Font = new Font(LocalizationManager.GetBoldFont(), 9f, FontStyle.Bold);
            value.AutoSize = true;
            value.Margin = new Padding(0, 1, 0, 1);
            detailsTable.Controls.Add(value, 1, row);
        }

        // Each call appends a row, so the order of these calls is the display order.
        AddSection(LocalizationManager.T("release_notes_dialog.account"));
        AddRow(LocalizationManager.T("release_notes_dialog.player"), _contract.PlayerName);
        AddRow(LocalizationManager.T("release_notes_dialog.airline"), _contract.AirlineName);
        AddRow(LocalizationManager.T("release_notes_dialog.airline_type"), _contract.AirlineType.ToString());
        AddRow(LocalizationManager.T("release_notes_dialog.charge_kind"), _contract.Kind.ToString());
        AddRow(LocalizationManager.T("release_notes_dialog.league_division"), _contract.LeagueDivision.ToString(numberFormat));
        AddSection(LocalizationManager.T("release_notes_dialog.airlines_in_league"));
        AddRow(LocalizationManager.T("release_notes_dialog.company"), _contract.CompanyName);
        // Only one of the two manager cost rows appears: salary per days for a private company, a
        // fixed monthly expense otherwise.
        if (_contract.IsPrivateCompany)
        {
            AddRow(LocalizationManager.T("release_notes_dialog.ceo_salary_per_days"),
                _contract.ManagerSalary.ToString(amountFormat));
        }
        else
        {
            AddRow(LocalizationManager.T("release_notes_dialog.ceo_fixed_monthly_expense"),
                _contract.ManagerMonthlyExpense.ToString(amountFormat));
        }

        AddSection(LocalizationManager.T("release_notes_dialog.daily_profit_and_compensation"));
        // With a null Offer, the conditional access yields null, which interpolates as empty text,
        // so the value becomes only the unit text; AddRow still shows it unless that text is
        // blank.
        AddRow(LocalizationManager.T("release_notes_dialog.gross_daily_profit"),
            $"{_contract.Offer?.GrossDailyProfit.ToString(numberFormat)}{LocalizationManager.T("release_notes_dialog.gross_daily_profit_unit")}");
        if (_contract.IsPlayerEliminated)
        {
            // Shown only for an eliminated player; with a null Offer the value is null and AddRow
            // skips the row.
            AddRow(LocalizationManager.T("release_notes_dialog.final_position"), _contract.Offer?.FinalPosition.ToString());
        }

        AddRow(LocalizationManager.T("release_notes_dialog.estimated_net_gross_profit"),
            $"{_contract.Offer?.NetDailyProfit.ToString(numberFormat)}{LocalizationManager.T("release_notes_dialog.estimated_net_gross_profit_unit")}");
        // For example, 120 filled of 180 seats gives "120", the separator, "180" and then the unit
        // text.
        AddRow(LocalizationManager.T("release_notes_dialog.seats"),
            $"{_contract.Offer?.FilledSeats}{LocalizationManager.T("release_notes_dialog.seats_separator")}{_contract.Offer?.TotalSeats}{LocalizationManager.T("release_notes_dialog.seats_unit")}");
        AddRow(LocalizationManager.T("release_notes_dialog.inflation_cost_percent"),
            $"{_contract.Offer?.InflationPercent.ToString(numberFormat)}{LocalizationManager.T("release_notes_dialog.inflation_cost_percent_unit")}");
        AddRow(LocalizationManager.T("release_notes_dialog.total_cash_generated"),
            $"{_contract.Offer?.TotalCashGenerated.ToString(numberFormat)}{LocalizationManager.T("release_notes_dialog.total_cash_generated_unit")}");

        // The live capacity row exists only while the player is not eliminated; the RefreshStatus
        // call fills its first value.
        if (!_contract.IsPlayerEliminated)
        {
            AddSection(LocalizationManager.T("release_notes_dialog.seats_open"));
            statusLabel = new Label();
            AddRowWithLabel(LocalizationManager.T("release_notes_dialog.seats_filled"), statusLabel);
            RefreshStatus();
        }

        AddSection(LocalizationManager.T("release_notes_dialog.salary_rates_by_role"));
        var captainRole = LocalizationManager.T("release_notes_dialog.role_captain");
        var firstOfficerRole = LocalizationManager.T("release_notes_dialog.role_first_officer");
        var mechanicRole = LocalizationManager.T("release_notes_dialog.role_mechanic");
        var ceoRole = LocalizationManager.T("release_notes_dialog.role_ceo");
        // Each role's values are chosen by comparing its translated text in the chains below, so
        // the first branch whose text matches wins.
        foreach (var role in new[] { captainRole, firstOfficerRole, mechanicRole, ceoRole })
        {
            var configRate = role == captainRole ? _contract.CaptainRate
                : role == firstOfficerRole ? _contract.FirstOfficerRate
                : role == mechanicRole ? _contract.MechanicRate
                : role == ceoRole ? _contract.CeoRate
                : 0;

            // A missing Offer makes every offered rate 0.
            var offeredRate = role == captainRole ? _contract.Offer?.CaptainRate ?? 0
                : role == firstOfficerRole ? _contract.Offer?.FirstOfficerRate ?? 0
                : role == mechanicRole ? _contract.Offer?.MechanicRate ?? 0
                : role == ceoRole ? _contract.Offer?.CeoRate ?? 0
                : 0;

            // Clamped at zero: an offered 18 against a configured 15 gives 3, and an offered 12
            // gives 0.
            var rateIncrease = Math.Max(offeredRate - configRate, 0);

            var liveSalary = role == captainRole ? _contract.Offer?.CaptainSalary ?? 0
                : role == firstOfficerRole ? _contract.Offer?.FirstOfficerSalary ?? 0
                : role == mechanicRole ? _contract.Offer?.MechanicSalary ?? 0
                : role == ceoRole ? _contract.Offer?.CeoSalary ?? 0
                : 0;

            var managementCost = _contract.GetDailyEmployeeManagementCost(role);

            // Combines the salary times SalaryMultiplier in amountFormat, the unformatted rate
            // increase, and the management cost times CostMultiplier in numberFormat, joined by
            // localized separators. For example, a salary of 100 with a multiplier of 1.5 shows
            // 150.
            var value = $"{(liveSalary * _contract.SalaryMultiplier).ToString(amountFormat)}{LocalizationManager.T("release_notes_dialog.rate_separator")}{rateIncrease}{LocalizationManager.T("release_notes_dialog.rate_increase_separator")}{(managementCost * _contract.CostMultiplier).ToString(numberFormat)}{LocalizationManager.T("release_notes_dialog.management_cost_unit")}";
            // The row label is the translated role name followed by the hourly-rate suffix.
            AddRow($"{role}{LocalizationManager.T("release_notes_dialog.hourly_rate")}", value);
        }

        if (!_contract.IsPlayerEliminated)
        {
            // A null perks value falls back to the localized "none found" text, so this row is
            // shown unless that text is blank or equals the placeholder.
            AddRow(LocalizationManager.T("release_notes_dialog.notes_mentioned_new"), _contract.ReleaseNotesPerks ?? LocalizationManager.T("release_notes_dialog.none_found_in_file"));
        }

        // The tree is joined only after all rows exist, so the table is complete when the form
        // lays it out.
        contentLayout.Controls.Add(actionRow, 0, 0);
        contentLayout.Controls.Add(contentPanel, 0, 1);
        cardPanel.Controls.Add(contentLayout);
        backgroundPanel.Controls.Add(cardPanel);
        Controls.Add(backgroundPanel);

        // Only an eliminated player's dialog is resized; otherwise the height stays at 660.
        if (_contract.IsPlayerEliminated)
        {
            // Forces layout so PreferredSize includes every row that was added.
            detailsTable.PerformLayout();
            int rowsHeight = detailsTable.PreferredSize.Height;
            // The sum is the 50-pixel header, 4 for the content padding, the rows, 12 and 12 for
            // the card padding, plus 20. For example, rows of 300 pixels give 398.
            int desiredHeight = 50
                + contentPanel.Padding.Top
                + rowsHeight
                + cardPanel.Padding.Top
                + cardPanel.Padding.Bottom
                + 20;
            // The cap is 640, or the screen's working height minus 80 when that is smaller; a
            // 700-pixel working area gives 620.
            int maximumHeight = Math.Min(640, Screen.FromControl(this).WorkingArea.Height - 80);
            // The result is clamped between 430 and the cap. For example, a desired 398 becomes
            // 430, and a desired 700 under a 640 cap becomes 640.
            int preferredHeight = Math.Max(430, Math.Min(desiredHeight, maximumHeight));
            ClientSize = new Size(ClientSize.Width, preferredHeight);
        }
    }


    /// <summary>
    /// Sets font-based auto-scaling and defaults; the constructor runs this first and then
    /// overrides size, border and text.
    /// </summary>
    private void InitializeComponent()
    {
        SuspendLayout();
        // 
        // ReceiptForm
        // 
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(800, 450);
        FormBorderStyle = FormBorderStyle.None;
        Name = "ReleaseNotesDialog";
        Text = "ReleaseNotesDialog";
        ResumeLayout(false);
    }


    private void CloseButton_Click(object? sender, EventArgs e) => Close();

    /// <summary>
    /// Reads the current simulation from AppState and, if there is none, shows a warning and
    /// returns. Otherwise it shows an AccountDialog modally for that simulation and this contract,
    /// disposes it afterwards and ignores its result.
    /// </summary>
    private void RetirementButton_Click(object? sender, EventArgs e)
    {
        var wallet = AppState.Simulation;
        if (wallet == null)
        {
            DialogHelper.ShowMessage(this,
                LocalizationManager.T("release_notes_dialog.no_active_simulation"),
                LocalizationManager.T("release_notes_dialog.retirement_card"),
                MessageDialogIcon.Warning,
                MessageDialogButtons.OK,
                MessageDialogStyle.Default);
            return;
        }

        using var dialog = new AccountDialog(wallet, _contract);
        dialog.ShowDialog(this);
    }

}
