/*
 * Condition whose result comes from CheckResult applied to a watched value and a fixed Value, with
 * Inverse passed to the base. The observer uses the command callback, so ValueChanged re-reads the
 * value itself. It re-evaluates every cached per-parameter result and the overall Result, and
 * notifies the parent command only if one of them changed.
 */
namespace seltania.controlsWPF;

using System;
using System.Linq;
using System.Linq.Expressions;

public class ValueCondition<Tsource, Tvalue> : ConditionBase
{
    private Tvalue Value;
    private PathObserver<Tsource, Tvalue> Observer;

    public ValueCondition(Tsource Source, Expression<Func<Tsource, object, Tvalue>> Expression, Tvalue Value, bool Inverse = false)
        : base(Inverse)
    {
        Observer = PathObserver<Tsource, Tvalue>.GetObserver(Expression, Source, ValueChanged);
        this.Value = Value;
    }

    internal override void SetParent(ConditionCommand Parent, object ObservingSyncObj = null)
    {
        base.SetParent(Parent, ObservingSyncObj);
        // Change notifications are tied to the given sync object, or to the parent when none is
        // given.
        Observer.SetObserverSource(ObservingSyncObj ?? Parent);
        CheckResult(Observer.GetValue(), Value);
    }

    protected override bool GetResultIntern(object Parameter)
    {
        if (Parameter == null)
        {
            // When ForceCheck is set, the cache is bypassed and the value is read again through
            // the path.
            return CheckResult(Observer.GetValue(!ForceCheck), Value);
        }
        else
        {
            return CheckResult(Observer.GetValueWithParameter(Parameter), Value);
        }
    }

    private void ValueChanged()
    {
        var ChangeOccured = false;

        lock (Results)
        {
            // A snapshot of the keys, so Results can be written while looping.
            foreach (var p in Results.Keys.ToArray())
            {
                var NewValue = CheckResult(Observer.GetValueWithParameter(p), Value);
                if (NewValue != Results[p])
                {
                    Results[p] = NewValue;
                    ChangeOccured = true;
                }
            }
            var NewResultValue = CheckResult(Observer.GetValue(), Value);
            if (NewResultValue != Result)
            {
                Result = NewResultValue;
                ChangeOccured = true;
            }
        }

        if ((Parent != null) & ChangeOccured)
        {
            Parent.CanExecuteHasChanged();
        }
    }

    protected override void SubDispose()
    {
        // Disposing the observer stops further ValueChanged calls from reaching this condition's
        // cleared state.
        Observer.Dispose();
        Observer = null;
        Value = default(Tvalue);
    }
}
