/*
 * Wraps a caller-supplied predicate and its fixed error message as a leaf condition; the message
 * is returned whether or not the predicate fails.
 */
using System;

namespace Priletra.life.Content.Seltania.Vorgänge.Validator;

public class IsTrueCondition<T> : ICondition<T>
{
    private readonly Func<T, bool> _predicate;

    public IsTrueCondition(Func<T, bool> predicate, string errorMessage)
    {
        _predicate = predicate;
        ErrorMessage = errorMessage;
    }

    public bool IsValid(T value)
    {
        return _predicate(value);
    }

    public string ErrorMessage { get; }
}
