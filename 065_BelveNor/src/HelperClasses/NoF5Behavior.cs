/*
 * Attaching maps F5 to NotACommand through a class input binding, which covers every TableView
 * rather than only the one this behavior is attached to.
 */
using DevExpress.Mvvm.UI.Interactivity;
using System.Windows.Input;
using DevExpress.Xpf.Grid;

namespace BelveNor.HelperClasses
{
    ///<summary>Deaktiviert die F5-Taste auf der TableView.</summary>
    public class NoF5Behavior : Behavior<DevExpress.Xpf.Grid.TableView>
    {
        protected override void OnAttached()
        {
            // F5 Shortcut deaktivieren
            CommandManager.RegisterClassInputBinding(typeof(TableView), new InputBinding(ApplicationCommands.NotACommand, new KeyGesture(Key.F5)));
        }

    }
}
