// Stand-in for DotNetBrowser (not served here): the namespaces that the parts name in using lines.
// A namespace with no used type holds only this internal marker, so that the using compiles.
namespace DotNetBrowser { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Browser { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Browser.Handlers { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Cookies { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Dom { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Handlers { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Navigation.Events { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Navigation.Handlers { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Print { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Print.Handlers { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Print.Settings { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Profile { internal static class NamespaceMarker { } }
namespace DotNetBrowser.Wpf { internal static class NamespaceMarker { } }
