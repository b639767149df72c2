using System.Linq.Expressions;

namespace Priletra.connect.DataClient.Models
{
    /// <summary>
    /// One nested Expand2 call found while DataServiceQueryExtensions.Expand2 walks a lambda: the index
    /// of the argument array it belongs to, the call itself and its navigation argument.
    /// </summary>
    public class ExpandExpressionModel
    {
        public ExpandExpressionModel(int LambdaIndex, MethodCallExpression MethodCallExpression, Expression NavigationExpression)
        {
            this.LambdaIndex = LambdaIndex;
            this.MethodCallExpression = MethodCallExpression;
            this.NavigationExpression = NavigationExpression;
        }

        public int LambdaIndex { get; }
        public MethodCallExpression MethodCallExpression { get; }
        public Expression NavigationExpression { get; }
    }
}
