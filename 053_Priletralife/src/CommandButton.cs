using System.Windows;
using Raldero.Components.Wizard;

namespace Priletra.life;

/// <summary>
/// Represents a command button that can be used to trigger an action.
/// </summary>
public class CommandButton : NavigationButton
{
    /// <summary>
    /// This is assigned in the static constructor rather than inline, so it is set before any
    /// instance reads it.
    /// </summary>
    public static readonly DependencyProperty DescriptionIsVisibleProperty;

    /// <summary>
    /// Gets or sets the last used command button.
    /// </summary>
    /// <value>
    /// The last used command button.
    /// </value>
    public static CommandButton LastUsedButton { get; set; }

    /// <summary>
    /// Gets or sets the tag of the last used button.
    /// </summary>
    /// <value>
    /// The tag of the last used button.
    /// </value>
    public static object LastUsedButtonTag { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CommandButton"/> class.
    /// </summary>
    public CommandButton()
    {
        // Every instance records itself on click, so the static properties below always reflect
        // the most recent click across all command buttons.
        this.Click += this.CommandButton_Click;
    }

    /// <summary>
    /// Called when description is visible changed.
    /// </summary>
    private static void OnDescriptionIsVisibleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
        // A direct cast throws on a wrong type rather than yielding null, so the null check below
        // only guards a null sender.
        CommandButton button = (CommandButton)o;
        if (button != null)
        {
            button.OnDescriptionIsVisibleChanged((bool)e.OldValue, (bool)e.NewValue);
        }
    }

    /// <summary>
    /// Called when the value of the <see cref="CommandButton.DescriptionIsVisible"/> property changes.
    /// </summary>
    /// <param name="oldValue">The old value of the description.</param>
    /// <param name="newValue">The new value of the description.</param>
    protected virtual void OnDescriptionIsVisibleChanged(bool oldValue, bool newValue)
    {
    }

    /// <summary>
    /// Handles the Click event of the CommandButton.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void CommandButton_Click(object sender, RoutedEventArgs e)
    {
        // These are static, so the last clicked button stays referenced and reachable until
        // another command button is clicked.
        LastUsedButton = this;
        // The tag is copied separately so callers can still read it if the button's Tag changes
        // later.
        LastUsedButtonTag = this.Tag;
    }

    /// <summary>
    /// Gets a value indicating whether the description is visible.
    /// </summary>
    /// <value>
    /// <c>true</c> if the description is visible; otherwise, <c>false</c>.
    /// </value>
    public bool DescriptionIsVisible
    {
        get
        {
            return (bool)GetValue(DescriptionIsVisibleProperty);
        }

        set
        {
            SetValue(DescriptionIsVisibleProperty, value);
        }
    }

    /// <summary>
    /// Initializes the static members of the <see cref="CommandButton"/> class.
    /// </summary>
    static CommandButton()
    {
        // The default is false, so the description stays hidden until it is set explicitly.
        DescriptionIsVisibleProperty = DependencyProperty.Register("DescriptionIsVisible", typeof(bool), typeof(CommandButton), new UIPropertyMetadata(false, OnDescriptionIsVisibleChanged));
    }
}
