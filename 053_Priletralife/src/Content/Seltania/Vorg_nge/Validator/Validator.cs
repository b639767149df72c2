/*
 * Holds an ordered list of conditions and checks a target against them, either as a yes/no in
 * IsValid or as error messages in Validate. CollectErrors splits And trees so each failing part
 * reports separately, while a failing Or gives one grouped message.
 */
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Seltania.Vorgänge.Validator;

public class Validator<T>
{
    private readonly List<ICondition<T>> _conditions = new();

    public void AddCondition(ICondition<T> condition)
    {
        _conditions.Add(condition);
    }

    public bool IsValid(T target)
    {
        // True for an empty list, since Any finds no failing condition.
        return !_conditions.Any(c => c.IsValid(target) == false);
    }

    public (bool IsValid, List<string> Errors) Validate(T target)
    {
        var errors = new List<string>();

        foreach (var condition in _conditions)
        {
            CollectErrors(condition, target, errors);
        }

        return (errors.Count == 0, errors);
    }

    private void CollectErrors(ICondition<T> condition, T target, List<string> errors)
    {
        switch (condition)
        {
            // Recursion flattens nested And conditions, so an And whose two sides both fail yields
            // two messages rather than one combined message.
            case AndCondition<T> andCond:
                CollectErrors(andCond.Left, target, errors);
                CollectErrors(andCond.Right, target, errors);
                break;

            case OrCondition<T> orCond:
                // FÜR [OR] - alle fehlgeschlagenen Branches müssen Fehler liefern
                if (!orCond.IsValid(target))
                {
                    errors.Add("Mindestens eine Bedingung muss erfüllt sein:<br/>" + orCond.ErrorMessage);
                }
                break;

            default:
                // FÜR [AND] - jede fehlgeschlagene Bedingung liefert einen Fehler
                if (!condition.IsValid(target))
                {
                    errors.Add(condition.ErrorMessage);
                }
                break;
        }
    }
}
