/*
 * Adds to ViewModelBase a change notification that names the property through a lambda over T
 * instead of a string, and takes the name from the expression tree.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Raldero.Update
{
    public class ViewModelBase<T> : ViewModelBase
    {
        public void Changed(string Propertyname)
        {
            Changed(Propertyname, true);
        }

        [System.ComponentModel.Localizable(false)]
        public void Changed(Expression<Func<T, object>> Expression, bool Verify = true)
        {
            // A value-type property arrives wrapped in a Convert node because the lambda returns
            // object, so the first branch unwraps it; a reference-type property arrives as a plain
            // member access. Anything other than x => x.Property on the lambda's own parameter
            // matches neither branch and raises nothing.
            if (Expression.Body is UnaryExpression && ((UnaryExpression)Expression.Body).Operand is MemberExpression && ((MemberExpression)((UnaryExpression)Expression.Body).Operand).Expression is ParameterExpression && ((MemberExpression)((UnaryExpression)Expression.Body).Operand).Member is PropertyInfo)
            {
                if (Verify) { }
                Changed(((MemberExpression)((UnaryExpression)Expression.Body).Operand).Member.Name, false);
            }
            else if (Expression.Body is MemberExpression && ((MemberExpression)Expression.Body).Expression is ParameterExpression && ((MemberExpression)Expression.Body).Member is PropertyInfo)
            {
                Changed(((MemberExpression)Expression.Body).Member.Name, false);
            }
        }
    }
}
