/*
 * Extends the wizard page with dependency properties for scroll bar settings, an optional
 * description, footer content and a combined caption. Setting Description derives HasDescription
 * and DescriptionVisibility through its change callback. Any change to the base Caption or Title
 * recomputes CaptionResolved.
 */
using Raldero.Infrastructure.Extensions;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

#nullable enable

namespace seltania.controlsWPF
{
    public class WizardPage : ActiproSoftware.Windows.Controls.Wizard.WizardPage
    {
        #region props

        /// <summary>
        /// Defaults are Auto for vertical scrolling, Disabled for horizontal scrolling and false
        /// for CanContentScroll. Nothing in this class reads these values.
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
            DependencyProperty.Register(
                nameof(VerticalScrollBarVisibility),
                typeof(ScrollBarVisibility),
                typeof(WizardPage),
                new UIPropertyMetadata(ScrollBarVisibility.Auto));

        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty =
            DependencyProperty.Register(
                nameof(HorizontalScrollBarVisibility),
                typeof(ScrollBarVisibility),
                typeof(WizardPage),
                new UIPropertyMetadata(ScrollBarVisibility.Disabled));

        public static readonly DependencyProperty CanContentScrollProperty =
            DependencyProperty.Register(
                nameof(CanContentScroll),
                typeof(bool),
                typeof(WizardPage),
                new UIPropertyMetadata(false));

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
            set => SetValue(VerticalScrollBarVisibilityProperty, value);
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty);
            set => SetValue(HorizontalScrollBarVisibilityProperty, value);
        }

        public bool CanContentScroll
        {
            get => (bool)GetValue(CanContentScrollProperty);
            set => SetValue(CanContentScrollProperty, value);
        }

        /// <summary>
        /// Defaults to null, which leaves HasDescription false and DescriptionVisibility Collapsed
        /// until a text that is not blank is set.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register(
                nameof(Description), typeof(string), typeof(WizardPage),
                new PropertyMetadata(null, OnDescriptionChanged));

        public static readonly DependencyProperty HasDescriptionProperty =
            DependencyProperty.Register(
                nameof(HasDescription), typeof(bool), typeof(WizardPage),
                new PropertyMetadata(false));

        public static readonly DependencyProperty DescriptionVisibilityProperty =
            DependencyProperty.Register(
                nameof(DescriptionVisibility), typeof(Visibility), typeof(WizardPage),
                new PropertyMetadata(Visibility.Collapsed));

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        /// <summary>
        /// Null, empty and whitespace-only text all count as no description. For example, "  "
        /// gives false and "Step 2" gives true. ToVisibility then converts the bool for
        /// DescriptionVisibility.
        /// </summary>
        private static void OnDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var hasDescription = !string.IsNullOrWhiteSpace(e.NewValue as string);
            d.SetValue(HasDescriptionProperty, hasDescription);
            d.SetValue(DescriptionVisibilityProperty, hasDescription.ToVisibility());
        }

        /// <summary>
        /// There is only a getter here. OnDescriptionChanged writes the value through SetValue.
        /// </summary>
        [ReadOnly(true)]
        public bool HasDescription => (bool)GetValue(HasDescriptionProperty);

        [ReadOnly(true)]
        public Visibility DescriptionVisibility => (Visibility)GetValue(DescriptionVisibilityProperty);

        public static readonly DependencyProperty CaptionResolvedProperty =
        DependencyProperty.Register(
            nameof(CaptionResolved), typeof(string), typeof(WizardPage),
            new PropertyMetadata(null));

        /// <summary>
        /// ResolveCaptionTitle writes this whenever Caption or Title changes. It stays null until
        /// one of them is set.
        /// </summary>
        [ReadOnly(true)]
        public string CaptionResolved
        {
            get => (string)GetValue(CaptionResolvedProperty);
            set => SetValue(CaptionResolvedProperty, value);
        }

        public static readonly DependencyProperty FooterContentProperty =
            DependencyProperty.Register(
                nameof(FooterContent), typeof(object), typeof(WizardPage), new PropertyMetadata(null));

        public object FooterContent
        {
            get => GetValue(FooterContentProperty);
            set => SetValue(FooterContentProperty, value);
        }

        #endregion props

        /// <summary>
        /// Sees every property change and compares it by reference with the base Caption and Title
        /// properties. It recomputes the caption before the base class handles the change.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (ReferenceEquals(e.Property, ActiproSoftware.Windows.Controls.Wizard.WizardPage.CaptionProperty) || ReferenceEquals(e.Property, ActiproSoftware.Windows.Controls.Wizard.WizardPage.TitleProperty))
                ResolveCaptionTitle();

            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Both parts are trimmed and joined with " - " only when neither is blank. Caption " Setup
        /// " with Title "Options" gives "Setup - Options". A blank Title gives just "Setup", and
        /// two nulls give an empty string.
        /// </summary>
        private void ResolveCaptionTitle()
        {
            CaptionResolved = Caption?.Trim() + (string.IsNullOrWhiteSpace(Caption) || string.IsNullOrWhiteSpace(Title) ? "" : " - ") + Title?.Trim();
        }
    }
}
