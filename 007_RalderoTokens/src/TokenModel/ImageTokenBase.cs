/*
 * Base for tokens that hold raw image bytes, output them as Base64 text and can be scaled through
 * two string parameters. Scaling decodes the bytes with WPF imaging, applies a scale transform,
 * re-encodes the result as JPEG at quality 100 and wraps it in a new ImageToken, leaving this
 * token's bytes unchanged. If neither parameter parses as an integer, a new token sharing the same
 * byte array is returned.
 */
using Raldero.Tokens.Attributes;

using System.Windows.Media.Imaging;

using Raldero.Types.Attributes;
using System.Runtime.Versioning;
using System.IO;
using System.Windows.Media;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Bild", "Bilder", "Bild")]
    public abstract class ImageTokenBase : TokenBase, IStringParameter2<ImageToken>
    {
        /// <summary>Die Binärkopie des Bildes, je nach Einsatzkontext entweder PNG oder JPEG. Man kann das Format natürlich auch selbst verändern, wenn man per Code macht.</summary>
        protected internal byte[] Data;

        [DontShowInReport]
        public override string PrimaryTokenname => "BildBase";

        [DontShowInReport]
        public override bool IsRootToken => false;

        protected ImageTokenBase(Tokenizer Tokenizer) : base(Tokenizer)
        { }

        protected ImageTokenBase(Tokenizer Tokenizer, byte[] imageBytes) : this(Tokenizer)
        {
            Data = imageBytes;
        }

        public ImageToken GetValue(string Width, string Height)
        {
            // The non-short-circuit | makes both TryParse calls run, so width and height are both
            // assigned, and a side that fails to parse is 0 and counts as not given. If both
            // values end up zero or below, ScaleBitmap throws.
            if (int.TryParse(Width, out int width) | int.TryParse(Height, out int height))
            {
                BitmapSource source = LoadBitmapSource(Data);
                ScaleBitmap(ref source, width, height);    // source wird als ref gesetzt, so dass daraus hinterher wieder ein ByteArray gemacht werden kann
                return new ImageToken(Tokenizer, BitmapSourceToJpegBytes(source, 100));
            }
            else
                return new ImageToken(Tokenizer, Data);
        }

        public override string ToString()
        {
            // With no bytes, the text is null rather than an empty string.
            if (Data == null)
                return null;
            return Convert.ToBase64String(Data);
        }

        public object GetValue()
            => ToString();

        private static BitmapSource LoadBitmapSource(byte[] imageBytes)
        {
            using var ms = new MemoryStream(imageBytes);
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            // OnLoad reads the whole stream during EndInit. This is needed because the
            // MemoryStream is disposed when the method returns.
            bitmap.CacheOption = BitmapCacheOption.OnLoad; // Kopie der Datei in den Speicher
            bitmap.StreamSource = ms;
            bitmap.EndInit();
            bitmap.Freeze(); // Für Threadsicherheit und Speicheroptimierung
            return bitmap;
        }

        private void ScaleBitmap(ref BitmapSource Source, int newWidth, int newHeight)
        {
            var transform = new ScaleTransform();
            if (newWidth > 0 && newHeight <= 0)
            {   // Breite numerisch angegeben -> Skalierung (heruasfinden und) gleich
                // With only a width given, 200 for an image 400 wide gives ScaleX 0.5 and the same
                // ScaleY, which keeps the aspect ratio. The division is floating point because
                // Source.Width is a double.
                transform.ScaleX = newWidth / Source.Width;
                transform.ScaleY = transform.ScaleX;
            }
            else if (newHeight > 0 && newWidth <= 0)
            {   // Höhe numerisch angegeben -> Skalierung (heruasfinden und) gleich
                transform.ScaleY = newHeight / Source.Height;
                transform.ScaleX = transform.ScaleY;
            }
            else if (newHeight > 0 && newWidth > 0)
            {   // bei Wunsch absolut skaliert
                transform.ScaleX = newWidth / Source.Width;
                transform.ScaleY = newHeight / Source.Height;
            }
            else
                throw new ArgumentException("Mindestens eine Zielgröße muss angegeben sein.");

            var src = new TransformedBitmap(Source, transform);
            // The transformed bitmap is wrapped in a BitmapFrame and handed back through the ref
            // parameter for JPEG encoding.
            Source = BitmapFrame.Create(src);
        }

        private byte[] BitmapSourceToJpegBytes(BitmapSource bitmap, int quality = 90)
        {
            if (bitmap == null) throw new ArgumentNullException(nameof(bitmap));

            var encoder = new JpegBitmapEncoder();
            encoder.QualityLevel = Math.Clamp(quality, 0, 100);
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            using var ms = new MemoryStream();
            encoder.Save(ms);
            return ms.ToArray();
        }

    }
}
