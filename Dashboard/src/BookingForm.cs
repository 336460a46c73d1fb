/*
 * Shows a borderless form where the user types three text values and picks a region and an
 * airport, then builds a Wallet from them and hands control to MainForm. The constructor builds
 * the designer controls, restyles and moves them in ApplyLayout, makes sure offers and airport
 * entries are loaded, and fills the region list. Choosing a region refills the airport list
 * through OnRegionChanged, so the two combos stay in step. The continue button saves the new state
 * through StateFile, reloads it into AppState.Simulation and opens MainForm. The back button fades
 * the owner form back in and closes this one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using StringDecoding;

namespace Dashboard
{
    public class BookingForm : Form
    {
        #region UI-Elemente

        /// <summary>
        /// Owner form passed to the constructor; the back button shows it again, and this class
        /// never closes or disposes it.
        /// </summary>
        private readonly Form parentForm;
        /// <summary>
        /// Rounds this form's corners and draws its shadow; neither is held in components, so
        /// OnDisposed releases them.
        /// </summary>
        private readonly Guna2Elipse elipse = new();
        private readonly Guna2ShadowForm shadowForm = new();
        private System.Windows.Forms.Label subtitleLabel;
        private IContainer components;
        private Guna2GradientPanel mainPanel;
        private Guna2HtmlLabel titleLabel;
        private System.Windows.Forms.Label airlineNameLabel;
        private Guna2TextBox airlineNameTextBox;
        private Guna2TextBox iataTextBox;
        private System.Windows.Forms.Label iataLabel;
        private Guna2ComboBox regionComboBox;
        private System.Windows.Forms.Label regionLabel;
        private Guna2TextBox icaoTextBox;
        private System.Windows.Forms.Label icaoLabel;
        private Guna2CircleButton backButton;
        private Guna2CircleButton continueButton;
        private Guna2ComboBox airportComboBox;
        private System.Windows.Forms.Label airportLabel;
        private Guna2HtmlToolTip toolTip;
        private Guna2MessageDialog messageDialog;
        private Guna2CircleButton infoButton;

        #endregion

        public BookingForm(Form owner)
        {
            // Runs before InitializeComponent and ApplyLayout, so any form property that it and
            // those methods both set (border style, start position) ends up with their later
            // value.
            ThemeHelper.ConfigureForm(this, FormStartPosition.CenterScreen, FormBorderStyle.None, false, false, false, false, null);
            InitializeComponent();
            parentForm = owner;
            // Must follow InitializeComponent: it uses the designer-created controls and overrides
            // many of their designer values.
            ApplyLayout();
            // Data is loaded before PopulateRegions, which reads ProfileStore.Entries directly.
            EnsureDataLoaded();
            PopulateRegions();

            Disposed += OnDisposed;
        }

        private void ApplyLayout()
        {
            Text = StringTable.cjy();
            BackColor = Color.FromArgb(17, 25, 44);
            ForeColor = Color.White;
            Font = new Font(StringTable.cjv(), 10f);
            // Replaces the designer's 755 x 370 client size; the button positions below are
            // computed from this 860 x 460 size.
            ClientSize = new Size(860, 460);
            StartPosition = FormStartPosition.CenterScreen;
            // Double buffering, with all painting done in WM_PAINT under user paint, reduces
            // flicker on this custom-drawn form; UpdateStyles applies the flags at once.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            UpdateStyles();

            elipse.BorderRadius = 14;
            elipse.TargetControl = this;
            shadowForm.SetShadowForm(this);

            // Fill replaces the designer's right docking, so the panel covers the whole client
            // area. The circle buttons stay visible because they were added to the form's Controls
            // before mainPanel, which puts them above it in z-order.
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new Point(0, 0);
            mainPanel.Padding = new Padding(24, 18, 24, 24);
            mainPanel.FillColor = Color.FromArgb(28, 45, 78);
            mainPanel.FillColor2 = Color.FromArgb(32, 52, 90);
            mainPanel.GradientMode = LinearGradientMode.Vertical;
            mainPanel.BorderRadius = 12;
            mainPanel.BorderStyle = DashStyle.Solid;
            mainPanel.BorderColor = Color.FromArgb(67, 95, 144);
            mainPanel.BorderThickness = 1;

            titleLabel.Text = StringTable.cki();
            titleLabel.Font = new Font(StringTable.cjw(), 18f, FontStyle.Bold);
            titleLabel.ForeColor = Color.White;
            titleLabel.Location = new Point(24, 16);

            // Created in code rather than in InitializeComponent; BringToFront keeps it above the
            // panel's other children where they overlap.
            subtitleLabel = new Label
            {
                Name = StringTable.ckj(),
                AutoSize = true,
                Text = StringTable.ckk(),
                Font = new Font(StringTable.cjv(), 10f),
                ForeColor = Color.FromArgb(193, 208, 235),
                BackColor = Color.Transparent,
                Location = new Point(26, 58)
            };
            mainPanel.Controls.Add(subtitleLabel);
            subtitleLabel.BringToFront();

            // Styling runs before the explicit Location and Size calls below, which decide the
            // final placement.
            StyleTextBox(airlineNameTextBox, StringTable.ckl());
            StyleTextBox(iataTextBox, StringTable.ckm());
            StyleTextBox(icaoTextBox, StringTable.ckn());
            StyleComboBox(regionComboBox);
            StyleComboBox(airportComboBox);
            StyleLabel(airlineNameLabel, StringTable.cko());
            StyleLabel(iataLabel, StringTable.ckp());
            StyleLabel(icaoLabel, StringTable.ckq());
            StyleLabel(regionLabel, StringTable.ckr());
            StyleLabel(airportLabel, StringTable.cks());

            airlineNameTextBox.Location = new Point(58, 122);
            airlineNameTextBox.Size = new Size(320, 38);

            iataTextBox.Location = new Point(58, 196);
            iataTextBox.Size = new Size(320, 38);

            icaoTextBox.Location = new Point(58, 270);
            icaoTextBox.Size = new Size(320, 38);

            airlineNameLabel.Location = new Point(58, 98);
            iataLabel.Location = new Point(58, 172);
            icaoLabel.Location = new Point(58, 246);

            regionLabel.Location = new Point(430, 98);
            regionComboBox.Location = new Point(430, 122);
            regionComboBox.Size = new Size(320, 38);

            airportLabel.Location = new Point(430, 172);
            airportComboBox.Location = new Point(430, 196);
            airportComboBox.Size = new Size(320, 38);

            // The designer hides both combos and their labels; they are switched on here.
            regionLabel.Visible = true;
            regionComboBox.Visible = true;
            airportLabel.Visible = true;
            airportComboBox.Visible = true;

            StyleButton(backButton, StringTable.ckt());
            StyleButton(infoButton, StringTable.cku());
            StyleButton(continueButton, StringTable.ckv());

            backButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            infoButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            continueButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            backButton.Size = new Size(44, 44);
            infoButton.Size = new Size(44, 44);
            continueButton.Size = new Size(56, 56);

            // Right-anchored offsets from the 860-pixel width: back sits at x 782 and, being 44
            // wide, ends 34 from the edge; info sits at 730, leaving an 8-pixel gap; continue sits
            // at (768, 366) near the bottom-right. The anchors keep these gaps if the form is
            // resized.
            backButton.Location = new Point(ClientSize.Width - 78, 18);
            infoButton.Location = new Point(ClientSize.Width - 130, 18);
            continueButton.Location = new Point(ClientSize.Width - 92, ClientSize.Height - 94);

            toolTip.ForeColor = Color.FromArgb(30, 40, 60);
            toolTip.TitleForeColor = Color.White;
        }

        private void EnsureDataLoaded()
        {
            // Offers and airports each load only when missing or empty, so reopening this form
            // reuses whatever an earlier load left in the shared stores.
            if (AppConfig.Offers == null || AppConfig.Offers.Count == 0)
            {
                AppConfig.LoadOffers(StringTable.ckd(), this);
            }

            if (ProfileStore.Entries == null || ProfileStore.Entries.Count == 0)
            {
                ProfileStore.LoadAirports(StringTable.cke());
            }
        }

        private void PopulateRegions()
        {
            // Removing the handler before adding it keeps exactly one handler even if this method
            // runs more than once.
            regionComboBox.SelectedIndexChanged -= OnRegionChanged;
            regionComboBox.SelectedIndexChanged += OnRegionChanged;
            regionComboBox.Items.Clear();

            // Regions are trimmed and merged case-insensitively, keeping whichever spelling the
            // Values enumeration yields first; for example, 'Asia ' and 'ASIA' become one entry.
            // Entries with a null or blank Region are left out.
            foreach (var region in ProfileStore.Entries.Values
                         .Where(entry => entry != null && !string.IsNullOrWhiteSpace(entry.Region))
                         .Select(entry => entry.Region.Trim())
                         .Distinct(StringComparer.OrdinalIgnoreCase)
                         .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                         .ToList())
            {
                regionComboBox.Items.Add(region);
            }

            if (regionComboBox.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, so OnRegionChanged fills the
                // airport combo for the first region; the early return avoids filling it a second
                // time.
                regionComboBox.SelectedIndex = 0;
                return;
            }

            // With no regions at all, a null region lists every airport that has an Iata code.
            PopulateAirports(null);
        }

        private void OnRegionChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is selected, and PopulateAirports treats that as
            // no region filter.
            PopulateAirports(regionComboBox.SelectedItem?.ToString());
        }

        private void PopulateAirports(string region)
        {
            airportComboBox.Items.Clear();
            // A null or blank region matches every airport; otherwise each airport's Region is
            // compared after trimming both sides, ignoring case.
            var selectedRegion = region;

            // Airports without an Iata code are skipped. They are sorted by Name, then by Iata, both
            // case-insensitive.
            var airports = ProfileStore.Entries.Values
                .Where(airport => airport != null)
                .Where(airport => !string.IsNullOrWhiteSpace(airport.Iata))
                .Where(airport => string.IsNullOrWhiteSpace(selectedRegion) ||
                                  string.Equals(airport.Region?.Trim(), selectedRegion.Trim(), StringComparison.OrdinalIgnoreCase))
                .OrderBy(airport => airport.Name ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                .ThenBy(airport => airport.Iata ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                .Select(airport => new ListItem(airport))
                .ToList();

            foreach (var airportItem in airports)
            {
                airportComboBox.Items.Add(airportItem);
            }

            // An empty list disables the combo, and OnContinueClick then falls back to other
            // sources for the airport code and region.
            airportComboBox.Enabled = airportComboBox.Items.Count > 0;

            if (airportComboBox.Items.Count > 0)
                airportComboBox.SelectedIndex = 0;
        }

        private static void StyleLabel(System.Windows.Forms.Label label, string text)
        {
            label.Text = text;
            label.ForeColor = Color.FromArgb(193, 208, 235);
            label.Font = new Font(StringTable.cjw(), 10f, FontStyle.Bold);
            label.BackColor = Color.Transparent;
        }

        private static void StyleTextBox(Guna2TextBox textBox, string placeholder)
        {
            textBox.AutoRoundedCorners = false;
            textBox.BorderRadius = 8;
            textBox.BorderColor = Color.FromArgb(67, 95, 144);
            textBox.FillColor = Color.FromArgb(24, 39, 68);
            textBox.ForeColor = Color.FromArgb(218, 228, 245);
            textBox.PlaceholderForeColor = Color.FromArgb(150, 170, 205);
            textBox.PlaceholderText = placeholder;
            textBox.Font = new Font(StringTable.cjv(), 10f);
            textBox.FocusedState.BorderColor = Color.FromArgb(81, 162, 255);
            textBox.HoverState.BorderColor = Color.FromArgb(81, 162, 255);
        }

        private static void StyleComboBox(Guna2ComboBox comboBox)
        {
            comboBox.AutoRoundedCorners = false;
            comboBox.BorderRadius = 8;
            comboBox.BorderColor = Color.FromArgb(67, 95, 144);
            comboBox.FillColor = Color.FromArgb(24, 39, 68);
            comboBox.ForeColor = Color.FromArgb(218, 228, 245);
            comboBox.Font = new Font(StringTable.cjv(), 10f);
            comboBox.FocusedState.BorderColor = Color.FromArgb(81, 162, 255);
            comboBox.ItemHeight = 30;
            comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        private static void StyleButton(Guna2CircleButton button, string text)
        {
            button.FillColor = Color.FromArgb(45, 62, 98);
            button.ForeColor = Color.White;
            button.Text = text;
            // The button whose text equals StringTable.ckv(), the continue button's text, gets a
            // 10-point font, while back and info get 12-point. The match is by text, so changing
            // that button's text changes its font size.
            button.Font = new Font(StringTable.cjw(), text == StringTable.ckv() ? 10f : 12f, FontStyle.Bold);

            button.BorderThickness = 1;
            button.BorderColor = Color.FromArgb(67, 95, 144);
            button.HoverState.FillColor = Color.FromArgb(81, 162, 255);
            button.HoverState.BorderColor = Color.FromArgb(81, 162, 255);
            button.UseTransparentBackground = true;
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            // The owner is shown fully transparent and its opacity is raised by 0.05 every 20 ms,
            // about 20 ticks or roughly 400 ms to reach 1.0.
            parentForm.Opacity = 0.0;
            parentForm.Show();

            // The timer is not owned by this form, so it keeps running after Close below and stops
            // itself once the owner's opacity reaches 1.0.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 20;

            timer.Tick += delegate (object tickSender, EventArgs tickArgs)
            {
                if (parentForm.Opacity < 1.0)
                {
                    parentForm.Opacity += 0.05;
                }
                else
                {
                    timer.Stop();
                }
            };
            timer.Start();

            // Closes right away; the fade continues on the owner after this form is gone.
            Close();
        }

        private void OnContinueClick(object sender, EventArgs e)
        {
            // Clears shared state before the new wallet is built and loaded.
            AppState.Reset();

            var selectedAirport = airportComboBox.SelectedItem as ListItem;
            var departureAirport = selectedAirport?.Record;
            // Fallback chain for the home airport code: the selected airport, then the first key
            // in ProfileStore.Entries, then a fixed string. A code is set even when the airport list
            // is empty.
            var airportCode = departureAirport?.Iata ?? ProfileStore.Entries.Keys.FirstOrDefault() ?? StringTable.ckw();
            // The region combo wins over the airport's own Region. With no regions, the airport's Region
            // is used, and failing that a fixed string.
            var region = regionComboBox.SelectedItem?.ToString() ?? departureAirport?.Region ?? StringTable.ckx();
            // Text box values are used as typed, with no check here. The two shorter fields are
            // upper-cased using the current culture, and their designer MaxLength limits them to 2
            // and 3 characters.
            var wallet = new Wallet
            {
                Code = airlineNameTextBox.Text,
                DisplayName = airportCode,
                Region = region,
                Phone = iataTextBox.Text.ToUpper(),
                Address = icaoTextBox.Text.ToUpper(),
                Rank = 70,
                Rating = 0.01,
                Weight = 0.05m,
                Calendar = new SimulatedClock()
            };
            // Set after the initializer, so Coins takes whatever InitialCoins yields for the
            // finished object.
            wallet.Coins = wallet.InitialCoins;
            StateFile.SaveState(wallet);
            // The simulation comes from the state that was saved and read back, not from the
            // wallet object itself.
            AppState.Simulation = StateFile.LoadState();
            new MainForm().Show();

            Close();

            // Runs after LoadState has already read the files and after MainForm is shown, so
            // deleting them does not affect the loaded simulation.
            StateFile.DeleteStateFiles();
        }

        private void OnInfoClick(object sender, EventArgs e)
        {
            // Title and body come from StringTable; the body is the same string used as the info
            // button's tooltip.
            DialogHelper.ShowMessage(this, StringTable.cky(), StringTable.ckz(), MessageDialogIcon.Information, MessageDialogButtons.OK, MessageDialogStyle.Default);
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
        /// Creates every control and hooks up the click events. ApplyLayout later overwrites many
        /// of the sizes, colors, positions and visibility flags set here, so change the values
        /// actually shown there.
        /// </summary>
        private void InitializeComponent()
        {
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges2 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges3 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges4 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges5 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges6 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges7 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges8 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges9 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges10 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges11 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges12 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges13 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges14 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            Guna.UI2.WinForms.Suite.CustomizableEdges customizableEdges15 = new Guna.UI2.WinForms.Suite.CustomizableEdges();
            mainPanel = new Guna.UI2.WinForms.Guna2GradientPanel();
            airportComboBox = new Guna.UI2.WinForms.Guna2ComboBox();
            airportLabel = new System.Windows.Forms.Label();
            regionComboBox = new Guna.UI2.WinForms.Guna2ComboBox();
            regionLabel = new System.Windows.Forms.Label();
            icaoTextBox = new Guna.UI2.WinForms.Guna2TextBox();
            icaoLabel = new System.Windows.Forms.Label();
            iataTextBox = new Guna.UI2.WinForms.Guna2TextBox();
            iataLabel = new System.Windows.Forms.Label();
            airlineNameTextBox = new Guna.UI2.WinForms.Guna2TextBox();
            airlineNameLabel = new System.Windows.Forms.Label();
            titleLabel = new Guna.UI2.WinForms.Guna2HtmlLabel();
            backButton = new Guna.UI2.WinForms.Guna2CircleButton();
            continueButton = new Guna.UI2.WinForms.Guna2CircleButton();
            toolTip = new Guna.UI2.WinForms.Guna2HtmlToolTip();
            infoButton = new Guna.UI2.WinForms.Guna2CircleButton();
            messageDialog = new Guna.UI2.WinForms.Guna2MessageDialog();
            mainPanel.SuspendLayout();
            SuspendLayout();
            mainPanel.BackColor = System.Drawing.Color.Transparent;
            mainPanel.BorderRadius = 20;
            mainPanel.BorderStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            mainPanel.Controls.Add(airportComboBox);
            mainPanel.Controls.Add(airportLabel);
            mainPanel.Controls.Add(regionComboBox);
            mainPanel.Controls.Add(regionLabel);
            mainPanel.Controls.Add(icaoTextBox);
            mainPanel.Controls.Add(icaoLabel);
            mainPanel.Controls.Add(iataTextBox);
            mainPanel.Controls.Add(iataLabel);
            mainPanel.Controls.Add(airlineNameTextBox);
            mainPanel.Controls.Add(airlineNameLabel);
            mainPanel.Controls.Add(titleLabel);
            mainPanel.CustomizableEdges = customizableEdges;
            mainPanel.Dock = System.Windows.Forms.DockStyle.Right;
            mainPanel.FillColor = System.Drawing.Color.FromArgb(25, 35, 55);
            mainPanel.FillColor2 = System.Drawing.Color.FromArgb(25, 35, 75);
            mainPanel.Font = new System.Drawing.Font(StringTable.cjw(), 40f);
            mainPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            mainPanel.Location = new System.Drawing.Point(69, 0);
            mainPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            mainPanel.Name = StringTable.cla();
            mainPanel.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            mainPanel.ShadowDecoration.CustomizableEdges = customizableEdges2;
            mainPanel.Size = new System.Drawing.Size(686, 370);
            mainPanel.TabIndex = 0;
            airportComboBox.AutoRoundedCorners = true;
            airportComboBox.BackColor = System.Drawing.Color.Transparent;
            airportComboBox.BorderRadius = 17;
            airportComboBox.CustomizableEdges = customizableEdges3;
            airportComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            airportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            airportComboBox.FocusedColor = System.Drawing.Color.FromArgb(94, 148, 255);
            airportComboBox.FocusedState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            airportComboBox.Font = new System.Drawing.Font(StringTable.cjv(), 10f);
            airportComboBox.ForeColor = System.Drawing.Color.FromArgb(68, 88, 112);
            airportComboBox.ItemHeight = 30;
            airportComboBox.Location = new System.Drawing.Point(408, 208);
            airportComboBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            airportComboBox.Name = StringTable.clb();
            airportComboBox.ShadowDecoration.CustomizableEdges = customizableEdges4;
            airportComboBox.Size = new System.Drawing.Size(233, 36);
            airportComboBox.TabIndex = 10;
            airportComboBox.Visible = false;
            airportLabel.AutoSize = true;
            airportLabel.Font = new System.Drawing.Font(StringTable.cjw(), 10f);
            airportLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            airportLabel.Location = new System.Drawing.Point(373, 185);
            airportLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            airportLabel.Name = StringTable.clc();

            airportLabel.Size = new System.Drawing.Size(135, 19);
            airportLabel.TabIndex = 9;
            airportLabel.Text = StringTable.cld();
            airportLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            airportLabel.Visible = false;
            regionComboBox.AutoRoundedCorners = true;
            regionComboBox.BackColor = System.Drawing.Color.Transparent;
            regionComboBox.BorderRadius = 17;
            regionComboBox.CustomizableEdges = customizableEdges5;
            regionComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            regionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            regionComboBox.FocusedColor = System.Drawing.Color.FromArgb(94, 148, 255);
            regionComboBox.FocusedState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            regionComboBox.Font = new System.Drawing.Font(StringTable.cjv(), 10f);
            regionComboBox.ForeColor = System.Drawing.Color.FromArgb(68, 88, 112);
            regionComboBox.ItemHeight = 30;
            regionComboBox.Location = new System.Drawing.Point(408, 115);
            regionComboBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            regionComboBox.Name = StringTable.cle();
            regionComboBox.ShadowDecoration.CustomizableEdges = customizableEdges6;
            regionComboBox.Size = new System.Drawing.Size(233, 36);
            regionComboBox.TabIndex = 8;
            regionComboBox.Visible = false;
            regionLabel.AutoSize = true;
            regionLabel.Font = new System.Drawing.Font(StringTable.cjw(), 10f);
            regionLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            regionLabel.Location = new System.Drawing.Point(373, 92);
            regionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            regionLabel.Name = StringTable.clf();
            regionLabel.Size = new System.Drawing.Size(102, 19);
            regionLabel.TabIndex = 7;
            regionLabel.Text = StringTable.clg();
            regionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            regionLabel.Visible = false;
            icaoTextBox.AutoRoundedCorners = true;
            icaoTextBox.BorderRadius = 16;
            icaoTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            icaoTextBox.CustomizableEdges = customizableEdges7;
            icaoTextBox.DefaultText = StringTable.cjn();
            icaoTextBox.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            icaoTextBox.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            icaoTextBox.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            icaoTextBox.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            icaoTextBox.FocusedState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            icaoTextBox.Font = new System.Drawing.Font(StringTable.cjv(), 9f);
            icaoTextBox.HoverState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            icaoTextBox.Location = new System.Drawing.Point(93, 300);
            icaoTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            icaoTextBox.MaxLength = 3;
            icaoTextBox.Name = StringTable.clh();
            icaoTextBox.PlaceholderText = StringTable.cjn();
            icaoTextBox.SelectedText = StringTable.cjn();
            icaoTextBox.ShadowDecoration.CustomizableEdges = customizableEdges8;
            icaoTextBox.Size = new System.Drawing.Size(233, 35);
            icaoTextBox.TabIndex = 6;
            toolTip.SetToolTip(icaoTextBox, StringTable.cli());
            icaoLabel.AutoSize = true;
            icaoLabel.Font = new System.Drawing.Font(StringTable.cjw(), 10f);
            icaoLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            icaoLabel.Location = new System.Drawing.Point(58, 277);
            icaoLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            icaoLabel.Name = StringTable.clj();
            icaoLabel.Size = new System.Drawing.Size(177, 19);
            icaoLabel.TabIndex = 5;
            icaoLabel.Text = StringTable.clk();
            icaoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            iataTextBox.AutoRoundedCorners = true;
            iataTextBox.BorderRadius = 16;
            iataTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            iataTextBox.CustomizableEdges = customizableEdges9;
            iataTextBox.DefaultText = StringTable.cjn();
            iataTextBox.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            iataTextBox.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            iataTextBox.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            iataTextBox.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            iataTextBox.FocusedState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            iataTextBox.Font = new System.Drawing.Font(StringTable.cjv(), 9f);
            iataTextBox.HoverState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            iataTextBox.Location = new System.Drawing.Point(93, 208);
            iataTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            iataTextBox.MaxLength = 2;
            iataTextBox.Name = StringTable.cll();
            iataTextBox.PlaceholderText = StringTable.cjn();
            iataTextBox.SelectedText = StringTable.cjn();
            iataTextBox.ShadowDecoration.CustomizableEdges = customizableEdges10;
            iataTextBox.Size = new System.Drawing.Size(233, 35);
            iataTextBox.TabIndex = 4;
            toolTip.SetToolTip(iataTextBox, StringTable.clm());
            iataLabel.AutoSize = true;
            iataLabel.Font = new System.Drawing.Font(StringTable.cjw(), 10f);
            iataLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            iataLabel.Location = new System.Drawing.Point(58, 185);
            iataLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            iataLabel.Name = StringTable.cln();
            iataLabel.Size = new System.Drawing.Size(172, 19);
            iataLabel.TabIndex = 3;
            iataLabel.Text = StringTable.clo();
            iataLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            airlineNameTextBox.AutoRoundedCorners = true;
            airlineNameTextBox.BorderRadius = 16;
            airlineNameTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            airlineNameTextBox.CustomizableEdges = customizableEdges11;
            airlineNameTextBox.DefaultText = StringTable.cjn();
            airlineNameTextBox.DisabledState.BorderColor = System.Drawing.Color.FromArgb(208, 208, 208);
            airlineNameTextBox.DisabledState.FillColor = System.Drawing.Color.FromArgb(226, 226, 226);
            airlineNameTextBox.DisabledState.ForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            airlineNameTextBox.DisabledState.PlaceholderForeColor = System.Drawing.Color.FromArgb(138, 138, 138);
            airlineNameTextBox.FocusedState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            airlineNameTextBox.Font = new System.Drawing.Font(StringTable.cjv(), 9f);
            airlineNameTextBox.HoverState.BorderColor = System.Drawing.Color.FromArgb(94, 148, 255);
            airlineNameTextBox.Location = new System.Drawing.Point(93, 115);
            airlineNameTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            airlineNameTextBox.MaxLength = 30;
            airlineNameTextBox.Name = StringTable.clp();
            airlineNameTextBox.PlaceholderText = StringTable.cjn();
            airlineNameTextBox.SelectedText = StringTable.cjn();
            airlineNameTextBox.ShadowDecoration.CustomizableEdges = customizableEdges12;
            airlineNameTextBox.Size = new System.Drawing.Size(233, 35);
            airlineNameTextBox.TabIndex = 2;
            toolTip.SetToolTip(airlineNameTextBox, StringTable.clq());
            airlineNameLabel.AutoSize = true;
            airlineNameLabel.Font = new System.Drawing.Font(StringTable.cjw(), 10f);
            airlineNameLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            airlineNameLabel.Location = new System.Drawing.Point(58, 92);
            airlineNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            airlineNameLabel.Name = StringTable.clr();
            airlineNameLabel.Size = new System.Drawing.Size(156, 19);
            airlineNameLabel.TabIndex = 1;
            airlineNameLabel.Text = StringTable.cls();
            airlineNameLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            titleLabel.BackColor = System.Drawing.Color.Transparent;
            titleLabel.Font = new System.Drawing.Font(StringTable.cjw(), 20f);
            titleLabel.ForeColor = System.Drawing.Color.FromArgb(220, 235, 255);
            titleLabel.Location = new System.Drawing.Point(21, 14);
            titleLabel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            titleLabel.Name = StringTable.clt();
            titleLabel.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            titleLabel.Size = new System.Drawing.Size(229, 39);
            titleLabel.TabIndex = 0;
            titleLabel.Text = StringTable.cki();
            backButton.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            backButton.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            backButton.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            backButton.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            backButton.FillColor = System.Drawing.Color.Transparent;
            backButton.Font = new System.Drawing.Font(StringTable.cjv(), 14f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            backButton.ForeColor = System.Drawing.Color.White;
            backButton.Location = new System.Drawing.Point(14, 14);
            backButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            backButton.Name = StringTable.clu();
            backButton.ShadowDecoration.CustomizableEdges = customizableEdges13;
            backButton.ShadowDecoration.Mode = Guna.UI2.WinForms.Enums.ShadowMode.Circle;
            backButton.Size = new System.Drawing.Size(48, 48);
            backButton.TabIndex = 1;
            backButton.Text = StringTable.clv();
            toolTip.SetToolTip(backButton, StringTable.clw());
            backButton.Click += OnBackClick;
            continueButton.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            continueButton.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            continueButton.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            continueButton.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            continueButton.FillColor = System.Drawing.Color.Transparent;
            continueButton.Font = new System.Drawing.Font(StringTable.cjv(), 10f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            continueButton.ForeColor = System.Drawing.Color.White;
            continueButton.Location = new System.Drawing.Point(14, 313);
            continueButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            continueButton.Name = StringTable.clx();
            continueButton.ShadowDecoration.CustomizableEdges = customizableEdges14;
            continueButton.ShadowDecoration.Mode = Guna.UI2.WinForms.Enums.ShadowMode.Circle;
            continueButton.Size = new System.Drawing.Size(48, 48);
            continueButton.TabIndex = 2;
            continueButton.Text = StringTable.ckv();
            toolTip.SetToolTip(continueButton, StringTable.cly());
            continueButton.Click += OnContinueClick;
            toolTip.AllowLinksHandling = true;
            toolTip.ForeColor = System.Drawing.Color.FromArgb(30, 40, 60);
            toolTip.MaximumSize = new System.Drawing.Size(0, 0);
            toolTip.TitleFont = new System.Drawing.Font(StringTable.cjv(), 12f, FontStyle.Bold);
            toolTip.TitleForeColor = System.Drawing.Color.White;
            toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            infoButton.DisabledState.BorderColor = System.Drawing.Color.DarkGray;
            infoButton.DisabledState.CustomBorderColor = System.Drawing.Color.DarkGray;
            infoButton.DisabledState.FillColor = System.Drawing.Color.FromArgb(169, 169, 169);
            infoButton.DisabledState.ForeColor = System.Drawing.Color.FromArgb(141, 141, 141);
            infoButton.FillColor = System.Drawing.Color.Transparent;
            infoButton.Font = new System.Drawing.Font(StringTable.cjv(), 12f, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            infoButton.ForeColor = System.Drawing.Color.White;
            infoButton.Location = new System.Drawing.Point(14, 163);
            infoButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            infoButton.Name = StringTable.clz();
            infoButton.ShadowDecoration.CustomizableEdges = customizableEdges15;
            infoButton.ShadowDecoration.Mode = Guna.UI2.WinForms.Enums.ShadowMode.Circle;
            infoButton.Size = new System.Drawing.Size(48, 48);
            infoButton.TabIndex = 3;
            infoButton.Text = StringTable.cku();
            toolTip.SetToolTip(infoButton, StringTable.ckz());
            infoButton.Click += OnInfoClick;
            messageDialog.Buttons = Guna.UI2.WinForms.MessageDialogButtons.OK;
            messageDialog.Caption = null;
            messageDialog.Icon = Guna.UI2.WinForms.MessageDialogIcon.None;
            messageDialog.Parent = null;
            messageDialog.Style = Guna.UI2.WinForms.MessageDialogStyle.Default;
            messageDialog.Text = null;
            AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(25, 35, 90);
            ClientSize = new System.Drawing.Size(755, 370);
            Controls.Add(infoButton);
            Controls.Add(continueButton);
            Controls.Add(backButton);
            Controls.Add(mainPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Name = StringTable.cma();
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = StringTable.cma();
            mainPanel.ResumeLayout(false);
            mainPanel.PerformLayout();
            ResumeLayout(false);
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            // Runs when base.Dispose raises Disposed, after components has already been released.
            elipse?.Dispose();
            shadowForm?.Dispose();
        }

        /// <summary>
        /// Wraps a CodeEntry for the airport combo. ToString supplies the displayed text, Iata
        /// followed by Name, and an empty string for a null record.
        /// </summary>
        private sealed class ListItem
        {
            public ListItem(CodeEntry record)
            {
                Record = record;
            }

            public CodeEntry Record { get; }

            public override string ToString()
            {
                if (Record == null)
                {
                    return string.Empty;
                }

                // A null Iata or Name adds nothing to the text; items in the airport combo always
                // have a non-blank Iata, because PopulateAirports filters out the rest.
                return Record.Iata + StringTable.cpq() + Record.Name;
            }
        }
    }
}
