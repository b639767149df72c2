// Stand-in for the Microsoft.WindowsAPICodePack library (not served here): the namespaces that the parts name in using lines.
// A namespace with no used type holds only this internal marker, so that the using compiles.
namespace Microsoft.WindowsAPICodePack.ApplicationServices { internal static class NamespaceMarker { } }
namespace Microsoft.WindowsAPICodePack.Dialogs { internal static class NamespaceMarker { } }
namespace Microsoft.WindowsAPICodePack.Shell { internal static class NamespaceMarker { } }
namespace Microsoft.WindowsAPICodePack.Shell.Interop { internal static class NamespaceMarker { } }
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem { internal static class NamespaceMarker { } }
namespace Microsoft.WindowsAPICodePack.Taskbar { internal static class NamespaceMarker { } }
