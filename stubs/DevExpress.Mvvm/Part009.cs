// Stand-in for DevExpress.Mvvm, not served here: the enum source, layout serialization and folder dialog services that
// 009 (Priletra.clip) uses. The enum source lists the enum's members; the layout service keeps the layout text it is
// given; the folder service shows the system's folder dialog; EventToCommand runs a command on an event (by name, or routed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    public static class EnumSourceHelper
    {
        public static IEnumerable<EnumMemberInfo> GetEnumSource(Type enumType) =>
            Enum.GetValues(enumType).Cast<object>().Select(x => new EnumMemberInfo(Enum.GetName(enumType, x), null, x, null)).ToArray();
    }
}

namespace DevExpress.Mvvm.UI
{
    /// <summary>Lets the user pick a folder in the system's folder dialog, starting at StartPath.</summary>
    public class FolderBrowserDialogService : ServiceBase, DevExpress.Mvvm.IFolderBrowserDialogService
    {
        public string StartPath { get; set; }
        public string ResultPath { get; set; }

        public bool ShowDialog()
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog { InitialDirectory = StartPath };
            if (dialog.ShowDialog() != true) return false;
            ResultPath = dialog.FolderName;
            return true;
        }
    }

    public interface ILayoutSerializationService
    {
        string Serialize();
        void Deserialize(string state);
    }

    public class LayoutSerializationService : ServiceBase, ILayoutSerializationService
    {
        private string State;

        /// <summary>The layout as it was when the service was attached.</summary>
        public string InitialState { get; private set; } = "";

        public string Serialize() => State ?? InitialState;

        public void Deserialize(string state) => State = state;
    }
}

namespace DevExpress.Mvvm.UI
{
    /// <summary>Runs Command when the associated object raises the event EventName, or the routed event Event (from it or an element
    /// inside it), with its event args if asked, else with CommandParameter.</summary>
    public class EventToCommand : DevExpress.Mvvm.UI.Interactivity.Behavior<System.Windows.DependencyObject>
    {
        public static readonly System.Windows.DependencyProperty CommandProperty = System.Windows.DependencyProperty.Register(
            nameof(Command), typeof(System.Windows.Input.ICommand), typeof(EventToCommand));

        public static readonly System.Windows.DependencyProperty CommandParameterProperty = System.Windows.DependencyProperty.Register(
            nameof(CommandParameter), typeof(object), typeof(EventToCommand));

        public string EventName { get; set; }
        public System.Windows.RoutedEvent Event { get; set; }
        public bool PassEventArgsToCommand { get; set; }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public System.Windows.Input.ICommand Command
        {
            get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        private System.Reflection.EventInfo ClrEvent;
        private Delegate Handler;
        private System.Windows.RoutedEventHandler RoutedHandler;

        protected override void OnAttached()
        {
            if (Event != null && AssociatedObject is System.Windows.UIElement element)
            {
                RoutedHandler = (s, e) => Invoke(e);
                element.AddHandler(Event, RoutedHandler);
                return;
            }
            ClrEvent = AssociatedObject.GetType().GetEvent(EventName);
            if (ClrEvent == null) return;
            var invoke = GetType().GetMethod(nameof(Invoke), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var args = ClrEvent.EventHandlerType.GetMethod("Invoke").GetParameters();
            var sender = System.Linq.Expressions.Expression.Parameter(args[0].ParameterType);
            var e = System.Linq.Expressions.Expression.Parameter(args[1].ParameterType);
            Handler = System.Linq.Expressions.Expression.Lambda(ClrEvent.EventHandlerType,
                System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(this), invoke, System.Linq.Expressions.Expression.Convert(e, typeof(object))),
                sender, e).Compile();
            ClrEvent.AddEventHandler(AssociatedObject, Handler);
        }

        protected override void OnDetaching()
        {
            if (RoutedHandler != null) ((System.Windows.UIElement)AssociatedObject).RemoveHandler(Event, RoutedHandler);
            ClrEvent?.RemoveEventHandler(AssociatedObject, Handler);
        }

        private void Invoke(object eventArgs)
        {
            var parameter = PassEventArgsToCommand ? eventArgs : CommandParameter;
            if (Command?.CanExecute(parameter) == true) Command.Execute(parameter);
        }
    }
}
