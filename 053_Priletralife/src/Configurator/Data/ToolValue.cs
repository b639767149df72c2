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

        public override string ToString()
        {
            // Display text wins; otherwise the stored value, and the type name when both are null.
            string result = DisplayText?.ToString();
            if (result == null)
                result = DataBaseValue?.ToString() ?? base.ToString();
            return result;
        }
    }
}
