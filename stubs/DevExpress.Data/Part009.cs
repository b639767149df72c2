// Stand-in for DevExpress.Pdf (DevExpress.Data), not served here: the PDF document items, page layouts and the file
// icon service that 009 (Priletra.clip) uses. Plain: values are kept as set; the object number and file specification
// stay in the private fields that 009's AttachmentHelper reads.
#pragma warning disable CS0649
namespace DevExpress.Pdf
{
    public enum PdfPageLayout { SinglePage, OneColumn, TwoColumnLeft, TwoColumnRight, TwoPageLeft, TwoPageRight }

    public abstract class PdfDocumentItem
    {
        private int objectNumber;
    }

    public class PdfFileSpecification : PdfDocumentItem
    {
        public string FileName { get; set; }
        public string Description { get; set; }
        public byte[] FileData { get; set; }
    }

    public class PdfFileAttachment
    {
        private PdfFileSpecification fileSpecification;
        public string FileName => fileSpecification?.FileName;
        public byte[] Data => fileSpecification?.FileData;
    }
}

namespace DevExpress.Pdf.Native
{
    public interface IPdfFileIconService
    {
        byte[] GetIcon(string fileExtension, int iconDimension);
    }
}
