// Stand-in for Microsoft.WindowsAPICodePack (Microsoft.WindowsAPICodePack.Dialogs), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public partial class CommonFileDialog
    {
    }
    public partial class NavigatingEventArgs : System.EventArgs
    {
    }
}
