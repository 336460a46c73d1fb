/*
 * Shows a borderless popup that lists the destination stations that can be reached from an origin
 * station, with a button that closes the popup. The constructor first normalizes the candidate
 * list, then builds the header and the list view and routes the list view's preview requests to
 * this form. Each request opens a modal details dialog for the chosen origin and destination,
 * bound to the current simulation session. The rounded-corner and shadow components made in the
 * constructor are released when the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Guna.UI2.WinForms;

namespace Dashboard
{
    /// <summary>
    /// 출발공항에서 목적 공항을 선택(목적지)할 수 있는 알림 팝업입니다.
    /// </summary>
    public sealed class ContactPickerForm : Form
    {
        /// <summary>
        /// These components are kept in fields so that OnDisposed can release them, since the form
        /// does not own them as child controls.
        /// </summary>
        private readonly Guna2Elipse elipse;
        private readonly Guna2ShadowForm shadowForm;

        public ContactPickerForm(Station origin, IEnumerable<Station> candidates, string opsInfo)
        {
            // Candidates are normalized before any text is built, so the subtitle count matches
            // the rows that the list view shows.
            var list = NormalizeCandidates(origin, candidates);

            Text = LocalizationManager.T("ui.common.select.dest.title");
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(17, 25, 44);
            ForeColor = Color.White;
            Font = new Font(LocalizationManager.GetCurrentFont(), 10F, FontStyle.Regular, GraphicsUnit.Point);
            ClientSize = new Size(920, 640);

            // With double buffering and user painting, the gradient background is repainted
            // without flicker when the borderless form is drawn.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            UpdateStyles();

            elipse = new Guna2Elipse { BorderRadius = 14, TargetControl = this };
            shadowForm = new Guna2ShadowForm();
            shadowForm.SetShadowForm(this);

            // The Disposed event pairs with the components made just below and releases them when
            // the form goes away.
            Disposed += OnDisposed;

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
                Padding = new Padding(20, 16, 20, 16),
                FillColor = Color.FromArgb(28, 45, 78),
                BorderRadius = 12,
                BorderColor = Color.FromArgb(67, 95, 144),
                BorderThickness = 1
            };

            var headerLayout = new TableLayoutPanel
            {
                Dock = DockStyle.Top,
                Height = 56,
                ColumnCount = 2,
                RowCount = 2,
                BackColor = Color.Transparent
            };
            // The title and subtitle share the stretching column, and the close button gets a
            // fixed 120-pixel column. The row heights of 30 and 24 pixels add up to 54, which fits
            // inside the 56-pixel header.
            headerLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            headerLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            headerLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            headerLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));

            // The IATA code is preferred for display, and the ICAO code is the fallback when the
            // IATA code is blank.
            string originLabel = !string.IsNullOrWhiteSpace(origin.IataCode) ? origin.IataCode : origin.Icao;

            var titleLabel = new Label
            {
                Text = opsInfo + " " + LocalizationManager.T("ui.common.select.dest"),
                Dock = DockStyle.Fill,
                ForeColor = Color.White,
                Font = new Font(LocalizationManager.GetBoldFont(), 14F, FontStyle.Bold, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleLeft,
                BackColor = Color.Transparent
            };

            // With three normalized candidates, the subtitle shows the origin code, the localized
            // "found" text and the number 3. With none, it shows only the localized "none"
            // message.
            var subtitleLabel = new Label
            {
                Text = list.Count == 0
                    ? LocalizationManager.T("ui.common.select.none")
                    : $"{originLabel} {LocalizationManager.T("ui.common.select.found")} {list.Count}",
                Dock = DockStyle.Fill,
                ForeColor = Color.FromArgb(193, 208, 235),
                Font = new Font(LocalizationManager.GetCurrentFont(), 10F, FontStyle.Regular, GraphicsUnit.Point),
                TextAlign = ContentAlignment.MiddleLeft,
                BackColor = Color.Transparent
            };

            var closeButton = new Guna2Button
            {
                Text = LocalizationManager.T("ui.common.close"),
                Dock = DockStyle.Fill,
                Height = 34,
                Margin = new Padding(0, 8, 0, 8),
                FillColor = Color.FromArgb(45, 62, 98),
                Font = new Font(LocalizationManager.GetBoldFont(), 10F, FontStyle.Bold, GraphicsUnit.Point)
            };
            ThemeHelper.ApplyButtonStyle(closeButton);
            closeButton.Click += OnCloseClick;

            headerLayout.Controls.Add(titleLabel, 0, 0);
            headerLayout.Controls.Add(subtitleLabel, 0, 1);
            headerLayout.Controls.Add(closeButton, 1, 0);
            // Spanning both rows lets the close button sit beside both the title and the subtitle.
            headerLayout.SetRowSpan(closeButton, 2);

            var listHost = new Guna2Panel
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(0, 10, 0, 0),
                FillColor = Color.Transparent
            };

            var listView = new ContactListView(origin, list) { Dock = DockStyle.Fill };
            // Depending on the event's delegate type, this binds one of the two handler overloads.
            // Both end in the station-pair handler.
            listView.AirportPreviewRequested += OnAirportPreviewRequested;

            listHost.Controls.Add(listView);
            cardPanel.Controls.Add(listHost);
            // WinForms docks the control added last first. The header therefore claims the top
            // strip, and the list host fills the space that remains.
            cardPanel.Controls.Add(headerLayout);

            backgroundPanel.Controls.Add(cardPanel);
            Controls.Add(backgroundPanel);
        }

        private void OnAirportPreviewRequested(Station origin, Station destination)
        {
            // Requests that are missing either station are ignored.
            if (origin == null || destination == null) return;

            Wallet wallet = AppState.Simulation;
            // Without an active simulation session, the user gets a notice and no details dialog
            // opens.
            if (wallet == null)
            {
                DialogHelper.ShowMessage(this,
                    LocalizationManager.T("ui.common.session.missing"),
                    LocalizationManager.T("ui.common.notice"),
                    MessageDialogIcon.Information,
                    MessageDialogButtons.OK,
                    MessageDialogStyle.Default);
                return;
            }

            // The using block disposes the modal dialog once ShowDialog returns.
            using (var dialog = new ContactDetailsDialog(wallet, origin, destination))
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Builds the list the popup displays. It drops null entries, stations matching the origin,
        /// and stations with neither code, then keeps one station per code.
        /// </summary>
        private static List<Station> NormalizeCandidates(Station origin, IEnumerable<Station> candidates)
        {
            // Keys are compared case-insensitively, so "ABC" and "abc" count as the same station.
            var byKey = new Dictionary<string, Station>(StringComparer.OrdinalIgnoreCase);

            // A null origin leaves both codes null, and then no candidate is excluded as the
            // origin.
            string originIata = origin?.IataCode?.Trim();
            string originIcao = origin?.Icao?.Trim();

            foreach (var candidate in candidates ?? Enumerable.Empty<Station>())
            {
                if (candidate == null) continue;

                string candidateIata = candidate.IataCode?.Trim();
                string candidateIcao = candidate.Icao?.Trim();

                // 출발공항과 동일한 공항은 제외
                if (!string.IsNullOrWhiteSpace(originIata) && !string.IsNullOrWhiteSpace(candidateIata) && string.Equals(originIata, candidateIata, StringComparison.OrdinalIgnoreCase))
                    continue;
                // Matching on either code is enough to exclude a candidate. After trimming, a
                // candidate with ICAO " abcd " is dropped when the origin's ICAO is "ABCD", even
                // if the IATA codes differ.
                if (!string.IsNullOrWhiteSpace(originIcao) && !string.IsNullOrWhiteSpace(candidateIcao) && string.Equals(originIcao, candidateIcao, StringComparison.OrdinalIgnoreCase))
                    continue;

                // The IATA code is the dedup key, and the ICAO code is used only when the IATA
                // code is blank.
                string key = !string.IsNullOrWhiteSpace(candidateIata) ? candidateIata : candidateIcao;
                if (string.IsNullOrWhiteSpace(key)) continue;

                // The first candidate seen for a key wins, and later duplicates are skipped.
                if (!byKey.ContainsKey(key))
                    byKey.Add(key, candidate);
            }

            // 표시만 도시→IATA→이름으로 안정 정렬
            return byKey.Values
                .OrderBy(a => a.City ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                .ThenBy(a => a.IataCode ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                .ThenBy(a => a.Name ?? string.Empty, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Releases the corner and shadow components created in the constructor.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            elipse?.Dispose();
            shadowForm?.Dispose();
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Adapts the list view's event arguments to the station-pair handler.
        /// </summary>
        private void OnAirportPreviewRequested(object sender, ContactListView.ContactSelectedEventArgs e)
        {
            OnAirportPreviewRequested(e.Origin, e.Destination);
        }
    }
}
