/*
 * Declares the COM vtable contract for one attachment: its name, its contents as an IStream,
 * header lookups and a content ID, each returning a raw HRESULT.
 */
using System.Runtime.InteropServices;

namespace evrilix.MailExtensions
{
    [Guid("8a290722-5fb3-4240-b6c4-588dd6122861"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMXMailAttachment
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetName(string name);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetName(out string name);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetContents(System.Runtime.InteropServices.ComTypes.IStream name);

        /// <summary>
        /// Unlike GetRawText on the mail, this stream is an input rather than an out parameter, so
        /// the caller supplies the IStream and receives no new one back.
        /// </summary>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetContents(System.Runtime.InteropServices.ComTypes.IStream name);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetHeaderEntry(string entry, out string value);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetHeaderEntry2(string entry, out string value, [MarshalAs(UnmanagedType.IUnknown)] out object enumHeaderOptions);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetContentID(out string value);
    }
}
