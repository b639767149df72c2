/*
 * Passes a value only when both wrapped conditions pass; the validator reads Left and Right to
 * report each side separately.
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Validator;

public class AndCondition<T> : ICondition<T>
{
    public AndCondition(ICondition<T> left, ICondition<T> right)
    {
        Left = left;
        Right = right;
    }

    public ICondition<T> Left { get; }
    public ICondition<T> Right { get; }

    public bool IsValid(T value)
    {
        // Right runs only if Left passes.
        return Left.IsValid(value) && Right.IsValid(value);
    }

    public string ErrorMessage => Left.ErrorMessage + " & " + Right.ErrorMessage;
}
