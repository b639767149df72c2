/*
 * Builds compiled delegates that read, write or invoke members on an object passed in as object,
 * by turning a member path into an expression tree. Every accessor casts the untyped parameter to
 * the given type, then walks a PathBuilder's nodes, an explicit MemberInfo chain or a
 * dot-separated string to reach the final member. When BulkOperationManager.ValueConverters has an
 * entry for that final member's type, getters pass the value through ConvertToProvider and setters
 * pass it through ConvertFromProvider. Each call compiles a new delegate, so callers that use an
 * accessor more than once should keep the result.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

internal static class MemberAccessorBuilder
{
    /// <summary>*:Creates a lambda expression to retrieve the value of the specified member.:*</summary>
    public static Func<object, object> CreateObjectGetter(Type i, PathBuilder s)
    {
        // T0 is fixed to object, so a value-type member is boxed by the final conversion.
        return CreateTypedGetter<object>(i, s);
    }

    /// <summary>*:Creates a lambda expression to retrieve the value of the specified hierarchical members.:*</summary>
    public static Func<object, object> CreateObjectGetterForMembers(Type i, params MemberInfo[] s)
    {
        return CreateTypedGetterForMembers<object>(i, s);
    }

    /// <summary>*:Creates a lambda expression to retrieve the value of the specified member.:*</summary>
    public static Func<object, T0> CreateTypedGetter<T0>(Type i, PathBuilder s)
    {
        Expression expression;

        // The parameter is cast to i inside the tree, so an object of an unrelated type fails with
        // an invalid cast when the delegate runs, not when it is built.
        var parameterExpressionBase = Expression.Parameter(typeof(object), "obj");
        expression = Expression.Convert(parameterExpressionBase, i);
        expression = ApplyPathSegments(expression, s);

        // The lookup key is the type at the end of the path. For a path ending at a member of type
        // X, the value is converted only when ValueConverters holds an entry for X. The value is
        // boxed to object first because ConvertToProvider takes object.
        if (Z.BulkOperations.BulkOperationManager.ValueConverters != null)
        {
            if (Z.BulkOperations.BulkOperationManager.ValueConverters.TryGetValue(expression.Type, out var converter))
            {
                var method = typeof(Z.BulkOperations.IBulkValueConverter).GetMethod(nameof(Z.BulkOperations.IBulkValueConverter.ConvertToProvider));
                expression = Expression.Call(Expression.Constant(converter), method, Expression.Convert(expression, typeof(object)));
            }
        }

        // The outer conversion turns the member value, or the converter's result, into T0.
        return Expression.Lambda<Func<object, T0>>(Expression.Convert(expression, typeof(T0)), new[] { parameterExpressionBase }).Compile();
    }

    /// <summary>*:Creates a lambda expression to retrieve the value of the specified hierarchical members.:*</summary>
    public static Func<object, T0> CreateTypedGetterForMembers<T0>(Type i, params MemberInfo[] s)
    {
        // With no members the getter would return the cast object itself, so an empty chain is
        // refused before any tree is built.
        if (s.Length == 0)
        {
            throw new InvalidOperationException("Atleast one members must be declared.");
        }

        var parameterExpressionBase = Expression.Parameter(typeof(object), "obj");
        Expression expression = Expression.Convert(parameterExpressionBase, i);
        var num = 0;
        while (num < s.Length)
        {
            var memberInfoBase = s[num];
            // Any entry that is not a PropertyInfo is cast to FieldInfo, so every entry must be
            // one of the two. Each step reads from the previous result, so [A, B] yields
            // ((i)obj).A.B.
            var expression2 = !(memberInfoBase is PropertyInfo) ? Expression.Field(expression, (FieldInfo)memberInfoBase) : Expression.Property(expression, (PropertyInfo)memberInfoBase);
            expression = expression2;
            num++;
        }

        // This is the same converter step as the path-based getter, keyed by the last member's
        // type.
        if (Z.BulkOperations.BulkOperationManager.ValueConverters != null)
        {
            if (Z.BulkOperations.BulkOperationManager.ValueConverters.TryGetValue(expression.Type, out var converter))
            {
                var method = typeof(Z.BulkOperations.IBulkValueConverter).GetMethod(nameof(Z.BulkOperations.IBulkValueConverter.ConvertToProvider));
                expression = Expression.Call(Expression.Constant(converter), method, Expression.Convert(expression, typeof(object)));
            }
        }

        return Expression.Lambda<Func<object, T0>>(Expression.Convert(expression, typeof(T0)), new[] { parameterExpressionBase }).Compile();
    }

    /// <summary>*:Creates a lambda expression to assign the value of the specified member.:*</summary>
    public static Action<object, object> CreateObjectSetter(Type i, PathBuilder s)
    {
        return CreateTypedSetter<object>(i, s);
    }

    /// <summary>*:Declares a hierarchical object that will have its member assigned.:*</summary>
    public static Action<object, object> CreateObjectSetterForMembers(Type i, params MemberInfo[] s)
    {
        return CreateTypedSetterForMembers<object>(i, s);
    }

    /// <summary>*:Creates a lambda expression to assign the value of the specified member.:*</summary>
    public static Action<object, T0> CreateTypedSetter<T0>(Type i, PathBuilder s)
    {
        Expression expression;
        Expression value;

        // The object parameter is cast to i, then the path is walked to produce an assignable
        // member expression.
        var parameterExpressionBase = Expression.Parameter(typeof(object), "obj");
        expression = Expression.Convert(parameterExpressionBase, i);
        expression = ApplyPathSegments(expression, s);

        // When T0 equals the member type, the raw parameter is assigned with no conversion at all.
        var parameterExpression = Expression.Parameter(typeof(T0), "value");
        value = parameterExpression;
        if (typeof(T0) != expression.Type)
        {
            // A registered converter takes precedence over the integer cases below.
            // ConvertFromProvider receives the target type as a constant plus the raw value, and
            // its result is cast to the member type.
            if (Z.BulkOperations.BulkOperationManager.ValueConverters != null && Z.BulkOperations.BulkOperationManager.ValueConverters.TryGetValue(expression.Type, out var converter))
            {
                var method = typeof(Z.BulkOperations.IBulkValueConverter).GetMethod(nameof(Z.BulkOperations.IBulkValueConverter.ConvertFromProvider));
                value = Expression.Convert(Expression.Call(Expression.Constant(converter), method, Expression.Constant(expression.Type), value), expression.Type);
            }
            else if (expression.Type == typeof(int) || expression.Type == typeof(int?))
            {
                // Convert.ToInt32(object) accepts other boxed numerics and numeric strings, so a
                // boxed long 5 or the string "5" becomes int 5 where a plain unboxing cast would
                // throw.
                value = Expression.Call(typeof(Convert).GetMethod(nameof(Convert.ToInt32), new[] { typeof(object) }), value);
            }
            else if (expression.Type == typeof(uint) || expression.Type == typeof(uint?))
            {
                value = Expression.Call(typeof(Convert).GetMethod(nameof(Convert.ToUInt32), new[] { typeof(object) }), value);
            }
            else if (expression.Type == typeof(long) || expression.Type == typeof(long?))
            {
                value = Expression.Call(typeof(Convert).GetMethod(nameof(Convert.ToInt64), new[] { typeof(object) }), value);
            }
            else if (expression.Type == typeof(ulong) || expression.Type == typeof(ulong?))
            {
                value = Expression.Call(typeof(Convert).GetMethod(nameof(Convert.ToUInt64), new[] { typeof(object) }), value);
            }
            else
            {
                // Other member types get a plain cast, which from object is an unboxing that needs
                // the exact boxed type.
                value = Expression.Convert(parameterExpression, expression.Type);
            }
        }

        // Nullable integer members need a separate null check because Convert.ToInt32(null)
        // returns 0. A null value is therefore cast and assigned as null, and anything else goes
        // through the converted path. For example, null sets an int? member to null, and a boxed
        // long 7 sets it to 7.
        if (typeof(T0) != expression.Type && (expression.Type == typeof(int?) || (expression.Type == typeof(uint?) || (expression.Type == typeof(long?) || expression.Type == typeof(ulong?)))))
        {
            var expression3 = Expression.Equal(parameterExpression, Expression.Constant(null));
            var ifTrue = Expression.Assign(expression, Expression.Convert(parameterExpression, expression.Type));
            var ifFalse = Expression.Assign(expression, Expression.Convert(value, expression.Type));
            expression = Expression.IfThenElse(expression3, ifTrue, ifFalse);
        }
        else
        {
            // For every other member type the converted value is assigned directly.
            expression = Expression.Assign(expression, value);
        }

        return Expression.Lambda<Action<object, T0>>(expression, new[] { parameterExpressionBase, parameterExpression }).Compile();
    }

    /// <summary>*:Declares a hierarchical object that will have its member assigned.:*</summary>
    public static Action<object, T0> CreateTypedSetterForMembers<T0>(Type i, params MemberInfo[] s)
    {
        Expression value;

        // With no members the assignment target would be the cast parameter itself, which cannot
        // be assigned to, so an empty chain is refused.
        if (s.Length == 0)
        {
            throw new InvalidOperationException("Atleast one members must be declared.");
        }

        var parameterExpressionBase = Expression.Parameter(typeof(object), "obj");
        Expression expression = Expression.Convert(parameterExpressionBase, i);
        var num = 0;
        while (num < s.Length)
        {
            var memberInfoBase = s[num];
            var expression2 = !(memberInfoBase is PropertyInfo) ? Expression.Field(expression, (FieldInfo)memberInfoBase) : Expression.Property(expression, (PropertyInfo)memberInfoBase);
            expression = expression2;
            num++;
        }

        var parameterExpression = Expression.Parameter(typeof(T0), "value");
        value = parameterExpression;
        // This overload has no integer widening: without a converter, the value is only cast to
        // the member type.
        if (typeof(T0) != expression.Type)
        {
            if (Z.BulkOperations.BulkOperationManager.ValueConverters != null && Z.BulkOperations.BulkOperationManager.ValueConverters.TryGetValue(expression.Type, out var converter))
            {
                var method = typeof(Z.BulkOperations.IBulkValueConverter).GetMethod(nameof(Z.BulkOperations.IBulkValueConverter.ConvertFromProvider));
                value = Expression.Convert(Expression.Call(Expression.Constant(converter), method, Expression.Constant(expression.Type), value), expression.Type);
            }
            else
            {
                value = Expression.Convert(parameterExpression, expression.Type);
            }
        }

        expression = Expression.Assign(expression, value);
        return Expression.Lambda<Action<object, T0>>(expression, new[] { parameterExpressionBase, parameterExpression }).Compile();
    }

    /// <summary>*:Creates a lambda expression to invoke the method named in the first segment of the path.:*</summary>
    public static Func<object, object[], T0> CreateMethodInvoker<T0>(Type i, string s, params Type[] @as)
    {
        // The method name is taken from the first dot segment only, up to its first "(". For
        // example, "Format(x).Length" calls Format. Whatever appears inside the parentheses is not
        // read; the argument types come from @as.
        if (string.IsNullOrEmpty(s))
        {
            throw new InvalidOperationException("Invalid path, at least one member must be declared");
        }

        var empty = ParameterExpression.Parameter(typeof(object), "obj");
        var empty2 = ParameterExpression.Parameter(typeof(object[]), "params");
        Expression expression = Expression.Convert(empty, i);
        var strArray = s.Split('.');
        var str = strArray[0].Substring(0, Z.BulkOperations.Internal.CoreExtensions.IndexOf_InvariantCulture_Core(strArray[0], "("));
        var list = new List<Expression>();
        for (var j = 0; j < @as.Length; j++)
        {
            // Element j of the params array is cast to @as[j], so the array must hold at least
            // @as.Length elements, in the same order.
            list.Add(Expression.Convert(Expression.ArrayIndex(empty2, Expression.Constant(j)), @as[j]));
        }
        // With null type arguments, Expression.Call picks an instance method on i whose name and
        // parameter types match the cast arguments, and it throws InvalidOperationException when
        // none matches.
        expression = Expression.Call(expression, str, null, list.ToArray());

        // The extra conversion is skipped when T0 is object, so the call's result is used as is.
        return Expression.Lambda<Func<object, object[], T0>>(typeof(T0) == typeof(object) ? expression : Expression.Convert(expression, typeof(T0)), empty, empty2).Compile();
    }

    /// <summary>*:Creates a lambda expression to assign the value of the specified hierarchical members.:*</summary>
    public static Action<object, object> CreateSetterForPath(Type i, string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            throw new InvalidOperationException("Invalid path, at least one member must be declared");
        }

        var empty = ParameterExpression.Parameter(typeof(object), "obj");
        Expression expression = Expression.Convert(empty, i);
        // Each dot-separated segment is resolved against the result of the one before it. An
        // indexed step must be its own segment, as in "Items.[2].Name".
        var strArray = s.Split('.');
        expression = ResolvePathExpression(expression, strArray);
        var empty2 = ParameterExpression.Parameter(typeof(object), "value");
        // The incoming value is cast to the final member's type, which from object is an unboxing
        // that needs the exact type.
        var expression2 = Expression.Convert(empty2, expression.Type);

        return Expression.Lambda<Action<object, object>>(Expression.Assign(expression, expression2), empty, empty2).Compile();
    }

    /// <summary>*:Creates an expression to retrieve the value of the specified hierarchical members.:*</summary>
    public static Expression ApplyPathSegments(Expression i, PathBuilder s)
    {
        ConstantExpression constantExpression;
        // Only nodes of kind Property change the expression; nodes of any other kind are passed
        // over and leave it as it is.
        using (var enumerator = s.NodeList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var namedParameterExpression = enumerator.Current;
                if (namedParameterExpression.Kind == PathSegmentKind.Property)
                {
                    // When the current static type implements IDictionary<string, object>, the
                    // node name becomes a key for its indexer. For example, the node "Age" becomes
                    // dict["Age"], and the result has type object.
                    if (typeof(System.Collections.Generic.IDictionary<string, object>).IsAssignableFrom(i.Type))
                    {
                        i = Expression.Convert(i, typeof(System.Collections.Generic.IDictionary<string, object>));
                        constantExpression = Expression.Constant(namedParameterExpression.Name, typeof(string));
                        i = Expression.Property(i, "Item", constantExpression);
                    }
                    else
                    {
                        i = Z.BulkOperations.Internal.Accessors.AccessorHelper.PropertyOrField(i, namedParameterExpression.Name);
                    }
                }
            }
        }

        return i;
    }

    /// <summary>*:Creates a property or field tree from the given string, and then returns the last property or field retrieving its value. Members are resolved taking into account all possible bindings thus properties and fields can be indexed by using the values in brack'et's.:*</summary>
    public static Expression ResolvePathExpression(Expression i, string[] s)
    {
        // Segments are applied left to right, each one to the expression produced by the one
        // before.
        for (var i2 = 0; i2 < s.Length; i2++)
        {
            string str;
            var expression = s[i2].Contains("[");
            if (expression)
            {
                str = null;
                // An indexed segment uses the first property found on the current type that takes
                // index parameters, including non-public and static properties. The bracket
                // contents then decide the key type.
                var properties = i.Type.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                for (int num2 = 0, length = properties.Length; num2 < length; num2++)
                {
                    if (properties[num2].GetIndexParameters().Length != 0)
                    {
                        str = properties[num2].Name;
                        break;
                    }
                }

                // The first and last characters are dropped, so the segment must be exactly
                // "[...]". For example, "[3]" gives "3" and "['id']" gives "'id'".
                var expression4 = s[i2].Substring(1, s[i2].Length - 2);
                // Any quote character makes the key a string, with quotes trimmed from both ends.
                // Otherwise the contents are parsed with Convert.ToInt32, which throws
                // FormatException for text such as "abc".
                if (expression4.Contains("\"") || expression4.Contains("'"))
                {
                    var expression3 = Expression.Constant(expression4.Trim('"', '\''), typeof(string));
                    i = Expression.Property(i, str, expression3);
                }
                else
                {
                    var expression2 = Expression.Constant(Convert.ToInt32(expression4), typeof(int));
                    i = Expression.Property(i, str, expression2);
                }
            }
            else
            {
                var str2 = s[i2];
                // A "|" separates alternative names, as in "Id|Key". For each name in order, a
                // property is tried before a field, and the first match ends the search. When no
                // name matches, the segment leaves the expression unchanged.
                if (!str2.Contains("|"))
                {
                    i = Z.BulkOperations.Internal.Accessors.AccessorHelper.PropertyOrField(i, str2);
                }
                else
                {
                    var strArray = str2.Split('|');
                    for (var i3 = 0; i3 < strArray.Length; i3++)
                    {
                        var text = strArray[i3];
                        if (i.Type.GetProperty(text, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static) != null)
                        {
                            i = Expression.Property(i, text);
                            break;
                        }

                        if (i.Type.GetField(text, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static) == null)
                        {
                            continue;
                        }

                        i = Expression.Field(i, text);
                        break;
                    }
                }
            }
        }

        // The result is the last member access, which callers can read or use as an assignment
        // target.
        return i;
    }
}
