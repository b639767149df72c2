/*
 * Creates a RoutedUICommand owned by ownerType, using the given name as both its display text and
 * its command name.
 */
using System;
using System.Windows.Input;

namespace Raldero.Components.Imaging
{
    internal static class CommandLibraryHelper
    {
        internal static RoutedUICommand CreateUICommand(string name, Type ownerType, byte commandId)
        {
            return new RoutedUICommand(name, name, ownerType);
        }
    }
}
