/*
 * Attribute that names a tool type and the values such a tool may hold. The generic form takes the
 * tool and value types as type parameters and passes the values on to the base as an object array.
 */
using System;
using System.Linq;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator.Helpers
{
    /// <summary>
    ///  This validator can only be used for data entry elements (<see cref="ToolBase"/>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = true)]
    public class AllowedToolValuesAttribute : Attribute
    {
        public AllowedToolValuesAttribute(Type toolType, params object[] values)
        {
            ArgumentNullException.ThrowIfNull(values, "values");

            this.Values = values;
            this.ToolType = toolType;
        }

        public Type ToolType { get; }
        public object[] Values { get; }

        public virtual bool IsValid(object value)
        {
            // Null never counts as allowed, even when null is in the list.
            if (value == null) return false;
            // A value is allowed when an entry Equals it. For example, the allowed values {1, 2}
            // accept a boxed int 2 but not 2L, because Int32.Equals returns false for a long.
            return this.Values.Any(allowed =>  allowed?.Equals(value) ?? false);
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = true)]
    public class AllowedToolValuesAttribute<TTool, TType> : AllowedToolValuesAttribute where TTool : ToolBase
    {
        public AllowedToolValuesAttribute(params TType[] values)
            : base(typeof(TTool), values.Cast<object>().ToArray())
        {

        }

        /// <summary>
        /// Typed overload that boxes the value and hands it to the object check.
        /// </summary>
        public bool IsValid(TType value) => base.IsValid(value);
    }
}
