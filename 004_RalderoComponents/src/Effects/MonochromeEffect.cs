/*
 * Applies a monochrome pixel shader that has three colour adjustment inputs. The shader is loaded
 * from a pack URI in the executing assembly and shared by every instance. RedAdjustment,
 * GreenAdjustment and BlueAdjustment are sent to shader constant registers 1, 2 and 3 through
 * PixelShaderConstantCallback. The constructor pushes the sampler value and all three defaults of
 * 0.0 once, and later changes flow through the callbacks.
 */
using System;
using System.Windows.Media.Effects;
using System.Windows.Media;
using System.Reflection;
using System.Windows;

namespace Raldero.Components.Effects
{
    public class MonochromeEffect : ShaderEffect
    {
        /// <summary>
        /// The assembly's full name is part of the URI, so the resource resolves against this
        /// assembly even when another application loads it.
        /// </summary>
        private static PixelShader _pixelShader = new PixelShader() { UriSource = new Uri(@"pack://application:,,,/" + Assembly.GetExecutingAssembly()?.ToString() + ";component/Effects/ByteCode/Monochrom.ps") };

        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(MonochromeEffect), 0);
        /// <summary>
        /// Register 1 receives this value. The green and blue properties below use registers 2 and
        /// 3.
        /// </summary>
        public static readonly DependencyProperty RedAdjustmentProperty = DependencyProperty.Register("RedAdjustment", typeof(double), typeof(MonochromeEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(1)));
        public static readonly DependencyProperty GreenAdjustmentProperty = DependencyProperty.Register("GreenAdjustment", typeof(double), typeof(MonochromeEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(2)));
        public static readonly DependencyProperty BlueAdjustmentProperty = DependencyProperty.Register("BlueAdjustment", typeof(double), typeof(MonochromeEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(3)));

        public MonochromeEffect()
        {
            PixelShader = _pixelShader;

            UpdateShaderValue(InputProperty);
            UpdateShaderValue(RedAdjustmentProperty);
            UpdateShaderValue(GreenAdjustmentProperty);
            UpdateShaderValue(BlueAdjustmentProperty);
        }

        public Brush Input
        {
            get { return (Brush)this.GetValue(InputProperty); }
            set { this.SetValue(InputProperty, value); }
        }
        public double RedAdjustment
        {
            get { return (double)GetValue(RedAdjustmentProperty); }
            set { SetValue(RedAdjustmentProperty, value); }
        }

        public double GreenAdjustment
        {
            get { return (double)GetValue(GreenAdjustmentProperty); }
            set { SetValue(GreenAdjustmentProperty, value); }
        }

        public double BlueAdjustment
        {
            get { return (double)GetValue(BlueAdjustmentProperty); }
            set { SetValue(BlueAdjustmentProperty, value); }
        }

        /// <summary>
        /// Clamps a value to the range 0 to 1. For example, 1.4 becomes 1.0, -0.2 becomes 0.0, and
        /// 0.5 is kept.
        /// </summary>
        private static object CoerceFactor(DependencyObject d, object value)
        {
            double factor = (double)value;
            if (factor < 0.0) return 0.0;
            if (factor > 1.0) return 1.0;
            return factor;
        }

        /// <summary>
        /// Clamps a value to the range -1 to 1. For example, -3 becomes -1.0.
        /// </summary>
        private static object CoerceBrightnessAdjustment(DependencyObject d, object value)
        {
            double factor = (double)value;
            if (factor < -1.0) return -1.0;
            if (factor > 1.0) return 1.0;
            return factor;
        }
    }

}
