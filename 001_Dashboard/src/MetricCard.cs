using System;
using System.Drawing;
using System.Windows.Forms;
using FontAwesome.Sharp;

namespace Dashboard
{
    /// <summary>
    /// Dashboard card: a title (eed) over a large value (eee) in the icon colour (eeg). The icons
    /// (eef, and the badge eei shown when eek is set) are kept as values; nothing draws glyphs.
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
        public string eed
        {
            get => titleLabel.Text;
            set => titleLabel.Text = value;
        }

        /// <summary>Shown value.</summary>
        public string eee
        {
            get => valueLabel.Text;
            set => valueLabel.Text = value;
        }

        /// <summary>Card icon.</summary>
        public IconChar eef { get; set; }

        /// <summary>Icon colour; the value is written in it.</summary>
        public Color eeg
        {
            get => valueLabel.ForeColor;
            set => valueLabel.ForeColor = value;
        }

        /// <summary>Icon size.</summary>
        public int eeh { get; set; }

        /// <summary>Badge icon.</summary>
        public IconChar eei { get; set; }

        /// <summary>Badge colour.</summary>
        public Color eej { get; set; }

        /// <summary>Badge shown.</summary>
        public bool eek { get; set; }

        /// <summary>
        /// Subscribes the handler to clicks anywhere on the card, its labels included.
        /// </summary>
        public void aqh(EventHandler handler)
        {
            Click += handler;
            foreach (Control control in Controls)
            {
                control.Click += handler;
            }
        }
    }
}
