using DevExpress.Mvvm;
using System;

namespace Priletra.life.Configurator.Data
{
    /// <summary>
    /// Pairs the stored value with an optional display text, both with change notification.
    /// </summary>
    [Serializable]
    public class ToolValue : BindableBase
    {
        public ToolValue() { }

        public ToolValue(object dataBaseValue)
        {
            DataBaseValue = dataBaseValue;
        }

        public ToolValue(object dataBaseValue, string displayText)
            : this(dataBaseValue)
        {
            DisplayText = displayText;
        }

        public object DataBaseValue
        {
            get { return GetValue<object>(nameof(DataBaseValue)); }
            set { SetValue(value, nameof(DataBaseValue)); }
        }

        public object DisplayText
        {
            get { return GetValue<object>(nameof(DisplayText)); }
            set { SetValue(value, nameof(DisplayText)); }
        }

        /// <summary>
        /// A copy of this value whose stored value is itself deep-cloned.
        /// </summary>
        public ToolValue DeepClone() => new ToolValue(DataBaseValue.DeepClone()) { DisplayText = DisplayText };

        public override string ToString()
        {
            // Display text wins; otherwise the stored value, and the type name when both are null.
            string result = DisplayText?.ToString();
            if (result == null)
                result = DataBaseValue?.ToString() ?? base.ToString();
            return result;
        }
    }

    internal static class DeepCloneExtensions
    {
        /// <summary>
        /// A copy of a stored tool value: a ToolValue is copied with its value, anything cloneable
        /// is cloned, values and strings are returned as they are.
        /// </summary>
        public static object DeepClone(this object Value) => Value switch
        {
            ToolValue toolValue => toolValue.DeepClone(),
            ICloneable cloneable => cloneable.Clone(),
            _ => Value,
        };
    }
}
