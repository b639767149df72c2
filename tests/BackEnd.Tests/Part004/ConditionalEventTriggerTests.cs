/*
 * Counts how often an ICommand runs when a plain class raises the event that a
 * ConditionalEventTrigger, attached by event name, listens to while its Condition is true.
 */
using System.Windows.Input;
using Raldero.Components.Triggers;

namespace BackEnd.Tests.Part004;

// The trigger runs its command on the named event of the object it is attached to, only while its condition holds.
public class ConditionalEventTriggerTests
{
    private sealed class Source
    {
        public event EventHandler<string> Saved;
        public void Save() => Saved?.Invoke(this, "gespeichert");
    }

    private sealed class CountingCommand : ICommand
    {
        public int Count;
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) => Count++;
    }

    [Fact]
    public void Fires_only_while_the_condition_holds_and_stops_when_detached()
    {
        var source = new Source();
        var command = new CountingCommand();
        var trigger = new ConditionalEventTrigger { EventName = nameof(Source.Saved), Command = command, Condition = false };
        trigger.Attach(source);

        source.Save();
        trigger.Condition = true;
        source.Save();
        trigger.Detach();
        source.Save();

        // Trace: the first Save is skipped because Condition is false, the second counts 1, and
        // after Detach the third Save reaches nothing, so the count stays 1.
        Assert.Equal(1, command.Count);
    }
}
