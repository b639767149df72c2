/*
 * Hosts the flicker-code control in a resizable tool window with instructions, a size slider, a
 * button that cycles the orientation and a button that cycles the frame rate. The constructor lays
 * out all controls on fixed coordinates and restores style, interval and size from a per-user
 * registry key. Only then does it attach its event handlers. Slider changes, panel resizes and
 * rotation all go through _UpdateTanBeamer, which clamps the size to the panel and places the
 * control for its orientation. The current settings are written back to the registry whenever the
 * form loses activation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Galvira.FinTS;

namespace Priletra.cash.FinTS.Forms
{
    /// <summary>
    /// Derived from <c>FormBase</c>, displays an optical TAN.
    /// </summary>
    public class FinTanBeamerForm : FormBase
    {
        private Label m_aHeadingLabel;
        private Label m_aBodyTextLabel;

        private Panel m_aTanBeamerPanel;
        private FinTanBeamerControl m_aTanBeamer;

        private TrackBar m_aTrackBar;

        private Button m_aRotateButton;
        private Button m_aIntervalButton;

        private Label m_aIntervalLabel;

        #region Registry Constants

        private const string REGKEY_SUBFINTS = @"Software\Galvira\SubFinTS";
        private const string REGVAL_STYLE = "TanBeamerStyle";
        private const string REGVAL_SIZE = "TanBeamerSize";
        private const string REGVAL_INTERVAL = "TanBeamerInterval";

        #endregion Registry Constants

        public FinTanBeamerForm()
        {
            m_aHeadingLabel = new Label();
            m_aBodyTextLabel = new Label();

            m_aTanBeamerPanel = new Panel();
            m_aTanBeamer = new FinTanBeamerControl();

            m_aTrackBar = new TrackBar();
            m_aRotateButton = new Button();
            m_aIntervalButton = new Button();
            m_aIntervalLabel = new Label();

            SuspendLayout();

            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = new SizeF(96, 96);

            Font = FinUI.FormFont;
            ForeColor = FinUI.FormTextColor;
            BackColor = FinUI.FormFillColor;

            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;

            Text = "Optisches TAN-Verfahren";
            SizeGripStyle = SizeGripStyle.Show;

            // The slider column starts at 16 + 380 + 8 = 404. The full-width labels are therefore
            // 404 + 40 - 16 = 428 wide and end flush with the slider's right edge at 444.
            const int nOffset = 16;
            const int nPanelWidth = 380;
            const int nTrackWidth = 40;
            const int nTrackLeft = nOffset + nPanelWidth + 8;

            int nWidth = nTrackLeft + nTrackWidth - nOffset;
            int nTop = nOffset;
            
            m_aHeadingLabel.Font = FinUI.HeadingTextFont;
            m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
            m_aHeadingLabel.Bounds = new Rectangle(nOffset, nTop, nWidth, 24);
            m_aHeadingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_aHeadingLabel.Text = "Optisches TAN-Verfahren";

            nTop += 32;
            m_aBodyTextLabel.Font = FinUI.FormFont;
            m_aBodyTextLabel.ForeColor = FinUI.BodyTextColor;
            m_aBodyTextLabel.Bounds = new Rectangle(nOffset, nTop, nWidth, 56);
            m_aBodyTextLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_aBodyTextLabel.Text = "Stecken Sie Ihre Chipkarte in den TAN-Generator und drücken Sie die F-Taste. Halten Sie das Gerät so vor die blinkenden Felder, dass die Pfeilmarkierungen von Grafik und Gerät übereinstimmen.";

            // The panel top is 112. The slider starts level with it, and the two buttons and the
            // Hz label stack below the slider at 332, 372 and 412.
            nTop += 64;
            m_aTanBeamerPanel.BackColor = Color.DarkGray;
            m_aTanBeamerPanel.Bounds = new Rectangle(nOffset, nTop, nPanelWidth, 320);
            m_aTanBeamerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            m_aTrackBar.Orientation = Orientation.Vertical;
            m_aTrackBar.TickStyle = TickStyle.TopLeft;
            m_aTrackBar.TickFrequency = 8;
            m_aTrackBar.LargeChange = 8;
            m_aTrackBar.Minimum = 64;
            // This initial range is replaced by _UpdateTanBeamer, which sets it from the panel's
            // actual size.
            m_aTrackBar.Maximum = Math.Max(320, nPanelWidth);
            m_aTrackBar.Bounds = new Rectangle(nTrackLeft, nTop, nTrackWidth, 220);
            m_aTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;

            nTop += 220;

            m_aRotateButton.Font = FinUI.FormFont;
            m_aRotateButton.FlatStyle = FlatStyle.Flat;
            m_aRotateButton.FlatAppearance.BorderColor = Color.Empty;
            m_aRotateButton.FlatAppearance.BorderSize = 0;
            m_aRotateButton.FlatAppearance.MouseDownBackColor = SystemColors.MenuHighlight;
            m_aRotateButton.Image = FinUI.LoadIconResource("Rotate",
                24, 24).ToBitmap();
            m_aRotateButton.Bounds = new Rectangle(nTrackLeft, nTop,
                nTrackWidth, 40);
            m_aRotateButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;

            nTop += 40;
            m_aIntervalButton.Font = FinUI.FormFont;
            m_aIntervalButton.FlatStyle = FlatStyle.Flat;
            m_aIntervalButton.FlatAppearance.BorderColor = Color.Empty;
            m_aIntervalButton.FlatAppearance.BorderSize = 0;
            m_aIntervalButton.FlatAppearance.MouseDownBackColor = SystemColors.MenuHighlight;
            m_aIntervalButton.Image = FinUI.LoadIconResource("Interval",
                24, 24).ToBitmap();
            m_aIntervalButton.Bounds = new Rectangle(nTrackLeft, nTop,
                nTrackWidth, 40);
            m_aIntervalButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;

            nTop += 40;
            m_aIntervalLabel.Font = FinUI.FormBoldFont;
            m_aIntervalLabel.FlatStyle = FlatStyle.Flat;
            m_aIntervalLabel.TextAlign = ContentAlignment.MiddleCenter;
            m_aIntervalLabel.Bounds = new Rectangle(nTrackLeft,
                nTop, nTrackWidth, 20);
            m_aIntervalLabel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;

            // The client size works out to 460 by 448, so the 20-pixel Hz label ends at 432, level
            // with the bottom of the 320-pixel panel. The form can't be shrunk below this starting
            // size.
            ClientSize = new Size(nTrackLeft + nTrackWidth + nOffset, nTop + 20 + nOffset);
            MinimumSize = Size;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, 0);

            m_aHeadingLabel.Parent = this;
            m_aBodyTextLabel.Parent = this;

            m_aTanBeamerPanel.Parent = this;
            // The beamer is a child of the panel, so the Bounds set in _UpdateTanBeamer are panel
            // coordinates.
            m_aTanBeamer.Parent = m_aTanBeamerPanel;

            m_aTrackBar.Parent = this;
            m_aRotateButton.Parent = this;
            m_aIntervalButton.Parent = this;
            m_aIntervalLabel.Parent = this;

            // These defaults apply when the key or a value is absent: style 0, size 181 and a 50
            // ms interval.
            int nStyle = 0, nSize = 181, nInterval = 50;
            try
            {
                // The (int) casts throw if a value holds a non-integer type. The empty catch then
                // keeps whatever was read before the failure and the defaults for the rest.
                RegistryKey aRegKey = Registry.CurrentUser.OpenSubKey(REGKEY_SUBFINTS, true);
                if (aRegKey != null)
                {
                    nStyle = (int)aRegKey.GetValue(REGVAL_STYLE, nStyle);
                    nInterval = (int)aRegKey.GetValue(REGVAL_INTERVAL, nInterval);
                    nSize = (int)aRegKey.GetValue(REGVAL_SIZE, nSize);

                    aRegKey.Close();
                }
            }
            catch
            {
            }

            // Style must be set before _UpdateTanBeamer, which places the control according to it.
            m_aTanBeamer.Style = (FinTanBeamerStyle)nStyle;
            _UpdateInterval(nInterval);
            _UpdateTanBeamer(nSize);

            ResumeLayout();

            // Handlers are attached only after the initial sizing, so the constructor's own slider
            // and panel changes don't call back into them.
            m_aTanBeamerPanel.Resize += new EventHandler(TanBeamerPanel_Resize);

            m_aTrackBar.ValueChanged += new EventHandler(TrackBar_ValueChanged);

            m_aRotateButton.Click += new EventHandler(RotateButton_Click);
            m_aIntervalButton.Click += new EventHandler(IntervalButton_Click);
        }

        public FinChallengeHHDUC ChallengeHHDUC
        {
            get
            {
                return m_aTanBeamer.ChallengeHHDUC;
            }
            set
            {
                // Assigning a non-null challenge starts the animation inside the control, and null
                // stops it.
                m_aTanBeamer.ChallengeHHDUC = value;
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            try
            {
                // CreateSubKey opens the key or creates it when missing. Failures are swallowed so
                // that base.OnDeactivate still runs.
                RegistryKey aRegKey = Registry.CurrentUser.CreateSubKey(REGKEY_SUBFINTS);
                if (aRegKey != null)
                {
                    aRegKey.SetValue(REGVAL_STYLE, (int)m_aTanBeamer.Style);
                    aRegKey.SetValue(REGVAL_INTERVAL, m_aTanBeamer.Interval);
                    // The saved slider value is the clamped size last applied by _UpdateTanBeamer.
                    aRegKey.SetValue(REGVAL_SIZE, m_aTrackBar.Value);
                    aRegKey.Close();
                }
            }
            catch
            {
            }

            base.OnDeactivate(e);
        }

        // event handlers

        private void TanBeamerPanel_Resize(object sender, EventArgs e)
        {
            // A resize changes the allowed maximum, so the current size is clamped again and the
            // control is re-centred.
            _UpdateTanBeamer(m_aTrackBar.Value);
        }

        private void TrackBar_ValueChanged(object sender, EventArgs e)
        {
            _UpdateTanBeamer(m_aTrackBar.Value);
        }

        private void RotateButton_Click(object sender, EventArgs e)
        {
            // Cycles Horizontal to VerticalRightHanded to VerticalLeftHanded and back to
            // Horizontal. Tangram and any other value fall back to the initial Horizontal.
            FinTanBeamerStyle nStyle = FinTanBeamerStyle.Horizontal;
            switch (m_aTanBeamer.Style)
            {
                case FinTanBeamerStyle.Horizontal:
                    nStyle = FinTanBeamerStyle.VerticalRightHanded;
                    break;
                case FinTanBeamerStyle.VerticalLeftHanded:
                    nStyle = FinTanBeamerStyle.Horizontal;
                    break;
                case FinTanBeamerStyle.VerticalRightHanded:
                    nStyle = FinTanBeamerStyle.VerticalLeftHanded;
                    break;
            }
            m_aTanBeamer.Style = nStyle;

            // The control's bounds depend on the style, so they are recomputed with the unchanged
            // size.
            _UpdateTanBeamer(m_aTrackBar.Value);
        }

        private void IntervalButton_Click(object sender, EventArgs e)
        {
            // Cycles the frame interval from 25 to 50 to 100 and back to 25 ms. Anything under 50
            // becomes 50, 50 to 99 becomes 100, and 100 or more becomes 25, shown as 20, 10 and 40
            // Hz.
            _UpdateInterval(
                (m_aTanBeamer.Interval < 100) ?
                    ((m_aTanBeamer.Interval < 50) ?
                        50 :
                        100) :
                    25
                );
        }

        // implementation

        private void _UpdateTanBeamer(int nSize)
        {
            const int nMinSize = 80;
            // The longer inner side of the panel, less 16 pixels, caps the size; the initial 380
            // by 320 panel gives 364.
            int nMaxSize = Math.Max(m_aTanBeamerPanel.Width - 16,
                m_aTanBeamerPanel.Height - 16);

            // Depth is the fixed bar length across the strip; the size changes only the strip's
            // long side.
            const int nDepth = 100;

            const int nMargin = 8;

            if (nSize > nMaxSize)
                nSize = nMaxSize;
            if (nSize < nMinSize)
                nSize = nMinSize;

            m_aTrackBar.Minimum = nMinSize;
            m_aTrackBar.Maximum = nMaxSize;
            // Writing back the clamped value keeps the slider in step with the size actually
            // applied. For example, a stored 500 becomes 364 on a 380 by 320 panel.
            m_aTrackBar.Value = nSize;

            switch (m_aTanBeamer.Style)
            {
                // Horizontal strips are centred across the panel, 8 pixels from the top; size 181
                // on a 380-wide panel gives x = (380 - 181) / 2 = 99.
                case FinTanBeamerStyle.Horizontal:
                case FinTanBeamerStyle.Tangram:
                    m_aTanBeamer.Bounds = new Rectangle((m_aTanBeamerPanel.Width - nSize) / 2,
                        nMargin, nSize, nDepth);
                    break;
                // Left-handed strips sit against the right edge and right-handed strips against
                // the left, both centred vertically. These are the edges where the control draws
                // its markers for each style.
                case FinTanBeamerStyle.VerticalLeftHanded:
                    m_aTanBeamer.Bounds = new Rectangle(
                        m_aTanBeamerPanel.Width - nMargin - nDepth,
                        (m_aTanBeamerPanel.Height - nSize) / 2,
                        nDepth, nSize);
                    break;
                case FinTanBeamerStyle.VerticalRightHanded:
                    m_aTanBeamer.Bounds = new Rectangle(nMargin,
                        (m_aTanBeamerPanel.Height - nSize) / 2,
                        nDepth, nSize);
                    break;
            }
        }

        private void _UpdateInterval(int nInterval)
        {
            m_aTanBeamer.Interval = nInterval;

            // Integer division gives the whole frames per second shown under the button; for
            // example, 50 ms shows 20 Hz.
            m_aIntervalLabel.Text = string.Format("{0} Hz", 1000 / nInterval);
        }
    }
}
