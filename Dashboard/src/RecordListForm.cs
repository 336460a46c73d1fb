/*
 * Shows a list of ContractOffer records as a dark, borderless dialog with a styled grid, a custom
 * vertical scroll bar, and Details, Rent and Buy buttons on each row. InitializeComponent creates
 * the grid first. The constructor then restyles it, adds the columns, fills one row per offer with
 * the offer kept in the row's Tag, and nests everything in panels. SyncScrollBar carries the
 * grid's position to the bar, and ApplyScrollBarToGrid carries the bar's position to the grid. Two
 * flags, updatingScrollBar and syncingGridFromScrollBar, stop each direction from feeding back
 * into the other. A Rent or Buy click checks the simulation's coins, asks for confirmation, calls
 * the simulation, and then refreshes the owning MainForm.
 */
using Guna.UI2.WinForms;
using StringDecoding;

namespace Dashboard
{
    /// <summary>
    /// Expects to be shown with a MainForm as its Owner, because the Rent and Buy handlers cast
    /// Owner to MainForm after a confirmed action.
    /// </summary>
    public class RecordListForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.BindingSource bindingSource;
        /// <summary>
        /// Holds the offers copied once in the constructor; the grid rows are built from this list.
        /// </summary>
        private System.Collections.Generic.List<ContractOffer> offerList;
        /// <summary>
        /// Rounds the form's corners. It is disposed in OnFormDisposed along with shadowForm.
        /// </summary>
        private Guna.UI2.WinForms.Guna2Elipse elipse;
        private Guna.UI2.WinForms.Guna2ShadowForm shadowForm;
        /// <summary>
        /// Assigned in CreateScrollBarHost. The null checks in the scroll methods return early
        /// until it exists.
        /// </summary>
        private Guna.UI2.WinForms.Guna2VScrollBar scrollBar;
        private Guna.UI2.WinForms.Guna2Panel scrollBarHost;
        /// <summary>
        /// Set while ApplyScrollBarToGrid moves the grid, so the grid Scroll event's call to
        /// SyncScrollBar returns early instead of rewriting the bar mid-update.
        /// </summary>
        private bool syncingGridFromScrollBar;
        /// <summary>
        /// Set while SyncScrollBar writes the bar's range and value, so the ValueChanged call to
        /// ApplyScrollBarToGrid returns early instead of moving the grid back.
        /// </summary>
        private bool updatingScrollBar;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent, so every use in the constructor depends on that call
        /// running first.
        /// </summary>
        private Guna.UI2.WinForms.Guna2DataGridView offersGrid;

        public RecordListForm(System.Collections.Generic.IEnumerable<ContractOffer> offers, string title)
        {
            // Must run first because it creates offersGrid, which the rest of the constructor
            // dereferences. Most of the light styles it sets are overwritten further down.
            InitializeComponent();
            // Runs the file verification with the key from StringTable before any layout is built,
            // so it happens on every construction of this form.
            FileVerifier.VerifyAgainstRemote(StringTable.RecordListVerificationKey(), true);
            // The border style set here stays in effect, but StartPosition is assigned again below
            // as CenterParent, and that later value is the one the form uses.
            ThemeHelper.ConfigureForm(this, System.Windows.Forms.FormStartPosition.CenterScreen, System.Windows.Forms.FormBorderStyle.None, false, false, false, false, null);
            // ToList copies the sequence once, so later code never enumerates the caller's
            // sequence again; a null offers makes ToList throw here.
            offerList = System.Linq.Enumerable.ToList<ContractOffer>(offers);
            this.Text = title;
            this.BackColor = System.Drawing.Color.FromArgb(17, 25, 44);
            this.ForeColor = System.Drawing.Color.White;
            this.Font = new System.Drawing.Font(StringTable.RegularFontName(), 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            base.ClientSize = new System.Drawing.Size(1080, 620);
            base.ShowInTaskbar = false;
            // Turns on double-buffered user painting and applies it with UpdateStyles, which cuts
            // flicker on the custom-painted borderless form.
            base.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer | System.Windows.Forms.ControlStyles.UserPaint, true);
            base.UpdateStyles();
            elipse = new Guna.UI2.WinForms.Guna2Elipse()
            {
                BorderRadius = 14,
                TargetControl = this
            };
            shadowForm = new Guna.UI2.WinForms.Guna2ShadowForm();
            shadowForm.SetShadowForm(this);
            // The rounded-corner and shadow helpers are disposed through the Disposed event, not
            // through the components container.
            this.Disposed += new System.EventHandler(OnFormDisposed);

            // Nesting: backgroundPanel fills the form, cardPanel fills backgroundPanel with
            // padding, headerLayout docks at the top of cardPanel, and gridHost takes the rest.
            Guna.UI2.WinForms.Guna2GradientPanel backgroundPanel = new Guna.UI2.WinForms.Guna2GradientPanel()
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                FillColor = System.Drawing.Color.FromArgb(15, 26, 48),
                FillColor2 = System.Drawing.Color.FromArgb(24, 39, 68)
            };
            Guna.UI2.WinForms.Guna2Panel cardPanel = new Guna.UI2.WinForms.Guna2Panel()
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Margin = new System.Windows.Forms.Padding(14),
                Padding = new System.Windows.Forms.Padding(20, 16, 20, 16),
                FillColor = System.Drawing.Color.FromArgb(28, 45, 78),
                BorderRadius = 12,
                BorderColor = System.Drawing.Color.FromArgb(67, 95, 144),
                BorderThickness = 1
            };
            // Two rows of 30 and 24 pixels hold the title and subtitle. The second column is a
            // fixed 120 pixels for the close button, and the first column takes all remaining
            // width.
            System.Windows.Forms.TableLayoutPanel headerLayout = new System.Windows.Forms.TableLayoutPanel()
            {
                Dock = System.Windows.Forms.DockStyle.Top,
                Height = 56,
                ColumnCount = 2,
                RowCount = 2,
                BackColor = System.Drawing.Color.Transparent,
            };
            headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
            headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120f));
            headerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30f));
            headerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24f));
            System.Windows.Forms.Label titleLabel = new System.Windows.Forms.Label()
            {
                Text = title,
                Dock = System.Windows.Forms.DockStyle.Fill,
                ForeColor = System.Drawing.Color.White,
                Font = new System.Drawing.Font(StringTable.BoldFontName(), 14f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point),
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                BackColor = System.Drawing.Color.Transparent
            };
            System.Windows.Forms.Label subtitleLabel = new System.Windows.Forms.Label()
            {
                Text = StringTable.RecordListSubtitle(),
                Dock = System.Windows.Forms.DockStyle.Fill,
                ForeColor = System.Drawing.Color.FromArgb(193, 208, 235),
                Font = new System.Drawing.Font(StringTable.RegularFontName(), 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point),
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                BackColor = System.Drawing.Color.Transparent
            };
            Guna.UI2.WinForms.Guna2Button closeButton = new Guna.UI2.WinForms.Guna2Button()
            {
                Text = StringTable.CloseButtonText(),
                Dock = System.Windows.Forms.DockStyle.Fill,
                Height = 34,
                Margin = new System.Windows.Forms.Padding(0, 8, 0, 8),
                FillColor = System.Drawing.Color.FromArgb(45, 62, 98),
                Font = new System.Drawing.Font(StringTable.BoldFontName(), 10f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point)
            };
            ThemeHelper.ApplyButtonStyle(closeButton);
            closeButton.Click += new System.EventHandler(CloseButton_Click);
            headerLayout.Controls.Add(titleLabel, 0, 0);
            headerLayout.Controls.Add(subtitleLabel, 0, 1);
            headerLayout.SetColumnSpan(titleLabel, 1);
            headerLayout.SetColumnSpan(subtitleLabel, 1);
            // The close button sits in the fixed column and spans both rows, so it stays beside
            // the title block.
            headerLayout.Controls.Add(closeButton, 1, 0);
            headerLayout.SetRowSpan(closeButton, 2);
            Guna.UI2.WinForms.Guna2Panel gridHost = new Guna.UI2.WinForms.Guna2Panel()
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Padding = new System.Windows.Forms.Padding(0, 10, 0, 0),
                FillColor = System.Drawing.Color.Transparent
            };

            // Restyles the grid into the dark theme. Matching values go to both the standard
            // DataGridView styles and the Guna ThemeStyle, so both kinds of painting use the same
            // colors.
            this.offersGrid.ColumnHeadersVisible = true;
            this.offersGrid.EnableHeadersVisualStyles = false;
            this.offersGrid.ColumnHeadersHeight = 36;
            this.offersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.offersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.offersGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.offersGrid.BackgroundColor = System.Drawing.Color.FromArgb(24, 39, 68);
            this.offersGrid.GridColor = System.Drawing.Color.FromArgb(78, 110, 162);
            this.offersGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.offersGrid.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(45, 62, 98);
            this.offersGrid.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.offersGrid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(StringTable.BoldFontName(), 10f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.offersGrid.ColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(45, 62, 98);
            this.offersGrid.ColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.offersGrid.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(32, 52, 90);
            this.offersGrid.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(218, 228, 245);
            this.offersGrid.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(81, 162, 255);
            this.offersGrid.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.offersGrid.DefaultCellStyle.Font = new System.Drawing.Font(StringTable.RegularFontName(), 9.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.offersGrid.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(24, 39, 68);
            this.offersGrid.AlternatingRowsDefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(218, 228, 245);
            this.offersGrid.AlternatingRowsDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(81, 162, 255);
            this.offersGrid.AlternatingRowsDefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            // With automatic columns off, only the columns added below appear, and the rows are
            // filled by hand rather than through binding.
            this.offersGrid.AutoGenerateColumns = false;
            this.offersGrid.AllowUserToAddRows = false;
            this.offersGrid.AllowUserToDeleteRows = false;
            this.offersGrid.AllowUserToResizeColumns = false;
            this.offersGrid.AllowUserToResizeRows = false;
            this.offersGrid.RowHeadersVisible = false;
            this.offersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.offersGrid.RowTemplate.Height = 30;
            this.offersGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            // Hides the grid's built-in scroll bars. Scrolling is shown by the Guna2VScrollBar in
            // scrollBarHost and kept in step by the sync methods.
            this.offersGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.offersGrid.ThemeStyle.BackColor = System.Drawing.Color.FromArgb(24, 39, 68);
            this.offersGrid.ThemeStyle.GridColor = System.Drawing.Color.FromArgb(78, 110, 162);
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.BackColor = System.Drawing.Color.FromArgb(24, 39, 68);
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.ForeColor = System.Drawing.Color.FromArgb(218, 228, 245);
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(81, 162, 255);
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.SelectionForeColor = System.Drawing.Color.White;
            this.offersGrid.ThemeStyle.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(45, 62, 98);
            this.offersGrid.ThemeStyle.HeaderStyle.BorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.offersGrid.ThemeStyle.HeaderStyle.Font = new System.Drawing.Font(StringTable.BoldFontName(), 10f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.offersGrid.ThemeStyle.HeaderStyle.ForeColor = System.Drawing.Color.White;
            this.offersGrid.ThemeStyle.HeaderStyle.Height = 36;
            this.offersGrid.ThemeStyle.ReadOnly = true;
            this.offersGrid.ThemeStyle.RowsStyle.BackColor = System.Drawing.Color.FromArgb(32, 52, 90);
            this.offersGrid.ThemeStyle.RowsStyle.BorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.offersGrid.ThemeStyle.RowsStyle.Font = new System.Drawing.Font(StringTable.RegularFontName(), 9.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.offersGrid.ThemeStyle.RowsStyle.ForeColor = System.Drawing.Color.FromArgb(218, 228, 245);
            this.offersGrid.ThemeStyle.RowsStyle.Height = 30;
            this.offersGrid.ThemeStyle.RowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(81, 162, 255);
            this.offersGrid.ThemeStyle.RowsStyle.SelectionForeColor = System.Drawing.Color.White;
            // The data columns come in this order: name, manufacturer, capacity, range, speed,
            // rent price and purchase price. Rows.Add below passes its values by position, so that
            // order must match this one.
            this.offersGrid.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn()
            {
                HeaderText = StringTable.NameColumnHeader(),
                DataPropertyName = StringTable.NameColumnProperty(),
                FillWeight = 25
            });
            this.offersGrid.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn()
            {
                HeaderText = StringTable.ManufacturerColumnHeader(),
                DataPropertyName = StringTable.ManufacturerColumnProperty(),
                FillWeight = 15
            });
            this.offersGrid.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn()
            {
                HeaderText = StringTable.CapacityColumnHeader(),
                DataPropertyName = StringTable.CapacityColumnProperty(),
                FillWeight = 15
            });
            this.offersGrid.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn()
            {
                HeaderText = StringTable.RangeColumnName(),
                DataPropertyName = StringTable.RangeColumnName(),
                FillWeight = 10
            });
            this.offersGrid.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn()
            {
                HeaderText = StringTable.SpeedColumnHeader(),
                DataPropertyName = StringTable.SpeedColumnProperty(),
                FillWeight = 15
            });
            System.Windows.Forms.DataGridViewTextBoxColumn rentPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn()
            {
                HeaderText = StringTable.RentPriceColumnName(),
                DataPropertyName = StringTable.RentPriceColumnName(),
                FillWeight = 15
            };
            // Rent and purchase prices use the currency format from StringTable. The confirmation
            // dialogs format prices with the same pattern.
            rentPriceColumn.DefaultCellStyle.Format = StringTable.CurrencyFormat();
            this.offersGrid.Columns.Add(rentPriceColumn);
            System.Windows.Forms.DataGridViewTextBoxColumn purchasePriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn()
            {
                HeaderText = StringTable.PurchasePriceColumnHeader(),
                DataPropertyName = StringTable.PurchasePriceColumnProperty(),
                FillWeight = 15
            };
            purchasePriceColumn.DefaultCellStyle.Format = StringTable.CurrencyFormat();
            this.offersGrid.Columns.Add(purchasePriceColumn);
            // UseColumnTextForButtonValue puts the column's Text in every button cell.
            // OffersGrid_CellContentClick routes clicks by HeaderText, so renaming a header
            // changes which action runs.
            System.Windows.Forms.DataGridViewButtonColumn detailsColumn = new System.Windows.Forms.DataGridViewButtonColumn()
            {
                HeaderText = StringTable.DetailsColumnHeader(),
                Text = StringTable.DetailsButtonText(),
                UseColumnTextForButtonValue = true,
                FlatStyle = System.Windows.Forms.FlatStyle.Flat,
                AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells
            };
            this.offersGrid.Columns.Add(detailsColumn);
            // The header and the button text come from the same string, and the click handler
            // compares HeaderText with that string to detect a rent click.
            System.Windows.Forms.DataGridViewButtonColumn rentColumn = new System.Windows.Forms.DataGridViewButtonColumn()
            {
                HeaderText = StringTable.RentButtonText(),
                Text = StringTable.RentButtonText(),
                UseColumnTextForButtonValue = true,
                FlatStyle = System.Windows.Forms.FlatStyle.Flat,
                AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells
            };
            this.offersGrid.Columns.Add(rentColumn);
            System.Windows.Forms.DataGridViewButtonColumn buyColumn = new System.Windows.Forms.DataGridViewButtonColumn()
            {
                HeaderText = StringTable.BuyButtonText(),
                Text = StringTable.BuyButtonText(),
                UseColumnTextForButtonValue = true,
                FlatStyle = System.Windows.Forms.FlatStyle.Flat,
                AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells
            };
            this.offersGrid.Columns.Add(buyColumn);
            // Each button column gets its own new style object, with the same colors
            // OffersGrid_CellFormatting applies.
            detailsColumn.DefaultCellStyle = CreateButtonCellStyle();
            rentColumn.DefaultCellStyle = CreateButtonCellStyle();
            buyColumn.DefaultCellStyle = CreateButtonCellStyle();
            // CellFormatting paints button cells in their fixed colors; CellContentClick runs the
            // Details, Rent and Buy actions.
            this.offersGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(OffersGrid_CellFormatting);
            this.offersGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(OffersGrid_CellContentClick);
            // Clears any existing rows before one row per offer is added.
            this.offersGrid.Rows.Clear();
            foreach (ContractOffer offer in this.offerList)
            {
                // Rows.Add fills the seven data columns by position and leaves the button cells
                // showing their column text. It returns the new row's index, which is used to tag
                // that row.
                int rowIndex = this.offersGrid.Rows.Add(offer.Name, offer.Manufacturer, offer.Capacity, offer.Range, offer.Speed, offer.RentPrice, offer.TotalPurchasePrice);
                // These rows are not data-bound, so DataBoundItem is null. The click handler falls
                // back to this Tag to find the offer.
                this.offersGrid.Rows[rowIndex].Tag = offer;
            }
            // CreateScrollBarHost must run before WireScrollEvents, which does nothing while
            // scrollBar is null. The rows were added before RowsAdded was wired, so SyncScrollBar
            // is called directly here. The Shown and SizeChanged handlers recompute once the real
            // layout exists.
            var scrollHost = CreateScrollBarHost();
            WireScrollEvents();
            SyncScrollBar();
            // The last control added is docked first. So in gridHost the right-docked scroll host
            // takes its strip before the grid fills the rest, and in cardPanel the header takes
            // the top before gridHost fills the rest.
            gridHost.Controls.Add(this.offersGrid);
            gridHost.Controls.Add(scrollHost);
            cardPanel.Controls.Add(gridHost);
            cardPanel.Controls.Add(headerLayout);
            backgroundPanel.Controls.Add(cardPanel);
            // The grid has already moved into gridHost, because a control has only one parent.
            // Clearing leaves backgroundPanel as the form's only direct child.
            base.Controls.Clear();
            base.Controls.Add(backgroundPanel);
        }

        /// <summary>
        /// Builds a right-docked panel 14 pixels wide holding the scroll bar, and stores both in
        /// fields. The LargeChange of 10 is only a starting value that SyncScrollBar replaces.
        /// </summary>
        private Guna.UI2.WinForms.Guna2Panel CreateScrollBarHost()
        {
            var host = new Guna.UI2.WinForms.Guna2Panel()
            {
                Dock = System.Windows.Forms.DockStyle.Right,
                Width = 14,
                Margin = new System.Windows.Forms.Padding(0),
                Padding = new System.Windows.Forms.Padding(1, 0, 0, 0),
                FillColor = System.Drawing.Color.FromArgb(30, 48, 82),
                BorderColor = System.Drawing.Color.FromArgb(67, 95, 144),
                BorderThickness = 1,
                BorderRadius = 6
            };
            var bar = new Guna.UI2.WinForms.Guna2VScrollBar()
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                FillColor = System.Drawing.Color.FromArgb(26, 41, 70),
                BorderRadius = 6,
                ThumbColor = System.Drawing.Color.FromArgb(99, 143, 214),
                LargeChange = 10,
                SmallChange = 1,
                ScrollbarSize = 12
            };
            bar.HoverState.ThumbColor = System.Drawing.Color.FromArgb(122, 174, 248);
            bar.PressedState.ThumbColor = System.Drawing.Color.FromArgb(81, 162, 255);
            this.scrollBar = bar;
            this.scrollBarHost = host;
            // A wheel turned over the panel or over the bar goes through ScrollByWheel, just as a
            // wheel over the grid does.
            host.MouseWheel += new System.Windows.Forms.MouseEventHandler(ScrollBarHost_MouseWheel);
            bar.MouseWheel += new System.Windows.Forms.MouseEventHandler(ScrollBar_MouseWheel);
            host.Controls.Add(bar);
            return host;
        }

        /// <summary>
        /// Grid-side events call SyncScrollBar (grid to bar), and bar-side events call
        /// ApplyScrollBarToGrid (bar to grid). Calling this twice would attach every handler twice.
        /// </summary>
        private void WireScrollEvents()
        {
            if (this.scrollBar == null)
            {
                return;
            }
            this.scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(ScrollBar_Scroll);
            this.scrollBar.ValueChanged += new System.EventHandler(ScrollBar_ValueChanged);
            this.offersGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(OffersGrid_Scroll);
            this.offersGrid.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(OffersGrid_RowsAdded);
            this.offersGrid.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(OffersGrid_RowsRemoved);
            this.offersGrid.SizeChanged += new System.EventHandler(OffersGrid_SizeChanged);
            this.offersGrid.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(OffersGrid_DataBindingComplete);
            this.offersGrid.MouseWheel += new System.Windows.Forms.MouseEventHandler(OffersGrid_MouseWheel);
            // Shown triggers a sync after the form has its final size, when DisplayedRowCount is
            // accurate.
            base.Shown += new System.EventHandler(RecordListForm_Shown);
        }

        /// <summary>
        /// A positive delta (wheel up) lowers the bar value, moving toward row 0. Example: with 3
        /// lines per notch and value 5, delta 120 gives 2 and delta -120 gives 8. The result is
        /// clamped to the bar's Minimum and Maximum.
        /// </summary>
        private void ScrollByWheel(int delta)
        {
            if (this.scrollBar == null)
            {
                return;
            }
            // A system setting below 1 becomes 1, so each notch moves at least one row.
            int lines = System.Math.Max(1, System.Windows.Forms.SystemInformation.MouseWheelScrollLines);
            int direction = delta > 0 ? -1 : 1;
            int value = this.scrollBar.Value + (direction * lines);
            value = System.Math.Max(this.scrollBar.Minimum, System.Math.Min(this.scrollBar.Maximum, value));
            // Setting Value raises ValueChanged, which moves the grid through
            // ApplyScrollBarToGrid.
            this.scrollBar.Value = value;
        }

        /// <summary>
        /// Turns the bar value into the grid's first displayed row. It returns early while
        /// SyncScrollBar is writing the bar, and when the grid has no rows.
        /// </summary>
        private void ApplyScrollBarToGrid()
        {
            if (this.updatingScrollBar || this.scrollBar == null)
            {
                return;
            }
            int rowCount = this.offersGrid.RowCount;
            if (rowCount <= 0)
            {
                return;
            }
            // DisplayedRowCount(false) counts only fully visible rows, and Max keeps it at least
            // 1. Example: 50 rows with 12 visible gives maxFirstRow 38, so a bar value of 45 puts
            // row 38 first.
            int visibleRows = System.Math.Max(1, this.offersGrid.DisplayedRowCount(false));
            int maxFirstRow = System.Math.Max(0, rowCount - visibleRows);
            int firstRow = System.Math.Max(0, System.Math.Min(this.scrollBar.Value, maxFirstRow));
            // Any exception from setting the first displayed row is discarded, and the finally
            // block always clears the flag so later grid scrolls can sync again.
            try
            {
                this.syncingGridFromScrollBar = true;
                // The row is set only when it differs, which avoids an extra grid Scroll event
                // when Scroll and ValueChanged both fire for one move.
                if (this.offersGrid.FirstDisplayedScrollingRowIndex != firstRow)
                {
                    this.offersGrid.FirstDisplayedScrollingRowIndex = firstRow;
                }
            }
            catch
            {
            }
            finally
            {
                this.syncingGridFromScrollBar = false;
            }
        }

        /// <summary>
        /// Updates the bar's visibility, range and value from the grid. It returns early while
        /// ApplyScrollBarToGrid is moving the grid.
        /// </summary>
        private void SyncScrollBar()
        {
            if (this.syncingGridFromScrollBar || this.scrollBar == null)
            {
                return;
            }
            int rowCount = this.offersGrid.RowCount;
            int visibleRows = System.Math.Max(1, this.offersGrid.DisplayedRowCount(false));
            // The bar is needed only when more rows exist than fit. Example: 10 rows with 12
            // visible hides the host and sets the range to 0..0.
            bool needsScroll = rowCount > visibleRows;
            if (this.scrollBarHost != null)
            {
                this.scrollBarHost.Visible = needsScroll;
            }
            int firstRow = 0;
            if (needsScroll)
            {
                try
                {
                    // The first displayed row can be -1 when no row is showing, in which case
                    // firstRow stays at 0.
                    if (this.offersGrid.FirstDisplayedScrollingRowIndex >= 0)
                    {
                        firstRow = this.offersGrid.FirstDisplayedScrollingRowIndex;
                    }
                }
                catch
                {
                    firstRow = 0;
                }
            }
            // This flag makes the ValueChanged events raised by the writes below return early in
            // ApplyScrollBarToGrid.
            this.updatingScrollBar = true;
            try
            {
                if (!needsScroll)
                {
                    this.scrollBar.Minimum = 0;
                    this.scrollBar.Maximum = 0;
                    this.scrollBar.LargeChange = 1;
                    this.scrollBar.Value = 0;
                }
                else
                {
                    // Example: 50 rows with 12 visible gives maxFirstRow 38, LargeChange 12 and
                    // Maximum 38 + 12 - 1 = 49. The value is the grid's first row clamped to
                    // 0..38. LargeChange is set before Maximum because Maximum is derived from it.
                    int maxFirstRow = System.Math.Max(0, rowCount - visibleRows);
                    this.scrollBar.Minimum = 0;
                    this.scrollBar.SmallChange = 1;
                    this.scrollBar.LargeChange = System.Math.Max(1, visibleRows);
                    this.scrollBar.Maximum = maxFirstRow + this.scrollBar.LargeChange - 1;
                    int value = System.Math.Max(this.scrollBar.Minimum, System.Math.Min(firstRow, maxFirstRow));
                    // Also clamps the value to Maximum, so it stays inside the range just written.
                    value = System.Math.Min(value, this.scrollBar.Maximum);
                    this.scrollBar.Value = value;
                }
            }
            catch
            {
            }
            finally
            {
                this.updatingScrollBar = false;
            }
        }

        /// <summary>
        /// Disposes the components container when there is one, then the base form. The shape
        /// helpers are released through OnFormDisposed instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the grid with a light, designer-style setup, batched between BeginInit/EndInit
        /// and SuspendLayout/ResumeLayout, and adds it straight to the form. The constructor later
        /// restyles it and moves it into gridHost.
        /// </summary>
        private void InitializeComponent()
        {
            var alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            var headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            var cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.offersGrid = new Guna.UI2.WinForms.Guna2DataGridView();
            ((System.ComponentModel.ISupportInitialize)this.offersGrid).BeginInit();
            base.SuspendLayout();
            this.offersGrid.AllowUserToAddRows = false;
            this.offersGrid.AllowUserToDeleteRows = false;
            this.offersGrid.AllowUserToResizeColumns = false;
            this.offersGrid.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = System.Drawing.Color.White;
            this.offersGrid.AlternatingRowsDefaultCellStyle = alternatingStyle;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = System.Drawing.Color.FromArgb(100, 88, 255);
            headerStyle.Font = new System.Drawing.Font(StringTable.RegularFontName(), 9f);
            headerStyle.ForeColor = System.Drawing.Color.White;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.offersGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            this.offersGrid.ColumnHeadersHeight = 4;
            cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = System.Drawing.Color.White;
            cellStyle.Font = new System.Drawing.Font(StringTable.RegularFontName(), 9f);
            cellStyle.ForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            cellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(231, 229, 255);
            cellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.offersGrid.DefaultCellStyle = cellStyle;
            this.offersGrid.GridColor = System.Drawing.Color.FromArgb(231, 229, 255);
            this.offersGrid.Location = new System.Drawing.Point(12, 12);
            this.offersGrid.MultiSelect = false;
            this.offersGrid.Name = StringTable.OffersGridName();
            this.offersGrid.ReadOnly = true;
            this.offersGrid.RowHeadersVisible = false;
            this.offersGrid.Size = new System.Drawing.Size(776, 426);
            this.offersGrid.TabIndex = 0;
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.BackColor = System.Drawing.Color.White;
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.Font = null;
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.ForeColor = System.Drawing.Color.Empty;
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.SelectionBackColor = System.Drawing.Color.Empty;
            this.offersGrid.ThemeStyle.AlternatingRowsStyle.SelectionForeColor = System.Drawing.Color.Empty;
            this.offersGrid.ThemeStyle.BackColor = System.Drawing.Color.White;
            this.offersGrid.ThemeStyle.GridColor = System.Drawing.Color.FromArgb(231, 229, 255);
            this.offersGrid.ThemeStyle.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(100, 88, 255);
            this.offersGrid.ThemeStyle.HeaderStyle.BorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.offersGrid.ThemeStyle.HeaderStyle.Font = new System.Drawing.Font(StringTable.RegularFontName(), 9f);
            this.offersGrid.ThemeStyle.HeaderStyle.ForeColor = System.Drawing.Color.White;
            this.offersGrid.ThemeStyle.HeaderStyle.HeaightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.offersGrid.ThemeStyle.HeaderStyle.Height = 4;
            this.offersGrid.ThemeStyle.ReadOnly = true;
            this.offersGrid.ThemeStyle.RowsStyle.BackColor = System.Drawing.Color.White;
            this.offersGrid.ThemeStyle.RowsStyle.BorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.offersGrid.ThemeStyle.RowsStyle.Font = new System.Drawing.Font(StringTable.RegularFontName(), 9f);
            this.offersGrid.ThemeStyle.RowsStyle.ForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            this.offersGrid.ThemeStyle.RowsStyle.Height = 25;
            this.offersGrid.ThemeStyle.RowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(231, 229, 255);
            this.offersGrid.ThemeStyle.RowsStyle.SelectionForeColor = System.Drawing.Color.FromArgb(71, 69, 94);
            base.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(800, 450);
            base.Controls.Add(this.offersGrid);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            base.Name = StringTable.RecordListFormName();
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.RecordListFormName();
            ((System.ComponentModel.ISupportInitialize)this.offersGrid).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The null-conditional calls also cover a form disposed before the constructor reached the
        /// point where these helpers are created.
        /// </summary>
        private void OnFormDisposed(object sender, System.EventArgs e)
        {
            this.elipse?.Dispose();
            this.shadowForm?.Dispose();
        }

        private void CloseButton_Click(object sender, System.EventArgs e)
        {
            base.Close();
        }

        #region Méthodes internes

        /// <summary>
        /// Returns a new style object on each call, so columns never share one instance. It uses
        /// the same fill and selection colors as OffersGrid_CellFormatting.
        /// </summary>
        internal static System.Windows.Forms.DataGridViewCellStyle CreateButtonCellStyle()
        {
            return new System.Windows.Forms.DataGridViewCellStyle()
            {
                BackColor = System.Drawing.Color.FromArgb(81, 162, 255),
                ForeColor = System.Drawing.Color.White,
                SelectionBackColor = System.Drawing.Color.FromArgb(81, 162, 255),
                SelectionForeColor = System.Drawing.Color.White,
                Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter,
                Font = new System.Drawing.Font(StringTable.BoldFontName(), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point)
            };
        }

        #endregion

        #region Événements

        /// <summary>
        /// Skips header cells (index -1) and every non-button column. The selection colors equal
        /// the normal colors, so a selected row leaves its button cells looking unchanged.
        /// </summary>
        private void OffersGrid_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            if (!(this.offersGrid.Columns[e.ColumnIndex] is System.Windows.Forms.DataGridViewButtonColumn))
            {
                return;
            }
            e.CellStyle.BackColor = System.Drawing.Color.FromArgb(81, 162, 255);
            e.CellStyle.ForeColor = System.Drawing.Color.White;
            e.CellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(81, 162, 255);
            e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Index -1 is the header row, which carries no offer. The offer comes from DataBoundItem
        /// when the row is bound and otherwise from the row's Tag, and the handler stops if neither
        /// holds a ContractOffer.
        /// </summary>
        private void OffersGrid_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var row = this.offersGrid.Rows[e.RowIndex];
            var offer = (row.DataBoundItem as ContractOffer) ?? row.Tag as ContractOffer;
            if (offer == null)
            {
                return;
            }
            // The column is found by comparing its HeaderText with the StringTable string used
            // when the column was created.
            if (this.offersGrid.Columns[e.ColumnIndex].HeaderText == StringTable.RentButtonText())
            {
                // The coins are checked before asking for confirmation, so the dialog appears only
                // when the rent price is affordable. Otherwise a warning names the offer.
                if (AppState.Simulation.Coins >= offer.RentPrice)
                {
                    if (DialogHelper.ShowMessage(this, $"{StringTable.RentConfirmPrefix()}{offer.Name}{StringTable.RentConfirmMiddle()}{offer.RentPrice.ToString(StringTable.CurrencyFormat())}{StringTable.RentConfirmSuffix()}", StringTable.RentConfirmTitle(), MessageDialogIcon.Question, MessageDialogButtons.YesNo, MessageDialogStyle.Default) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // After Yes, TryBuyPremium is called with the offer and the simulation's
                        // Code, and the owning MainForm is refreshed. A missing or non-MainForm
                        // owner makes this step throw.
                        AppState.Simulation.TryBuyPremium(offer, AppState.Simulation.Code);
                        ((MainForm)base.Owner).RefreshDashboard();
                    }
                }
                else
                {
                    DialogHelper.ShowMessage(this, StringTable.RentInsufficientFundsPrefix() + offer.Name + StringTable.InsufficientFundsSuffix(), StringTable.InsufficientFundsTitle(), MessageDialogIcon.Warning, MessageDialogButtons.OK, MessageDialogStyle.Default);
                }
                return;
            }
            else if (this.offersGrid.Columns[e.ColumnIndex].HeaderText == StringTable.BuyButtonText())
            {
                // Same flow as renting, but compared against TotalPurchasePrice and followed by a
                // call to TryBuyStandard.
                if (AppState.Simulation.Coins >= offer.TotalPurchasePrice)
                {
                    if (DialogHelper.ShowMessage(this, $"{StringTable.BuyConfirmPrefix()}{offer.Name}{StringTable.BuyConfirmMiddle()}{offer.TotalPurchasePrice.ToString(StringTable.CurrencyFormat())}{StringTable.BuyConfirmSuffix()}", StringTable.BuyConfirmTitle(), MessageDialogIcon.Question, MessageDialogButtons.YesNo, MessageDialogStyle.Default) == System.Windows.Forms.DialogResult.Yes)
                    {
                        AppState.Simulation.TryBuyStandard(offer, AppState.Simulation.Code);
                        ((MainForm)base.Owner).RefreshDashboard();
                    }
                }
                else
                {
                    DialogHelper.ShowMessage(this, StringTable.BuyInsufficientFundsPrefix() + offer.Name + StringTable.InsufficientFundsSuffix(), StringTable.InsufficientFundsTitle(), MessageDialogIcon.Warning, MessageDialogButtons.OK, MessageDialogStyle.Default);
                }
                return;
            }
            else if (this.offersGrid.Columns[e.ColumnIndex].HeaderText == StringTable.DetailsColumnHeader())
            {
                // Shows the receipt built by ContractFactory as a modal dialog. The using block
                // disposes it once it closes.
                using (var receipt = new ReceiptForm(ContractFactory.BuildReceipt(offer)))
                {
                    receipt.ShowDialog(this);
                }
                return;
            }
        }

        /// <summary>
        /// A wheel over the scroll bar's host panel scrolls the list like a wheel over the grid.
        /// </summary>
        private void ScrollBarHost_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ScrollByWheel(e.Delta);
        }

        private void ScrollBar_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ScrollByWheel(e.Delta);
        }

        /// <summary>
        /// Scroll and ValueChanged both apply the bar to the grid. The repeated call does nothing
        /// extra because the first row is set only when it changes.
        /// </summary>
        private void ScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            ApplyScrollBarToGrid();
        }

        private void ScrollBar_ValueChanged(object sender, System.EventArgs e)
        {
            ApplyScrollBarToGrid();
        }

        /// <summary>
        /// Grid scrolling from inside the grid, such as moving the selection with the keyboard, is
        /// copied back to the bar.
        /// </summary>
        private void OffersGrid_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            SyncScrollBar();
        }

        /// <summary>
        /// Adding rows, removing rows or resizing changes the counts behind the range, so each of
        /// these recomputes the bar.
        /// </summary>
        private void OffersGrid_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            SyncScrollBar();
        }

        private void OffersGrid_RowsRemoved(object sender, System.Windows.Forms.DataGridViewRowsRemovedEventArgs e)
        {
            SyncScrollBar();
        }

        private void OffersGrid_SizeChanged(object sender, System.EventArgs e)
        {
            SyncScrollBar();
        }

        private void OffersGrid_DataBindingComplete(object sender, System.Windows.Forms.DataGridViewBindingCompleteEventArgs e)
        {
            SyncScrollBar();
        }

        /// <summary>
        /// The wheel first moves the bar, which moves the grid through ValueChanged. SyncScrollBar
        /// then reads the grid's actual first row back into the bar.
        /// </summary>
        private void OffersGrid_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ScrollByWheel(e.Delta);
            SyncScrollBar();
        }

        /// <summary>
        /// First sync with the final layout, since the constructor's earlier call ran before the
        /// form had its real size.
        /// </summary>
        private void RecordListForm_Shown(object sender, System.EventArgs e)
        {
            SyncScrollBar();
        }

        #endregion
    }
}
