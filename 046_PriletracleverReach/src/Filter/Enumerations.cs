/*
 * Holds the operators for filter conditions: CombineOp joins conditions with OR or AND, and
 * ConditionOp names the test applied to a field.
 */
namespace Priletra.cleverReach.Filter;

/// <summary>
/// Operators for Cleverreach filter conditions
/// </summary>
public static class Enumerations
{
    public enum CombineOp
    {
        OR,
        AND
    }

    public enum ConditionOp
    {
        eq,
        neq,
        sm,
        bg,
        isnull,
        notisnull,
        contains,
        begins,
        ends,
        ismale,
        isfemale
    }
}
