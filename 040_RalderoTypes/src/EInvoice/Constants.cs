/*
 * Lists the file names and MIME types treated as allowed for XML files embedded in an electronic
 * invoice.
 */
using System.Xml.Serialization;

namespace Raldero.Types.EInvoice
{
    public static class Constants
    {
        public static string[] AllowedEmbeddedFileNames = {"factur-x.xml", "zugferd-invoice.xml" };
        public static string[] AllowedEmbeddedMimeTypes = { "text/xml", "application/xml" };
    }
}
