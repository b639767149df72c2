/*
 * Rewrites filter criteria so that a condition comparing the collection property named by
 * FieldName against data items becomes an aggregate test on the items' DataItemId property. Both
 * binary and In conditions on that property are converted. Each item is reduced to its DataItemId
 * value by reflection. FieldName and DataItemId are static and must be set before Patch is called,
 * and every call shares them.
 */
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

namespace Raldero.Components.GridControl
{
public class InToAggregatePatcher : ClientCriteriaLazyPatcherBase.AggregatesCommonProcessingBase 
{
    #region Fields
    /// <summary>
    /// Both names apply to every Patch call until they are reassigned.
    /// </summary>
    public static string FieldName;
    public static string DataItemId;
    #endregion
    public static CriteriaOperator Patch(CriteriaOperator source)
    {
        return new InToAggregatePatcher().Process(source);
    }

    #region CriteriaVisitor
    public override CriteriaOperator Visit(UnaryOperator theOperator)
    {
        return base.Visit(theOperator);
    }

    public override CriteriaOperator Visit(AggregateOperand theOperand)
    {
        return base.Visit(theOperand);
    }
    public override CriteriaOperator Visit(BinaryOperator theOperator)
    {
        var op = (BinaryOperator)base.Visit(theOperator);
        if(op.LeftOperand is OperandProperty leftCriteria && leftCriteria.PropertyName == FieldName)
        {
            if (op.RightOperand is OperandValue valueOperand && valueOperand.Value is System.Collections.IEnumerable enumValue)
            {
                // An item with no public DataItemId property becomes a null operand.
                var newOperands = enumValue.OfType<object>()
                    .Select(item => new OperandValue(item.GetType().GetProperty(DataItemId)?.GetValue(item)));
               
                var newInOp = new InOperator(new OperandProperty(DataItemId), newOperands);

                // With FieldName "Tags" and DataItemId "Id", items with Id 1 and 2 give a criteria
                // like Tags[[Id] In (1, 2)], which matches rows where any Tags element has one of
                // those ids.
                return CriteriaOperator.Parse(FieldName + "[" + newInOp + "]");
            }
        }
        return op;
    }

    public override CriteriaOperator Visit(FunctionOperator theOperator)
    {
        return base.Visit(theOperator);
    }

    public override CriteriaOperator Visit(InOperator theOperator)
    {
        var op = (InOperator)base.Visit(theOperator);
        if (op.LeftOperand is OperandProperty leftCriteria && leftCriteria.PropertyName == FieldName)
        {
            // The rewrite happens only when every operand is a constant; otherwise the In
            // condition is returned unchanged.
            if (op.Operands.All(c => c is OperandValue))
            {
                var operands = op.Operands.Cast<OperandValue>().Select(c => c.Value);
                var newOperands = operands.Select(item => new OperandValue(item?.GetType().GetProperty(DataItemId)?.GetValue(item)));

                var newInOp = new InOperator(new OperandProperty(DataItemId), newOperands);

                return CriteriaOperator.Parse(FieldName + "[" + newInOp + "]");
            }
        }
        return op;
    }
    #endregion
}
}
