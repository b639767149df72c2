/*
 * Holds the fields that all printable documentation entries share. One constructor copies them
 * from the EntryBase entity, and the parameterless one lets derived print models fill them from
 * view models.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Unterrichte;

public abstract class EntryBasePrintModel
{
    public EntryBasePrintModel(EntryBase dbItem)
    {
        Id = dbItem.ID;
        Name = dbItem.Name;
        ErledigungProzentDisplay = (decimal?)dbItem.ErledigungProzent;
        Handlungsbedarf = dbItem.Handlungsbedarf;
        // A null Sichtbarkeit is mapped to enum value 0.
        Sichtbarkeit = (Raldero.Types.Enums.Sichtbarkeit)(dbItem.Sichtbarkeit ?? 0);
    }

    public EntryBasePrintModel()
    {
    }

    public long Id { get; set; }
    public string? Name { get; set; }
    public decimal? ErledigungProzentDisplay { get; set; }
    public HandlungsbedarfType Handlungsbedarf { get; set; }
    public Raldero.Types.Enums.Sichtbarkeit Sichtbarkeit { get; set; }
}
