using Aspose.Pdf;
using DevExpress.Pdf;
using DevExpress.Pdf.Native;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Priletra.clip.Common;

/// <summary>
/// Provides extension methods for accessing private embedded file information in Aspose.Pdf and DevExpress PDF objects.
/// </summary>
public static class AttachmentHelper
{
    /// <summary>
    /// Cached reflection metadata for the private dictionary containing file specifications.
    /// </summary>
    private static readonly FieldInfo ObjIdValuesInfo = typeof(EmbeddedFileCollection)
        .GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.FieldType == typeof(Dictionary<int, FileSpecification>))!;

    /// <summary>
    /// Cached reflection metadata for accessing the private file specification field in DevExpress file attachments.
    /// </summary>
    private static readonly FieldInfo FileSpecInfo = typeof(PdfFileAttachment).GetField("fileSpecification", BindingFlags.Instance | BindingFlags.NonPublic)!;

    /// <summary>
    /// Cached reflection metadata for accessing the private object number field in DevExpress PDF document items.
    /// </summary>
    private static readonly FieldInfo ObjectNumberInfo = typeof(PdfDocumentItem).GetField("objectNumber", BindingFlags.Instance | BindingFlags.NonPublic)!;

    /// <summary>
    /// Gets a dictionary mapping object IDs directly to file specifications from Aspose.Pdf embedded file collection.
    /// </summary>
    public static Dictionary<int, FileSpecification>? GetObjIdValues(this EmbeddedFileCollection col) => ObjIdValuesInfo.GetValue(col) as Dictionary<int, FileSpecification>;

    /// <summary>
    /// Retrieves the internal file specification from a DevExpress PDF file attachment.
    /// </summary>
    public static PdfFileSpecification? GetFileSpecification(this PdfFileAttachment obj) => FileSpecInfo.GetValue(obj) as PdfFileSpecification;

    /// <summary>
    /// Retrieves the private object number identifier from a DevExpress PDF file specification.
    /// </summary>
    public static int GetObjectID(this PdfFileSpecification obj) => ObjectNumberInfo.GetValue(obj) is int rslt ? rslt : -1;

    /// <summary>
    /// Retrieves the private object number identifier from a DevExpress PDF file attachment.
    /// </summary>
    public static int GetObjectID(this PdfFileAttachment obj) => ObjectNumberInfo.GetValue(obj.GetFileSpecification()) is int rslt ? rslt : -1;
}
