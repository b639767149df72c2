/*
 * Loads one participant's vocational record by primary key and exposes its trainings and
 * internships as child tokens. LoadData must run before Ausbildung or Praktikum return data;
 * before that, and when no record is found, both get empty lists.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

/// <summary>
/// The vocational part of "Schule & Beruf" for one participant (SchuldatenToken.Beruf): the current
/// training and internship. Written from its caller and the Berufsdaten tokens in Token.V1.cs.
/// </summary>
[DataType("Beruf (Schule und Beruf)")]
[Description("Beinhaltet den beruflichen Teil aus \"Schule & Beruf\".")]
public class BerufToken : TokenBase
{
    /// <summary>
    /// Null until LoadData has run, and also null when no undeleted record matches the key.
    /// </summary>
    internal Berufsdaten Data;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

    public BerufToken(Tokenizer Tokenizer) : base(Tokenizer) { }

    [DontShowInReport] public override string PrimaryTokenname => "Beruf";
    [DontShowInReport] public override bool SupportsLoadData => true;
    [DontShowInReport] public override bool IsRootToken => false;

    [Description("Die aktuelle Ausbildung.")]
    public BerufAusbildungToken Ausbildung => new BerufAusbildungToken(Tokenizer, Data?.Ausbildungen ?? []);

    [Description("Das aktuelle Praktikum.")]
    public BerufPraktikaToken Praktikum => new BerufPraktikaToken(Tokenizer, Data?.Praktika ?? []);

    public override async Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;

        await using var db = Tokenizer.NewDataContext();
        // Soft-deleted trainings and internships are filtered inside the includes, and the record
        // itself must not be deleted either; AsNoTracking fits because the entities are only read.
        Data = await db.Berufsdaten.OfType<Berufsdaten>()
            .Include(x => x.Ausbildungen.Where(a => a.TechDaten.Geloescht == false))
            .Include(x => x.Praktika.Where(a => a.TechDaten.Geloescht == false))
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.TeilnehmerID == PrimaryKeyInt && !x.TechDaten.Geloescht);
    }

    /// <summary>
    /// A bare Beruf placeholder has no text of its own: it yields null when the tokenizer
    /// suppresses exceptions, and otherwise throws to ask for a sub-token.
    /// </summary>
    public override string ToString()
    {
        return (Tokenizer?.SuppressExceptions ?? false)
                   ? null
                   : throw new ArgumentException("Der Platzhalter 'Beruf' muss erweitert werden, z.B. mit .Ausbildung");
    }
}
