/*
 * Wraps one presentation value of a tool as a PropertyDescriptor named InternalFieldName plus "."
 * plus PropName, e.g. "Feld1.Farbe". GetValue ignores its component and returns the stored
 * function's result; the descriptor reports itself read-only, non-resettable and never serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	public class ToolBasePropertyDescriptor : PropertyDescriptor
	{
		private readonly Type ValueType;

		public readonly IProvideViewConditionProperty Tool;

		public readonly string PropertyName;

		public readonly Func<object> GetValueFunction;

		public ToolBasePropertyDescriptor(IProvideViewConditionProperty tool, string PropName, Func<object> getValueFunction, Type valueType)
			: base(string.Concat(tool.InternalFieldName, ".", PropName), null)
		{
			Tool = tool;
			PropertyName = PropName;
			GetValueFunction = getValueFunction;
			ValueType = valueType;
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override object GetValue(object component)
		{
			return GetValueFunction();
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue(object component, object value)
		{
			// An ExpandoObject receives the value under the full dotted Name as key; other
			// components go through reflection on the tool's type, and nothing happens when no
			// property with that exact name exists.
			if (component is ExpandoObject expando)
			{
				((IDictionary<string, object>)expando)[Name] = value;
				return;
			}

			ComponentType.GetProperty(Name)?.SetValue(component, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		public override Type ComponentType => Tool.GetType();

		public override bool IsReadOnly => true;

		public override Type PropertyType => ValueType;
	}
}
