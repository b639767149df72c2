/*
 * Wraps a compiled pixel shader file as a WPF effect that samples the element's image and a second
 * color-map brush and passes two thresholds to the shader. The shader is loaded once per process
 * from Resourcen\Effects under the application base directory. The static constructor leaves the
 * shared shader null when the file is absent, and TryGetEffekt checks that before it builds an
 * instance, so callers must handle a null effect. Private helpers map colors by nearest palette
 * match and by fixed linear shifts toward dark or light.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace BelveNor.HelperClasses
{
    public class ColorMapShaderEffect : ShaderEffect
    {
        /// <summary>
        /// Shared by all instances; stays null when the shader file does not exist at type
        /// initialization.
        /// </summary>
        private static PixelShader _pixelShader = null;

        /// <summary>
        /// Sampler register 0; WPF fills it with the rendered element when no brush is set.
        /// </summary>
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty(
            "Input", typeof(ColorMapShaderEffect), 0);

        /// <summary>
        /// Sampler register 1, the brush the shader reads as its color map.
        /// </summary>
        public static readonly DependencyProperty ColorMapProperty = RegisterPixelShaderSamplerProperty(
            "ColorMap", typeof(ColorMapShaderEffect), 1);

        /// <summary>
        /// Pushed into float constant register c0 on every change; the metadata default is 249.
        /// </summary>
        public static readonly DependencyProperty ThresholdProperty = DependencyProperty.Register(
            "Threshold",
            typeof(double),
            typeof(ColorMapShaderEffect),
            new UIPropertyMetadata(new double?(249.0), PixelShaderConstantCallback(0)));

        /// <summary>
        /// Pushed into constant register c1; default 4.
        /// </summary>
        public static readonly DependencyProperty GrayThresholdProperty = DependencyProperty.Register(
            "GrayThreshold",
            typeof(double),
            typeof(ColorMapShaderEffect),
            new UIPropertyMetadata(new double?(4.0), PixelShaderConstantCallback(1)));

        static ColorMapShaderEffect()
        {
            string s = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourcen\\Effects\\ColorMapEffect.ps");
            if (File.Exists(s))
            {
                _pixelShader = new PixelShader();
                _pixelShader.UriSource = new Uri(s, UriKind.Absolute);
            }
        }

        public static ColorMapShaderEffect? TryGetEffekt(int Steps, System.Drawing.Color[]? FixedColors = null, (System.Drawing.Color, System.Drawing.Color)[]? AlternativeColorChange = null, double Threshold = 251.0, double GrayThreshold = 4.0)
        {
            // Returns null instead of failing when the static constructor found no shader file.
            if (_pixelShader is not null)
            {
                return new ColorMapShaderEffect(Steps, FixedColors, AlternativeColorChange, Threshold, GrayThreshold);
            }
            return null;
        }

        private ColorMapShaderEffect(int Steps, System.Drawing.Color[]? FixedColors = null, (System.Drawing.Color, System.Drawing.Color)[]? AlternativeColorChange = null, double Threshold = 251.0, double GrayThreshold = 4.0)
            : base()
        {
            throw (new Exception("PixelShader " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Effects\\ColorMapEffect.ps") + " nicht gefunden!"));
        }

        /// <summary>
        /// Writes into map at pos the dark partner of the palette entry that matches color exactly,
        /// or else an inverse-distance blend of all dark partners. Each weight is (3060 / d)^2,
        /// with d the squared RGB distance: for distances 4 and 16 the weights are 585225 and
        /// 36576.5625, a 16:1 mix. With an empty palette both sums stay zero and the pixel becomes
        /// opaque black.
        /// </summary>
        private static void GetColor(System.Drawing.Bitmap map, (int X, int Y) pos, (int R, int G, int B) color, (System.Drawing.Color Color, System.Drawing.Color DarkColor)[] colors)
        {
            var gen = colors.Select(c => new { dist = Math.Pow(c.Color.R - color.R, 2) + Math.Pow(c.Color.G - color.G, 2) + Math.Pow(c.Color.B - color.B, 2), dark = c.DarkColor }).ToArray();
            var exact = gen.FirstOrDefault(x => x.dist == 0);
            if (exact != null)
            {
                map.SetPixel(pos.X, pos.Y, exact.dark);
            }
            else
            {
                var gen1 = gen.Select(c => new { dist = Math.Pow(3060 / c.dist, 2), c.dark }).ToArray();

                var mix = gen1.Aggregate((0.0, 0.0, 0.0), (agg, x) => (agg.Item1 + (x.dark.R * x.dist), agg.Item2 + (x.dark.G * x.dist), agg.Item3 + x.dark.B * x.dist));
                var n = gen1.Sum(x => x.dist);

                if (n == 0)
                    map.SetPixel(pos.X, pos.Y, System.Drawing.Color.FromArgb((int)mix.Item1, (int)mix.Item2, (int)mix.Item3));
                else
                    map.SetPixel(pos.X, pos.Y, System.Drawing.Color.FromArgb((int)(mix.Item1 / n), (int)(mix.Item2 / n), (int)(mix.Item3 / n)));
            }
        }

        /// <summary>
        /// Affine per-channel transform clamped to 0..255 with alpha kept: black maps to (218, 218,
        /// 218) and white to (38, 38, 38).
        /// </summary>
        private static System.Drawing.Color ColorShiftToDark(System.Drawing.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A,
                (byte)Math.Min(Math.Max(Math.Round(217.9979649000 + (0.4897446600 * color.R) - (1.0009204800 * color.G) - (0.1937367600 * color.B)), 0), 255),
                (byte)Math.Min(Math.Max(Math.Round(217.9979649000 - (0.5097903400 * color.R) - (0.0003364800 * color.G) - (0.1947857600 * color.B)), 0), 255),
                (byte)Math.Min(Math.Max(Math.Round(217.9979649000 - (0.5094153400 * color.R) - (1.0005394800 * color.G) + (0.8050422400 * color.B)), 0), 255)
                );
        }

        /// <summary>
        /// Same form with offset 309.26 and clamping: black maps to (255, 255, 255), and white goes
        /// negative in every channel and clamps to (0, 0, 0).
        /// </summary>
        private static System.Drawing.Color ColorShiftToLight(System.Drawing.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A,
                (byte)Math.Min(Math.Max(Math.Round(309.25531914893617 + (0.2770360292540852 * color.R) - (1.4189873342507007 * color.G) + (-0.276664319652898 * color.B)), 0), 255),
                (byte)Math.Min(Math.Max(Math.Round(309.25531914893617 - (0.7234295808804904 * color.R) - (0.41957139308421854 * color.G) + (-0.2756146506848043 * color.B)), 0), 255),
                (byte)Math.Min(Math.Max(Math.Round(309.25531914893617 - (0.7238048200254238 * color.R) - (1.4193685772219529 * color.G) + (0.7245577725978634 * color.B)), 0), 255)
                );
        }

        public Brush Input
        {
            get => (Brush)GetValue(InputProperty);
            set => SetValue(InputProperty, value);
        }

        public Brush ColorMap
        {
            get => (Brush)GetValue(ColorMapProperty);
            set => SetValue(ColorMapProperty, value);
        }

        public double Threshold
        {
            get => (double)GetValue(ThresholdProperty);
            set => SetValue(ThresholdProperty, value);
        }

        public double GrayThreshold
        {
            get => (double)GetValue(GrayThresholdProperty);
            set => SetValue(GrayThresholdProperty, value);
        }
    }
}
