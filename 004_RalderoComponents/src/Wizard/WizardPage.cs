/*
 * A page whose single XAML content element is wrapped in a new Decorator when assigned, so the
 * Content getter returns that Decorator instead of the element that was set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Raldero.Components.Wizard;

[ContentProperty(nameof(Content))]
public class WizardPage : WizardPageBase
{
    public override FrameworkElement Content
    {
        get => this.content as FrameworkElement;
        set => this.content = this.CreateContentElement(value);
    }

    private Decorator CreateContentElement(FrameworkElement value)
    {
        Decorator element = new Decorator();
        element.Child = value;
        return element;
    }
}
