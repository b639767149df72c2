/*
 * Applies a greyscale pixel shader, loaded from the component's Effects/ByteCode resource, to
 * whatever the effect is attached to.
 */
using System.Windows.Media.Effects;
using System.Windows.Media;
using System.Windows;

namespace Raldero.Components.Effects
{
    public class GreyscaleEffect : ShaderEffect
    {
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(GreyscaleEffect), 0);

        private static PixelShader pixelShader;

        /// <summary>
        /// Loads the shader once per process and freezes it, so every instance shares one immutable
        /// PixelShader.
        /// </summary>
        static GreyscaleEffect()
        {
            pixelShader = new PixelShader();
            pixelShader.UriSource = Global.MakePackUri("Effects/ByteCode/Greyscale.ps");
            pixelShader.Freeze();
        }

        public GreyscaleEffect()
        {
            PixelShader = pixelShader;
            // Pushes the current Input into sampler register 0 so the shader samples the element
            // from the start.
            UpdateShaderValue(InputProperty);
        }

        public Brush Input
        {
            get { return (Brush)this.GetValue(InputProperty); }
            set { this.SetValue(InputProperty, value); }
        }
    }
}
