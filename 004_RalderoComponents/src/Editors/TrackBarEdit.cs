/*
 * A trackbar editor that switches into percentage mode when its style settings are
 * PercentageTrackbarStyleSettings. In that mode, key, wheel and mouse-down events that come from
 * an embedded text editor bypass the trackbar's own handling, so typing or clicking in the text
 * field does not move the slider.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using System.Windows;
using System.Windows.Input;

namespace Raldero.Components.Editors
{
    public class TrackBarEdit : DevExpress.Xpf.Editors.TrackBarEdit
    {
        /// <summary>
        /// Callers can only read it; StyleSettingsChanged writes it through the private key.
        /// </summary>
        private static readonly DependencyPropertyKey IsPercentagePropertyKey = DependencyProperty.RegisterReadOnly(nameof(IsPercentage), typeof(bool), typeof(TrackBarEdit), new PropertyMetadata(false));
        public static readonly DependencyProperty IsPercentageProperty = IsPercentagePropertyKey.DependencyProperty;

        public bool IsPercentage => (bool)GetValue(IsPercentageProperty);

        protected override void StyleSettingsChanged(BaseEditStyleSettings settings)
        {
            SetValue(IsPercentagePropertyKey, settings is PercentageTrackbarStyleSettings);
            base.StyleSettingsChanged(settings);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The event is not marked handled; only the base handling is skipped, so routing
            // continues.
            if (!IsPercentageInput(e.OriginalSource))
                base.OnPreviewKeyDown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!IsPercentageInput(e.OriginalSource))
                base.OnKeyDown(e);
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (!IsPercentageInput(e.OriginalSource))
                base.OnPreviewMouseWheel(e);
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (!IsPercentageInput(e.OriginalSource))
                base.OnPreviewMouseDown(e);
        }

        private bool IsPercentageInput(object source)
        {
            if (IsPercentage && source is DependencyObject element)
            {
                // True for a TextEditBase itself or for any element with one among its ancestors;
                // outside percentage mode the result is false.
                return element is TextEditBase || LayoutHelper.FindParentObject<TextEditBase>(element) != null;
            }
            return false;
        }
    }
}
