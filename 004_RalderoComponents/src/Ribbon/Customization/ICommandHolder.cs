/*
 * A ribbon element holds a settable observable collection of RibbonItemBase commands.
 */
using System.Collections.ObjectModel;

namespace Raldero.Components.Ribbon.Customization
{
    public interface ICommandHolder
    {
        ObservableCollection<RibbonItemBase> Commands { get; set; }
    }
}
