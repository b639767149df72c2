/*
 * Defines a Button whose template is looked up under its own type and which exposes Title and
 * IsHelpContentVisible as dependency properties, so templates and bindings can use them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Wizard;

public class NavigationButton : Button
{
    static NavigationButton()
    {
        // Without this override the control would keep the plain Button style instead of one keyed
        // to NavigationButton.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(NavigationButton), new FrameworkPropertyMetadata(typeof(NavigationButton)));
    }


    public string Title
    {
        get { return (string)GetValue(TitleProperty); }
        set { SetValue(TitleProperty, value); }
    }
    public bool IsHelpContentVisible
    {
        get { return (bool)GetValue(IsHelpContentVisibleProperty); }
        set { SetValue(IsHelpContentVisibleProperty, value); }
    }

    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
        nameof(Title),
        typeof(string),
        typeof(NavigationButton),
        new PropertyMetadata(null));

    /// <summary>
    /// Defaults to false, so help content stays hidden until it is set.
    /// </summary>
    public static readonly DependencyProperty IsHelpContentVisibleProperty = DependencyProperty.Register(
        nameof(IsHelpContentVisible),
        typeof(bool),
        typeof(NavigationButton),
        new PropertyMetadata(false));
}
