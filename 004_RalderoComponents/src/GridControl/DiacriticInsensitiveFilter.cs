/*
 * Rewrites a filter criteria tree so that string matching ignores diacritics. Substitute runs a
 * new instance over the criteria. Visit replaces the matching function nodes and hands every other
 * node to the base visitor. The rewritten criteria name the custom function only as a string, so
 * that name has to resolve wherever the criteria are evaluated.
 */
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

namespace Raldero.Components.GridControl;
// Wraps both operands of Contains, EndsWith and StartsWith string criteria into the RemoveDiacritics custom function.
public class DiacriticInsensitiveFilter : ClientCriteriaLazyPatcherBase.AggregatesCommonProcessingBase
{
    private static CriteriaOperator WrapIntoRemoveDiacriticsFunction(CriteriaOperator param)
    {
        return new FunctionOperator(FunctionOperatorType.Custom, new ConstantValue("RemoveDiacritics"), param);
    }

    public static CriteriaOperator Substitute(CriteriaOperator source)
    {
        return new DiacriticInsensitiveFilter().Process(source);
    }

    public override CriteriaOperator Visit(FunctionOperator theOperator)
    {
        switch (theOperator.OperatorType)
        {
            case FunctionOperatorType.Contains:
            case FunctionOperatorType.EndsWith:
            case FunctionOperatorType.StartsWith:
                // Only a property matched against a string constant qualifies, e.g.
                // Contains([Name], 'é'). A property compared with another property, or with a
                // non-string value, goes through the base visit unchanged.
                if (theOperator.Operands[0] is OperandProperty && theOperator.Operands[1] is OperandValue operandValue && operandValue.Value is string)
                {
                    // The new node keeps the original operator type, so a StartsWith stays a
                    // StartsWith with both sides wrapped.
                    return new FunctionOperator(theOperator.OperatorType,
                        WrapIntoRemoveDiacriticsFunction(theOperator.Operands[0]),
                        WrapIntoRemoveDiacriticsFunction(theOperator.Operands[1]));
                }
                break;
        }
        return base.Visit(theOperator);
    }
}
