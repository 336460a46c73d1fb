/*
 * Provides a 60-pixel header strip that shows a code and a coin count taken from
 * AppState.Simulation, plus menu, theme, minimize and close buttons. The close, minimize and menu
 * clicks raise private events that outside code subscribes to through the Add and Remove method
 * pairs. BindState links the strip to a MainForm. After that, data changes rewrite the coin text
 * and notifications tint the menu button. The next menu click clears the tint and toggles a single
 * MenuForm popup.
 */
using StringDecoding;

namespace Dashboard {
	public class HeaderBar : System.Windows.Forms.UserControl {
		private Guna.UI2.WinForms.Guna2Panel headerPanel;

		private Guna.UI2.WinForms.Guna2HtmlLabel codeLabel;

		private Guna.UI2.WinForms.Guna2Button themeButton;

		private Guna.UI2.WinForms.Guna2Button minimizeButton;

		private Guna.UI2.WinForms.Guna2Button closeButton;

		private Guna.UI2.WinForms.Guna2Button coinsButton;

		private Guna.UI2.WinForms.Guna2Button menuButton;

		private Guna.UI2.WinForms.Guna2DragControl dragControl;

		/// <summary>
		/// These events are reachable only through the Add and Remove methods. They are raised with
		/// a null-conditional Invoke, so having no subscribers is harmless.
		/// </summary>
		private event System.EventHandler closeRequested;

		private event System.EventHandler minimizeRequested;

		private event System.EventHandler settingsRequested;

		private event System.EventHandler menuRequested;

		private MainForm hostForm;

		private MenuForm menuForm;

		private System.ComponentModel.IContainer components;

		public void AddCloseRequested(System.EventHandler handler) {
			closeRequested += handler;
		}

		public void RemoveCloseRequested(System.EventHandler handler) {
			closeRequested -= handler;
		}

		public void AddMinimizeRequested(System.EventHandler handler) {
			minimizeRequested += handler;
		}

		public void RemoveMinimizeRequested(System.EventHandler handler) {
			minimizeRequested -= handler;
		}

		public void AddSettingsRequested(System.EventHandler handler) {
			settingsRequested += handler;
		}

		public void RemoveSettingsRequested(System.EventHandler handler) {
			settingsRequested -= handler;
		}

		public void AddMenuRequested(System.EventHandler handler) {
			menuRequested += handler;
		}

		public void RemoveMenuRequested(System.EventHandler handler) {
			menuRequested -= handler;
		}

		public HeaderBar() {
			// The wallet is read before InitializeComponent. Its values replace the placeholder
			// texts that the designer code assigns.
			var wallet = AppState.Simulation;
			this.InitializeComponent();
			this.codeLabel.Text = wallet.Code;
			this.coinsButton.Text = wallet.Coins.ToString(StringTable.cmp());
			this.Size = new System.Drawing.Size(1130, 60);
		}

		private void OnCloseClick(object sender, System.EventArgs e) {
			closeRequested?.Invoke(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Until this runs, the coin text keeps the value it had at construction.
		/// </summary>
		public void BindState(MainForm form) {
			hostForm = form;
			hostForm.AddDataChangedHandler(this.RefreshCoins);
			hostForm.AddNotificationHandler(this.HighlightMenu);
		}

		private void RefreshCoins() {
			this.coinsButton.Text = AppState.Simulation.Coins.ToString(StringTable.cmp());
		}

		private void OnMinimizeClick(object sender, System.EventArgs e) {
			minimizeRequested?.Invoke(this, System.EventArgs.Empty);
		}

		private void OnThemeClick(object sender, System.EventArgs e) {
		}

		private void HighlightMenu(string value) {
			this.menuButton.FillColor=System.Drawing.Color.FromArgb(45, 75, 125);
		}

		private void OnMenuClick(object sender, System.EventArgs e) {
			// menuRequested fires on every click, before the toggle. A MenuForm shown with Show is
			// disposed by Close, so the click after a close sees IsDisposed and builds a fresh
			// popup.
			menuRequested?.Invoke(this, System.EventArgs.Empty);
			if(this.menuForm == null || this.menuForm.IsDisposed) {
				this.menuForm=new MenuForm ();
				// The popup's top-left corner is 200 px left of the button's left edge, at the
				// button's bottom. With a height of 54, the client point is (-200, 54).
				var menuLocation=this.menuButton.PointToScreen(new System.Drawing.Point(-200, this.menuButton.Height));
				this.menuForm.StartPosition=System.Windows.Forms.FormStartPosition.Manual;
				this.menuForm.Location=menuLocation;
				this.menuForm.ShowWarnings(AppState.Warnings);
				this.menuForm.Show();
			} else {
				this.menuForm.Close();
			}
			// The tint set by HighlightMenu is cleared whether the popup opened or closed.
			this.menuButton.FillColor=System.Drawing.Color.Transparent;
		}

		public void SetThemeLabel(bool dark) {
			if(dark) {
				this.themeButton.Text=StringTable.dem();
			} else {
				this.themeButton.Text=StringTable.cwr();
			}
		}

		public void SetMinimizeEnabled(bool enabled) {
			this.minimizeButton.Visible=enabled;
			this.minimizeButton.Enabled=enabled;
		}

		/// <summary>
		/// A true argument hides every button except close. closeButton is forced visible and
		/// enabled in both cases.
		/// </summary>
		public void SetContentVisible(bool hidden) {
			this.codeLabel.Visible=!hidden;
			this.coinsButton.Visible=!hidden;
			this.menuButton.Visible=!hidden;
			this.minimizeButton.Visible=!hidden;
			this.themeButton.Visible=!hidden;
			this.closeButton.Visible=true;
			this.closeButton.Enabled=true;
		}

		/// <summary>
		/// components owns dragControl, so disposing it releases the drag behaviour too.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout stays suspended until every child is configured. dragControl makes headerPanel
		/// the drag handle.
		/// </summary>
		private void InitializeComponent() {
			this.components=new System.ComponentModel.Container ();
			var panelEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var panelShadowEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var menuEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var menuShadowEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var coinsEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var coinsShadowEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var closeEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var closeShadowEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var minimizeEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var minimizeShadowEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var themeEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			var themeShadowEdges=new Guna.UI2.WinForms.Suite.CustomizableEdges ();
			this.headerPanel=new Guna.UI2.WinForms.Guna2Panel ();
			this.menuButton=new Guna.UI2.WinForms.Guna2Button ();
			this.coinsButton=new Guna.UI2.WinForms.Guna2Button ();
			this.closeButton=new Guna.UI2.WinForms.Guna2Button ();
			this.minimizeButton=new Guna.UI2.WinForms.Guna2Button ();
			this.themeButton=new Guna.UI2.WinForms.Guna2Button ();
			this.codeLabel=new Guna.UI2.WinForms.Guna2HtmlLabel ();
			this.dragControl=new Guna.UI2.WinForms.Guna2DragControl (this.components);
			this.headerPanel.SuspendLayout();
			this.SuspendLayout();
			this.headerPanel.Controls.Add(this.menuButton);
			this.headerPanel.Controls.Add(this.coinsButton);
			this.headerPanel.Controls.Add(this.closeButton);
			this.headerPanel.Controls.Add(this.minimizeButton);
			this.headerPanel.Controls.Add(this.themeButton);
			this.headerPanel.Controls.Add(this.codeLabel);
			this.headerPanel.CustomizableEdges=panelEdges;
			this.headerPanel.Dock=System.Windows.Forms.DockStyle.Top;
			this.headerPanel.FillColor=System.Drawing.Color.FromArgb(30, 40, 60);
			this.headerPanel.Location=new System.Drawing.Point(0, 0);
			this.headerPanel.Name=StringTable.den();
			this.headerPanel.ShadowDecoration.CustomizableEdges=panelShadowEdges;
			this.headerPanel.Size=new System.Drawing.Size(1130, 60);
			this.headerPanel.TabIndex=0;
			this.menuButton.BackColor=System.Drawing.Color.Transparent;
			this.menuButton.BorderRadius=8;
			this.menuButton.Cursor=System.Windows.Forms.Cursors.Hand;
			this.menuButton.CustomizableEdges=menuEdges;
			this.menuButton.DisabledState.BorderColor=System.Drawing.Color.DarkGray;
			this.menuButton.DisabledState.CustomBorderColor=System.Drawing.Color.DarkGray;
			this.menuButton.DisabledState.FillColor=System.Drawing.Color.FromArgb(169, 169, 169);
			this.menuButton.DisabledState.ForeColor=System.Drawing.Color.FromArgb(141, 141, 141);
			this.menuButton.FillColor=System.Drawing.Color.Transparent;
			this.menuButton.Font=new System.Drawing.Font(StringTable.cjv(), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.menuButton.ForeColor=System.Drawing.Color.White;
			this.menuButton.HoverState.FillColor=System.Drawing.SystemColors.WindowFrame;
			this.menuButton.Location=new System.Drawing.Point(921, 3);
			this.menuButton.Name=StringTable.deo();
			this.menuButton.PressedColor=System.Drawing.Color.Teal;
			this.menuButton.ShadowDecoration.CustomizableEdges=menuShadowEdges;
			this.menuButton.Size=new System.Drawing.Size(45, 54);
			this.menuButton.TabIndex=3;
			this.menuButton.Text=StringTable.cku();
			this.menuButton.UseTransparentBackground=true;
			this.menuButton.Click+=this.OnMenuClick;
			this.coinsButton.AutoRoundedCorners=true;
			this.coinsButton.BackColor=System.Drawing.Color.Transparent;
			this.coinsButton.BorderRadius=17;
			this.coinsButton.Cursor=System.Windows.Forms.Cursors.Hand;
			this.coinsButton.CustomizableEdges=coinsEdges;
			this.coinsButton.DisabledState.BorderColor=System.Drawing.Color.DarkGray;
			this.coinsButton.DisabledState.CustomBorderColor=System.Drawing.Color.DarkGray;
			this.coinsButton.DisabledState.FillColor=System.Drawing.Color.FromArgb(169, 169, 169);
			this.coinsButton.DisabledState.ForeColor=System.Drawing.Color.FromArgb(141, 141, 141);
			this.coinsButton.FillColor=System.Drawing.Color.FromArgb(45, 55, 75);
			this.coinsButton.Font=new System.Drawing.Font(StringTable.cjw(), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.coinsButton.ForeColor=System.Drawing.Color.LimeGreen;
			this.coinsButton.Location=new System.Drawing.Point(485, 13);
			this.coinsButton.Name=StringTable.dep();
			this.coinsButton.ShadowDecoration.CustomizableEdges=coinsShadowEdges;
			this.coinsButton.Size=new System.Drawing.Size(180, 36);
			this.coinsButton.TabIndex=5;
			this.coinsButton.Text=StringTable.dep();
			this.closeButton.BackColor=System.Drawing.Color.Transparent;
			this.closeButton.BorderRadius=8;
			this.closeButton.Cursor=System.Windows.Forms.Cursors.Hand;
			this.closeButton.CustomizableEdges=closeEdges;
			this.closeButton.DisabledState.BorderColor=System.Drawing.Color.DarkGray;
			this.closeButton.DisabledState.CustomBorderColor=System.Drawing.Color.DarkGray;
			this.closeButton.DisabledState.FillColor=System.Drawing.Color.FromArgb(169, 169, 169);
			this.closeButton.DisabledState.ForeColor=System.Drawing.Color.FromArgb(141, 141, 141);
			this.closeButton.FillColor=System.Drawing.Color.Transparent;
			this.closeButton.Font=new System.Drawing.Font(StringTable.cjv(), 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.closeButton.ForeColor=System.Drawing.Color.White;
			this.closeButton.HoverState.BorderColor=System.Drawing.Color.FromArgb(76, 139, 245);
			this.closeButton.HoverState.FillColor=System.Drawing.Color.Crimson;
			this.closeButton.Location=new System.Drawing.Point(1073, 3);
			this.closeButton.Name=StringTable.deq();
			this.closeButton.PressedColor=System.Drawing.Color.MidnightBlue;
			this.closeButton.ShadowDecoration.CustomizableEdges=closeShadowEdges;
			this.closeButton.Size=new System.Drawing.Size(44, 54);
			this.closeButton.TabIndex=4;
			this.closeButton.Text=StringTable.ckt();
			this.closeButton.UseTransparentBackground=true;
			this.closeButton.Click+=this.OnCloseClick;
			this.minimizeButton.BackColor=System.Drawing.Color.Transparent;
			this.minimizeButton.BorderRadius=8;
			this.minimizeButton.Cursor=System.Windows.Forms.Cursors.Hand;
			this.minimizeButton.CustomizableEdges=minimizeEdges;
			this.minimizeButton.DisabledState.BorderColor=System.Drawing.Color.DarkGray;
			this.minimizeButton.DisabledState.CustomBorderColor=System.Drawing.Color.DarkGray;
			this.minimizeButton.DisabledState.FillColor=System.Drawing.Color.FromArgb(169, 169, 169);
			this.minimizeButton.DisabledState.ForeColor=System.Drawing.Color.FromArgb(141, 141, 141);
			this.minimizeButton.FillColor=System.Drawing.Color.Transparent;
			this.minimizeButton.Font=new System.Drawing.Font(StringTable.cjv(), 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.minimizeButton.ForeColor=System.Drawing.Color.White;
			this.minimizeButton.HoverState.FillColor=System.Drawing.SystemColors.WindowFrame;
			this.minimizeButton.Location=new System.Drawing.Point(1023, 3);
			this.minimizeButton.Name=StringTable.der();
			this.minimizeButton.ShadowDecoration.CustomizableEdges=minimizeShadowEdges;
			this.minimizeButton.Size=new System.Drawing.Size(44, 54);
			this.minimizeButton.TabIndex=3;
			this.minimizeButton.Text=StringTable.daz();
			this.minimizeButton.UseTransparentBackground=true;
			this.minimizeButton.Click+=this.OnMinimizeClick;
			this.themeButton.BackColor=System.Drawing.Color.Transparent;
			this.themeButton.BorderRadius=8;
			this.themeButton.Cursor=System.Windows.Forms.Cursors.Hand;
			this.themeButton.CustomizableEdges=themeEdges;
			this.themeButton.DisabledState.BorderColor=System.Drawing.Color.DarkGray;
			this.themeButton.DisabledState.CustomBorderColor=System.Drawing.Color.DarkGray;
			this.themeButton.DisabledState.FillColor=System.Drawing.Color.FromArgb(169, 169, 169);
			this.themeButton.DisabledState.ForeColor=System.Drawing.Color.FromArgb(141, 141, 141);
			this.themeButton.FillColor=System.Drawing.Color.Transparent;
			this.themeButton.Font=new System.Drawing.Font(StringTable.cjv(), 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.themeButton.ForeColor=System.Drawing.Color.White;
			this.themeButton.HoverState.FillColor=System.Drawing.SystemColors.WindowFrame;
			this.themeButton.Location=new System.Drawing.Point(972, 3);
			this.themeButton.Name=StringTable.des();
			this.themeButton.PressedColor=System.Drawing.Color.DarkGreen;
			this.themeButton.ShadowDecoration.CustomizableEdges=themeShadowEdges;
			this.themeButton.Size=new System.Drawing.Size(45, 54);
			this.themeButton.TabIndex=2;
			this.themeButton.Text=StringTable.cwr();
			this.themeButton.UseTransparentBackground=true;
			this.themeButton.Click+=this.OnThemeClick;
			this.codeLabel.BackColor=System.Drawing.Color.Transparent;
			this.codeLabel.Font=new System.Drawing.Font(StringTable.cjw(), 14F);
			this.codeLabel.ForeColor=System.Drawing.Color.BurlyWood;
			this.codeLabel.Location=new System.Drawing.Point(30, 18);
			this.codeLabel.Name=StringTable.det();
			this.codeLabel.Size=new System.Drawing.Size(129, 27);
			this.codeLabel.TabIndex=0;
			this.codeLabel.Text=StringTable.det();
			this.dragControl.DockIndicatorTransparencyValue=0.6;
			this.dragControl.TargetControl=this.headerPanel;
			this.dragControl.UseTransparentDrag=true;
			this.AutoScaleDimensions=new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize=true;
			this.Controls.Add(this.headerPanel);
			this.ForeColor=System.Drawing.Color.Cornsilk;
			this.Name=StringTable.deu();
			this.Size=new System.Drawing.Size(1130, 60);
			this.headerPanel.ResumeLayout(false);
			this.headerPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
