using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Provides the visitor for the IncludeSpan method on a self hierarchical list to retrieve navigations.
    /// </summary>
    /// <seealso cref="ExpressionVisitor" />
    public class SelfHierarchyListIncludeVisitor : ExpressionVisitor
    {
        /// <summary>
        /// The navigations
        /// </summary>
        public List<string> Navigations = new List<string>();

        /// <summary>
        /// Visits the children of the <see cref="T:System.Linq.Expressions.MethodCallExpression" />.
        /// </summary>
        /// <param name="node">The expression to visit.</param>
        /// <returns>
        /// The modified expression, if it or any subexpression was modified; otherwise, returns the original expression.
        /// </returns>
        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            // Only single-argument IncludeSpan calls are inspected; all other calls are simply
            // visited.
            if (node.Method.Name == "IncludeSpan" && node.Arguments.Count == 1)
            {
                if (node.Arguments[0] is ConstantExpression exp)
                {
                    var mapDesignerEntityCollectionExpression = exp.Value;
                    // The private span list field is read by reflection; if the field is missing,
                    // GetField returns null and this line throws.
                    var spans = mapDesignerEntityCollectionExpression.GetType().GetField("_spanList", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(mapDesignerEntityCollectionExpression) as IEnumerable;
                    foreach (var span in spans)
                    {
                        var spanPath = (List<string>)span.GetType().GetField("Navigations", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(span);
                        // Each span's navigation names are joined with dots, for example
                        // ["Children", "Parent"] becomes "Children.Parent".
                        this.Navigations.Add(string.Join(".", spanPath));
                    }
                }
            }
            // The children are still visited, so nested IncludeSpan calls are collected as well.
            return base.VisitMethodCall(node);
        }
    }
}
