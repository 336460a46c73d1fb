/*
 * Shows a scrolling, top-down list of colored labels, one per status and message entry, inside a
 * panel that InitializeComponent creates. ShowMessages throws away the current labels and builds
 * new ones from the list it is given. It picks each label's colors by comparing the status text
 * with three StringTable values, and uses a dark fallback for any other status.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StringDecoding;

namespace Dashboard
{
    public class LogMessagePanel : UserControl
    {
        private System.ComponentModel.IContainer? components;

        /// <summary>
        /// Fills the control, stacks labels top-down without wrapping and scrolls when they
        /// overflow; ShowMessages owns every control inside it.
        /// </summary>
        private FlowLayoutPanel messagePanel;

        public LogMessagePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each entry must be "status|message"; an entry without a '|' makes parts[1] throw
        /// IndexOutOfRangeException. Text after a second '|' is dropped.
        /// </summary>
        public void ShowMessages(List<string> entries)
        {
            // Disposes old labels first (disposing removes each from the panel), so each call
            // replaces the list rather than appending; an empty list leaves the panel blank.
            while (messagePanel.Controls.Count > 0)
            {
                messagePanel.Controls[0].Dispose();
            }

            foreach (string entry in entries)
            {
                string[] parts = entry.Split('|');
                string status = parts[0];
                string message = parts[1];
                // These light gray and black defaults are always overwritten, because each of the
                // four branches below sets both colors.
                Color backColor = Color.LightGray;
                Color foreColor = Color.Black;
                // The status is compared with case-sensitive string equality, so extra spaces or a
                // different case fall through to the dark default branch.
                if (status == StringTable.dcv())
                {
                    backColor = Color.FromArgb(0, 180, 0);
                    foreColor = Color.White;
                }
                else if (status == StringTable.dcw())
                {
                    backColor = Color.FromArgb(255, 200, 0);
                    foreColor = Color.Black;
                }
                else if (status == StringTable.cjr())
                {
                    backColor = Color.FromArgb(200, 0, 0);
                    foreColor = Color.White;
                }
                else
                {
                    backColor = Color.FromArgb(40, 40, 40);
                    foreColor = Color.White;
                }

                // MaximumSize caps the width at the panel width minus 25 and leaves the height at
                // 0 (unbounded), so AutoSize wraps long text onto more lines. For the 636-wide
                // panel, labels wrap at 611. The width is read only here, so existing labels do
                // not rewrap if the panel is later resized.
                Label label = new Label
                {
                    AutoSize = true,
                    MaximumSize = new Size(this.messagePanel.Width - 25, 0),
                    Text = StringTable.dcy() + message,
                    Padding = new Padding(5),
                    ForeColor = foreColor,
                    BackColor = backColor,
                    Margin = new Padding(3)
                };
                messagePanel.Controls.Add(label);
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
        /// Must run before ShowMessages, because it creates messagePanel; SuspendLayout and
        /// ResumeLayout batch the property changes into one layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            messagePanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // messagePanel
            // 
            messagePanel.AutoScroll = true;
            messagePanel.BackColor = Color.FromArgb(30, 40, 70);
            messagePanel.Dock = DockStyle.Fill;
            messagePanel.FlowDirection = FlowDirection.TopDown;
            messagePanel.Location = new Point(0, 0);
            messagePanel.Name = StringTable.dcz();
            messagePanel.Size = new Size(636, 150);
            messagePanel.TabIndex = 0;
            messagePanel.WrapContents = false;
            // 
            // LogMessagePanel
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ActiveCaption;
            Controls.Add(messagePanel);
            Name = StringTable.dda();
            Size = new Size(636, 150);
            ResumeLayout(false);
        }
    }
}
