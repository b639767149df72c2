using System.Linq.Expressions;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Flags a query as ordered if any method call named OrderBy or OrderByDescending appears anywhere in the tree.
    /// </summary>
    internal class OrderByVisitor : ExpressionVisitor
    {
        public bool HasOrderBy { get; set; }

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            // Matches by name only, so ThenBy does not set the flag.
            if (node.Method.Name == "OrderBy" || node.Method.Name == "OrderByDescending")
            {
                HasOrderBy = true;
            }

            return base.VisitMethodCall(node);
        }
    }
}
