/*
 * Static WPF bitmap operations: rotating and flipping return a new BitmapFrame, cropping and
 * scaling replace the caller's bitmap through a ref parameter, and brightness and contrast are
 * applied by rewriting raw pixel bytes. Each result is wrapped in a BitmapFrame, which is the form
 * ImageControl stores in EditValue.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Raldero.Components.Imaging;

public static class ImageHelper
{
    /// <summary>
    /// Angle is in degrees, and ImageControl passes 90; the transformed result is cloned before
    /// being wrapped.
    /// </summary>
    public static BitmapFrame Rotate(BitmapSource Source, double Angle)
    {
        TransformedBitmap b = new();
        b.BeginInit();
        b.Source = Source;
        b.Transform = new RotateTransform(Angle);
        b.EndInit();

        return BitmapFrame.Create(b.Clone());
    }

    public static BitmapFrame Flip(BitmapSource Source, FlipAxis Axis)
    {
        TransformedBitmap b = new();
        // Vertical negates X, mirroring the image left to right about its vertical axis; every
        // other value, Horizontal included, negates Y and mirrors top to bottom.
        Matrix FlipMatrix = Axis switch
        {
            FlipAxis.Vertical => new Matrix(-1, 0, 0, 1, 0, 0),
            _ => new Matrix(1, 0, 0, -1, 0, 0)
        };
        b.BeginInit();
        b.Source = Source;
        b.Transform = new MatrixTransform(FlipMatrix);
        b.EndInit();

        return BitmapFrame.Create(b);
    }

    /// <summary>
    /// CropRect is in pixels and must lie inside Source; Source is replaced by a frame of that
    /// region.
    /// </summary>
    public static void Crop(ref BitmapSource Source, Int32Rect CropRect)
    {
        CroppedBitmap croppedBitmap = new(Source, CropRect);
                
        Source = BitmapFrame.Create(croppedBitmap);
    }

    /// <summary>
    /// A positive width or height alone scales both axes by one factor, keeping the aspect ratio;
    /// both positive scale each axis separately; neither positive throws. Factors use Width and
    /// Height in device-independent units, so an 800-unit-wide image with newWidth 200 gets 0.25.
    /// </summary>
    public static void Scale(ref BitmapSource Source, int newWidth, int newHeight)
    {
        ScaleTransform scaleTransform = new();

        if (newWidth > 0 && newHeight <= 0)
        {
            scaleTransform.ScaleX = newWidth / ((BitmapSource)Source).Width;
            scaleTransform.ScaleY = scaleTransform.ScaleX;
        }
        else if (newHeight > 0 && newWidth <= 0)
        {
            scaleTransform.ScaleY = newHeight / ((BitmapSource)Source).Height;
            scaleTransform.ScaleX = scaleTransform.ScaleY;
        }
        else if (newHeight > 0 && newWidth > 0)
        {
            scaleTransform.ScaleX = newWidth / ((BitmapSource)Source).Width;
            scaleTransform.ScaleY = newHeight / ((BitmapSource)Source).Height;
        }
        else
        {
            throw new ArgumentException("Mindestens eine Zielgröße muss angegeben sein.");
        }

        TransformedBitmap transformedBitmap = new(Source, scaleTransform);
        Source = BitmapFrame.Create(transformedBitmap);
    }

    public static BitmapFrame SetBrightnessContrast(BitmapFrame Source, double BrightnessValue, double ContrastValue)
    {
        // Position aller Bytes berechnen
        int height = Source.PixelHeight;
        int width = Source.PixelWidth;
        // Bytes per row, rounded up to whole bytes: 101 pixels at 24 bits give (2424 + 7) / 8 =
        // 303.
        int stride = Convert.ToInt32(((width * ((BitmapSource)Source).Format.BitsPerPixel) + 7) / 8);
        int bytelength = Convert.ToInt32(height * stride);

        // Pixel sammeln
        byte[] pixelsrc = new byte[bytelength + 1];
        ((BitmapSource)Source).CopyPixels(pixelsrc, stride, 0);
        byte[] pixeldest = new byte[bytelength + 1];

        // Helligkeit
        double b = BrightnessValue * 2.55;

        // Kontrast
        double c = 0;
        // Contrast becomes a factor around the midpoint 127.5: 0 gives 1, negative values shrink
        // it linearly (-127.5 gives 0.5), positive values grow it exponentially (255 gives 2^7 =
        // 128). Brightness is scaled by 2.55, so 100 adds 255.
        if (ContrastValue == 0)
        {
            c = 1;
        }
        else if (ContrastValue < 0)
        {
            c = ((ContrastValue + 255) / 255);
        }
        else
        {
            c = Math.Pow(2, (7 * ContrastValue) / 255);
        }

        // Pixel durchlaufen
        for (int i = 0; i < bytelength; i++)
            pixeldest[i] = (byte)Math.Min(255, Math.Max(0, (double)(pixelsrc[i] - 127.5) * c + 127.5 + b));

        // In Bild schreiben
        WriteableBitmap writeableBitmap = new(Source);
        // Each byte written here went through (value - 127.5) * c + 127.5 + b clamped to 0..255;
        // for example 200 with c 2 and b 0 gives 272.5, stored as 255. The WriteableBitmap starts
        // from Source, so only its pixels change.
        writeableBitmap.WritePixels(new Int32Rect(0, 0, width, height), pixeldest, stride, 0, 0);
        return BitmapFrame.Create(writeableBitmap);
    }
}

