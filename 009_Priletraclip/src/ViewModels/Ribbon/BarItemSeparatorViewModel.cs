/*
 * Bar item entry with a null name and a fixed far alignment; it carries no command or content.
 */
using DevExpress.Xpf.Bars;
using Priletra.clip.Interfaces;

using IBarItem = Priletra.clip.Interfaces.IBarItem;

namespace Priletra.clip.ViewModels.Ribbon;

public class BarItemSeparatorViewModel : IBarItem
{
    public BarItemAlignment Alignment => BarItemAlignment.Far;

    public string BarItemName => null;
}
