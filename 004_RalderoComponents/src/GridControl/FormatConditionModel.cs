using DevExpress.Xpf.Core.ConditionalFormatting;

namespace Raldero.Components.GridControl
{
    // Written from its callers (FormatConditionSelector and Priletra.life's view models that list
    // a grid's format conditions): no part holds this type.

    /// <summary>
    /// One conditional format of a grid column: either an expression with a predefined format, or
    /// a value rule with its own format.
    /// </summary>
    public class FormatConditionModel
    {
        public FormatConditionModel(string FieldName)
        {
            this.FieldName = FieldName;
        }

        public string FieldName { get; set; }

        public string Expression { get; set; }

        public string PredefinedFormatName { get; set; }

        public bool ApplyToRow { get; set; }

        public ConditionRule ValueRule { get; set; }

        public object Value1 { get; set; }

        public Format Format { get; set; }
    }
}
