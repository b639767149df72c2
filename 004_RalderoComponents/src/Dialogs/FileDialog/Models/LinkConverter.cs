/*
 * Resolves a shortcut file to its target through ShellLink.
 */
using Raldero.Infrastructure.Core;
using System;

namespace Raldero.Components.Dialogs.FileDialog.Models
{
    public class LinkConverter
    {       
        public static string GetLnkTarget(string lnkPath)
        {
            try
            {
                return ShellLink.GetShortcutTarget(lnkPath);
            }
            catch (Exception Ex)
            {
                // Any failure returns the input path, so callers cannot tell a failed lookup from
                // a non-shortcut path.
                return lnkPath;
            }
        }
    }
}
