/*
 * Wraps a conversation-notes entry as a report token. The token can be built empty, from a key
 * that LoadData fills in later, or from an entity that is already loaded. Each property then
 * builds a fresh token from the current Entry, passing null when no entry is present. LoadData
 * replaces the base query so that the conversation partners are loaded too, limited to rows not
 * marked deleted. Gp merges those rows with the two older free-text partner fields into one list
 * token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;


[DataType("Gesprächsdokumentation")]
public class EintragGeToken : EintragTokenBase<EintraegeGespraechsnotizen>
{
    #region Konstruktoren

    public EintragGeToken() : base()
    {
    }

    public EintragGeToken(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }

    /// <summary>
    /// Only stores the key, and Entry stays unset until LoadData runs, so properties yield
    /// null-valued tokens before that.
    /// </summary>
    public EintragGeToken(Tokenizer Tokenizer, long EintragId) : this(Tokenizer)
    {
        PrimaryKey = EintragId;

    }
    public EintragGeToken(Tokenizer Tokenizer, EintraegeGespraechsnotizen Data) : this(Tokenizer)
    {
        PrimaryKey = Data.ID;
        this.Entry = Data;
    }
    #endregion Konstruktoren

    #region Schlüssel-Properties

    [DontShowInReport]
    public override string PrimaryTokenname => "DokuGE";
    #endregion Schlüssel-Properties
    #region Datenkapselungs-Properties

    [Description("Gibt die Dauer des Gesprächs an.")]
    public TextToken Dauer => new TextToken(Entry?.Dauer);


    /// <summary>
    /// Gesprächspartner in Listenform
    /// </summary>
    [Description("Gibt den Gesprächspartner an an.")]
    public EintragGeGpListToken Gp => CreateGpListToken(Entry);

    /// <summary>
    /// Builds the partner list in a fixed order: related partner rows first, then an "Intern" item
    /// when PartnerEigen is non-empty, then an "Extern" item when PartnerFremd is non-empty.
    /// Example: two partner rows, an empty PartnerEigen and PartnerFremd "X" give three items, and
    /// the last one is labelled "Extern".
    /// </summary>
    private EintragGeGpListToken CreateGpListToken(EintraegeGespraechsnotizen entry)
    {
        // A missing entry yields an empty list token instead of null.
        if (entry == null)
            return new EintragGeGpListToken(Tokenizer, new EintragGeGpToken[0]);
        var hasIntern = !string.IsNullOrEmpty(entry.PartnerEigen);
        var hasExtern = !string.IsNullOrEmpty(entry.PartnerFremd);
        var liste = new List<EintragGeGpToken>(entry.Gesprächspartner.Select(x => new EintragGeGpToken(Tokenizer, x)));
        if (hasIntern)
            liste.Add(new EintragGeGpToken(Tokenizer, "Intern", entry.PartnerEigen));
        if (hasExtern)
            liste.Add(new EintragGeGpToken(Tokenizer, "Extern", entry.PartnerFremd));
        return new EintragGeGpListToken(Tokenizer, liste.ToArray());
    }

    [Description("Gibt an, über welches Kommunikationsmittel das Gespräch geführt wird/wurde.")]
    public EnumToken<GesprächsArten> Art => new EnumToken<GesprächsArten>(Entry?.Kommunikationsart);

    [Description("Interner Gesprächspartner. Das Feld existiert nur aus Gründen der Kompatibilität.")]
    public TextToken PartnerIntern => new TextToken(Entry?.PartnerEigen);


    [Description("Externer Gesprächspartner. Das Feld existiert nur aus Gründen der Kompatibilität.")]
    public TextToken PartnerExtern => new TextToken(Entry?.PartnerFremd);
    #endregion Datenkapselungs-Properties
    #region Daten-Lademethoden

    public override async Task LoadData(object UnusedPrimaryKey)
    {
        await using var db = Tokenizer.NewDataContext();
        // Queries by PrimaryKeyInt. The filtered Include loads only non-deleted partners, and
        // SingleOrDefaultAsync gives null when the entry is missing or deleted, which then
        // replaces Entry.
        var entry = await (from e in db.EintraegeBase.OfType<EintraegeGespraechsnotizen>().AsNoTracking()
                          .Include(x => x.Gesprächspartner.Where(p => p.TechDaten.Geloescht == false))

                           where e.ID == PrimaryKeyInt && e.TechDaten.Geloescht == false
                           select e).SingleOrDefaultAsync();
        this.Entry = entry;
    }
    #endregion Daten-Lademethoden
}
