// Stand-in for Aspose.Imaging: an image loaded from a stream, resized proportionally and saved as JPEG with
// SkiaSharp. The JPEG comment and resolution are kept as options only (SkiaSharp's encoder writes neither), and
// the encoder writes baseline JPEG.
using System;
using System.IO;
using SkiaSharp;

namespace Aspose.Imaging
{
    public class License
    {
        /// <summary>The licence check stays in force: this stand-in knows no valid key.</summary>
        public void SetLicense(Stream stream) => throw new InvalidOperationException("Aspose.Imaging: the licence is not valid.");

        public void SetLicense(string licenseName) => throw new InvalidOperationException("Aspose.Imaging: the licence is not valid.");
    }

    public enum ResizeType { NearestNeighbourResample, LeftTopToLeftTop, HighQualityResample, LanczosResample, BilinearResample }

    public class ResolutionSetting
    {
        public ResolutionSetting(double horizontalResolution, double verticalResolution)
        {
            HorizontalResolution = horizontalResolution;
            VerticalResolution = verticalResolution;
        }

        public double HorizontalResolution { get; }

        public double VerticalResolution { get; }
    }

    public abstract class ImageOptionsBase
    {
        public ResolutionSetting ResolutionSettings { get; set; }
    }

    public class Image : IDisposable
    {
        private SKBitmap _bitmap;

        private Image(SKBitmap bitmap) { _bitmap = bitmap; }

        public static Image Load(Stream stream)
        {
            var bitmap = SKBitmap.Decode(stream) ?? throw new ArgumentException("The stream holds no image that can be read.");
            return new Image(bitmap);
        }

        public static Image Load(string filePath)
        {
            using var stream = File.OpenRead(filePath);
            return Load(stream);
        }

        public int Width => _bitmap.Width;

        public int Height => _bitmap.Height;

        private void Resize(int width, int height, ResizeType type)
        {
            // Every resize type other than nearest neighbour uses the same Mitchell cubic filter,
            // so Lanczos and bilinear are not told apart. LeftTopToLeftTop also scales the image
            // here, whereas Aspose.Imaging keeps the pixels anchored at the top left and crops or
            // pads.
            var sampling = type == ResizeType.NearestNeighbourResample
                ? new SKSamplingOptions(SKFilterMode.Nearest)
                : new SKSamplingOptions(SKCubicResampler.Mitchell);
            var resized = _bitmap.Resize(new SKImageInfo(Math.Max(1, width), Math.Max(1, height)), sampling);
            _bitmap.Dispose();
            _bitmap = resized;
        }

        public void ResizeHeightProportionally(int newHeight, ResizeType resizeType)
            => Resize((int)Math.Round(Width * (double)newHeight / Height), newHeight, resizeType);

        public void ResizeWidthProportionally(int newWidth, ResizeType resizeType)
            => Resize(newWidth, (int)Math.Round(Height * (double)newWidth / Width), resizeType);

        public void Save(Stream stream, ImageOptionsBase options)
        {
            var quality = options is ImageOptions.JpegOptions jpeg ? jpeg.Quality : 100;
            using var image = SKImage.FromBitmap(_bitmap);
            using var data = image.Encode(SKEncodedImageFormat.Jpeg, quality);
            data.SaveTo(stream);
        }

        public void Dispose() => _bitmap?.Dispose();
    }
}

namespace Aspose.Imaging.FileFormats.Jpeg
{
    public enum JpegCompressionMode { Baseline, Progressive, Lossless, JpegLs }
}

namespace Aspose.Imaging.ImageOptions
{
    using Aspose.Imaging.FileFormats.Jpeg;

    public class JpegOptions : ImageOptionsBase
    {
        public JpegCompressionMode CompressionType { get; set; }

        public int Quality { get; set; } = 75;

        public string Comment { get; set; }
    }
}
