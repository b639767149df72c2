/*
 * Declares the COM interfaces and interop structs used to set up, show and read back the Windows
 * directory object picker, plus the public Locations and ObjectTypes flag sets. The picker takes a
 * DSOP_INIT_INFO through Initialize and is shown with InvokeDialog. It hands its result back as an
 * IDataObject, whose GetData fills a STGMEDIUM for a given FORMATETC. DS_SELECTION describes one
 * picked object, and IADsNameTranslate converts names through late-bound calls. Field order in
 * each struct is its native layout, since C# structs are sequential by default.
 */
using System;
using System.Runtime.InteropServices;

namespace Raldero.Components.ActiveDirectoryObjectPicker
{
    internal enum DVASPECT
    {
        /// <summary>
        /// The values are powers of two, but the enum has no Flags attribute. FORMATETC.dwAspect is
        /// a uint, so a value goes in by cast: (uint)DVASPECT_CONTENT is 1.
        /// </summary>
        DVASPECT_CONTENT = 1,

        DVASPECT_THUMBNAIL = 2,

        DVASPECT_ICON = 4,

        DVASPECT_DOCPRINT = 8
    }

    internal struct FORMATETC
    {
        public int cfFormat;

        /// <summary>
        /// nint is pointer-sized, 4 bytes in a 32-bit process and 8 in a 64-bit one, so this
        /// struct's size depends on the process bitness.
        /// </summary>
        public nint ptd;

        public uint dwAspect;

        public int lindex;

        public uint tymed;
    }

    [ComImport, Guid("0000010e-0000-0000-C000-000000000046"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDataObject
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as the int result instead of throwing, so callers must
        /// test it. GetDataHere has no PreserveSig, so a failing HRESULT there becomes an
        /// exception.
        /// </summary>
        [PreserveSig]
        int GetData(ref FORMATETC pFormatEtc, ref STGMEDIUM b);

        void GetDataHere(ref FORMATETC pFormatEtc, ref STGMEDIUM b);

        [PreserveSig]
        int QueryGetData(nint a);

        [PreserveSig]
        int GetCanonicalFormatEtc(nint a, nint b);

        [PreserveSig]
        int SetData(nint a, nint b, int c);

        [PreserveSig]
        int EnumFormatEtc(uint a, nint b);

        [PreserveSig]
        int DAdvise(nint a, uint b, nint c, ref uint d);

        [PreserveSig]
        int DUnadvise(uint a);

        [PreserveSig]
        int EnumDAdvise(nint a);
    }

    [Flags]
    public enum Locations
    {
        None = 0x0,
        LocalComputer = 0x1,
        JoinedDomain = 0x2,
        EnterpriseDomain = 0x4,
        GlobalCatalog = 0x8,
        ExternalDomain = 0x10,
        Workgroup = 0x20,
        UserEntered = 0x40,
        /// <summary>
        /// All sets every bit from 0x1 to 0x40, which is 0x7F (127). None (0) sets no bit, so
        /// HasFlag(None) is true for any value.
        /// </summary>
        All = LocalComputer | JoinedDomain | EnterpriseDomain | GlobalCatalog | ExternalDomain | Workgroup | UserEntered
    }

    internal struct STGMEDIUM
    {
        public uint tymed;

        public nint hGlobal;

        public nint pUnkForRelease;
    }

    /// <summary>
    /// Calls go through IDispatch by DispId, so the ids, not the member order, decide which method
    /// runs.
    /// </summary>
    [Guid("B1B272A3-3625-11D1-A3A4-00C04FB950DC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IADsNameTranslate
    {
        [DispId(1)]
        int ChaseReferral { set; }

        [DispId(2)]
        void Init(int lnSetType, string bstrADsPath);

        [DispId(3)]
        void InitEx(int lnSetType, string bstrADsPath, string bstrUserID, string bstrDomain, string bstrPassword);

        [DispId(4)]
        void Set(int lnSetType, string bstrADsPath);

        [DispId(5)]
        string Get(int lnFormatType);

        [DispId(6)]
        void SetEx(int lnFormatType, object pVar);

        [DispId(7)]
        object GetEx(int lnFormatType);
    }

    [ComImport, Guid("0C87E64E-3B7A-11D2-B9E0-00C04FD8DBF7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDsObjectPicker
    {
        [PreserveSig]
        int Initialize(ref DSOP_INIT_INFO pInitInfo);

        [PreserveSig]
        int InvokeDialog(nint HWND, out IDataObject lpDataObject);
    }

    /// <summary>
    /// Initialize and InvokeDialog are redeclared ahead of SetCredentials because a .NET COM
    /// interface inherits no slots. The declaration order here is the vtable order.
    /// </summary>
    [ComImport, Guid("e2d3ec9b-d041-445a-8f16-4748de8fb1cf"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDsObjectPickerCredentials
    {
        [PreserveSig]
        int Initialize(ref DSOP_INIT_INFO pInitInfo);

        [PreserveSig]
        int InvokeDialog(nint HWND, out IDataObject lpDataObject);

        [PreserveSig]
        int SetCredentials(string userName, string password);
    }

    [Flags]
    public enum ObjectTypes
    {
        None = 0x0,
        Users = 0x1,
        Groups = 0x2,
        Computers = 0x4,
        Contacts = 0x8,
        BuiltInGroups = 0x10,
        WellKnownPrincipals = 0x20,
        ServiceAccounts = 0x40,
        All = Users | Groups | Computers | Contacts | BuiltInGroups | WellKnownPrincipals | ServiceAccounts
    }

    [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DSOP_SCOPE_INIT_INFO
    {
        /// <summary>
        /// cbSize carries this struct's marshalled byte size, for example
        /// Marshal.SizeOf&lt;DSOP_SCOPE_INIT_INFO&gt;().
        /// </summary>
        public uint cbSize;

        public uint flType;

        public uint flScope;

        public DSOP_FILTER_FLAGS FilterFlags;

        /// <summary>
        /// LPWStr overrides CharSet.Auto for these strings, so they always marshal as UTF-16
        /// pointers, and a null string marshals as a null pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)] public string pwzDcName;

        [MarshalAs(UnmanagedType.LPWStr)] public string pwzADsPath;

        public uint hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DS_SELECTION
    {
        [MarshalAs(UnmanagedType.LPWStr)] public string pwzName;

        [MarshalAs(UnmanagedType.LPWStr)] public string pwzADsPath;

        [MarshalAs(UnmanagedType.LPWStr)] public string pwzClass;

        [MarshalAs(UnmanagedType.LPWStr)] public string pwzUPN;

        /// <summary>
        /// This field stays a raw pointer and is not marshalled, so reading it needs explicit
        /// Marshal calls.
        /// </summary>
        public nint pvarFetchedAttributes;

        public uint flScopeType;
    }
}
