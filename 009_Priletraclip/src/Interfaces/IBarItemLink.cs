namespace Priletra.clip.Interfaces;

/// <summary>
/// A link to a bar item that is declared elsewhere, found by its BarItemName (written from BarItemLinkViewModel).
/// </summary>
public interface IBarItemLink : IBarItem
{
}
