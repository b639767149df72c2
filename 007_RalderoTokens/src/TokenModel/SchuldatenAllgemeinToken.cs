/*
 * Exposes one participant's current general-school record as placeholder fields. A token is filled
 * either by the constructor that takes an entity or by LoadData. Both paths write the record into
 * the local Data field and the base Data property, so the shared fields in SchuldatenTokenBase and
 * the fields here read the same record.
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

[DataType("Allgemeinbildende Schule", "Allgemeinbildende Schulen")]
public class SchuldatenAllgemeinToken : SchuldatenTokenBase
{
    /// <summary>
    /// Hides the base Data property with the concrete type. Both must point at the same record, or
    /// base fields such as Abschlussdatum would read null.
    /// </summary>
    internal Priletra.life.data.EntityClasses.SchuldatenAllgemein Data;
    public SchuldatenAllgemeinToken(Tokenizer Tokenizer) : base(Tokenizer) { }

    [DontShowInReport] public override string PrimaryTokenname => "Schuldaten";

    public SchuldatenAllgemeinToken(Tokenizer Tokenizer, Priletra.life.data.EntityClasses.SchuldatenAllgemein x) : this(Tokenizer)
    {
        Data = x;
        base.Data = Data;
    }

    [Description("Beinhaltet die Abschlussklasse der allgemeinbildenden Schule.")]
    public TextToken Abschlussklasse => new TextToken(Data?.Abschlussklasse);

    [Description("Beinhaltet die Unterrichtsgruppe der allgemeinbildenden Schule.")]
    public TextToken Unterrichtsgruppe => new TextToken(Data?.Gruppe);

    [Description("Beinhaltet die Klasse der allgemeinbildenden Schule.")]
    public TextToken Klasse => new TextToken(Data?.Klasse);

    [Description("Beinhaltet den Klassenlehrer der allgemeinbildenden Schule.")]
    public TextToken Lehrer => new TextToken(Data?.Lehrer);

    public override async Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;

        await using var db = Tokenizer.NewDataContext();
        // Takes the first record of this participant that is current and not marked deleted, or
        // null if there is none. Schulabschluss is included eagerly because the context is
        // disposed on return and the base Abschluss field reads its Bezeichnung.
        Data = await db.SchuldatenBase.OfType<Priletra.life.data.EntityClasses.SchuldatenAllgemein>()
                       .Include(x => x.Schulabschluss)
                       .AsNoTracking()
                       .FirstOrDefaultAsync(
                            x => x.SchuldatenTeilnehmerID ==
                                 PrimaryKeyInt && x.IstAktuell &&
                                 !x.TechDaten.Geloescht);

        base.Data = Data;
    }

    /// <summary>
    /// On its own the placeholder has no value. It yields null when the tokenizer suppresses
    /// exceptions and throws otherwise, including when Tokenizer is null.
    /// </summary>
    public override string ToString()
    {
        return (Tokenizer?.SuppressExceptions ?? false)
                   ? null
                   : throw new ArgumentException(
                         "Der Platzhalter 'Schule' (allgemeinbildend) muss erweitert werden, z.B. mit .Abschlussklasse");
    }
}
