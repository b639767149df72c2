/*
 * Contract for an item with a settable long Id and TeilnahmeverlaufId, read-only entry type,
 * documentation mode and texts, and a settable parent display text.
 */
using Raldero.Enums;
using Raldero.Model;
using Raldero.Model.Content;
using Raldero.Model.Content.Zielzuordnung;
using Raldero.Types.Enums;
using Priletra.life.Classes.Bausteine;
using Priletra.life.data.EntityClasses;
using System;

namespace Priletra.life.Classes.Zielzuordnung
{
	public interface IZuordnungableItem
    {
        long Id { get; set; }

        int TeilnahmeverlaufId { get; set; }

        EntryType ItemType { get; }

        DokuModus DokuMode { get; }

        string DisplayText { get; }

        string DetailsText { get; }

        string ParentItemsDisplayText { get; set; }

        /// <summary>
        /// Settable parameterless callback; the implementers and their callers decide when it is
        /// assigned and run.
        /// </summary>
        Action WriteZuordnungenAction { get; set; }
    }
}
