/*
 * Extension methods on a WPF IDataObject that report whether it carries file-descriptor data or a
 * plain file-drop path list.
 */
using System.Windows;

namespace Raldero.Components.Shell
{
    public static class IDataObjectExtensions
    {
        public static bool IsFile(this IDataObject Object)
        {
            // Either the wide-character or the ANSI descriptor format counts as a match.
            return Object.GetDataPresent("FileGroupDescriptorW") || Object.GetDataPresent("FileGroupDescriptor");
        }

        public static bool IsFileDrop(this IDataObject Object)
        {
            return Object.GetDataPresent(DataFormats.FileDrop);
        }
    }
}
