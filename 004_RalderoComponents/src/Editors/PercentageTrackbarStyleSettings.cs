/*
 * Trackbar style settings that carry two display texts; TrackBarEdit switches into percentage mode
 * whenever settings of this type are assigned.
 */
using DevExpress.Xpf.Editors;
using System.Windows;

namespace Raldero.Components.Editors
{
    public class PercentageTrackbarStyleSettings : TrackBarStyleSettings
    {
        /// <summary>
        /// This is the default text when ProgressText is not set; any string, including null, may
        /// replace it.
        /// </summary>
        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register(nameof(ProgressText), typeof(string), typeof(PercentageTrackbarStyleSettings), new PropertyMetadata("Aktueller Fortschritt"));

        public string ProgressText
        {
            get => (string)GetValue(ProgressTextProperty);
            set => SetValue(ProgressTextProperty, value);
        }

        /// <summary>
        /// Follows the same pattern as ProgressText, for the target text.
        /// </summary>
        public static readonly DependencyProperty TargetTextProperty = DependencyProperty.Register(nameof(TargetText), typeof(string), typeof(PercentageTrackbarStyleSettings), new PropertyMetadata("Ziel erreicht"));

        public string TargetText
        {
            get => (string)GetValue(TargetTextProperty);
            set => SetValue(TargetTextProperty, value);
        }
    }
}
