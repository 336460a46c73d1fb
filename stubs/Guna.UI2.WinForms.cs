// Stand-in for the Guna.UI2.WinForms package (namespaces Guna.UI2.WinForms, .Suite, .Enums),
// which no registry here serves. Written from the Dashboard's calls only:
// each Guna control is the plain WinForms control that does the work, with the styling members
// the Dashboard sets. Colours, fonts and the grid theme are applied to the real control; rounded
// corners, shadows and edge customisation are stored and not drawn.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Guna.UI2.WinForms.Enums;
using Guna.UI2.WinForms.Suite;

namespace Guna.UI2.WinForms.Enums
{
    public enum ShadowMode { Circle }
}

namespace Guna.UI2.WinForms.Suite
{
    public class CustomizableEdges { }

    public class ShadowDecoration { public CustomizableEdges CustomizableEdges { get; set; } = new CustomizableEdges(); }
    public class CircleShadowDecoration : ShadowDecoration { public ShadowMode Mode { get; set; } }

    public class ButtonDisabledState
    {
        public Color BorderColor { get; set; }
        public Color CustomBorderColor { get; set; }
        public Color FillColor { get; set; }
        public Color ForeColor { get; set; }
    }

    public class ButtonHoverState
    {
        public Color BorderColor { get; set; }
        public Color FillColor { get; set; }
    }

    public class TextBoxDisabledState
    {
        public Color BorderColor { get; set; }
        public Color FillColor { get; set; }
        public Color ForeColor { get; set; }
        public Color PlaceholderForeColor { get; set; }
    }

    public class BorderColorState { public Color BorderColor { get; set; } }
    public class ThumbState { public Color ThumbColor { get; set; } }

    // Grid theme: every setter writes straight into the grid's own styles.
    public class GridCellTheme
    {
        protected readonly DataGridView Grid;
        private readonly Func<DataGridView, DataGridViewCellStyle> style;
        internal GridCellTheme(DataGridView grid, Func<DataGridView, DataGridViewCellStyle> style) { Grid = grid; this.style = style; }
        private DataGridViewCellStyle S => style(Grid);
        public Color BackColor { get => S.BackColor; set => S.BackColor = value; }
        public Font Font { get => S.Font; set => S.Font = value; }
        public Color ForeColor { get => S.ForeColor; set => S.ForeColor = value; }
        public Color SelectionBackColor { get => S.SelectionBackColor; set => S.SelectionBackColor = value; }
        public Color SelectionForeColor { get => S.SelectionForeColor; set => S.SelectionForeColor = value; }
    }

    public class GridRowsTheme : GridCellTheme
    {
        internal GridRowsTheme(DataGridView grid) : base(grid, g => g.DefaultCellStyle) { }
        public DataGridViewCellBorderStyle BorderStyle { get => Grid.CellBorderStyle; set => Grid.CellBorderStyle = value; }
        public int Height { get => Grid.RowTemplate.Height; set => Grid.RowTemplate.Height = value; }
    }

    public class GridHeaderTheme
    {
        private readonly DataGridView grid;
        internal GridHeaderTheme(DataGridView grid) { this.grid = grid; }
        private DataGridViewCellStyle S => grid.ColumnHeadersDefaultCellStyle;
        // Header colours only show with the system header style turned off.
        public Color BackColor { get => S.BackColor; set { grid.EnableHeadersVisualStyles = false; S.BackColor = value; } }
        public DataGridViewHeaderBorderStyle BorderStyle { get => grid.ColumnHeadersBorderStyle; set => grid.ColumnHeadersBorderStyle = value; }
        public Font Font { get => S.Font; set => S.Font = value; }
        public Color ForeColor { get => S.ForeColor; set { grid.EnableHeadersVisualStyles = false; S.ForeColor = value; } }
        public DataGridViewColumnHeadersHeightSizeMode HeaightSizeMode { get => grid.ColumnHeadersHeightSizeMode; set => grid.ColumnHeadersHeightSizeMode = value; }
        public int Height { get => grid.ColumnHeadersHeight; set => grid.ColumnHeadersHeight = value; }
    }

    public class DataGridViewThemeStyle
    {
        private readonly DataGridView grid;
        internal DataGridViewThemeStyle(DataGridView grid)
        {
            this.grid = grid;
            AlternatingRowsStyle = new GridCellTheme(grid, g => g.AlternatingRowsDefaultCellStyle);
            HeaderStyle = new GridHeaderTheme(grid);
            RowsStyle = new GridRowsTheme(grid);
        }
        public GridCellTheme AlternatingRowsStyle { get; }
        public Color BackColor { get => grid.BackgroundColor; set => grid.BackgroundColor = value; }
        public Color GridColor { get => grid.GridColor; set => grid.GridColor = value; }
        public GridHeaderTheme HeaderStyle { get; }
        public bool ReadOnly { get => grid.ReadOnly; set => grid.ReadOnly = value; }
        public GridRowsTheme RowsStyle { get; }
    }
}

namespace Guna.UI2.WinForms
{
    public enum MessageDialogButtons { OK, YesNo }
    public enum MessageDialogIcon { None, Information, Question, Warning }
    public enum MessageDialogStyle { Default }

    public class Guna2Button : Button
    {
        private Color fill;
        public Guna2Button() { FlatStyle = FlatStyle.Flat; FlatAppearance.BorderSize = 0; }
        public bool AutoRoundedCorners { get; set; }
        public int BorderRadius { get; set; }
        public CustomizableEdges CustomizableEdges { get; set; } = new CustomizableEdges();
        public ButtonDisabledState DisabledState { get; } = new ButtonDisabledState();
        public Color FillColor { get => fill; set { fill = value; BackColor = value; } }
        public ButtonHoverState HoverState { get; } = new ButtonHoverState();
        public Point ImageOffset { get; set; }
        public Size ImageSize { get; set; }
        public Color PressedColor { get => FlatAppearance.MouseDownBackColor; set => FlatAppearance.MouseDownBackColor = value; }
        public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();
        public Point TextOffset { get; set; }
        public bool UseTransparentBackground { get; set; }
        protected override void OnMouseEnter(EventArgs e) { if (!HoverState.FillColor.IsEmpty) BackColor = HoverState.FillColor; base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { if (!HoverState.FillColor.IsEmpty) BackColor = fill; base.OnMouseLeave(e); }
    }

    public class Guna2CircleButton : Button
    {
        private Color fill, border;
        public Guna2CircleButton() { FlatStyle = FlatStyle.Flat; FlatAppearance.BorderSize = 0; }
        public Color BorderColor { get => border; set { border = value; if (value.A == 255) FlatAppearance.BorderColor = value; } }
        public int BorderThickness { get => FlatAppearance.BorderSize; set => FlatAppearance.BorderSize = value; }
        public ButtonDisabledState DisabledState { get; } = new ButtonDisabledState();
        public Color FillColor { get => fill; set { fill = value; BackColor = value; } }
        public ButtonHoverState HoverState { get; } = new ButtonHoverState();
        public CircleShadowDecoration ShadowDecoration { get; } = new CircleShadowDecoration();
        public bool UseTransparentBackground { get; set; }
        protected override void OnMouseEnter(EventArgs e) { if (!HoverState.FillColor.IsEmpty) BackColor = HoverState.FillColor; base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { if (!HoverState.FillColor.IsEmpty) BackColor = fill; base.OnMouseLeave(e); }

        // The button is clipped to the circle inside its bounds.
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Width <= 0 || Height <= 0) return;
            using (var path = new GraphicsPath())
            {
                path.AddEllipse(0, 0, Width, Height);
                Region = new Region(path);
            }
        }
    }

    public class Guna2Panel : Panel
    {
        private Color fill;
        public Guna2Panel() { SetStyle(ControlStyles.ResizeRedraw, true); }
        public Color BorderColor { get; set; }
        public int BorderRadius { get; set; }
        public int BorderThickness { get; set; }
        public CustomizableEdges CustomizableEdges { get; set; } = new CustomizableEdges();
        public Color FillColor { get => fill; set { fill = value; BackColor = value; } }
        public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw.Border(e.Graphics, ClientRectangle, BorderColor, BorderThickness, DashStyle.Solid);
        }
    }

    public class Guna2GradientPanel : Panel
    {
        private Color fill;
        public Guna2GradientPanel() { SetStyle(ControlStyles.ResizeRedraw, true); }
        public Color BorderColor { get; set; }
        public int BorderRadius { get; set; }
        public new DashStyle BorderStyle { get; set; }
        public int BorderThickness { get; set; }
        public CustomizableEdges CustomizableEdges { get; set; } = new CustomizableEdges();
        public Color FillColor { get => fill; set { fill = value; BackColor = value; Invalidate(); } }
        public Color FillColor2 { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (Width <= 0 || Height <= 0 || FillColor2.IsEmpty) return;
            using (var brush = new LinearGradientBrush(ClientRectangle, FillColor, FillColor2, GradientMode))
                e.Graphics.FillRectangle(brush, ClientRectangle);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw.Border(e.Graphics, ClientRectangle, BorderColor, BorderThickness, BorderStyle);
        }
    }

    internal static class Draw
    {
        internal static void Border(Graphics g, Rectangle r, Color color, int thickness, DashStyle dash)
        {
            if (thickness <= 0 || color.IsEmpty || r.Width <= 1 || r.Height <= 1) return;
            using (var pen = new Pen(color, thickness) { Alignment = PenAlignment.Inset, DashStyle = dash })
                g.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
        }
    }

    public class Guna2HtmlLabel : Label { }

    // PlaceholderText and the border/state colours are stored only; the text box itself works.
    public class Guna2TextBox : TextBox
    {
        private Color fill;
        public bool AutoRoundedCorners { get; set; }
        public Color BorderColor { get; set; }
        public int BorderRadius { get; set; }
        public CustomizableEdges CustomizableEdges { get; set; } = new CustomizableEdges();
        public string DefaultText { get => Text; set => Text = value; }
        public TextBoxDisabledState DisabledState { get; } = new TextBoxDisabledState();
        // A text box takes no transparent background, so only opaque fills are applied.
        public Color FillColor { get => fill; set { fill = value; if (value.A == 255) BackColor = value; } }
        public BorderColorState FocusedState { get; } = new BorderColorState();
        public BorderColorState HoverState { get; } = new BorderColorState();
        public Color PlaceholderForeColor { get; set; }
        public string PlaceholderText { get; set; }
        public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();
    }

    public class Guna2ComboBox : ComboBox
    {
        private Color fill;
        public bool AutoRoundedCorners { get; set; }
        public Color BorderColor { get; set; }
        public int BorderRadius { get; set; }
        public CustomizableEdges CustomizableEdges { get; set; } = new CustomizableEdges();
        public Color FillColor { get => fill; set { fill = value; if (value.A == 255) BackColor = value; } }
        public Color FocusedColor { get; set; }
        public BorderColorState FocusedState { get; } = new BorderColorState();
        public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();

        // A plain ComboBox takes no transparent background, so the callers' Transparent is left out.
        public override Color BackColor { get => base.BackColor; set { if (value.A == 255) base.BackColor = value; } }

        // The callers set DrawMode.OwnerDrawFixed and draw nothing themselves, so the items are drawn here.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                bool selected = (e.State & DrawItemState.Selected) != 0;
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds,
                    selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            base.OnDrawItem(e);
        }
    }

    public class Guna2DataGridView : DataGridView
    {
        public Guna2DataGridView() { ThemeStyle = new DataGridViewThemeStyle(this); }
        public DataGridViewThemeStyle ThemeStyle { get; }
    }

    // VScrollBar already supplies Minimum/Maximum/Value/SmallChange/LargeChange/Scroll/ValueChanged.
    public class Guna2VScrollBar : VScrollBar
    {
        public int BorderRadius { get; set; }
        public Color FillColor { get => BackColor; set => BackColor = value; }
        public ThumbState HoverState { get; } = new ThumbState();
        public ThumbState PressedState { get; } = new ThumbState();
        public int ScrollbarSize { get => Width; set => Width = value; }
        public Color ThumbColor { get; set; }
    }

    // No-op: rounded form corners are not drawn; the values are only stored.
    public class Guna2Elipse : Component
    {
        public int BorderRadius { get; set; }
        public Control TargetControl { get; set; }
    }

    // No-op: no drop shadow is drawn around the form.
    public class Guna2ShadowForm : Component
    {
        public void SetShadowForm(Form form) { }
    }

    // Dragging TargetControl with the left mouse button moves the form that holds it.
    // The transparency options are stored only.
    public class Guna2DragControl : Component
    {
        private Control target;
        private Point startCursor, startForm;
        private Form dragging;

        public Guna2DragControl(IContainer container) { container?.Add(this); }
        public double DockIndicatorTransparencyValue { get; set; }
        public bool UseTransparentDrag { get; set; }
        public Control TargetControl
        {
            get => target;
            set
            {
                if (target != null) { target.MouseDown -= Down; target.MouseMove -= Move; target.MouseUp -= Up; }
                target = value;
                if (target != null) { target.MouseDown += Down; target.MouseMove += Move; target.MouseUp += Up; }
            }
        }

        private void Down(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            dragging = target.FindForm();
            if (dragging == null) return;
            startCursor = Control.MousePosition;
            startForm = dragging.Location;
        }

        private void Move(object sender, MouseEventArgs e)
        {
            if (dragging == null || (Control.MouseButtons & MouseButtons.Left) == 0) { dragging = null; return; }
            Point now = Control.MousePosition;
            dragging.Location = new Point(startForm.X + now.X - startCursor.X, startForm.Y + now.Y - startCursor.Y);
        }

        private void Up(object sender, MouseEventArgs e) { dragging = null; }
    }

    // ToolTip already supplies SetToolTip, ForeColor and ToolTipIcon; the rest is stored.
    public class Guna2HtmlToolTip : ToolTip
    {
        public bool AllowLinksHandling { get; set; }
        public Size MaximumSize { get; set; }
        public Font TitleFont { get; set; }
        public Color TitleForeColor { get; set; }
    }

    // Show() opens a real modal MessageBox and returns the user's answer.
    public class Guna2MessageDialog : Component
    {
        public MessageDialogButtons Buttons { get; set; }
        public string Caption { get; set; }
        public MessageDialogIcon Icon { get; set; }
        public Form Parent { get; set; }
        public MessageDialogStyle Style { get; set; }
        public string Text { get; set; }

        public DialogResult Show()
        {
            MessageBoxButtons buttons = Buttons == MessageDialogButtons.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            MessageBoxIcon icon;
            switch (Icon)
            {
                case MessageDialogIcon.Information: icon = MessageBoxIcon.Information; break;
                case MessageDialogIcon.Question: icon = MessageBoxIcon.Question; break;
                case MessageDialogIcon.Warning: icon = MessageBoxIcon.Warning; break;
                default: icon = MessageBoxIcon.None; break;
            }
            return MessageBox.Show(Parent, Text ?? string.Empty, Caption ?? string.Empty, buttons, icon);
        }
    }
}
