using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;

namespace Priletra.life.Content.Doku.Zielzuordnung.Models
{
  /// <summary>
  /// Entity that can be linked to parent goals. PreselectedParents and EditedParents hold (id,
  /// type) pairs, because an Id alone is unique only within its EntryType.
  /// </summary>
  public interface IZuordnungableItem
  {
    /// <summary>
    /// The Id is a long, so it can only be compared together with ItemType.
    /// </summary>
    long Id { get; set; }

    /// <summary>
    /// TeilnahmeverlaufId, der diese Entität angehört
    /// </summary>
    int TeilnahmeverlaufId { get; set; }

    /// <summary>
    /// Artet des Eintrags
    /// </summary>
    EntryType ItemType { get; }

    DokuModus DokuMode { get; }

    /// <summary>
    /// Anzeigetext der Entität
    /// </summary>
    string DisplayText { get; }

    /// <summary>
    /// Details zur Enität
    /// </summary>
    string DetailsText { get; }

    /// <summary>
    /// Anzeigetext der zugeordneten übergeordneten Elemente
    /// </summary>
    string ParentItemsDisplayText { get; set; }

    EntryLinkDataViewModel[] DisplayItems { get; set; }
    (long ParentId, EntryType ParentType)[] EditedParents { get; set; }
    (long ParentId, EntryType ParentType)[] PreselectedParents { get; set; }
  }
}
