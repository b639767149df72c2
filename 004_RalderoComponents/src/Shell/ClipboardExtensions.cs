namespace Raldero.Components.Shell;

public static class ClipboardExtensions
{

    public static bool IsFile()
    {
        // True when the clipboard holds file descriptors in either the wide-character or the ANSI
        // format name.
        return System.Windows.Clipboard.ContainsData("FileGroupDescriptorW") || System.Windows.Clipboard.ContainsData("FileGroupDescriptor");
    }

    public static bool IsFileDrop()
    {
        // Checks only for the FileDrop format, which carries file system paths.
        return System.Windows.Clipboard.ContainsData(System.Windows.DataFormats.FileDrop);
    }

}
