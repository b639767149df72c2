using System;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        /// <summary>
        /// Shows a known field as a column of the event grid: header, tool tip, the fields whose
        /// change updates it (ValueChangeBy), its position offset and the text shown for no value.
        /// </summary>
        [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
        public class ColumnAttribute(string header, string description) : Attribute
        {
            public string Header { get; } = header;
            public string ToolTip { get; } = description;
            public string[]? ValueChangeBy { get; set; }
            public double OrderChange { get; set; }
            public string? NullText { get; set; }
        }

        /// <summary>
        /// The field exists only when the field named Selector is set (bool) or repeats as often as it says (int).
        /// </summary>
        [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
        public class OptionalOnAttribute(string Selector) : Attribute
        {
            public string Selector { get; } = Selector;
        }

        /// <summary>A change of the field is written into all messages of the participant.</summary>
        [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
        public class UpdateAllMessagesAttribute : Attribute
        {
        }

        /// <summary>Setting the field does not take over the selected rows.</summary>
        [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
        public class IgnoreSelectedOnSetAttribute : Attribute
        {
        }

        /// <summary>The field's value is not taken from the last selector.</summary>
        [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
        public class IgnoreLastSelectorAttribute : Attribute
        {
        }

        /// <summary>Input mask of the field's editor.</summary>
        [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
        public class MaskAttribute(string Mask) : Attribute
        {
            public string Mask { get; } = Mask;
        }

        /// <summary>Allowed range of a number field.</summary>
        [AttributeUsage(AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property)]
        public class RangeAttribute(int Min, int Max) : Attribute
        {
            public int Min { get; } = Min;
            public int Max { get; } = Max;
        }
    }
}
