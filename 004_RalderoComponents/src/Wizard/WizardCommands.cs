/*
 * Defines the wizard's five routed commands (back, next, go-to-page, cancel and finish) and binds
 * each at class level to Wizard, so every Wizard instance answers them without its own
 * CommandBindings. A command raised inside a Wizard's element tree routes up to it. The CanExecute
 * handler forwards to the matching Wizard.Can* method. The Executed handler forwards to the
 * NavigationController, or to Wizard.OnCancel and OnFinish.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Raldero.Components.Wizard;

public static class WizardCommands
{
    /// <summary>
    /// The registration is in the static constructor, so it happens when this class is first used;
    /// until then Wizard has no class bindings for these commands.
    /// </summary>
    static WizardCommands()
    {
        goToPage = new RoutedCommand("GoToPage", typeof(Wizard));
        CommandManager.RegisterClassCommandBinding(typeof(Wizard), new CommandBinding(goToPage, OnGoToPage, CanGoToPage));

        nextCommand = new RoutedCommand("NextCommand", typeof(Wizard));
        CommandManager.RegisterClassCommandBinding(typeof(Wizard), new CommandBinding(nextCommand, OnNextCommand, CanNextCommand));

        backCommand = new RoutedCommand("BackCommand", typeof(Wizard));
        CommandManager.RegisterClassCommandBinding(typeof(Wizard), new CommandBinding(backCommand, OnBackCommand, CanBackCommand));

        cancelCommand = new RoutedCommand("CancelCommand", typeof(Wizard));
        CommandManager.RegisterClassCommandBinding(typeof(Wizard), new CommandBinding(cancelCommand, OnCancelCommand, CanCancelCommand));

        finishCommand = new RoutedCommand("FinishCommand", typeof(Wizard));
        CommandManager.RegisterClassCommandBinding(typeof(Wizard), new CommandBinding(finishCommand, OnFinishCommand, CanFinishCommand));
    }

    #region Fields

    private static readonly RoutedCommand backCommand;
    private static readonly RoutedCommand cancelCommand;
    private static readonly RoutedCommand finishCommand;
    private static readonly RoutedCommand goToPage;
    private static readonly RoutedCommand nextCommand;

    #endregion Fields

    #region Properties

    public static RoutedCommand BackCommand
    {
        get { return backCommand; }
    }

    public static RoutedCommand CancelCommand
    {
        get { return cancelCommand; }
    }

    public static RoutedCommand FinishCommand
    {
        get { return finishCommand; }
    }

    public static RoutedCommand GoToPage
    {
        get { return goToPage; }
    }

    public static RoutedCommand NextCommand
    {
        get { return nextCommand; }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Class bindings are registered for Wizard, so the sender is cast directly. The parameter is
    /// passed through, but CanGoBack does not read it.
    /// </summary>
    private static void CanBackCommand(object sender, CanExecuteRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        e.CanExecute = wizard.CanGoBack(e.Parameter);
    }

    private static void CanCancelCommand(object sender, CanExecuteRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        e.CanExecute = wizard.CanCancel(e.Parameter);
    }

    private static void CanFinishCommand(object sender, CanExecuteRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        e.CanExecute = wizard.CanFinish(e.Parameter);
    }

    /// <summary>
    /// The command parameter must be a page name string or null; any other type makes the cast
    /// throw InvalidCastException.
    /// </summary>
    private static void CanGoToPage(object sender, CanExecuteRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        e.CanExecute = wizard.CanGoToPage((string)e.Parameter);
    }

    private static void CanNextCommand(object sender, CanExecuteRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        e.CanExecute = wizard.CanGoNext(e.Parameter);
    }

    /// <summary>
    /// Back and Next pass only UserClicked; the direction comes from the controller method that is
    /// called.
    /// </summary>
    private static void OnBackCommand(object sender, ExecutedRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        wizard.NavigationController.NavigateBackward(WizardPageSelectionFlags.UserClicked);
    }

    private static void OnCancelCommand(object sender, ExecutedRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        wizard.OnCancel(e.Parameter);
    }

    /// <summary>
    /// OnFinish is async void, so this handler returns at its first await while the wizard keeps
    /// interaction disabled.
    /// </summary>
    private static void OnFinishCommand(object sender, ExecutedRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        wizard.OnFinish(e.Parameter);
    }

    private static void OnGoToPage(object sender, ExecutedRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        // The same string parameter as in CanGoToPage names the page; a choice button is the
        // user's click as Next and Back are, so the pages' click-only steps run for it too.
        wizard.NavigationController.GoToPage(wizard.NavigationController.GetPageByName((string)e.Parameter), WizardPageSelectionFlags.ForwardProgress | WizardPageSelectionFlags.UserClicked);
    }

    private static void OnNextCommand(object sender, ExecutedRoutedEventArgs e)
    {
        var wizard = (Wizard)sender;
        wizard.NavigationController.NavigateForward(WizardPageSelectionFlags.UserClicked);
    }

    #endregion Methods
}
