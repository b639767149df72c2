#nullable enable

using Priletra.life.Content.Doku.Zielzuordnung.Models;

namespace Priletra.life.Ziele;

public partial class Zielvereinbarung : Raldero.Components.UI.ViewModelBase, IZuordnungableItem
{
    // Minimum and maximum height the LuV-type rows of this agreement pass on to their rows.
    public int LabelWidth { get; set; } = 22;

    public int MaxWidth { get; set; } = 100;
}
