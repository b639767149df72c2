/*
 * Declares the COM vtable contract for one mail body. It covers the body's type, contents, charset
 * and headers, attachments nested under the body, a root directory for attachments and a signature
 * append, and every method returns a raw HRESULT.
 */
using System.Runtime.InteropServices;

namespace evrilix.MailExtensions
{
    [Guid("8a290724-5fb3-4240-b6c4-588dd6122861"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMXMailBody
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetType(out string name);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetContents(System.Runtime.InteropServices.ComTypes.IStream name);

        /// <summary>
        /// As on attachments, the caller passes the stream in rather than receiving one through an
        /// out parameter.
        /// </summary>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetContents(System.Runtime.InteropServices.ComTypes.IStream name);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetCharset(out string charsetName, out int codepage, out int charset);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetHeaderEntry(string entry, out string value);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateAndAddAttachment([MarshalAs(UnmanagedType.IUnknown)] out object attachment);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EnumAttachments([MarshalAs(UnmanagedType.IUnknown)] out object enumAttachments);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetHeaderEntry2(string entry, out string value, [MarshalAs(UnmanagedType.IUnknown)] out object enumHeaderOptions);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetAttachmentRootDirectory(string root);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int AppendSignatureFromOutlook(string signature);
    }
}
