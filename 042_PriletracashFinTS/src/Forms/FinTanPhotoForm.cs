/*
 * Shows a photo-TAN image decoded from a byte buffer in a small tool window that resizes itself to
 * fit the image. The constructor builds a 160 by 160 client area with a white picture box inset by
 * a 16-pixel margin. SetImageData then replaces the image and fits both the box and the window to
 * it.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Priletra.cash.FinTS.Forms
{
    /// <summary>
    /// Derived from <c>Form</c>, displays an image with FinTAN.
    /// </summary>
    public class FinTanPhotoForm : FormBase
    {
        private const int MARGIN = 16, WIDTH = 160, HEIGHT = 160;

        private PictureBox m_aPictureBox;

        public FinTanPhotoForm()
        {
            m_aPictureBox = new PictureBox();

            SuspendLayout();

            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = new SizeF(96, 96);

            BackColor = FinUI.FormFillColor;

            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;

            Text = "Photo-TAN-Verfahren";
            SizeGripStyle = SizeGripStyle.Show;

            ClientSize = new Size(WIDTH, HEIGHT);
            MinimumSize = Size;
            StartPosition = FormStartPosition.Manual;

            m_aPictureBox.BackColor = Color.White;
            // Before any image is set, the box is 128 by 128 and follows the form's edges through
            // its anchors.
            m_aPictureBox.Bounds = new Rectangle(MARGIN, MARGIN, WIDTH - 2 * MARGIN,
                HEIGHT - 2 * MARGIN);
            m_aPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
                | AnchorStyles.Left | AnchorStyles.Right;
            m_aPictureBox.Parent = this;

            ResumeLayout();
        }

        /// <summary>
        /// Sets the images data.
        /// </summary>
        /// <param name="vbImageData">Image buffer data</param>
        /// <returns>Bool image loaded</returns>
        public bool SetImageData(byte[] vbImageData)
        {
            try
            {
                // The stream is left open because an image loaded with Image.FromStream needs its
                // stream for its lifetime. Null or undecodable data throws, which makes the method
                // return false and keeps the image already shown.
                Image aImage = Image.FromStream(new MemoryStream(vbImageData, false));

                m_aPictureBox.Image = aImage;
                m_aPictureBox.Bounds = new Rectangle(MARGIN, MARGIN, aImage.Width, aImage.Height);

                // The client area is the image plus the margin on each side; for example, a 200 by
                // 200 image gives 232 by 232.
                ClientSize = new Size(2 * MARGIN + aImage.Width, 2 * MARGIN + aImage.Height);

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
