/*
 * Tests helpers from the controls library without showing any UI. PathObserver is built from an
 * expression over a model that raises PropertyChanged, and it reports the old and new value when
 * any step of the path changes. The tests cover nested paths, stopping and restarting listening,
 * negation, string concatenation, type tests, and an int added to a nullable int. Further checks
 * cover a ConditionCommand driven by a ValueCondition, Levenshtein distance as a percentage, a
 * comparer used in a HashSet, and the static WebProxy switch.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using seltania.controlsWPF;

namespace BackEnd.Tests.Part063;

public class ControlsLogicTests
{
    /// <summary>
    /// An observable node with a nested child, so a path like Child.Name has two places where a
    /// change can happen.
    /// </summary>
    private class Node : INotifyPropertyChanged
    {
        private string _Name;
        private Node _Child;
        public string Name { get => _Name; set { _Name = value; Raise(); } }
        public Node Child { get => _Child; set { _Child = value; Raise(); } }
        public event PropertyChangedEventHandler PropertyChanged;
        private void Raise([CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    [Fact]
    public void PathObserver_ReportsChangesAlongThePath()
    {
        var root = new Node { Child = new Node { Name = "a" } };
        var changes = new List<(string, string)>();
        using var observer = PathObserver<Node, string>.GetObserver(x => x.Child.Name, root, (o, n) => changes.Add((o, n)));

        root.Child.Name = "b";
        // Replacing the child is reported too: the old value is the previous child's name and the
        // new value is the new child's name.
        root.Child = new Node { Name = "c" };

        Assert.Equal(new[] { ("a", "b"), ("b", "c") }, changes);
        Assert.Equal("c", observer.GetValue());
    }

    [Fact]
    public void PathObserver_ReportsChangesAfterAPauseAndResume()
    {
        var root = new Node { Name = "a" };
        var changes = new List<(string, string)>();
        using var observer = PathObserver<Node, string>.GetObserver(x => x.Name, root, (o, n) => changes.Add((o, n)));

        observer.StopListenToChanges();
        observer.StartListenToChanges();
        root.Name = "b";

        Assert.Equal(new[] { ("a", "b") }, changes);
    }

    [Fact]
    public void PathObserver_EvaluatesNegationsStringsAndTypeTests()
    {
        var node = new Node { Name = "a" };

        // Name is 'a' but Child is null, so the inner && is false and the negation is true.
        using var negation = PathObserver<Node, bool>.GetObserver(x => !(x.Name == "a" && x.Child != null), node, (o, n) => { });
        using var text = PathObserver<Node, string>.GetObserver(x => x.Name + "!", node, (o, n) => { });
        // A null Child fails the type test, giving false.
        using var typeTest = PathObserver<Node, bool>.GetObserver(x => (object)x.Child is Node, node, (o, n) => { });

        Assert.True(negation.GetValue());
        Assert.Equal("a!", text.GetValue());
        Assert.False(typeTest.GetValue());
    }

    /// <summary>
    /// Only Extra raises PropertyChanged and Base does not, so only changes to Extra can be
    /// reported.
    /// </summary>
    private class Counts : INotifyPropertyChanged
    {
        private int? _Extra;
        public int Base { get; set; }
        public int? Extra { get => _Extra; set { _Extra = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Extra))); } }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [Fact]
    public void PathObserver_AddsAnIntToANullableInt()
    {
        var counts = new Counts { Base = 2, Extra = 3 };
        var changes = new List<(int?, int?)>();
        using var observer = PathObserver<Counts, int?>.GetObserver(x => x.Base + x.Extra, counts, (o, n) => changes.Add((o, n)));

        counts.Extra = 4;

        // At the start 2 + 3 gives 5. Setting Extra to 4 gives 6, so exactly one change (5, 6) is
        // reported.
        Assert.Equal(new (int?, int?)[] { (5, 6) }, changes);
    }

    [Fact]
    public void ValueCondition_FollowsTheObservedValueOnItsCommand()
    {
        var model = new Node { Name = "x" };
        int changed = 0;
        var command = new ConditionCommand(_ => { }, model)
            .AddCondition(new ValueCondition<Node, string>(model, (m, p) => m.Name, "ok"));
        command.CanExecuteChanged += (_, _) => changed++;

        Assert.False(command.CanExecute(null));
        model.Name = "ok";
        Assert.True(command.CanExecute(null));
        // CanExecuteChanged is raised exactly once, when the observed name reaches the expected
        // value.
        Assert.Equal(1, changed);
    }

    [Theory]
    [InlineData("kitten", "sitting", 43)]
    [InlineData("abc", "abc", 0)]
    [InlineData(null, "abc", 100)]
    public void Levenshtein_GivesTheDistanceAsPercentOfTheLongerString(string a, string b, int expected)
    {
        // Turning kitten into sitting takes 3 edits. 3 of the longer string's 7 characters is
        // about 42.9 percent, expected as 43. Null against 'abc' counts as completely different,
        // 100.
        Assert.Equal(expected, Levenshtein.Default.Compute(a, b));
    }

    [Fact]
    public void IsObjectThenEqualComparer_FindsEqualValuesInAHashSet()
    {
        // The two strings are distinct instances with equal text, so the set has to find the value
        // by equality, not by reference.
        var set = new HashSet<string>(new IsObjectThenEqualComparer<string>()) { new string('a', 3) };
        Assert.Contains(new string('a', 3), set);
    }

    [Fact]
    public void WebProxy_UsesTheConfiguredServerOnlyWhenSwitchedOn()
    {
        WebProxy.ServerAddress = "127.0.0.1/";
        WebProxy.ServerPort = "3128";
        var proxy = new WebProxy();
        // The WebProxy settings are static, so the finally block switches the proxy off again for
        // later tests.
        WebProxy.UseWebProxy = false;
        Assert.True(proxy.IsBypassed(new Uri("http://127.0.0.1/")));
        WebProxy.UseWebProxy = true;
        try
        {
            Assert.False(proxy.IsBypassed(new Uri("http://127.0.0.1/")));
            // The configured address and port form the proxy URI, and the trailing slash of the
            // address does not end up before the port.
            Assert.Equal(new Uri("http://127.0.0.1:3128"), proxy.GetProxy(new Uri("http://127.0.0.1/")));
        }
        finally
        {
            WebProxy.UseWebProxy = false;
        }
    }
}
