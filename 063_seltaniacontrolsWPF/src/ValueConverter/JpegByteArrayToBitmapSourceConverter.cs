/*
 * Converts between image bytes and WPF bitmaps for binding: Convert decodes a byte array into a
 * frame, and ConvertBack encodes a BitmapFrame back to JPEG bytes.
 */
using System.Windows.Data;
using System.IO;
using System.Windows.Media.Imaging;
using System;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert ein bytearray in eine Bild Ressource.
	/// </summary>
	[ValueConversion(typeof(byte[]), typeof(BitmapSource))]
    public class JpegByteArrayToBitmapSourceConverter : IValueConverter
    {
        private JpegByteArrayToBitmapSourceConverter()
        {
        }
        #pragma warning disable 1591
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            byte[] bytes = value as byte[];
            // Anything that is not a byte array, including null, gives no image.
            if (bytes == null)
                return null;

            try
            {
                var ms = new MemoryStream(bytes);
                // BitmapDecoder.Create picks the decoder from the stream content, so formats other
                // than JPEG decode too; only the first frame is returned.
                var decoder = BitmapDecoder.Create(ms, BitmapCreateOptions.None, BitmapCacheOption.Default);
                return decoder.Frames[0];
            }
            catch (Exception)
            {
                // Empty or corrupt bytes make decoding throw, and a placeholder image from a
                // relative resource URI is shown instead.
                return new BitmapImage(new Uri("/Priletra.life;component/Images/unknown_user.png", UriKind.Relative));
            }
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            // Quality 80 of 100, so a round trip through ConvertBack and Convert recompresses the
            // image with loss.
            encoder.QualityLevel = 80;
            // The value must be a BitmapFrame, such as one returned by Convert; any other type
            // makes this cast throw.
            encoder.Frames.Add((BitmapFrame)value);

            MemoryStream stream = new MemoryStream();

            encoder.Save(stream);
            return stream.ToArray();
        }
        #pragma warning restore 1591

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static readonly JpegByteArrayToBitmapSourceConverter Instance = new JpegByteArrayToBitmapSourceConverter();
    }
}
