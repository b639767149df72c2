/*
 * DevExpress ButtonEdit that shows a loading-indicator button on its left side while IsLoading is
 * true. The constructor adds one LoadingIndicatorButtonInfo to Buttons and binds that button's
 * Visibility one-way to IsLoadingVisibility. Changing IsLoading runs OnIsLoadingChanged, which
 * converts the flag with ToVisibility and writes IsLoadingVisibility, and the binding then shows
 * or hides the button. IsLoadingVisibility starts as Collapsed, so the button stays hidden until
 * IsLoading is first set.
 */
using Raldero.Infrastructure.Extensions;
using Raldero.Components.Extensions;
using System.Windows;

namespace Raldero.Components.Miscellaneous
{
    public class LoadingIndicator : DevExpress.Xpf.Editors.ButtonEdit
    {
        public static readonly DependencyProperty IsLoadingVisibilityProperty =
            DependencyProperty.Register(
                nameof(IsLoadingVisibility),
                typeof(Visibility),
                typeof(LoadingIndicator),
                new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// The change callback is the only link from IsLoading to IsLoadingVisibility; without it,
        /// setting IsLoading would not affect the button.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register(
                nameof(IsLoading),
                typeof(bool),
                typeof(LoadingIndicator),
                new PropertyMetadata(false, OnIsLoadingChanged));

        public static readonly DependencyProperty ButtonMarginProperty =
            DependencyProperty.Register(
                nameof(ButtonMargin),
                typeof(Thickness),
                typeof(LoadingIndicator),
                new PropertyMetadata(new Thickness()));

        public Thickness ButtonMargin
        {
            get => (Thickness)GetValue(ButtonMarginProperty);
            set => SetValue(ButtonMarginProperty, value);
        }

        public LoadingIndicator()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes the current instance of the LoadingIndicator and prepares its internal state.
        /// </summary>
        private void Initialize()
        {
            // Runs once per instance from the constructor, so each LoadingIndicator gets exactly
            // one loading button.
            ApplyLoadingButton();
        }

        private void ApplyLoadingButton()
        {
            // IsLeft places the indicator before the text, and the empty Thickness removes the
            // button's own padding.
            DevExpress.Xpf.Editors.LoadingIndicatorButtonInfo loadingInfo = new()
            {
                IsLeft = true,
                Padding = new(),
            };

            // Source is this control rather than the DataContext, so the binding works whatever
            // the editor's DataContext is; OneWay means the button never writes back.
            System.Windows.Data.Binding visibilityBinding = new()
            {
                Path = new(nameof(IsLoadingVisibility)),
                Source = this,
                Mode = System.Windows.Data.BindingMode.OneWay
            };

            System.Windows.Data.Binding marginBinding = new()
            {
                Path = new(nameof(ButtonMargin)),
                Source = this,
                Mode = System.Windows.Data.BindingMode.OneWay
            };

            System.Windows.Data.BindingOperations.SetBinding(
                loadingInfo,
                DevExpress.Xpf.Editors.ButtonInfoBase.VisibilityProperty,
                visibilityBinding);

            // Binds ButtonMarginProperty, registered for LoadingIndicator, on the button info to
            // this control's ButtonMargin value.
            System.Windows.Data.BindingOperations.SetBinding(
                loadingInfo,
                ButtonMarginProperty,
                marginBinding);


            // Added only after both bindings are in place, so the button is already bound to the
            // current IsLoadingVisibility when it joins Buttons.
            Buttons.Add(loadingInfo);
        }

        public Visibility IsLoadingVisibility
        {
            get => (Visibility)GetValue(IsLoadingVisibilityProperty);
            set => SetValue(IsLoadingVisibilityProperty, value);
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        /// <summary>
        /// Registered only for LoadingIndicator, so the cast holds. For example, setting IsLoading
        /// to true writes true.ToVisibility() into IsLoadingVisibility, and the bound button shows.
        /// A value written directly to IsLoadingVisibility is overwritten at the next IsLoading
        /// change.
        /// </summary>
        public static void OnIsLoadingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var loadingIndicator = (LoadingIndicator)d;
            loadingIndicator.IsLoadingVisibility = ((bool)e.NewValue).ToVisibility();
        }
    }
}
