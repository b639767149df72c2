/*
 * Flattens a competence row from an order or from the master list into one model, both
 * constructors feeding a private one that chooses the display text for an order type.
 */
using Raldero.Infrastructure;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Managers;

public class KompetenzModel
{
    /// <summary>
    /// Passes no enum id, so DisplayText is always the order's individual label.
    /// </summary>
    public KompetenzModel(AufträgeKompetenzen item, Auftragstyp auftragstyp) 
        : this(item.KompetenzID, (Kompetenzart)item.Kompetenz.Art, item.IndividuelleBezeichnung, item.Reihenfolge, null, auftragstyp)
    {
    }

    public KompetenzModel(Kompetenzen item, Auftragstyp auftragstyp)
        : this(item.ID, (Kompetenzart)item.Art, item.Bezeichnung, item.Reihenfolge, item.EnumID, auftragstyp)
    {
    }

    private KompetenzModel(int id, Kompetenzart art, string bezeichnung, int reihenfolge, int? enumId, Auftragstyp auftragstyp)
    {
        Id = id;
        Art = art;
        Bezeichnung = bezeichnung;
        Reihenfolge = reihenfolge;

        if (enumId is not null)
        {
            // SingleOrDefault throws if two attributes match the order type; no attributes or no
            // match fall back to the label.
            var b = EnumHelper.GetAttributes<DisplayAuftragstypAttribute>((Basiskompetenz)enumId)?.SingleOrDefault(y=>y.Auftragstyp == auftragstyp);
            DisplayText = b?.Name ?? bezeichnung;
        }
        else
            DisplayText = bezeichnung;

    }

    public int Id { get; set; }
    public Kompetenzart Art { get; set; }
    public string DisplayText { get; set; }
    public string Bezeichnung { get; set; }
    public int Reihenfolge { get; set; }
}
