using System.Windows.Input;

namespace Raldero.Components.Behaviors
{
    // Written from its callers (FocusBehavior, SpecialInputBindingCollection and the view models
    // whose key commands take a SpecialKeyParameter): no part holds these types.

    /// <summary>
    /// A key combination that FocusBehavior turns into a call of its command.
    /// </summary>
    public class SpecialKeyBinding
    {
        public Key Key { get; set; }

        public ModifierKeys Modifiers { get; set; }
    }

    /// <summary>
    /// What a RelayCommand of SpecialKeyParameter receives: the key combination that fired it and
    /// the behavior's command parameter.
    /// </summary>
    public class SpecialKeyParameter
    {
        public SpecialKeyParameter(Key key, ModifierKeys modifiers, object parameter)
        {
            Key = key;
            Modifiers = modifiers;
            Parameter = parameter;
        }

        public Key Key { get; }

        public ModifierKeys Modifiers { get; }

        public object Parameter { get; }
    }
}
