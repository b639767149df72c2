/*
 * Walks a query expression for a comparison whose left side reads a field off a constant whose
 * string form starts with QueryHookManager's full type name, and keeps that field's string value.
 */
using System.Linq.Expressions;
using Z.EntityFramework.Extensions;

internal class HookIdExtractor : ExpressionVisitor
{
    public string ExtractedHookId;

    protected override Expression VisitBinary(BinaryExpression node)
    {
        // get "QueryHookManager.HookIdHolder.HookId"
        if (node.Left is MemberExpression member && member.Expression is ConstantExpression constant && constant.Value != null && constant.Value.ToString().StartsWith(typeof(QueryHookManager).FullName))
        {
            // The field is read by compiling and invoking the member access.
            var expression = Expression.Lambda(member);
            var fn = expression.Compile();
            var value = fn.DynamicInvoke();

            this.ExtractedHookId = (string)value;
            // Swapping in true removes the old hook filter, so AddOrAppendHook can rebuild the
            // query without it.
            return Expression.Constant(true);
        }

        return base.VisitBinary(node);
    }
}
