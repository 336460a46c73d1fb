using System;
using System.Drawing;
using System.Windows.Forms;
using FontAwesome.Sharp;

namespace Dashboard
{
    /// <summary>
    /// Dashboard card: a title over a large value in the icon colour. The icons (Icon, and the badge
    /// BadgeIcon shown when ShowBadge is set) are kept as values; nothing draws glyphs.
    /// </summary>
    public class MetricCard : UserControl
    {
        private readonly Label titleLabel;
        private readonly Label valueLabel;

        public MetricCard()
        {
            BackColor = Color.FromArgb(37, 50, 85);
            Size = new Size(250, 119);
            Cursor = Cursors.Hand;
            Padding = new Padding(14, 10, 14, 10);
            valueLabel = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font(LocalizationManager.GetBoldFont(), 22F, FontStyle.Bold),
                ForeColor = Color.White
            };
            titleLabel = new Label
            {
                Dock = DockStyle.Top,
                Height = 30,
                Font = new Font(LocalizationManager.GetCurrentFont(), 11F),
                ForeColor = Color.FromArgb(193, 208, 235)
            };
            Controls.Add(valueLabel);
            Controls.Add(titleLabel);
        }

        /// <summary>Card title.</summary>
        public string Title
        {
            get => titleLabel.Text;
            set => titleLabel.Text = value;
        }

        /// <summary>Shown value.</summary>
        public string Value
        {
            get => valueLabel.Text;
            set => valueLabel.Text = value;
        }

        /// <summary>Card icon.</summary>
        public IconChar Icon { get; set; }

        /// <summary>Icon colour; the value is written in it.</summary>
        public Color IconColor
        {
            get => valueLabel.ForeColor;
            set => valueLabel.ForeColor = value;
        }

        /// <summary>Icon size.</summary>
        public int IconSize { get; set; }

        /// <summary>Badge icon.</summary>
        public IconChar BadgeIcon { get; set; }

        /// <summary>Badge colour.</summary>
        public Color BadgeColor { get; set; }

        /// <summary>Badge shown.</summary>
        public bool ShowBadge { get; set; }

        /// <summary>
        /// Subscribes the handler to clicks anywhere on the card, its labels included.
        /// </summary>
        public void AddClickHandler(EventHandler handler)
        {
            Click += handler;
            foreach (Control control in Controls)
            {
                control.Click += handler;
            }
        }
    }
}
