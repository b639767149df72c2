// Stand-in for the DevExpress.Mvvm library (not served here): the namespaces that the parts name in using lines.
// A namespace with no used type holds only this internal marker, so that the using compiles.
namespace DevExpress.Mvvm { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.CodeGenerators { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.DataAnnotations { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.DataModel { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.Internal { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.ModuleInjection { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.Native { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.POCO { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.UI { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.UI.Interactivity { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.UI.ModuleInjection { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.UI.Native { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.UI.ViewInjection { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.UI.ViewServices { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.ViewModel { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.Xpf { internal static class NamespaceMarker { } }
