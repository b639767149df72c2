/*
 * Declares the COM vtable contract for a mail connection. It covers options, a state-notification
 * callback and error details, connecting and disconnecting, and creating, cloning, sending and
 * editing mails. It also covers querying and enumerating a mailbox and deleting or marking mails
 * identified by a cookie string. Mails cross the boundary as IUnknown objects, and every result is
 * a raw HRESULT.
 */
using System.Runtime.InteropServices;

namespace evrilix.MailExtensions
{
    [Guid("8a290738-5fb3-4240-b6c4-588dd6122861"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMXMailConnection
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetOption(string option, ref object value);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetMailStateNotificationSlot([MarshalAs(UnmanagedType.IUnknown)] object stateNtfy);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetErrorInformation(out int result, out string error);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Connect();

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Disconnect();

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateMail(int codepage, string cookie, [MarshalAs(UnmanagedType.IUnknown)] out object mail);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Send([MarshalAs(UnmanagedType.IUnknown)] object mail);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int QueryMailbox(bool preloadAll);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EnumMails([MarshalAs(UnmanagedType.IUnknown)] out object enumMails);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int DeleteMail(string cookie);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int MarkMailAsRead(string cookie);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int ConvertAddressTo(int addressType, string address, out string result);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int EditUsingNativeEditor(nint handle, [MarshalAs(UnmanagedType.IUnknown)] object mail);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int CreateMailClone([In, MarshalAs(UnmanagedType.IUnknown)] object source, [MarshalAs(UnmanagedType.IUnknown)] out object destination);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int DeleteMailExt(string cookie, bool moveToDeleteFoderIfSupported);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetParentWindowHandle(nint handle);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int GetOption(string option, out object value);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int AddAuthTokenProvider([In, MarshalAs(UnmanagedType.IUnknown)] object authTokenProvider);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetExternalError(int result, string error);
    }
}
