using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

/// <summary>
/// Class MemberNameExtractor
/// </summary>
internal class MemberNameExtractor
{
    /// <summary>
    /// Get a list of member names from a member name expression.
    /// </summary>
    /// <param name="includeNameExpr">The member name expression.</param>
    /// <returns>The list of member names.</returns>
    internal static IEnumerable<string> GetMemberNames(LambdaExpression includeNameExpr)
    {
        // Single() throws unless the lambda has exactly one parameter.
        var param = includeNameExpr.Parameters.Single();

        // A body such as x => new { x.A, x.B.C } yields every member name from every argument, in
        // order.
        var arrayExpression = ExpressionMemberResolver.Unwrap(includeNameExpr.Body) as NewExpression;
        if (arrayExpression != null)
        {
            return arrayExpression.Arguments
                .Select(arg => ExpressionMemberResolver.GetMemberInfoPath(arg, param))
                .SelectMany(t => t.Select(x => x.Name))
                .ToList();
        }

        // Otherwise the body is one member path, such as x => x.B.C, which yields its names in
        // order.
        return ExpressionMemberResolver.GetMemberInfoPath(includeNameExpr.Body, param).Select(t => t.Name).ToList();
    }
}
