/*
 * Exposes a pixel shader loaded from Resourcen\Effects under the application base directory as a
 * frozen WPF effect over the element's own image. TryGetEffekt yields null when the file was
 * missing at type initialization; otherwise each call builds a new instance.
 */
using System;
using System.IO;
using System.Runtime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace BelveNor.HelperClasses
{
    public class DarkModeShaderEffect : ShaderEffect
    {
        private static PixelShader _pixelShader = null;

        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty(
            "Input", typeof(DarkModeShaderEffect), 0);

        static DarkModeShaderEffect()
        {
            string s = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourcen\\Effects\\DarkModeEffect.ps");
            if (File.Exists(s))
            {
                _pixelShader = new PixelShader();
                _pixelShader.UriSource = new Uri(s, UriKind.Absolute);
            }
        }

        /// <summary>
        /// Private so instances only come from TryGetEffekt.
        /// </summary>
        private DarkModeShaderEffect()
            : base()
        {
            this.PixelShader = _pixelShader;

            // Update shader constant register
            this.UpdateShaderValue(InputProperty);
            // Freezing makes the instance immutable and shareable across threads; setting Input
            // afterwards throws, so the sampler keeps its implicit-input default.
            this.Freeze();
        }

        public static DarkModeShaderEffect? TryGetEffekt()
        {
            if (_pixelShader is not null)
            {
                return new DarkModeShaderEffect();
            }
            return null;
        }

        /// dependency property
        public Brush Input
        {
            get => (Brush)GetValue(InputProperty);
            set => SetValue(InputProperty, value);
        }
    }
}
