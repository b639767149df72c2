/*
 * Declares a one-method COM callback interface that receives a connection state as an int and
 * returns a pointer-sized unsigned value through param.
 */
using System.Runtime.InteropServices;

namespace evrilix.MailExtensions
{
    [Guid("21c5d5f0-793c-4f1e-973d-b493e63c0b51"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMXMailStateNotificationSlot
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int NtfyConnectionState(int state, out nuint param);
    }
}
