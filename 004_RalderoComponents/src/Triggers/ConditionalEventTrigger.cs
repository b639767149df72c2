/*
 * Binds a command to any named event of an arbitrary object through reflection. Attach looks the
 * event up, builds a delegate of that event's own handler type pointing at OnEvent, and subscribes
 * it. It keeps source, event and delegate so that Detach can unsubscribe that exact delegate
 * later. OnEvent runs the command only while Condition is true and CanExecute accepts
 * CommandParameter.
 */
using System.Reflection;
using System.Windows.Input;

namespace Raldero.Components.Triggers
{
    /// <summary>
    /// Runs <see cref="Command"/> when the event <see cref="EventName"/> of the attached object is raised,
    /// but only while <see cref="Condition"/> holds.
    /// </summary>
    public class ConditionalEventTrigger
    {
        private object source;
        private EventInfo eventInfo;
        private Delegate handler;

        public string EventName { get; set; }

        public bool Condition { get; set; } = true;

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public void Attach(object source)
        {
            // Calling Attach again first drops the earlier subscription, so one trigger is bound
            // to at most one source at a time.
            Detach();
            eventInfo = source.GetType().GetEvent(EventName) ?? throw new ArgumentException($"{source.GetType().Name} has no event {EventName}", nameof(EventName));
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(ConditionalEventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            eventInfo.AddEventHandler(source, handler);
            this.source = source;
        }

        public void Detach()
        {
            eventInfo?.RemoveEventHandler(source, handler);
            source = null;
            eventInfo = null;
            handler = null;
        }

        private void OnEvent(object sender, object e)
        {
            // Comparing with true makes a null Command behave like a refused CanExecute, so
            // nothing runs.
            if (Condition && Command?.CanExecute(CommandParameter) == true)
                Command.Execute(CommandParameter);
        }
    }
}
