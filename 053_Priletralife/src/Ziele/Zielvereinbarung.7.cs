#nullable enable

using Priletra.life.Content.Doku.Zielzuordnung.Models;

namespace Priletra.life.Ziele;

public partial class Zielvereinbarung : Raldero.Components.UI.ViewModelBase, IZuordnungableItem
{
}
