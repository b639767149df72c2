// Stand-in for Aspose.Words.Drawing: a picture in a .docx (an inline or anchored drawing). Its image can be replaced;
// its size is given in points, as the model gives it.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using WP = DocumentFormat.OpenXml.Drawing.Wordprocessing;

namespace Aspose.Words.Drawing
{
    /// <summary>
    /// Shape and ImageData read and write a run's DrawingML in place. Size and names come from the
    /// first extent and doc properties below the run. ImageData follows the first blip's
    /// relationship id to its image part.
    /// </summary>
    public enum WrapType { None, Inline, TopBottom, Square, Tight, Through }

    public class ImageSize
    {
        internal ImageSize(int width, int height)
        {
            WidthPixels = width;
            HeightPixels = height;
        }

        public int WidthPixels { get; }

        public int HeightPixels { get; }

        /// <summary>The size in points at 96 pixels per inch; the headers' own resolution is not read.</summary>
        public double WidthPoints => WidthPixels * 72.0 / 96;

        public double HeightPoints => HeightPixels * 72.0 / 96;
    }

    public class ImageData
    {
        private readonly Shape _shape;

        internal ImageData(Shape shape) { _shape = shape; }

        private A.Blip Blip => _shape.El.Descendants<A.Blip>().FirstOrDefault();

        public bool HasImage => Blip?.Embed?.Value != null;

        /// <summary>The pixel size read from a PNG, GIF or JPEG header; 0 x 0 for other images.</summary>
        public ImageSize ImageSize
        {
            get
            {
                var embed = Blip?.Embed?.Value;
                if (embed == null || _shape.Doc.Package.MainDocumentPart.GetPartById(embed) is not ImagePart part)
                    return new ImageSize(0, 0);
                using var stream = part.GetStream();
                using var data = new MemoryStream();
                stream.CopyTo(data);
                return ReadSize(data.ToArray());
            }
        }

        internal static ImageSize ReadSize(byte[] b)
        {
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 0x50)
                return new ImageSize(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
            if (b.Length > 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
                return new ImageSize(b[6] | b[7] << 8, b[8] | b[9] << 8);
            if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    var marker = b[i + 1];
                    var length = b[i + 2] << 8 | b[i + 3];
                    if (marker is >= 0xC0 and <= 0xCF and not 0xC4 and not 0xC8 and not 0xCC)
                        return new ImageSize(b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
                    i += 2 + length;
                }
            }
            return new ImageSize(0, 0);
        }

        /// <summary>Puts the image into the package and points the picture at it.</summary>
        public void SetImage(Stream stream)
        {
            using var data = new MemoryStream();
            stream.CopyTo(data);
            var bytes = data.ToArray();
            // Anything that is not PNG or GIF by its first byte is stored as a JPEG part, whereas
            // Aspose.Words takes the format from the image data itself.
            var type = bytes.Length > 1 && bytes[0] == 0x89 ? ImagePartType.Png : bytes.Length > 1 && bytes[0] == 'G' ? ImagePartType.Gif : ImagePartType.Jpeg;
            var main = _shape.Doc.Package.MainDocumentPart;
            var part = main.AddImagePart(type);
            using (var target = part.GetStream(FileMode.Create))
                target.Write(bytes, 0, bytes.Length);
            var blip = Blip;
            if (blip != null)
                blip.Embed = main.GetIdOfPart(part);
        }
    }

    public class Shape : Node
    {
        private const double EmuPerPoint = 12700;

        internal Shape(Document doc, W.Run element) : base(doc, element) { }

        /// <summary>
        /// Only a run holding a DrawingML drawing counts as a shape here, whereas Aspose.Words also
        /// reads VML pictures as Shape nodes.
        /// </summary>
        internal static bool IsShapeRun(W.Run run) => run.GetFirstChild<W.Drawing>() != null;

        public override NodeType NodeType => NodeType.Shape;

        private WP.Extent Extent => El.Descendants<WP.Extent>().FirstOrDefault();

        private WP.DocProperties Properties => El.Descendants<WP.DocProperties>().FirstOrDefault();

        public ImageData ImageData => new(this);

        public bool HasImage => ImageData.HasImage;

        public bool AspectRatioLocked { get; set; } = true;

        public double Width
        {
            get => (Extent?.Cx?.Value ?? 0) / EmuPerPoint;
            set
            {
                if (Extent != null) Extent.Cx = (long)(value * EmuPerPoint);
                foreach (var ext in El.Descendants<A.Extents>()) ext.Cx = (long)(value * EmuPerPoint);
            }
        }

        public double Height
        {
            get => (Extent?.Cy?.Value ?? 0) / EmuPerPoint;
            set
            {
                if (Extent != null) Extent.Cy = (long)(value * EmuPerPoint);
                foreach (var ext in El.Descendants<A.Extents>()) ext.Cy = (long)(value * EmuPerPoint);
            }
        }

        public string AlternativeText
        {
            get => Properties?.Description?.Value ?? "";
            set { if (Properties != null) Properties.Description = value; }
        }

        public string Title
        {
            get => Properties?.Title?.Value ?? "";
            set { if (Properties != null) Properties.Title = value; }
        }

        public string Name
        {
            get => Properties?.Name?.Value ?? "";
            set { if (Properties != null) Properties.Name = value; }
        }

        /// <summary>An anchored picture is kept where it is; the wrap kind is remembered only.</summary>
        public WrapType WrapType { get; set; } = WrapType.Inline;
    }
}
