/*
 * Wraps one reference number, taken from a database row or a view model, with its value, its kind
 * ID and the kind's display name.
 */
using System;
using System.Linq;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

namespace Priletra.life.Printing.PrintModels;

public class ReferenznummerPrintModel : PrintModelBase
{
    public ReferenznummerPrintModel()
    {
    }

    public ReferenznummerPrintModel(Referenznummern dbItem) : this()
    {
        OriginItem = dbItem;
        Wert = dbItem.Wert;
        ArtId = dbItem.ArtID;
        // Single throws when no kind, or more than one, in Listings.ReferenzNrArten has this
        // ArtId, so every stored kind ID must be present in that listing.
        Bezeichnung = Listings.ReferenzNrArten.Single(x => x.ID.Equals(ArtId)).Bezeichnung;
    }

    /// <summary>
    /// Does not set OriginItem, so it stays null for view-model sources.
    /// </summary>
    public ReferenznummerPrintModel(ReferenznummerViewModel item)
    {
        Wert = item.Value;
        ArtId = item.Kind.ID;
        Bezeichnung = Listings.ReferenzNrArten.Single(x => x.ID.Equals(ArtId)).Bezeichnung;
    }

    public Referenznummern OriginItem { get; set; }

    public string Wert { get; set; }

    public string Bezeichnung { get; set; }

    /// <summary>
    /// Returns the same text as Bezeichnung.
    /// </summary>
    [Obsolete]
    public string Art_Bezeichnung
    {
        get { return Bezeichnung; }
    }

    public int ArtId { get; set; }
}
