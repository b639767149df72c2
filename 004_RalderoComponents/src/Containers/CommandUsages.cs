/*
 * Names the usages a container command can have; an unset field holds None (0).
 */
namespace Raldero.Components.Containers
{
    public enum CommandUsages
    {
        None,
        DoubleClick,
        NoItemsCommand,
        NoItemsPopup
    }
}
