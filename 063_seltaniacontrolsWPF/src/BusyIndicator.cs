/*
 * WPF content control with no visuals of its own: the static constructor points the default style
 * key at this type, so the theme's style supplies the template, and the dependency properties are
 * the values that template can bind. Callers switch IsBusy, or use SetBusy to set the message in
 * the same call; ProgressValue, AllowCancel and ButtonTemplate are only stored here for the
 * template to use.
 */
using System.Windows;
using System.Windows.Controls;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Covers its content while IsBusy is set, showing BusyContent and ProgressValue; with
    /// AllowCancel the ButtonTemplate (a cancel button) is shown as well.
    /// </summary>
    public class BusyIndicator : ContentControl
    {
        /// <summary>
        /// These are registered as dependency properties so that bindings and the template see
        /// changes; the defaults of false, null and 0 leave a new control idle with no message.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));
        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register(nameof(BusyContent), typeof(object), typeof(BusyIndicator), new PropertyMetadata(null));
        public static readonly DependencyProperty ProgressValueProperty =
            DependencyProperty.Register(nameof(ProgressValue), typeof(double), typeof(BusyIndicator), new PropertyMetadata(0d));
        public static readonly DependencyProperty AllowCancelProperty =
            DependencyProperty.Register(nameof(AllowCancel), typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));
        public static readonly DependencyProperty ButtonTemplateProperty =
            DependencyProperty.Register(nameof(ButtonTemplate), typeof(DataTemplate), typeof(BusyIndicator), new PropertyMetadata(null));

        /// <summary>
        /// Without this override the control would keep ContentControl's default style, and this
        /// type's own template would never be applied.
        /// </summary>
        static BusyIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BusyIndicator), new FrameworkPropertyMetadata(typeof(BusyIndicator)));
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }

        /// <summary>
        /// BusyContent is set before IsBusy, so the message is already in place when the busy state
        /// turns on.
        /// </summary>
        public void SetBusy(object busyContent, bool isBusy) { BusyContent = busyContent; IsBusy = isBusy; }

        public object BusyContent { get => GetValue(BusyContentProperty); set => SetValue(BusyContentProperty, value); }

        public double ProgressValue { get => (double)GetValue(ProgressValueProperty); set => SetValue(ProgressValueProperty, value); }

        public bool AllowCancel { get => (bool)GetValue(AllowCancelProperty); set => SetValue(AllowCancelProperty, value); }

        public DataTemplate ButtonTemplate { get => (DataTemplate)GetValue(ButtonTemplateProperty); set => SetValue(ButtonTemplateProperty, value); }
    }
}
