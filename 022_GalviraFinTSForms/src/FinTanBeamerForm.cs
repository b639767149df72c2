/*
 * Hosts a FinTanBeamerControl in a resizable tool window with a vertical track bar for the
 * graphic's length, a button that cycles the orientation and a button that cycles the flash rate.
 * Style, size and interval are read from a key under the current user's registry when the form is
 * built and written back whenever the form is deactivated. _UpdateTanBeamer is where the size is
 * clamped, the track bar synced and the control placed in its panel; resize, track bar and rotate
 * all go through it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Galvira.FinTS.Forms;

public class FinTanBeamerForm : Form
{
    private Label               m_aHeadingLabel;
    private Label               m_aBodyTextLabel;
    private Panel               m_aTanBeamerPanel;
    private FinTanBeamerControl   m_aTanBeamer;
    private TrackBar            m_aTrackBar;
    private Button              m_aRotateButton;
    private Button              m_aIntervalButton;
    private Label               m_aIntervalLabel;

    private const string REGKEY_SUBFINTS  = "Software\\Galvira\\SubFinTS";
    private const string REGVAL_STYLE     = "TanBeamerStyle";
    private const string REGVAL_SIZE      = "TanBeamerSize";
    private const string REGVAL_INTERVAL  = "TanBeamerInterval";

    public FinTanBeamerForm()
    {
        m_aHeadingLabel    = new Label();
        m_aBodyTextLabel   = new Label();
        m_aTanBeamerPanel      = new Panel();
        m_aTanBeamer         = new FinTanBeamerControl();
        m_aTrackBar        = new TrackBar();
        m_aRotateButton    = new Button();
        m_aIntervalButton = new Button();
        m_aIntervalLabel  = new Label();

        SuspendLayout();
        AutoScaleMode       = AutoScaleMode.Dpi;
        AutoScaleDimensions = new SizeF(96, 96);
        Font                = FinUI.FormFont;
        ForeColor           = FinUI.FormTextColor;
        BackColor           = FinUI.FormFillColor;
        FormBorderStyle     = FormBorderStyle.SizableToolWindow;
        ControlBox          = false;
        ShowInTaskbar       = false;
        Text                = "Optisches TAN-Verfahren";
        SizeGripStyle       = SizeGripStyle.Show;

        // nY accumulates the top edge of each row; the final value sets the client height, here
        // 448, with a width of 460.
        int nY = 16;

        m_aHeadingLabel.Font     = FinUI.HeadingTextFont;
        m_aHeadingLabel.ForeColor     = FinUI.HeadingTextColor;
        m_aHeadingLabel.Bounds  = new Rectangle(16, nY, 428, 24);
        m_aHeadingLabel.Anchor  = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
        m_aHeadingLabel.Text    = "Optisches TAN-Verfahren";
        nY += 32;

        m_aBodyTextLabel.Font    = FinUI.FormFont;
        m_aBodyTextLabel.ForeColor    = FinUI.BodyTextColor;
        m_aBodyTextLabel.Bounds = new Rectangle(16, nY, 428, 56);
        m_aBodyTextLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
        m_aBodyTextLabel.Text   = "Stecken Sie Ihre Chipkarte in den TAN-Generator und drücken Sie die F-Taste. Halten Sie das Gerät so vor die blinkenden Felder, dass die Pfeilmarkierungen von Grafik und Gerät übereinstimmen.";
        nY += 64;

        m_aTanBeamerPanel.BackColor = Color.DarkGray;
        m_aTanBeamerPanel.Bounds            = new Rectangle(16, nY, 380, 320);
        m_aTanBeamerPanel.Anchor            = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;

        m_aTrackBar.Orientation = Orientation.Vertical;
        m_aTrackBar.TickStyle = TickStyle.TopLeft;
        m_aTrackBar.TickFrequency = 8;
        m_aTrackBar.LargeChange = 8;
        m_aTrackBar.Minimum = 64;
        // This range is provisional; _UpdateTanBeamer replaces Minimum and Maximum from the panel
        // size.
        m_aTrackBar.Maximum = Math.Max(320, m_aTanBeamerPanel.Width);
        m_aTrackBar.Bounds = new Rectangle(404, nY, 40, 220);
        m_aTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        nY += 220;

        m_aRotateButton.Font    = FinUI.FormFont;
        m_aRotateButton.FlatStyle = FlatStyle.Flat;
        m_aRotateButton.FlatAppearance.BorderColor = Color.Empty;
        m_aRotateButton.FlatAppearance.BorderSize = 0;
        m_aRotateButton.FlatAppearance.MouseDownBackColor = SystemColors.MenuHighlight;
        m_aRotateButton.Image = FinUI.LoadIconResource("Rotate.ico", 24, 24).ToBitmap();
        m_aRotateButton.Bounds = new Rectangle(404, nY, 40, 40);
        m_aRotateButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        nY += 40;

        m_aIntervalButton.Font    = FinUI.FormFont;
        m_aIntervalButton.FlatStyle = FlatStyle.Flat;
        m_aIntervalButton.FlatAppearance.BorderColor = Color.Empty;
        m_aIntervalButton.FlatAppearance.BorderSize = 0;
        m_aIntervalButton.FlatAppearance.MouseDownBackColor = SystemColors.MenuHighlight;
        m_aIntervalButton.Image = FinUI.LoadIconResource("Interval.ico", 24, 24).ToBitmap();
        m_aIntervalButton.Bounds = new Rectangle(404, nY, 40, 40);
        m_aIntervalButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        nY += 40;

        m_aIntervalLabel.Font    = FinUI.FormBoldFont;
        m_aIntervalLabel.FlatStyle = FlatStyle.Flat;
        m_aIntervalLabel.TextAlign = ContentAlignment.MiddleCenter;
        m_aIntervalLabel.Bounds = new Rectangle(404, nY, 40, 20);
        m_aIntervalLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        nY += 20;

        nY += 16;

        ClientSize = new Size(460, nY);
        // Fixing the minimum to the initial size keeps the right-hand column of controls from
        // overlapping the panel.
        MinimumSize = Size;
        StartPosition = FormStartPosition.Manual;
        Location = new Point(0, 0);

        m_aHeadingLabel.Parent  = this;
        m_aBodyTextLabel.Parent = this;
        m_aTanBeamerPanel.Parent    = this;
        m_aTanBeamer.Parent       = m_aTanBeamerPanel;
        m_aTrackBar.Parent      = this;
        m_aRotateButton.Parent  = this;
        m_aIntervalButton.Parent = this;
        m_aIntervalLabel.Parent  = this;

        int nStyle = 0;
        // Defaults used when the key or a value is missing: length 181 and 50 ms, that is 20 Hz.
        int nSize = 64 + 117;
        int nInterval = 50;

        try
        {
            Microsoft.Win32.RegistryKey aRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGKEY_SUBFINTS, true);
            if (aRegKey != null)
            {
                // A stored value that is not an int makes the cast throw; the catch below swallows
                // it, so values read before the failure are kept and the rest stay at their
                // defaults.
                nStyle        = (int)aRegKey.GetValue(REGVAL_STYLE, nStyle);
                nInterval     = (int)aRegKey.GetValue(REGVAL_INTERVAL, nInterval);
                nSize         = (int)aRegKey.GetValue(REGVAL_SIZE, nSize);
                aRegKey.Close();
            }
        }
        catch
        {
        }

        // show result of configuration access
        m_aTanBeamer.Style = (FinTanBeamerStyle)nStyle;

        // The label shows the rate derived from the interval, so both are set together.
        _UpdateInterval(nInterval);

        _UpdateTanBeamer(nSize);
        ResumeLayout();

        // Handlers are attached only after the initial setup, so setting the track bar during
        // construction does not call back into the form.
        m_aTanBeamerPanel.Resize += new EventHandler(TanBeamerPanel_Resize);
        m_aTrackBar.ValueChanged += new EventHandler(TrackBar_ValueChanged);
        m_aRotateButton.Click    += new EventHandler(RotateButton_Click);
        m_aIntervalButton.Click  += new EventHandler(IntervalButton_Click);
    }

    public FinChallengeHHDUC ChallengeHHDUC
    {
        get { return m_aTanBeamer.ChallengeHHDUC; }

        set { m_aTanBeamer.ChallengeHHDUC = value; }
    }

    protected override void OnDeactivate(EventArgs e)
    {
        try
        {
            // CreateSubKey opens the key or creates it, so settings are saved even on first use;
            // any registry error is ignored and deactivation continues.
            Microsoft.Win32.RegistryKey aRegKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(REGKEY_SUBFINTS);
            if (aRegKey != null)
            {
                aRegKey.SetValue(REGVAL_STYLE, (int)m_aTanBeamer.Style);
                aRegKey.SetValue(REGVAL_INTERVAL, m_aTanBeamer.Interval);
                // The track bar value is the clamped length last applied by _UpdateTanBeamer.
                aRegKey.SetValue(REGVAL_SIZE, m_aTrackBar.Value);
                aRegKey.Close();
            }
        }
        catch
        {
        }

        base.OnDeactivate(e);
    }

    private void TanBeamerPanel_Resize(object sender, EventArgs e)
    {
        _UpdateTanBeamer(m_aTrackBar.Value);
    }

    private void TrackBar_ValueChanged(object sender, EventArgs e)
    {
        _UpdateTanBeamer(m_aTrackBar.Value);
    }

    private void RotateButton_Click(object sender, EventArgs e)
    {
        FinTanBeamerStyle nStyle;
        switch (m_aTanBeamer.Style)
        {
            // The cycle is Horizontal, then right-handed, then left-handed, then back to
            // Horizontal; Tangram or any other value goes to Horizontal.
            case FinTanBeamerStyle.Horizontal:
                nStyle = FinTanBeamerStyle.VerticalRightHanded;
                break;
            case FinTanBeamerStyle.VerticalRightHanded:
                nStyle = FinTanBeamerStyle.VerticalLeftHanded;
                break;
            case FinTanBeamerStyle.VerticalLeftHanded:
                nStyle = FinTanBeamerStyle.Horizontal;
                break;
            default:
                nStyle = FinTanBeamerStyle.Horizontal;
                break;
        }
        m_aTanBeamer.Style = nStyle;
        // The control's bounds depend on the style, so it is re-laid out with the current length.
        _UpdateTanBeamer(m_aTrackBar.Value);
    }

    private void IntervalButton_Click(object sender, EventArgs e)
    {
        int nInterval;

        // rotate between 20 Hz, 10 Hz and 40 Hz
        if (m_aTanBeamer.Interval >= 100)
            nInterval =  25;
        else
            if (m_aTanBeamer.Interval >= 50)
                nInterval = 100;
            else
                nInterval = 50;

        _UpdateInterval(nInterval);
    }

    private void _UpdateTanBeamer(int nSize)
    {
        int nMinSize = 80;
        // The usable length is the larger panel side less 8 pixels of margin on each side. For a
        // 380 × 320 panel this is 364, so the default 181 is kept and a stored 500 is cut to 364;
        // 80 is the floor.
        int nMaxSize = Math.Max(m_aTanBeamerPanel.Width - 16, m_aTanBeamerPanel.Height - 16);

        if (nSize > nMaxSize)
            nSize = nMaxSize;

        if (nSize < nMinSize)
            nSize = nMinSize;

        m_aTrackBar.Minimum = nMinSize;
        m_aTrackBar.Maximum = nMaxSize;
        // Setting the value here can raise ValueChanged, which calls back with the already clamped
        // length, so the second pass changes nothing.
        m_aTrackBar.Value = nSize;

        switch (m_aTanBeamer.Style)
        {
            default:
                break;

            case FinTanBeamerStyle.Horizontal:
            case FinTanBeamerStyle.Tangram:
                // The graphic is always 100 pixels thick: horizontal styles are centred across the
                // panel 8 pixels below its top, and vertical ones are centred top to bottom 8
                // pixels from the left or right edge.
                m_aTanBeamer.Bounds  = new Rectangle((m_aTanBeamerPanel.Width - nSize) / 2, 8, nSize, 100);
                break;

            case FinTanBeamerStyle.VerticalRightHanded:
                m_aTanBeamer.Bounds  = new Rectangle(8, (m_aTanBeamerPanel.Height - nSize) / 2, 100, nSize);
                break;

            case FinTanBeamerStyle.VerticalLeftHanded:
                m_aTanBeamer.Bounds  = new Rectangle(m_aTanBeamerPanel.Width - 8 - 100, (m_aTanBeamerPanel.Height - nSize) / 2, 100, nSize);
                break;
        }
    }

    private void _UpdateInterval(int nInterval)
    {
        m_aTanBeamer.Interval = nInterval;
        // Integer division: 25 ms shows 40 Hz, 50 ms 20 Hz, 100 ms 10 Hz.
        m_aIntervalLabel.Text = string.Format("{0} Hz", 1000 / nInterval);
    }
}
