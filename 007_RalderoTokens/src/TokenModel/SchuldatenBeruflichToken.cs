/*
 * Mirrors the general-school token for vocational-school records. It has the same two ways of
 * being filled and the same double assignment to the local Data field and the base Data property.
 * It runs the same lookup of the current, undeleted record, but over the SchuldatenBeruflich
 * subtype.
 */
#region

using System;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Raldero.Tokens.Attributes;
using Raldero.Types.Attributes;

#endregion

namespace Raldero.Tokens.TokenModel;

[DataType("Berufliche Schule", "Berufliche Schulen")]
public class SchuldatenBeruflichToken : SchuldatenTokenBase
{
    /// <summary>
    /// Shadows the base Data property. Both must refer to the same record for the base and local
    /// fields to agree.
    /// </summary>
    internal Priletra.life.data.EntityClasses.SchuldatenBeruflich Data;
    public SchuldatenBeruflichToken(Tokenizer Tokenizer) : base(Tokenizer) { }

    public SchuldatenBeruflichToken(Tokenizer Tokenizer, Priletra.life.data.EntityClasses.SchuldatenBeruflich x) : this(Tokenizer)
    {
        Data = x;
        base.Data = Data;
    }

    [DontShowInReport] public override string PrimaryTokenname => "SchuldatenB";

    [Description("Beinhaltet die Abschlussklasse der beruflichen Schule.")]
    public TextToken Abschlussklasse => new TextToken(Data?.Abschlussklasse);

    [Description("Beinhaltet die Unterrichtsgruppe der beruflichen Schule.")]
    public TextToken Unterrichtsgruppe => new TextToken(Data?.Gruppe);

    [Description("Beinhaltet den Klassenlehrer der beruflichen Schule.")]
    public TextToken Lehrer => new TextToken(Data?.Lehrer);

    public override async Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;

        await using var db = Tokenizer.NewDataContext();
        // OfType narrows the shared SchuldatenBase set to vocational records before filtering, so
        // a general-school record for the same participant is never returned here.
        Data = await db.SchuldatenBase.OfType<Priletra.life.data.EntityClasses.SchuldatenBeruflich>()
                       .Include(x => x.Schulabschluss)
                       .AsNoTracking()
                       .FirstOrDefaultAsync(
                            x => x.SchuldatenTeilnehmerID ==
                                 PrimaryKeyInt && x.IstAktuell &&
                                 !x.TechDaten.Geloescht);

        base.Data = Data;
    }

    public override string ToString()
    {
        // A null Tokenizer counts as not suppressing, so the bare placeholder throws unless
        // exceptions are explicitly suppressed.
        return (Tokenizer?.SuppressExceptions ?? false)
                   ? null
                   : throw new ArgumentException(
                         "Der Platzhalter 'Schule' (beruflich) muss erweitert werden, z.B. mit .Lehrer");
    }
}
