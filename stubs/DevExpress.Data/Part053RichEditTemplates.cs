// Stand-in for DevExpress.Data (DevExpress.XtraRichEdit), not served here: the fields, content controls, form
// fields and shape text boxes of a rich-edit document that Priletra.life's Word templates look up. Plain and
// compile-only: members keep the values set; the native wrappers hold their model object in the non-public
// property the templates read by reflection.
namespace DevExpress.XtraRichEdit.API.Native
{
    public partial class DocumentRange
    {
        public bool Contains(DocumentPosition position) => position != null && position.Position >= Start?.Position && position.Position <= End?.Position;
    }

    public partial class DocumentPosition
    {
        public int Position { get; set; }
    }

    public partial class Field
    {
        public DocumentRange CodeRange { get; set; }
    }

    public class ContentControlBase
    {
        public DocumentRange Range { get; set; }
    }

    public class FormField
    {
        public string Name { get; set; }
        public DocumentRange Range { get; set; }
    }

    public partial class Shape
    {
        public ShapeFormat ShapeFormat { get; set; }
    }

    public class ShapeFormat
    {
        public TextBox TextBox { get; set; }
    }

    public class TextBox
    {
        public SubDocument Document { get; set; }
    }
}

namespace DevExpress.XtraRichEdit.API.Native.Implementation
{
    public class NativeField : DevExpress.XtraRichEdit.API.Native.Field
    {
        internal DevExpress.XtraRichEdit.Model.Field Field { get; set; }
    }

    /// <summary> A MERGEFIELD; its name is the name of its model field. </summary>
    public class MergeField : NativeField
    {
        public string GetFieldName() => Field?.FieldProperties?.Name;
    }

    public class NativeContentControlBase : DevExpress.XtraRichEdit.API.Native.ContentControlBase
    {
        internal DevExpress.XtraRichEdit.Model.ContentControlBase ModelControlBase { get; set; }
    }
}

namespace DevExpress.XtraRichEdit.Model
{
    public partial class Field
    {
        public FieldProperties FieldProperties { get; set; }
    }

    public class FieldProperties
    {
        public string Name { get; set; }
    }

    public partial class ContentControlBase
    {
        public int ID { get; set; }
    }
}
