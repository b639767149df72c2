/*
 * Exposes one academic school record of a participant as a token carrying the study programme and
 * degree. The token is either built around a record already in hand or filled by LoadData, which
 * picks the participant's current, undeleted record.
 */
using Microsoft.EntityFrameworkCore;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// Token for one academic record (Hochschule) of "Schule & Beruf"; the academic counterpart of
/// SchuldatenAllgemeinToken and SchuldatenBeruflichToken, written from SchuleToken.
/// </summary>
[DataType("Hochschule", "Hochschulen")]
public class SchuldatenAkademischToken : SchuldatenTokenBase
{
    /// <summary>
    /// Hides the base class's Data behind the specific entity type; the constructor and LoadData
    /// set both fields together so that base members see the same record.
    /// </summary>
    internal Priletra.life.data.EntityClasses.SchuldatenAkademisch Data;
    public SchuldatenAkademischToken(Tokenizer Tokenizer) : base(Tokenizer) { }

    [DontShowInReport] public override string PrimaryTokenname => "SchuldatenA";

    public SchuldatenAkademischToken(Tokenizer Tokenizer, Priletra.life.data.EntityClasses.SchuldatenAkademisch x) : this(Tokenizer)
    {
        Data = x;
        base.Data = Data;
    }

    [Description("Beinhaltet den Studiengang.")]
    public TextToken Studiengang => new TextToken(Data?.Studiengang);

    [Description("Beinhaltet den akademischen Grad des Abschlusses.")]
    public TextToken AkademischerGrad => new TextToken(Data?.AbschlussAkadGrad);

    public override async Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;

        await using var db = Tokenizer.NewDataContext();
        // Yields null when the participant has no record that is both current and undeleted;
        // Schulabschluss is loaded along with the record.
        Data = await db.SchuldatenBase.OfType<Priletra.life.data.EntityClasses.SchuldatenAkademisch>()
                       .Include(x => x.Schulabschluss)
                       .AsNoTracking()
                       .FirstOrDefaultAsync(
                            x => x.SchuldatenTeilnehmerID ==
                                 PrimaryKeyInt && x.IstAktuell &&
                                 !x.TechDaten.Geloescht);

        base.Data = Data;
    }

    /// <summary>
    /// Like the other school tokens, the bare placeholder returns null under SuppressExceptions and
    /// otherwise throws to ask for a member such as Studiengang.
    /// </summary>
    public override string ToString()
    {
        return (Tokenizer?.SuppressExceptions ?? false)
                   ? null
                   : throw new ArgumentException(
                         "Der Platzhalter 'Schule' (akademisch) muss erweitert werden, z.B. mit .Studiengang");
    }
}
