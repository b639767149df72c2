/*
 * Wraps one Kompetenzen record as a placeholder token and, unlike the entry tokens that embed it,
 * can load that record itself by ID. When a record is given, its ID becomes PrimaryKey. LoadData
 * queries through a fresh data context only when it is asked for a key different from the current
 * one.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Raldero.Types.Helpers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;

namespace Raldero.Tokens.TokenModel;

[DataType("Kompetenz", "Kompetenzen")]
public class KompetenzToken : EntityTokenBase<Kompetenzen>
{
    /// <summary>
    /// This constructor passes the tokenizer on without an entity,
    /// so no PrimaryKey is set through it.
    /// </summary>
    public KompetenzToken(Tokenizer Tokenizer) : this(Tokenizer, null)
    {
    }

    public KompetenzToken(Tokenizer Tokenizer, Kompetenzen? dbItem) : base(Tokenizer, dbItem)
    {
        // A null record leaves PrimaryKey null, so a later LoadData call with any non-null key is
        // not skipped.
        PrimaryKey = dbItem?.ID;
    }

    public override bool SupportsLoadData => true;


    [Description("Der Name der Kompetenz bzw. Qualifizierungssequenz.")]
    public TextToken Bezeichnung => new TextToken(Entry?.Bezeichnung);


    [Description("Der Beschreibung der Kompetenz bzw. Qualifizierungssequenz.")]
    public TextToken Beschreibung => new TextToken(Entry?.Beschreibung);


    [Description("Gibt an, ob es sich um eine Basiskompetenz oder eine Qualifizierungssequenz handelt.")]
    public EnumToken<Kompetenzart> Art => new EnumToken<Kompetenzart>(Entry?.Art);


    [Description("Die interne Basiskompetenz.")]
    [DirectoryVisibility(true)]
    public EnumToken<Basiskompetenz> BasisIntern => new EnumToken<Basiskompetenz>(Entry?.EnumID);


    [Description("DIe Reihenfolgennummer innerhalb einer Liste der Kompetenzen.")]
    [DirectoryVisibility(true)]
    public ZahlToken<int> Reihenfolge => new ZahlToken<int>(Entry?.Reihenfolge);

    public override ZahlToken<int> Id => new ZahlToken<int>(Entry?.ID);
    public override TechDatenToken DsInfo => new TechDatenToken(Entry?.TechDaten);
    public override string PrimaryTokenname => "Kompetenz";
    public override ReferenceType PrimaryKeyType { get; set; }

    public override async Task LoadData(object PrimaryKey)
    {
        // The static Equals treats two boxed ints of the same value as equal, so a repeated
        // request for the key already loaded returns without a query.
        if (Equals(this.PrimaryKey, PrimaryKey))
        {
            return;
        }

        this.PrimaryKey = PrimaryKey;
        await using var db = Tokenizer.NewDataContext();
        // SingleAsync throws when no record or more than one record has this ID, so a missing
        // competence surfaces as an exception rather than as a null Entry.
        Entry = await db.Kompetenzen.SingleAsync(x => x.ID == PrimaryKeyInt);
    }

    public override string ToString()
        => Entry?.Bezeichnung;
}
