using System.Drawing;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    /// <summary>
    /// First window: its one button opens the new-game form. The start window hides meanwhile;
    /// the new-game form's Back fades it in again.
    /// </summary>
    public class StartForm : Form
    {
        private readonly Guna2Button newGameButton;

        public StartForm()
        {
            Text = LocalizationManager.T("start.title");
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            BackColor = Color.FromArgb(17, 25, 44);
            ForeColor = Color.White;
            ClientSize = new Size(480, 300);

            var titleLabel = new Label
            {
                Text = LocalizationManager.T("start.title"),
                Font = new Font(LocalizationManager.GetBoldFont(), 18F, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Top,
                Height = 120
            };
            newGameButton = new Guna2Button
            {
                Text = LocalizationManager.T("start.new_game"),
                Font = new Font(LocalizationManager.GetBoldFont(), 12F, FontStyle.Bold),
                Size = new Size(220, 48),
                Location = new Point(130, 160)
            };
            ThemeHelper.ApplyPrimaryButtonStyle(newGameButton);
            newGameButton.Click += (s, e) => OpenBooking();

            Controls.Add(newGameButton);
            Controls.Add(titleLabel);
        }

        private void OpenBooking()
        {
            var booking = new BookingForm(this);
            Hide();
            booking.Show();
        }
    }
}
