/*
 * Rewrites a selector lambda that builds an object into a lambda that builds anonymous-type
 * instances with the same values, under the same parameter. Both builders first extract an ordered
 * list of member/value pairs. The anonymous path flattens nested news through
 * CollectMemberBindings, while the initializer path takes the bindings directly. A single value
 * becomes a one-property Key object. Two or more become right-nested Key/Value pairs whose generic
 * arguments come from the members' property types, and the open generic types are taken from the
 * two prototype objects at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

// ReSharper disable once CheckNamespace
internal static class ProjectionBuilder
{
    /// <summary>
    /// Pairs a member with the expression assigned to it. The anonymous-new path uses it to carry
    /// flattened pairs into the builder.
    /// </summary>
    public class MemberValuePair
    {
        public MemberInfo Member;
        public Expression Value;
    }

    /// <summary>
    /// Appends pairs to result in source order. An argument that is itself a NewExpression is
    /// replaced by its own members, recursively, and its outer member is dropped. For example, x
    /// =&gt; new { A = x.Id, B = new { C = x.Name, D = x.Age } } yields A, C, D. The member and
    /// argument lists are indexed together, so they must have the same length.
    /// </summary>
    internal static void CollectMemberBindings(List<MemberValuePair> result,
        List<MemberInfo> listMemberInfo,
        List<Expression> listArgument)
    {
        for (var i = 0; i < listMemberInfo.Count; i++)
        {
            var expression = listArgument[i];

            var newExpression = expression as NewExpression;

            if (newExpression != null)
            {
                // NewExpression.Members is null for a constructor call without member mapping, and
                // ToList then throws ArgumentNullException.
                CollectMemberBindings(result, newExpression.Members.ToList(), newExpression.Arguments.ToList());
            }
            else
            {
                result.Add(new MemberValuePair {Member = listMemberInfo[i], Value = expression});
            }
        }
    }

    /// <summary>
    /// Only accepts a body that is a NewExpression, such as an anonymous-type creation. Any other
    /// body shape throws.
    /// </summary>
    internal static Expression<Func<T, object>> BuildAnonymousProjection<T>(Expression<Func<T, object>> selector)
    {
        var newExpr = selector.Body as NewExpression;
        if (newExpr == null) throw new Exception("Oops! An attempt to create an anonymous in a no MemberInitExpression occured.");

        var result = new List<MemberValuePair>();
        CollectMemberBindings(result, newExpr.Members.ToList(), newExpr.Arguments.ToList());

        if (result.Count == 0) throw new Exception("Oops! No binding in the MemberInitExpression as been found.");

        // With one value the result is new { Key = value }, built from the one-property prototype
        // closed over that member's property type. The cast requires the member to be a
        // PropertyInfo.
        if (result.Count == 1)
        {
            var setterType = SingleKeyPrototype.GetType().GetGenericTypeDefinition().MakeGenericType(((PropertyInfo) result[0].Member).PropertyType);
            return Expression.Lambda<Func<T, object>>(
                Expression.New(
                    setterType.GetConstructors()[0],
                    new List<Expression>() {result[0].Value},
                    new List<MemberInfo>() {setterType.GetProperties()[0]}),
                selector.Parameters[0]);
        }

        // Open generic form of the two-property prototype, closed once per pair with the Key type
        // first and the Value type second.
        var genericType = TwoKeyPrototype.GetType().GetGenericTypeDefinition();

        // Builds nested pairs: the first pair holds the first two values, each next pair wraps the previous one
        Expression expr = null;
        // Reversal lets the loop build from the last values inward. For values [a, b, c], reversed
        // to [c, b, a], step 1 builds { Key = b, Value = c }. Step 2 builds { Key = a, Value = {
        // Key = b, Value = c } }. Two values give just { Key = a, Value = b }.
        result.Reverse();

        for (int count = 1; count < result.Count; count++)
        {
            if (count == 1)
            {
                var firstType = genericType.MakeGenericType(((PropertyInfo) result[count].Member).PropertyType, ((PropertyInfo) result[count - 1].Member).PropertyType);
                expr = Expression.New(
                    firstType.GetConstructors()[0],
                    new List<Expression>() {result[count].Value, result[count - 1].Value},
                    new List<MemberInfo>() {firstType.GetProperties()[0], firstType.GetProperties()[1]}
                );
                continue;
            }

            // Each outer pair's Value type is the runtime type of the expression built so far, so
            // the generic arguments nest one level per extra value.
            var currentType = genericType.MakeGenericType(((PropertyInfo) result[count].Member).PropertyType, expr.Type);
            expr = Expression.New(
                currentType.GetConstructors()[0],
                new List<Expression>() {result[count].Value, expr},
                new List<MemberInfo>() {currentType.GetProperties()[0], currentType.GetProperties()[1]}
            );
        }

        return Expression.Lambda<Func<T, object>>(expr, selector.Parameters[0]);
    }

    /// <summary>
    /// Same output shape as BuildAnonymousProjection, but the pairs come from a
    /// MemberInitExpression's bindings. Constructor arguments of its NewExpression are ignored, and
    /// nested initializers are not flattened.
    /// </summary>
    internal static Expression<Func<T, object>> BuildMemberInitProjection<T>(Expression<Func<T, object>> selector)
    {
        var memberInit = selector.Body as MemberInitExpression;
        if (memberInit == null) throw new Exception("Oops! An attempt to create an anonymous in a no MemberInitExpression occured.");

        // Each binding is later cast to MemberAssignment, so list or member-member bindings throw
        // InvalidCastException.
        var bindings = memberInit.Bindings.ToList();
        if (bindings.Count == 0) throw new Exception("Oops! No binding in the MemberInitExpression as been found.");

        if (bindings.Count == 1)
        {
            var setterType = SingleKeyPrototype.GetType().GetGenericTypeDefinition().MakeGenericType(((PropertyInfo) bindings[0].Member).PropertyType);
            return Expression.Lambda<Func<T, object>>(
                Expression.New(
                    setterType.GetConstructors()[0],
                    new List<Expression>() {((MemberAssignment) bindings[0]).Expression},
                    new List<MemberInfo>() {setterType.GetProperties()[0]}),
                selector.Parameters[0]);
        }

        var genericType = TwoKeyPrototype.GetType().GetGenericTypeDefinition();

        // Builds nested pairs: the first pair holds the first two values, each next pair wraps the previous one
        Expression expr = null;
        // Reversed for the same reason as in the anonymous path, so the first binding ends up as
        // the outermost Key.
        bindings.Reverse();

        for (int count = 1; count < bindings.Count; count++)
        {
            if (count == 1)
            {
                var firstType = genericType.MakeGenericType(((PropertyInfo) bindings[count].Member).PropertyType, ((PropertyInfo) bindings[count - 1].Member).PropertyType);
                expr = Expression.New(
                    firstType.GetConstructors()[0],
                    new List<Expression>() {((MemberAssignment) bindings[count]).Expression, ((MemberAssignment) bindings[count - 1]).Expression},
                    new List<MemberInfo>() {firstType.GetProperties()[0], firstType.GetProperties()[1]}
                );
                continue;
            }

            var currentType = genericType.MakeGenericType(((PropertyInfo) bindings[count].Member).PropertyType, expr.Type);
            expr = Expression.New(
                currentType.GetConstructors()[0],
                new List<Expression>() {((MemberAssignment) bindings[count]).Expression, expr},
                new List<MemberInfo>() {currentType.GetProperties()[0], currentType.GetProperties()[1]}
            );
        }

        return Expression.Lambda<Func<T, object>>(expr, selector.Parameters[0]);
    }

    /// <summary>
    /// These objects exist only so their runtime types can yield the one-property and two-property
    /// open generic anonymous types. The value 1 and 2 are never read.
    /// </summary>
    internal static object SingleKeyPrototype = new { Key = 1 };
    internal static object TwoKeyPrototype = new { Key = 1, Value = 2 };
}
