/*
 * Builds a member-access expression for a named instance member, searching in a fixed order:
 * public property, public field, non-public property, then non-public field, each with
 * FlattenHierarchy. The first match wins, so a public field shadows a non-public property of the
 * same name.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Z.BulkOperations.Internal.Accessors
{
    public static class AccessorHelper
    {
        public static MemberExpression PropertyOrField(Expression expression, string propertyOrFieldName)
        {
            var property = expression.Type.GetProperty(propertyOrFieldName, BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Public, true);
            if (property != null)
            {
                return Expression.Property(expression, property);
            }
            var field = expression.Type.GetField(propertyOrFieldName, BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Public, true);
            if (field != null)
            {
                return Expression.Field(expression, field);
            }
            var privateProperty = expression.Type.GetProperty(propertyOrFieldName, BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.NonPublic, true);
            if (privateProperty != null)
            {
                return Expression.Property(expression, privateProperty);
            }
            var privateField = expression.Type.GetField(propertyOrFieldName, BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.NonPublic, true);
            if (privateField != null)
            {
                return Expression.Field(expression, privateField);
            }
            // The last resort leaves the lookup to Expression.PropertyOrField, which throws
            // ArgumentException when the type has no such property or field.
            return Expression.PropertyOrField(expression, propertyOrFieldName);
        }
    }
}
