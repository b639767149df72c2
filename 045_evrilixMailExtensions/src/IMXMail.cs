/*
 * Declares the COM vtable contract for a single mail message: reading and writing sender, reply
 * address, subject, header entries and raw text; adding To, Cc, Bcc and reply-to recipients;
 * creating attachments and bodies; and opening the mail in an editor. Because of PreserveSig,
 * every method returns its HRESULT as the int result, so the runtime never turns a failure into an
 * exception and callers must check each code themselves.
 */
using System.Runtime.InteropServices;
namespace evrilix.MailExtensions
{
    /// <summary>
    /// InterfaceIsIUnknown binds members to vtable slots in declaration order after the three
    /// IUnknown slots, so inserting, removing or reordering methods breaks any peer built against
    /// this layout, and a changed layout needs a new Guid.
    /// </summary>
    [Guid("8a290721-5fb3-4240-b6c4-588dd6122861"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMXMail
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetCookie(out string cookie);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetSender(string sender);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetSender(out string sender);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetReplyAddress(string address);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetReplyAddress(out string address);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetSubject(string subject);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetSubject(out string subject);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetCharset(out string charsetName, out int codepage, out int charset);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetHeaderEntry(string entry, string value);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetHeaderEntry(string entry, out string value);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int IsValid();

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int AddRecipients(string recipient);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EnumRecipients([MarshalAs(UnmanagedType.IUnknown)] out object enumStrings);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int AddCcRecipients(string recipient);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EnumCcRecipients([MarshalAs(UnmanagedType.IUnknown)] out object enumStrings);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int AddBccRecipients(string recipient);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EnumBccRecipients([MarshalAs(UnmanagedType.IUnknown)] out object enumStrings);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateAndAddAttachment([MarshalAs(UnmanagedType.IUnknown)] out object attachment);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EnumAttachments([MarshalAs(UnmanagedType.IUnknown)] out object enumAttachments);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateAndAddBody([MarshalAs(UnmanagedType.IUnknown)] out object body, string type, uint codepage);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EnumBodies([MarshalAs(UnmanagedType.IUnknown)] out object enumBodies);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetRawText(System.Runtime.InteropServices.ComTypes.IStream text);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetRawText(out System.Runtime.InteropServices.ComTypes.IStream text);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Edit(nint handle, int language, bool editable, int rights);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetHeaderEntry2(string entry, out string value, [MarshalAs(UnmanagedType.IUnknown)] out object enumHeaderOptions);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EditUsingNativeEditor(nint handle);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int AddReplyTo(string recipient);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EnumReplyTo([MarshalAs(UnmanagedType.IUnknown)] out object enumStrings);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int AppendSignatureFromOutlook(string signature);
    }
}
