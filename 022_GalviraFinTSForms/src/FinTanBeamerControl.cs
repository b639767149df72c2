/*
 * Draws the animated flicker graphic for an HHDUC challenge. A timer advances the challenge's
 * sequencer, each pattern's bits are painted as white fields on black into an off-screen bitmap,
 * and OnPaint copies that bitmap to the screen. Style picks a horizontal layout or one of two
 * vertical ones, and the horizontal geometry is rotated for the vertical ones. The bitmap is
 * rebuilt when style, challenge or size changes. The animation starts when a non-null challenge is
 * assigned; Stop and Start pause and resume it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Galvira.FinTS.Forms;

public class FinTanBeamerControl : Control
{
    private FinChallengeHHDUC         m_aChallengeHHDUC;
    private FinChallengeHHDUCSequencer m_aSequencer;
    private Timer                     m_aTimer;
    private FinTanBeamerStyle          m_nStyle;
    /// <summary>
    /// Off-screen image of the current pattern; null means it must be recreated at the current size
    /// on the next paint.
    /// </summary>
    private Bitmap                    m_aPaintBuffer;

    public FinTanBeamerControl()
    {
        // Not selectable
        SetStyle(ControlStyles.Selectable, false);

        // Perform own opaque painting and redraw on resize
        SetStyle(ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.ResizeRedraw          |
                     ControlStyles.Opaque                |
                     ControlStyles.UserPaint             , true);

        AccessibleRole = AccessibleRole.Animation;
        AccessibleDescription = "Animierte Grafik für optische Kopplung mit TAN-Leser.";

        DoubleBuffered = true;

        // The timer is created disabled at 50 ms (20 patterns per second); it is enabled by
        // assigning a challenge or calling Start.
        m_aTimer                       = new Timer();
        m_aTimer.Interval              = 50;
        m_aTimer.Tick                 += new EventHandler(Timer_Tick);
    }

    protected override void Dispose(bool fDisposing)
    {
        if (m_aTimer != null)
        {
            m_aTimer.Dispose();
            m_aTimer = null;
        }
        base.Dispose(fDisposing);
    }

    public void Start()
    {
        if (m_aTimer != null)
        {
            m_aTimer.Enabled = true;
        }
    }

    public void Stop()
    {
        if (m_aTimer != null)
            m_aTimer.Enabled = false;
    }

    public FinTanBeamerStyle Style
    {
        get { return m_nStyle; }

        set
        {
            if (value != m_nStyle)
            {
                m_nStyle = value;
                // Dropping the buffer forces OnPaint to redraw the fields in the new orientation.
                _DisposePaintBuffer();
                Invalidate();
            }
        }
    }

    public int Interval
    {
        get { return m_aTimer.Interval; }

        set { m_aTimer.Interval = value; }
    }

    public FinChallengeHHDUC ChallengeHHDUC
    {
        get { return m_aChallengeHHDUC; }

        set
        {
            // The timer is stopped first so no tick runs against the old sequencer while it is
            // replaced; a null challenge leaves it stopped.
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

    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
        // don't paint background because of transparency
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (m_aPaintBuffer != null)
        {
            // A size change invalidates the buffer because it was drawn for the old width and
            // height.
            if ((m_aPaintBuffer.Width != Width) || (m_aPaintBuffer.Height != Height))
                _DisposePaintBuffer();
        }

        if (m_aPaintBuffer == null)
        {
            m_aPaintBuffer = new Bitmap(Width, Height);
            _UpdatePaintBuffer();
        }

        e.Graphics.DrawImage(m_aPaintBuffer, 0, 0);
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        // The timer is paused while the next frame is drawn and painted, so a slow frame cannot
        // queue further ticks.
        m_aTimer.Stop();

        m_aSequencer.NextPattern();
        _UpdatePaintBuffer();
        // Refresh paints synchronously; if no buffer exists yet, OnPaint creates and fills it.
        Refresh();

        m_aTimer.Start();
    }

    private void _UpdatePaintBuffer()
    {
        // Nothing is drawn until a buffer and a sequencer both exist.
        if (m_aPaintBuffer != null && m_aSequencer != null)
        {
            Graphics aGraphics = Graphics.FromImage(m_aPaintBuffer);
            _PaintFlickerImage(aGraphics, m_aSequencer.GetCurrentPattern());
            aGraphics.Dispose();
        }
    }

    private void _DisposePaintBuffer()
    {
        if (m_aPaintBuffer != null)
        {
            m_aPaintBuffer.Dispose();
            m_aPaintBuffer = null;
        }
    }

    private void _PaintFlickerImage(Graphics g, BitArray vPattern)
    {
        int   nLongSide = 0;
        int   nShortSide = 0;

        switch (m_nStyle)
        {
            case FinTanBeamerStyle.Horizontal:
            case FinTanBeamerStyle.Tangram:
                // Horizontal and Tangram lay fields along the width; the vertical styles lay them
                // along the height, and the same arithmetic is used with the sides swapped.
                nLongSide  = Width;
                nShortSide = Height;
                break;
            case FinTanBeamerStyle.VerticalLeftHanded:
            case FinTanBeamerStyle.VerticalRightHanded:
                nLongSide  = Height;
                nShortSide = Width;
                break;
        }

        // clear black background
        g.Clear(Color.Black);

        int nBorder = 8;

        int nRectsWidth  = nLongSide - 2 * nBorder;
        int nRectsHeight = nShortSide - 2 * nBorder;

        // Each bit gets a slot of one fifth of the inner length (10.5 / 52.5). For a long side of
        // 181, the inner length is 165 and X is 33; a lit field is 0.75·X = 24.75 wide, starting
        // 0.125·X into its slot.
        float X = nRectsWidth * (8f + 2f + 0.5f) / 52.5f;
        float Y = nRectsHeight;

        float curX = nBorder;

        Brush aFieldBrush = new SolidBrush(Color.White);

        for (int i = 0; i < vPattern.Length; i++)
        {
            if (vPattern[i])
            {
                RectangleF tField = RectangleF.Empty;

                switch (m_nStyle)
                {
                    case FinTanBeamerStyle.Horizontal:
                    case FinTanBeamerStyle.Tangram:
                        tField = new RectangleF(curX + 0.125f * X, nBorder, X * 0.75f, Y);
                        break;
                    case FinTanBeamerStyle.VerticalLeftHanded:
                        // Left-handed stacks the fields top to bottom, inset by the border from
                        // the right edge.
                        tField = new RectangleF(Width - nBorder - Y, curX + 0.125f * X, Y, X * 0.75f);
                        break;
                    case FinTanBeamerStyle.VerticalRightHanded:
                        // Right-handed mirrors the order, so the first bit is at the bottom and
                        // later bits rise toward the top.
                        tField = new RectangleF(nBorder, Height - curX - 0.875f * X, Y, X * 0.75f);
                        break;
                }

                _FillRoundedRect(g, aFieldBrush, Rectangle.Round(tField), 4);
            }
            // The slot position advances for every bit, lit or not, so dark bits leave gaps.
            curX += X;
        }
        aFieldBrush.Dispose();

        // The two markers sit over the first and fifth slots: each is an 11-pixel-wide,
        // 6-pixel-high triangle in the top border, its tip pointing at the fields.
        int arrow1X = nBorder + (int)Math.Round(X / 2 - 6);
        int arrow2X = nBorder + (int)Math.Round(4 * X + X / 2 - 6);

        Point[] top_arrow1 = new Point[]
            {
                    _Transform(arrow1X    , 0),
                    _Transform(arrow1X + 11, 0),
                    _Transform(arrow1X +  5, 6)
            };
        Point[] top_arrow2 = new Point[]
            {
                    _Transform(arrow2X    , 0),
                    _Transform(arrow2X + 11, 0),
                    _Transform(arrow2X +  5, 6)
            };

        // Show the top arrow
        Brush aArrowBrush = new SolidBrush(Color.FromArgb(64, 96, 128));

        g.FillPolygon(aArrowBrush, top_arrow1);
        g.FillPolygon(aArrowBrush, top_arrow2);
        aArrowBrush.Dispose();
    }

    /// <summary>
    /// Maps a point given in horizontal layout into the current orientation: left-handed turns it
    /// onto the right edge, and right-handed onto the left edge measured from the bottom.
    /// </summary>
    private Point _Transform(int x, int y)
    {
        switch (m_nStyle)
        {
            default:
                return new Point(x, y);

            case FinTanBeamerStyle.VerticalLeftHanded:
                return new Point(Width - y, x);

            case FinTanBeamerStyle.VerticalRightHanded:
                return new Point(y, Height - x);
        }
    }

    private static void _FillRoundedRect(Graphics g, Brush aBrush, Rectangle tRect, int nRadius)
    {
        g.FillRectangle(aBrush, tRect);
    }
}
