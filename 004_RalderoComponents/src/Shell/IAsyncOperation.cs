/*
 * Declares a COM interface for asynchronous shell operations. Member order is its vtable order,
 * and since no member uses PreserveSig, a failing HRESULT becomes an exception.
 */
using System.Runtime.InteropServices;

namespace Raldero.Components.Shell
{
    [ComImport]
    [Guid("3D8B0590-F691-11d2-8EA9-006097DF5BD4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAsyncOperation
    {
        /// <summary>
        /// The int parameters stand for BOOL, so any nonzero value means true.
        /// </summary>
        void SetAsyncMode([In] int fDoOpAsync);
        void GetAsyncMode(out int pfIsOpAsync);
        void StartOperation([In] System.Runtime.InteropServices.ComTypes.IBindCtx pbcReserved);
        void InOperation(out int pfInAsyncOp);
        void EndOperation([In] int hResult, [In] System.Runtime.InteropServices.ComTypes.IBindCtx pbcReserved,
            [In] uint dwEffects);
    }
}
