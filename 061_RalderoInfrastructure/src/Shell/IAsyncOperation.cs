/*
 * Binds to the shell's COM asynchronous-operation interface by its fixed GUID, so a data object's
 * transfer can be switched to asynchronous mode and tracked.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Raldero.Infrastructure.Shell
{
    [ComImport(), Guid("3D8B0590-F691-11d2-8EA9-006097DF5BD4"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IAsyncOperation
    {
        /// <summary>
        /// Flags are Win32 BOOLs passed as int, where nonzero means true.
        /// </summary>
        void SetAsyncMode([In] int fDoOpAsync);
        void GetAsyncMode(out int pfIsOpAsync);
        void StartOperation([In] IBindCtx pbcReserved);
        void InOperation(out int pfInAsyncOp);
        void EndOperation([In] int hResult, [In] IBindCtx pbcReserved,
                          [In] uint dwEffects);
    }
}
