/*
 * Tracks a value reached from a source object through a member path built from a lambda and
 * reports when it changes. Each factory sets one callback kind, parses the expression into
 * MemberPath and reads the starting value as the baseline. CheckValue then re-reads the value and
 * calls the callback when the value differs from that baseline. GetRawValue stores each read in
 * the cached _LastValue, which the public GetValue returns unless asked for a fresh read.
 * LockObject serializes the reads and checks of one instance.
 */
namespace seltania.controlsWPF;

using System;
using System.Linq.Expressions;

public class PathObserver<Tin, Tout> : PathObserver
{
    public delegate void ValueChangedCallBack(Tout oldValue, Tout newValue);

    public delegate void ValueChangedCallBackWithSender(PathObserver sender, Tout oldValue, Tout newValue);

    internal delegate void ValueChangedCommandCallBack();

    /// <summary>
    /// Monitor locks are re-entrant, so the nested locks (GetValue inside CheckValue, GetRawValue
    /// inside GetValue) are taken by the same thread without blocking; callbacks run while the lock
    /// is held.
    /// </summary>
    private readonly object LockObject = new object();
    /// <summary>
    /// Takes no values and, when set, wins over the other two callbacks in CheckValue.
    /// </summary>
    private readonly ValueChangedCommandCallBack commandcallbackwithsender;
    private ValueChangedCallBack valuecallback;
    private ValueChangedCallBackWithSender valuecallbackwithsender;

    private PathObserver()
    {
    }

    private PathObserver(Tin Source, ValueChangedCallBack callback, object ObserverSource) : base(ObserverSource)
    {
        this.Source = Source;
        valuecallback = callback;
    }

    private PathObserver(Tin Source, ValueChangedCallBackWithSender callback, object ObserverSource) : base(ObserverSource)
    {
        this.Source = Source;
        valuecallbackwithsender = callback;
    }

    private Tin Source;
    private Tout oldValue;

    public static PathObserver<Tin, Tout> GetObserver(Expression<Func<Tin, Tout>> currentExpression, Tin Source, ValueChangedCallBack ValueChangedCallback, object ObserverSource = null)
    {
        var result = new PathObserver<Tin, Tout>(Source, ValueChangedCallback, ObserverSource);
        result.MemberPath = InternGetMemberPath(currentExpression, null, result);
        // Inside the class this calls the private parameterless GetValue, which always reads
        // through the path, so the baseline is fresh.
        result.oldValue = result.GetValue();

        return result;
    }

    public static PathObserver<Tin, Tout> GetObserver(Expression<Func<Tin, Tout>> currentExpression, Tin Source, ValueChangedCallBackWithSender ValueChangedCallback, object ObserverSource = null)
    {
        var result = new PathObserver<Tin, Tout>(Source, ValueChangedCallback, ObserverSource);
        result.MemberPath = InternGetMemberPath(currentExpression, null, result);
        result.oldValue = result.GetValue();
        return result;
    }

    public override void CheckValue()
    {
        lock (LockObject)
        {
            // Also covers an observer after SubDispose, which resets Source to its default.
            if (Source == null)
            {
                return;
            }

            // The command callback gets no values and oldValue is not updated on this path; the
            // callee re-reads what it needs.
            if (commandcallbackwithsender != null)
            {
                commandcallbackwithsender();
            }
            else
            {
                if (valuecallback != null || valuecallbackwithsender != null)
                {
                    var newValue = GetValue();
                    // CompareObjects.Equal decides equality. Example: with oldValue 3, a new value
                    // of 5 calls back with (3, 5); a later check that still reads 5 stays silent.
                    if (!CompareObjects.Equal(oldValue, newValue))
                    {
                        if (valuecallback != null)
                        {
                            valuecallback(oldValue, newValue);
                        }
                        else if (valuecallbackwithsender != null)
                        {
                            valuecallbackwithsender(this, oldValue, newValue);
                        }
                    }

                    // Set even when equal, so the baseline always matches the latest read.
                    oldValue = newValue;
                }
            }
        }
    }

    /// <summary>
    /// Callers outside the class reach this overload. The default true returns the cached
    /// _LastValue if any read has happened; false forces a new read, which also refreshes the
    /// cache.
    /// </summary>
    public Tout GetValue(bool ReturnCachedValue = true)
    {
        lock (LockObject)
        {
            if (_LastValueSet && ReturnCachedValue)
            {
                return (Tout)_LastValue;
            }

            return (Tout)GetRawValue();
        }
    }

    protected override object GetRawValue()
    {
        lock (LockObject)
        {
            // Evaluated with a new variable dictionary and a null parameter on each call. It gives
            // null when no path was built, and otherwise stores the result as the cached value.
            _LastValue = MemberPath == null ? null : (object)(Tout)MemberPath.GetValueIntern(Source, new System.Collections.Generic.Dictionary<MemberPathVariable, object>(), true, null);
            _LastValueSet = true;
            return _LastValue;
        }
    }

    private Tout GetValue()
    {
        lock (LockObject)
        {
            return (Tout)GetRawValue();
        }
    }

    private PathObserver(Tin Source, ValueChangedCommandCallBack callback, object ObserverSource) : base(ObserverSource)
    {
        this.Source = Source;
        commandcallbackwithsender = callback;
    }

    /// <summary>
    /// The lambda's second argument is a parameter supplied later through GetValueWithParameter;
    /// the baseline is taken with a null parameter.
    /// </summary>
    internal static PathObserver<Tin, Tout> GetObserver(Expression<Func<Tin, object, Tout>> currentExpression, Tin Source, ValueChangedCommandCallBack ValueChangedCallback, object ObserverSource = null)
    {
        var result = new PathObserver<Tin, Tout>(Source, ValueChangedCallback, ObserverSource);
        result.MemberPath = InternGetMemberPath(currentExpression, null, result);
        result.oldValue = result.GetValue();
        return result;
    }

    internal Tout GetValueWithParameter(object Parameter)
    {
        lock (LockObject)
        {
            // Does not touch the cache; gives default(Tout) when there is no path.
            return MemberPath != null ? (Tout)MemberPath.GetValueIntern(Source, new System.Collections.Generic.Dictionary<MemberPathVariable, object>(), true, Parameter) : default(Tout);
        }
    }

    protected override void SubDispose()
    {
        // commandcallbackwithsender is readonly, so it stays assigned here; CheckValue still
        // returns early if Source is now null.
        Source = default(Tin);
        oldValue = default(Tout);
        valuecallback = null;
        valuecallbackwithsender = null;
    }
}
