/*
 * Builds a horizontal LinearGradientBrush for a process. A narrow coloured marker shows the
 * status, and a gray bar's length reflects how many work steps are neither created nor active.
 * GetBrush keeps the last four inputs and the resulting brush, returning the cached brush when all
 * inputs repeat, so one instance caches only the most recent result. Colours pass through
 * ThemedColorConverter to follow the current theme.
 */
using Raldero.Components.WPF;
using Raldero.Infrastructure.Theming;
using Priletra.life.Classes.ValueConverter;
using System;
using System.Windows;
using System.Windows.Media;

namespace Priletra.life.Content.Seltania.Vorgänge.Models
{
    internal class StatusBrushData
    {
        /// <summary>
        /// Status ids read by the length switch in GetBrush. The colour switch there uses the
        /// matching literals 1 to 5.
        /// </summary>
        public const int VorgangAngelegt = 1;
        public const int VorgangInBearbeitung = 2;
        public const int VorgangAbgebrochen = 3;
        public const int VorgangErledigt = 4;
        public const int VorgangPausiert = 5;

        public int LastWorkstepCount { get; set; }
        public int CreatedWorksteps { get; set; }
        public int ActiveWorksteps { get; set; }
        public int LastStatusId { get; set; }
        public LinearGradientBrush LastBrush { get; set; }



        public LinearGradientBrush GetBrush(int worksteps, int createdworksteps, int activeworksteps, int statusid)
        {
            // The cache hit also requires LastBrush, so a first call whose inputs are all zero
            // still builds a brush.
            if (worksteps == LastWorkstepCount && CreatedWorksteps == createdworksteps && activeworksteps == ActiveWorksteps && statusid == LastStatusId && LastBrush is not null)
                return LastBrush;

            LastWorkstepCount = worksteps;
            CreatedWorksteps = createdworksteps;
            ActiveWorksteps = activeworksteps;
            LastStatusId = statusid;

            double radiusinPercent;
            var Radiuses = new double[3] { 0, 50, 100 };
            {
                // With no work steps the length depends on the status alone: 0 for Angelegt, 15
                // for InBearbeitung and 100 for any other id.
                if (LastWorkstepCount == 0)
                {
                    var LastStatusBrush = LastStatusId switch
                    {
                        VorgangAngelegt => 0,
                        VorgangInBearbeitung => 15,
                        _ => 100
                    };
                    radiusinPercent = LastStatusBrush;
                }
                else
                {
                    // A weighted average in double arithmetic. Created steps weigh 0, active ones
                    // 50 and the rest 100. For example, 4 steps with 1 created and 2 active give 0
                    // + 25 + 25 = 50.
                    radiusinPercent = (CreatedWorksteps * Radiuses[0] / LastWorkstepCount) +
                                      (ActiveWorksteps * Radiuses[1] / LastWorkstepCount) +
                                      ((LastWorkstepCount - CreatedWorksteps - ActiveWorksteps) * Radiuses[2] /
                                       LastWorkstepCount);
                }
            }

            var radiusinversed = radiusinPercent / 100;

            // This themed gray serves both as the bar colour and as the status colour for
            // Abgebrochen.
            var XamlGainsboro = (Color)ThemedColorConverter.Instance.Convert(Colors.Gainsboro, typeof(Color), null!, null!);
            Color xamlbrushcolor;
            // An unknown status id gives a transparent marker.
            var BrushXaml = LastStatusId switch
            {
                1 => (Color)ThemedColorConverter.Instance.Convert(Color.FromRgb(225, 32, 38), typeof(Color), null!, null!),
                2 => (Color)ThemedColorConverter.Instance.Convert(Color.FromRgb(246, 146, 30), typeof(Color), null!, null!),
                3 => XamlGainsboro,
                4 => (Color)ThemedColorConverter.Instance.Convert(Color.FromRgb(111, 189, 69), typeof(Color), null!, null!),
                5 => (Color)ThemedColorConverter.Instance.Convert(Color.FromRgb(255, 240, 0), typeof(Color), null!, null!),
                _ => Colors.Transparent
            };
            xamlbrushcolor = BrushXaml;

            // The gray band starts at 0.12, so 0 maps its end to 0.12 and the band has no width.
            // Otherwise the fraction is divided by 0.88: 0.5 gives about 0.568, and 0.88 reaches
            // the right edge.
            var hallihallo = radiusinversed == 0 ? 0.12 : radiusinversed / 0.88;

            // The layout is transparent from 0 to 0.02, status colour to 0.10, a transparent gap
            // to 0.12, then gray up to the computed end. Paired stops at equal offsets give hard
            // edges rather than blends.
            var progressbusybrush = new LinearGradientBrush
            {
                StartPoint = new Point(0, 0.5),
                EndPoint = new Point(1, 0.5),
                GradientStops =
                {
                    new GradientStop(Colors.Transparent, 0),
                    new GradientStop(Colors.Transparent, 0.02),
                    new GradientStop(xamlbrushcolor, 0.02),
                    new GradientStop(xamlbrushcolor, 0.10),
                    new GradientStop(Colors.Transparent, 0.10),
                    new GradientStop(Colors.Transparent, 0.12),
                    new GradientStop(XamlGainsboro, 0.12),
                    new GradientStop(XamlGainsboro, hallihallo),
                    new GradientStop(Colors.Transparent, hallihallo)
                }
            };
            LastBrush = progressbusybrush;
            return LastBrush;
        }
    }
}
