/*
 * Passes a value when either wrapped condition passes; the right is checked only if the left
 * fails.
 */
namespace Priletra.life.Content.Seltania.Vorgänge.Validator;

public class OrCondition<T> : ICondition<T>
{
    private readonly ICondition<T> _left;
    private readonly ICondition<T> _right;

    public OrCondition(ICondition<T> left, ICondition<T> right)
    {
        _left = left;
        _right = right;
    }

    public bool IsValid(T value)
    {
        return _left.IsValid(value) || _right.IsValid(value);
    }

    /// <summary>
    /// Renders both messages as indented HTML bullets on separate lines, which the validator
    /// appends to its header.
    /// </summary>
    public string ErrorMessage =>
        "&nbsp;&nbsp;&nbsp;&nbsp;• " + _left.ErrorMessage + "<br/>" +
        "&nbsp;&nbsp;&nbsp;&nbsp;• " + _right.ErrorMessage;
}
