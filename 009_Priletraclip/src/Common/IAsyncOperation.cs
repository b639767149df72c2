using System.Runtime.InteropServices.ComTypes;

namespace Priletra.clip.Common;


/// <summary>asynchronous Operation</summary>
/// <remarks>
/// <para>interface-ID: {3D8B0590-F691-11d2-8EA9-006097df5bd4}</para>
/// <para>IID_IAsyncOperation</para>
/// </remarks>
[ComImport]
[Guid("3D8B0590-F691-11d2-8EA9-006097df5bd4")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IAsyncOperation
{
    /// <summary>defines
    ///<para>the current mode of data retrieval or posting:</para>
    ///<para>asynchronous or synchronous.</para>
    ///</summary>
    ///<param name="fDoOpAsync">Required. If TRUE, the operation will be asynchronous;
    ///otherwise, it will be synchronous.</param>
    void SetAsyncMode([In] int fDoOpAsync);

    /// <summary>defines the current mode of data retrieval or posting:
    ///asynchronous or synchronous.</summary>
    /// <param name="pfIsOpAsync">Required. If TRUE, the operation is asynchronous;
    ///otherwise, it is synchronous.</param>
    void GetAsyncMode(out int pfIsOpAsync);

    /// <summary>starts the operation.</summary>
    /// <param name="pbcReserved">Required. Reserved. Do not use. Pass NULL.</param>
    void StartOperation([In] IBindCtx pbcReserved);

    /// <summary>discovers whether an asynchronous operation has started and not yet completed.</summary>
    /// <param name="pfInAsyncOp">Required. TRUE if an asynchronous operation is under way;
    ///otherwise, FALSE if no asynchronous operation is currently in process.</param>
    void InOperation(out int pfInAsyncOp);

    /// <summary>Terminates an asynchronous operation and reports to the container its result
    ///and whether the data being transferred is a complete and correct replica of the requested data.</summary>
    /// <param name="hResult">Required. Specifies the final result of the operation.</param>
    /// <param name="pbcReserved">Required. Reserved. Do not use. Pass NULL.</param>
    /// <param name="dwEffects">Required. Reserved. Do not use. Pass NULL.</param>
    void EndOperation([In] int hResult, [In] IBindCtx pbcReserved, [In] uint dwEffects);
}
