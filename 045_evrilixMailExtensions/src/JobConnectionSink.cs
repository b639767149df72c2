/*
 * Exposes Graph mail sending to COM callers. JobConnectionSink implements the connection sink
 * interface and passes Connect, SendMail and Disconnect on to GraphExtensionHelper. It keeps the
 * connection, the notification slot and one MSALMailSender between calls, and the helper receives
 * that sender by ref. Connect should run first: it stores the connection that later exceptions are
 * reported through and sets the "Graph.GraphConnection" option. Connect and SendMail each hook
 * ReferenceResolver into AssemblyResolve only while they run. The file also declares COM
 * enumerator interfaces for mails, attachments and bodies, an HResult enum, and two adapters that
 * present .NET streams as COM IStream.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using evrilix.Reporting;

namespace evrilix.MailExtensions
{
    /// <summary>
    /// The native side calls this sink interface. Each method takes its arguments as IUnknown
    /// objects that are cast to mail types inside the implementation.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8a2b0720-5fb3-4240-b6c4-588dd6122861")]
    public interface IMXBridgeJobConnectionSink
    {
        /// <summary>
        /// With PreserveSig the int return is passed to COM as the HRESULT itself and is not turned
        /// into an exception.
        /// </summary>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Connect([In(), MarshalAs(UnmanagedType.IUnknown)] object connection, [In(), MarshalAs(UnmanagedType.IUnknown)] object notificationSlot);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Disconnect([In(), MarshalAs(UnmanagedType.IUnknown)] object connection);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int SendMail([In(), MarshalAs(UnmanagedType.IUnknown)] object connection, [In(), MarshalAs(UnmanagedType.IUnknown)] object mail);
    }
}

namespace evrilix.Reporting
{
    /// <summary>
    /// Wraps any .NET Stream as a COM IStream by forwarding reads, writes, seeks and length changes
    /// to it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("EB6EE2AB-5FE7-4467-AD4F-52656F8E1854")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    class StreamWrapper : System.Runtime.InteropServices.ComTypes.IStream
    {
        private Stream _originalStream;

        public StreamWrapper(Stream stream)
        {
            // A null stream is refused at construction, so no later method needs to check it.
            if (stream != null)
            {
                _originalStream = stream;
            }
            else
            {
                throw new ArgumentNullException("stream");
            }
        }

        /// <summary>
        /// Clone, CopyTo and Revert throw, so a COM caller gets a failed HRESULT for these. Commit
        /// and the region locks succeed without doing anything.
        /// </summary>
        public void Clone(out System.Runtime.InteropServices.ComTypes.IStream ppstm)
        {
            throw new NotImplementedException();
        }

        public void Commit(int grfCommitFlags)
        {
        }

        public void CopyTo(System.Runtime.InteropServices.ComTypes.IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            throw new NotImplementedException();
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
        }

        /// <summary>
        /// COM callers may pass a null pointer for the byte count, so the count is written only
        /// when a pointer is given.
        /// </summary>
        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            var read = _originalStream.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero)
                System.Runtime.InteropServices.Marshal.WriteInt32(pcbRead, read);
        }

        public void Revert()
        {
            throw new NotImplementedException();
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            // The IStream origins STREAM_SEEK_SET, CUR and END have the same values 0, 1 and 2 as
            // SeekOrigin Begin, Current and End, so a plain cast maps them.
            var newPos = _originalStream.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
                System.Runtime.InteropServices.Marshal.WriteInt64(plibNewPosition, newPos);
        }

        public void SetSize(long libNewSize)
        {
            _originalStream.SetLength(libNewSize);
        }

        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG();
            // The caller needs only the size of the stream
            pstatstg.cbSize = _originalStream.Length;
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            // The count reported back is the requested cb, because Stream.Write returns nothing.
            _originalStream.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero)
                System.Runtime.InteropServices.Marshal.WriteInt32(pcbWritten, cb);
        }
    }

    /// <summary>
    /// Unlike StreamWrapper, this type is itself a MemoryStream that also implements IStream, so
    /// the same object can be filled from .NET and read through COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("EB6EE2AB-5FE7-4467-AD4F-52656F8E1854")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    class MemoryStreamWrapper : MemoryStream, System.Runtime.InteropServices.ComTypes.IStream
    {
        public void Clone(out System.Runtime.InteropServices.ComTypes.IStream ppstm)
        {
            throw new NotImplementedException();
        }

        public void Commit(int grfCommitFlags)
        {
        }

        public void CopyTo(System.Runtime.InteropServices.ComTypes.IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            throw new NotImplementedException();
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            var read = base.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero)
                System.Runtime.InteropServices.Marshal.WriteInt32(pcbRead, read);
        }

        public void Revert()
        {
            throw new NotImplementedException();
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            var newPos = base.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
                System.Runtime.InteropServices.Marshal.WriteInt64(plibNewPosition, newPos);
        }

        public void SetSize(long libNewSize)
        {
            // Resizing is not supported here, unlike StreamWrapper, which forwards it to
            // SetLength.
            throw new NotImplementedException();
        }

        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG();
            // The caller needs only the size of the stream
            pstatstg.cbSize = this.Length;
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            base.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero)
                System.Runtime.InteropServices.Marshal.WriteInt32(pcbWritten, cb);
        }
    }
}

namespace evrilix.MailExtensions
{
    /// <summary>
    /// The three enumerator interfaces share one shape. Next returns its items through a single
    /// IUnknown out parameter and reports the number fetched in celtFetched.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8a290730-5fb3-4240-b6c4-588dd6122861")]
    public interface IMXEnumMail
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Next(int celt, [MarshalAs(UnmanagedType.IUnknown)] out object items, out int celtFetched);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Skip(int celt);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Reset();

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Clone([MarshalAs(UnmanagedType.IUnknown)] out object item);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8a290723-5fb3-4240-b6c4-588dd6122861")]
    public interface IMXEnumMailAttachment
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Next(int celt, [MarshalAs(UnmanagedType.IUnknown)] out object items, out int celtFetched);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Skip(int celt);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Reset();

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Clone([MarshalAs(UnmanagedType.IUnknown)] out object item);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8a290725-5fb3-4240-b6c4-588dd6122861")]
    public interface IMXEnumMailBody
    {
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Next(int celt, [MarshalAs(UnmanagedType.IUnknown)] out object items, out int celtFetched);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Skip(int celt);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Reset();

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.Error)]
        int Clone([MarshalAs(UnmanagedType.IUnknown)] out object item);
    }

    /// <summary>
    /// HRESULT codes as ints. unchecked lets values with the high bit set, such as 0x80004005, fit
    /// into int.
    /// </summary>
    enum HResult
    {
        E_NOTIMPL = unchecked((int)0x80004001L),
        S_OK = unchecked((int)0x00000000L),
        S_FALSE = unchecked((int)0x00000001L),
        E_FAIL = unchecked((int)0x80004005L),
        E_INVALIDARG = unchecked((int)0x80070057L)
    }

    [ComVisible(true)]
    public class JobConnectionSink : IMXBridgeJobConnectionSink
    {
        /// <summary>
        /// Set by Connect and also used by SendMail to report exceptions, so SendMail failures go
        /// unreported if Connect never stored a connection.
        /// </summary>
        private IMXMailConnection _connection = null;
        private IMXMailStateNotificationSlot _notificationSlot = null;
        /// <summary>
        /// Shared across Connect, SendMail and Disconnect. Each helper call gets it by ref and may
        /// replace it.
        /// </summary>
        private MSALMailSender _MSALMailSender;

        [return: MarshalAs(UnmanagedType.Error)]
        public int Connect([MarshalAs(UnmanagedType.IUnknown), In] object connection, [MarshalAs(UnmanagedType.IUnknown), In] object notificationSlot)
        {
            // Starts false, so any exception before the helper returns gives E_FAIL.
            bool bRetVal = false;

            // Make sure that the special assembly loader is used so that the correct Graph assemblies are used
            var referenceResolver = new ReferenceResolver();
            ResolveEventHandler lastRequiredAssemblyHandler = new ResolveEventHandler(referenceResolver.ResolveAssemblyHandler);
            AppDomain.CurrentDomain.AssemblyResolve += lastRequiredAssemblyHandler;

            GraphExtensionHelper.TryEnableModernTlsSupport();

            try
            {
                // If this cast throws, _connection is not updated, and the catch reports the error
                // only when a connection is already stored.
                _connection = (IMXMailConnection)connection;
                _notificationSlot = (IMXMailStateNotificationSlot)notificationSlot;

                // Each Connect stores a newly generated GUID string on the connection under
                // "Graph.GraphConnection".
                object option = Guid.NewGuid().ToString();
                _connection.SetOption("Graph.GraphConnection", ref option);

                bRetVal = GraphExtensionHelper.Connect((connection as IMXMailConnection), ref _MSALMailSender);
            }
            catch (Exception ex)
            {
                if (_connection != null)
                {
                    GraphExtensionHelper.ProcessException(_connection, ex, ref _MSALMailSender);
                }
            }
            finally
            {
                // The resolver hook is removed even after an exception, so it stays installed only
                // while this call runs.
                AppDomain.CurrentDomain.AssemblyResolve -= lastRequiredAssemblyHandler;
            }

            // The helper's bool becomes S_OK for true and E_FAIL for false.
            return bRetVal == false ? (int)HResult.E_FAIL : (int)HResult.S_OK;
        }

        [return: MarshalAs(UnmanagedType.Error)]
        public int Disconnect([MarshalAs(UnmanagedType.IUnknown), In] object connection)
        {
            // Disconnect does not install the assembly resolver. If the argument is not an
            // IMXMailConnection, the helper receives null.
            bool bRetVal = GraphExtensionHelper.Disconnect((connection as IMXMailConnection), ref _MSALMailSender);
            return bRetVal == false ? (int)HResult.E_FAIL : (int)HResult.S_OK;
        }

        [return: MarshalAs(UnmanagedType.Error)]
        public int SendMail([MarshalAs(UnmanagedType.IUnknown), In] object connection, [MarshalAs(UnmanagedType.IUnknown), In] object mail)
        {
            // Starts true, so the && below takes its result from SendMail alone.
            bool bRetVal = true;

            // Make sure that the special assembly loader is used so that the correct Graph assemblies are used
            var referenceResolver = new ReferenceResolver();
            ResolveEventHandler lastRequiredAssemblyHandler = new ResolveEventHandler(referenceResolver.ResolveAssemblyHandler);
            AppDomain.CurrentDomain.AssemblyResolve += lastRequiredAssemblyHandler;

            GraphExtensionHelper.TryEnableModernTlsSupport();

            try
            {
                // The cast here throws into the catch when the argument is not an
                // IMXMailConnection.
                object option;
                ((IMXMailConnection)connection).GetOption("Graph.GraphConnection", out option);

                bRetVal = bRetVal && GraphExtensionHelper.SendMail(connection as IMXMailConnection, mail as IMXMail, ref _MSALMailSender);
            }
            catch (Exception ex)
            {
                bRetVal = false;
                // Exceptions are reported through the connection stored by Connect, not the one
                // passed to this call.
                if (_connection != null)
                {
                    GraphExtensionHelper.ProcessException(_connection, ex, ref _MSALMailSender);
                }
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= lastRequiredAssemblyHandler;
            }

            return bRetVal == false ? (int)HResult.E_FAIL : (int)HResult.S_OK;
        }
    }
}
