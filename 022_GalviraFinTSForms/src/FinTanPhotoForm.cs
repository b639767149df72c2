/*
 * Shows a photo-TAN image in a small tool window. It starts as a 160 × 160 client area with a
 * white 128 × 128 placeholder inset 16 pixels. SetImageData decodes the image bytes, shows the
 * image at its own pixel size and resizes the window around it.
 */
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace Galvira.FinTS.Forms;

public class FinTanPhotoForm : Form
{
    private const int     MARGIN = 16;
    private const int     WIDTH  = 160;
    private const int     HEIGHT = 160;
    private PictureBox    m_aPictureBox;

    public FinTanPhotoForm()
    {
        m_aPictureBox = new PictureBox();

        SuspendLayout();
        AutoScaleMode       = AutoScaleMode.Dpi;
        AutoScaleDimensions = new SizeF(96, 96);
        BackColor           = FinUI.FormFillColor;
        FormBorderStyle     = FormBorderStyle.SizableToolWindow;
        ControlBox          = false;
        ShowInTaskbar       = false;
        Text                = "Photo-TAN-Verfahren";
        SizeGripStyle       = SizeGripStyle.Show;
        ClientSize          = new Size(WIDTH, HEIGHT);
        // The initial size becomes the minimum, so a smaller image leaves the window at this size.
        MinimumSize         = Size;
        StartPosition       = FormStartPosition.Manual;

        m_aPictureBox.BackColor = Color.White;
        m_aPictureBox.Bounds  = new Rectangle(MARGIN, MARGIN, WIDTH - 2*MARGIN, HEIGHT - 2*MARGIN);
        m_aPictureBox.Anchor  = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
        m_aPictureBox.Parent  = this;

        ResumeLayout();
    }

    public bool SetImageData(byte[] vbImageData)
    {
        try
        {
            // Decoding failures and null data both throw; the catch turns them into false and
            // leaves the previous image displayed.
            Image aImage = Image.FromStream(new MemoryStream(vbImageData, false));

            m_aPictureBox.Image = aImage;
            m_aPictureBox.Bounds = new Rectangle(MARGIN, MARGIN, aImage.Width, aImage.Height);

            // The window grows by the margin on each side, e.g. a 200 × 200 image gives a 232 ×
            // 232 client area.
            ClientSize = new Size(aImage.Width + 2*MARGIN, aImage.Height + 2*MARGIN);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
