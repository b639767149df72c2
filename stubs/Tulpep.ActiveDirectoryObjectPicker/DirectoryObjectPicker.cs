// Stand-in for the parts of the Tulpep.ActiveDirectoryObjectPicker library (not served) that 004's partial copy of its
// COM interop (src/ActiveDirectoryObjectPicker) lacks: compile-only. The directory object picker is a Windows COM
// dialog; here it shows nothing and answers as if cancelled. Compiled into 004 (Link), as the copy's own types are.
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows;

namespace Raldero.Components.ActiveDirectoryObjectPicker
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct DSOP_INIT_INFO
    {
        public uint cbSize;
        [MarshalAs(UnmanagedType.LPWStr)] public string pwzTargetComputer;
        public uint cDsScopeInfos;
        public nint aDsScopeInfos;
        public uint flOptions;
        public uint cAttributesToFetch;
        public nint apwzAttributeNames;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct DSOP_FILTER_FLAGS
    {
        public uint flUplevelBoth;
        public uint flUplevelMixed;
        public uint flUplevelNative;
        public uint flDownlevel;
    }

    public class DirectoryObjectPickerDialog
    {
        public ObjectTypes AllowedObjectTypes { get; set; }
        public ObjectTypes DefaultObjectTypes { get; set; }
        public Locations DefaultLocations { get; set; }
        public bool MultiSelect { get; set; }
        public bool ShowAdvancedView { get; set; }
        public bool SkipDomainControllerCheck { get; set; }
        public Collection<string> AttributesToFetch { get; } = new();
        public DirectoryObject SelectedObject => null;
        public DirectoryObject[] SelectedObjects => [];

        public bool? ShowDialog(Window owner) => false;
    }
}
