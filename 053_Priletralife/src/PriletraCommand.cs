/*
 * Commands that hand both execution and availability to delegates, with availability further
 * narrowed by license and rights checks in MainCommands once a user is logged in. Commands built
 * with handlers go into a static instance list and are grouped by their CanExecute handler, so
 * HandlerHasChanged can re-query every command in that handler's group. Changed moves the
 * CanExecuteChanged notification onto the application dispatcher when called from another thread.
 * The attached DynamicParameter property copies its value into an element's CommandParameter by
 * reflection and refreshes that element's command.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using DevExpress.Mvvm;

using NLog;

using Priletra.connect.core;
using Priletra.life.Identity;

namespace Priletra.life;
public class PriletraCommand : CommandBase<object>
{
    /// <summary>
    /// Keyed by delegate equality, so commands constructed with the same handler method and target
    /// share one list.
    /// </summary>
    private static readonly Dictionary<Action<object, PriletraCommandCanExecuteRoutedEventArgs?>, List<PriletraCommand>> CanExecuteListener = new();
    internal readonly Action<object, PriletraCommandExecutedEventArgs?> ExecutedHandler;
    internal readonly Action<object, PriletraCommandCanExecuteRoutedEventArgs?> CanExecuteHandler;
    private string _Name;
    internal static List<PriletraCommand> InstanceList = new();
    public static readonly DependencyProperty DynamicParameterProperty =
        DependencyProperty.RegisterAttached("DynamicParameter", typeof(object), typeof(PriletraCommand),
        new UIPropertyMetadata(null, new PropertyChangedCallback(CommandParameterChanged)));

    /// <summary>
    /// Command including Handler methods for Execution and for CanExecute
    /// </summary>
    /// <param name="executedHandler">Called when Command is operated</param>
    /// <param name="canExecuteHandler">Called when Command is availlable/clickable - Changed() Method of Command will check and update Status</param>
    public PriletraCommand(string Name, Action<object, PriletraCommandExecutedEventArgs?> ExecutedHandler, Action<object, PriletraCommandCanExecuteRoutedEventArgs?> CanExecuteHandler)
        : base(false)
    {
        this.ExecutedHandler = ExecutedHandler;
        this.CanExecuteHandler = CanExecuteHandler;
        this.Name = Name;
        AddCommandToListener();
        AddCommandToInstanceList();
    }      

    /// <summary>
    /// The placeholder the property initializers in MainCommands.cs create; the static constructor
    /// in MainCommands.StaticConstructor.cs replaces each one with its handlers before first use.
    /// </summary>
    public PriletraCommand(string Name = null, bool UseCommandManager = false)
        : base(UseCommandManager)
    {
        // Leaves both handlers unset and adds the command to neither static collection.
        this.Name = Name;
    }

    private void AddCommandToInstanceList()
    {
        InstanceList.Add(this);
    }

    private void AddCommandToListener()
    {
        // The first command with a given handler creates its group; later commands with an equal
        // delegate are appended to it.
        if (!CanExecuteListener.ContainsKey(CanExecuteHandler)) CanExecuteListener.Add(CanExecuteHandler, new List<PriletraCommand>());
        CanExecuteListener[CanExecuteHandler].Add(this);
    } 

    public static void HandlerHasChanged(Action<object, PriletraCommandCanExecuteRoutedEventArgs?> CanExecuteHandler)
    {
        if (CanExecuteListener.ContainsKey(CanExecuteHandler))
        {
            // Iterates a snapshot, so the list can change during the loop without breaking
            // enumeration.
            foreach (var item in CanExecuteListener[CanExecuteHandler].ToArray())
            {
                item.Changed();
            }
        }
    }

    public string Name
    {
        get { return _Name; }
        set { _Name = value; }
    }

    public override bool CanExecute(object parameter)
    {
        // CanExecute on the args starts false, so a handler that never sets it disables the
        // command.
        PriletraCommandCanExecuteRoutedEventArgs arg = new() { Parameter = parameter, Command = this };
        this.CanExecuteHandler(this, arg);
        // The license check runs only when the handler allowed the command and a user is logged
        // in, and the rights check also needs a current ActMandant. Without a login the handler's
        // answer is returned unchanged.
        if (arg.CanExecute && IdentityManager.IsLoggedIn)
        {
            MainCommands.CheckLicenseCanExecute(this, arg);
            if (arg.CanExecute && MainModule.ActMandant != null)
            {
                MainCommands.CheckRightsCanExecute(this, arg);
            }
        }
        return arg.CanExecute;
    }

    public void Changed()
    {
        // Off the UI thread BeginInvoke queues the raise, so Changed returns before listeners
        // re-query.
        if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            this.RaiseCanExecuteChanged();
                        })
                    );
        }
        else
        {
            this.RaiseCanExecuteChanged();
        }
    }
    public override void Execute(object parameter)
    {
        PriletraCommandExecutedEventArgs arg = new() { Parameter = parameter, Command = this };
        // LogCommand runs before the handler, so it is reached even when the handler throws.
        MainCommands.LogCommand(this, arg);
        this.ExecutedHandler(this, arg);
    }

    //AttachedProperty
    public static object GetDynamicParameter(DependencyObject obj)
    {
        return obj.GetValue(DynamicParameterProperty);
    }

    public static void SetDynamicParameter(DependencyObject obj, object value)
    {
        obj.SetValue(DynamicParameterProperty, value);
    }

    private static void CommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Reflection lets any element type with public CommandParameter and Command properties
        // take the attached value; an element lacking either one is ignored.
        PropertyInfo parameterChanged = d.GetType().GetProperty("CommandParameter");
        PropertyInfo command = d.GetType().GetProperty("Command");
        if (command != null && parameterChanged != null)
        {
            var thisCommand = command.GetValue(d, null) as PriletraCommand;
            if (thisCommand != null)
            {
                // The parameter is set before Changed so that a re-query sees the new value.
                parameterChanged.SetValue(d, e.NewValue, null);
                thisCommand.Changed();
            }
            else
            {
                parameterChanged.SetValue(d, e.NewValue, null);
            }
        }
    }
}

public class PriletraCommandExecutedEventArgs : RoutedEventArgs
{
    public object Parameter { get; set; }
    public ICommand Command { get; set; }
}

/// <summary>
/// CommandBindingEventArgs for CanExecuteHandler
/// </summary>
public class PriletraCommandCanExecuteRoutedEventArgs : EventArgs
{
    /// <summary>
    /// Set by the CanExecute handler and the license and rights checks; the final value is what
    /// CanExecute returns.
    /// </summary>
    public bool CanExecute { get; set; }

    public object Parameter { get; set; }
    public PriletraCommand Command { get; set; }
}
