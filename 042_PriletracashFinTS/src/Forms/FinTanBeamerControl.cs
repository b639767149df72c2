/*
 * Renders a flicker code for an optical TAN reader as an animated strip of white bars on black. A
 * challenge assigned to the control yields a sequencer. On each tick a WinForms timer advances
 * that sequencer, redraws an off-screen bitmap from its current bit pattern and repaints
 * synchronously. OnPaint only copies that bitmap, recreating it when the control's size has
 * changed. The style chooses whether the strip runs horizontally or is turned to either vertical
 * orientation. Changing the style or the challenge drops the bitmap so the next paint rebuilds it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;

namespace Priletra.cash.FinTS.Forms
{
    /// <summary>
    /// Derived from <c>Control</c>, displays an optical TAN.
    /// </summary>
    public class FinTanBeamerControl : Control
    {
        private FinChallengeHHDUC m_aChallengeHHDUC;
        /// <summary>
        /// Produces the bit patterns to show; it is replaced on every challenge assignment and is
        /// null while no challenge is set, in which case _UpdatePaintBuffer draws nothing.
        /// </summary>
        private FinChallengeHHDUCSequencer m_aSequencer;

        /// <summary>
        /// Drives the animation; it is disposed and set to null in Dispose, after which Start and
        /// Stop do nothing.
        /// </summary>
        private Timer m_aTimer;

        private FinTanBeamerStyle m_nStyle;

        /// <summary>
        /// Off-screen frame sized exactly to the control; null means OnPaint must build a new one
        /// on the next paint.
        /// </summary>
        private Bitmap m_aPaintBuffer;

        public FinTanBeamerControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            // Opaque together with the empty OnPaintBackground keeps the background from being
            // erased, so each frame appears only as the copied bitmap. ResizeRedraw invalidates on
            // every size change so OnPaint can resize the buffer.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw, true);

            AccessibleRole = AccessibleRole.Animation;
            AccessibleDescription = "Animierte Grafik für optische Kopplung mit TAN-Leser.";

            DoubleBuffered = true;

            m_aTimer = new Timer();
            // The default is 50 ms between frames; the form overwrites it through Interval.
            m_aTimer.Interval = 50;
            m_aTimer.Tick += new EventHandler(Timer_Tick);
        }

        protected override void Dispose(bool fDisposing)
        {
            // The timer is released whether or not fDisposing is true, and nulling it keeps Start
            // and Stop from touching a disposed timer.
            if (m_aTimer != null)
            {
                m_aTimer.Dispose();
                m_aTimer = null;
            }

            base.Dispose(fDisposing);
        }

        public void Start()
        {
            if (m_aTimer == null)
                return;
            m_aTimer.Enabled = true;
        }

        public void Stop()
        {
            if (m_aTimer == null)
                return;
            m_aTimer.Enabled = false;
        }

        public FinTanBeamerStyle Style
        {
            get
            {
                return m_nStyle;
            }
            set
            {
                if (value == m_nStyle)
                    return;

                m_nStyle = value;
                // Dropping the buffer forces OnPaint to build a new one laid out for the new
                // orientation.
                _DisposePaintBuffer();
                Invalidate();
            }
        }

        public int Interval
        {
            get
            {
                return m_aTimer.Interval;
            }
            set
            {
                m_aTimer.Interval = value;
            }
        }

        public FinChallengeHHDUC ChallengeHHDUC
        {
            get
            {
                return m_aChallengeHHDUC;
            }
            set
            {
                // Stopping first keeps a tick from advancing the old sequencer during the swap.
                // With a null challenge the timer stays off, since Timer_Tick would have no
                // sequencer to advance.
                m_aTimer.Enabled = false;

                m_aChallengeHHDUC = value;
                if (m_aChallengeHHDUC != null)
                {
                    m_aSequencer = m_aChallengeHHDUC.CreateSequencer();
                    m_aTimer.Enabled = true;
                }
                else
                {
                    m_aSequencer = null;
                }

                _DisposePaintBuffer();
                Invalidate();
            }
        }

        // protected overrides

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The buffer is checked against the current size. For example, after a resize from
            // 181x100 to 200x100, a new 200x100 bitmap is created and drawn from the sequencer's
            // current pattern before it is copied to the screen.
            if (m_aPaintBuffer != null)
            {
                if (m_aPaintBuffer.Width != Width || m_aPaintBuffer.Height != Height)
                    _DisposePaintBuffer();
            }

            if (m_aPaintBuffer == null)
            {
                m_aPaintBuffer = new Bitmap(Width, Height);
                _UpdatePaintBuffer();
            }

            e.Graphics.DrawImage(m_aPaintBuffer, 0, 0);
        }

        // event handlers

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping and restarting around the synchronous Refresh makes the next interval count
            // from the end of this frame rather than from the previous tick.
            m_aTimer.Stop();

            m_aSequencer.NextPattern();
            _UpdatePaintBuffer();
            Refresh();

            m_aTimer.Start();
        }

        // implementation

        private void _UpdatePaintBuffer()
        {
            if (m_aPaintBuffer == null || m_aSequencer == null)
                return;

            Graphics g = Graphics.FromImage(m_aPaintBuffer);

            _PaintFlickerImage(g, m_aSequencer.GetCurrentPattern());

            g.Dispose();
        }

        private void _DisposePaintBuffer()
        {
            if (m_aPaintBuffer == null)
                return;
            m_aPaintBuffer.Dispose();
            m_aPaintBuffer = null;
        }

        /// <summary>
        /// Lays out each bit of the pattern as one module slot along the strip's long axis. Set
        /// bits are painted as white bars and clear bits are left as gaps, and two orientation
        /// markers are added afterwards.
        /// </summary>
        private void _PaintFlickerImage(Graphics g, BitArray vPattern)
        {
            // Extent is the long axis the modules run along, and depth is the bar length; vertical
            // styles swap width and height.
            int nExtent = 0, nDepth = 0;
            switch (m_nStyle)
            {
                case FinTanBeamerStyle.Horizontal:
                case FinTanBeamerStyle.Tangram:
                    nExtent = Width;
                    nDepth = Height;
                    break;
                case FinTanBeamerStyle.VerticalLeftHanded:
                case FinTanBeamerStyle.VerticalRightHanded:
                    nExtent = Height;
                    nDepth = Width;
                    break;
            }

            g.Clear(Color.Black);

            int nMargin = 8;
            int nScanWidth = nExtent - 2 * nMargin;
            int nScanDepth = nDepth - 2 * nMargin;

            // The factor 10.5/52.5 equals 1/5, so each module takes a fifth of the scan width. A
            // 181-pixel-wide control gives 181 - 16 = 165, and so modules of 33 pixels.
            float fModuleWidth = (float)(nScanWidth * 10.5 / 52.5);
            float fScanHeight = nScanDepth;

            float fPosition = nMargin;

            Brush aBrush = new SolidBrush(Color.White);

            for (int i = 0; i < vPattern.Length; i++)
            {
                if (vPattern[i])
                {
                    RectangleF rect = RectangleF.Empty;
                    switch (m_nStyle)
                    {
                        case FinTanBeamerStyle.Horizontal:
                        case FinTanBeamerStyle.Tangram:
                            // Each bar covers the middle three quarters of its module and leaves
                            // an eighth on either side. With 33-pixel modules that is an inset of
                            // about 4.1 and a width of about 24.8 before rounding.
                            rect = new RectangleF(fPosition + 0.125f * fModuleWidth, nMargin,
                                fModuleWidth * 0.75f, fScanHeight);
                            break;
                        case FinTanBeamerStyle.VerticalLeftHanded:
                            // Left-handed bars stack from top to bottom against the right margin.
                            rect = new RectangleF(Width - nMargin - fScanHeight, fPosition + 0.125f * fModuleWidth,
                               fScanHeight, fModuleWidth * 0.75f);
                            break;
                        case FinTanBeamerStyle.VerticalRightHanded:
                            // Right-handed positions run upward from the bottom edge, so the first
                            // bit lands lowest. Subtracting 0.875 module widths puts the bar's top
                            // edge at the start of its inset slot.
                            rect = new RectangleF(nMargin, (float)((double)Height - (double)fPosition
                                - (0.125 + 0.75) * fModuleWidth),
                               fScanHeight, fModuleWidth * 0.75f);
                            break;
                    }
                    _FillRoundedRect(g, aBrush, Rectangle.Round(rect), 4);
                }

                // The position advances for cleared bits too, so gaps keep their full module
                // width.
                fPosition += fModuleWidth;
            }

            aBrush.Dispose();

            Color aTickColor = Color.FromArgb(64, 96, 128);

            // Each marker is 11 pixels wide and sits roughly over the centre of the first and the
            // fifth module. With 33-pixel modules, 8 + Math.Round(10.5) gives 18 (banker's
            // rounding gives 10), and 8 + Math.Round(142.5) gives 150.
            int nPosition1 = nMargin + (int)Math.Round((fModuleWidth / 2.0) - 6.0);
            int nPosition2 = nMargin + (int)Math.Round(4 * fModuleWidth + (fModuleWidth / 2.0) - 6.0);

            // The triangles have their base on the edge at y = 0 and their tip six pixels inward;
            // _Transform moves them to the matching edge for the vertical styles.
            Point[] t1 =
                new Point[] { _Transform(nPosition1, 0), 
                    _Transform(nPosition1 + 11, 0), 
                    _Transform(nPosition1 + 5, 6), };

            Point[] t2 =
                new Point[] { _Transform(nPosition2, 0), 
                    _Transform(nPosition2 + 11, 0), 
                    _Transform(nPosition2 + 5, 6), };

            Brush sb = new SolidBrush(aTickColor);

            g.FillPolygon(sb, t1);
            g.FillPolygon(sb, t2);

            sb.Dispose();
        }

        /// <summary>
        /// Maps strip coordinates, with x along the strip and y inward from the marker edge, to
        /// control pixels. Left-handed puts the marker edge at the right and runs x downward.
        /// Right-handed puts it at the left and runs x upward from the bottom.
        /// </summary>
        private Point _Transform(int x, int y)
        {
            switch (m_nStyle)
            {
                case FinTanBeamerStyle.VerticalLeftHanded:
                    return new Point(Width - y, x);
                case FinTanBeamerStyle.VerticalRightHanded:
                    return new Point(y, Height - x);
                default:
                    return new Point(x, y);
            }
        }

        private static void _FillRoundedRect(Graphics g, Brush aBrush, Rectangle tRect, int nRadius)
        {
            g.FillRectangle(aBrush, tRect);
        }
    }
}
