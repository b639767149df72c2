// Stand-in for Actipro's Wizard for WPF (namespace ActiproSoftware.Windows.Controls.Wizard), not
// served here. Plain and compile-only: the wizard and page controls with the members the parts use,
// keeping the values set on them.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Wizard
{
    public class Wizard : ItemsControl
    {
        public static readonly DependencyProperty ButtonContainerProperty =
            DependencyProperty.Register(nameof(ButtonContainer), typeof(FrameworkElement), typeof(Wizard));

        /// <summary>The element that holds the wizard's buttons, once its template is applied.</summary>
        public FrameworkElement ButtonContainer
        {
            get => (FrameworkElement)GetValue(ButtonContainerProperty);
            set => SetValue(ButtonContainerProperty, value);
        }
    }

    public class AeroWizard : Wizard
    {
    }

    public class WizardPage : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register(nameof(Caption), typeof(string), typeof(WizardPage));
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(WizardPage));

        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
    }
}
