using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
#if !NET40
using System.Runtime.CompilerServices;

#endif

#if !NET40
using System.Dynamic;


#endif


using System.Data.Entity.Core.Objects;

internal class PropertyAccessors
{

	// Generated Lambda Expression

	internal static Func<Object, Object> CreatePropertyGetter(Type type, string propertyName)
	{
		var param = Expression.Parameter(typeof(object));
		return Expression.Lambda<Func<object, object>>(
				Expression.Convert(Expression.Property(Expression.Convert(param, type), propertyName), typeof(object)), param).Compile();
	}

	internal static Func<Object, Object> CreatePropertyPathGetter(List<Tuple<Type, PropertyInfo>> propertiesChain)
	{
		var param = Expression.Parameter(typeof(object));
		Expression nested = param;

		foreach (var prop in propertiesChain)
		{
			if (nested.Type != prop.Item1)
				nested = Expression.Convert(nested, prop.Item1);

			nested = Expression.Property(nested, prop.Item2);
		}

		nested = Expression.Convert(nested, typeof(object));

		return Expression.Lambda<Func<object, object>>(nested, param).Compile();
	}

	internal static Func<Object, bool> CreatePropertyPathPredicate(List<Tuple<Type, PropertyInfo>> propertiesChain)
	{
		Expression IsNullExpression = null;
		var param = Expression.Parameter(typeof(object));
		Expression nested = param;

		for (int a = 0; a < propertiesChain.Count; a++)
		{
			var prop = propertiesChain[a];

			if (nested.Type != prop.Item1)
				nested = Expression.Convert(nested, prop.Item1);

			nested = Expression.Property(nested, prop.Item2);

			var condition = Expression.NotEqual(Expression.Constant(null), nested.Type.IsValueType ? Expression.Convert(nested, typeof(object)) : nested);

			IsNullExpression = IsNullExpression != null ? Expression.AndAlso(IsNullExpression, condition) : condition;
		}

		if (IsNullExpression == null)
			throw new Exception(Z.BulkOperations.ExceptionMessage.GeneralException);

		return Expression.Lambda<Func<object, bool>>(IsNullExpression, param).Compile();
	}

	internal static Action<Object, Object> CreatePropertyPathSetter(List<Tuple<Type, PropertyInfo>> propertiesChain)
	{
		var param1 = Expression.Parameter(typeof(object));
		var param2 = Expression.Parameter(typeof(object));
		Expression nested = param1;

		foreach (var prop in propertiesChain)
		{
			if (nested.Type != prop.Item1)
				nested = Expression.Convert(nested, prop.Item1);

			nested = Expression.Property(nested, prop.Item2);
		}
		var convert = Expression.Convert(param2, nested.Type);
		var assign = Expression.Assign(nested, convert);

		return Expression.Lambda<Action<object, object>>(assign, param1, param2).Compile();
	}




}
