/*
 * Presents a MassnahmeplanungTn plan as a placeholder token and can load the plan itself. With a
 * Praktikum key type it loads one specific plan; with a Teilnahme key type it picks one of the
 * plans of a Teilnahmeverlauf. Its Inhalte list turns each plan step into a PlanungTnInhaltToken,
 * and Kompetenz wraps the linked competence in the same way. The queries run without tracking on a
 * new data context and skip records whose TechDaten mark them as deleted.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens.Enums;
using Priletra.life.data.Model;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Raldero.Types.Helpers;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Planungsschritt")]
[Description("Hiermit können Daten zu methodisch-didaktischen Planungsschritten abrufen.")]
public class PlanungTnToken : EntryTokenBase<MassnahmeplanungTn>
{
    public PlanungTnToken()
    {
    }

    public PlanungTnToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public PlanungTnToken(Tokenizer tokenizer, MassnahmeplanungTn? Data) : base(tokenizer, Data)
    {
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "PlanungTn";

    public override long RequestPrimaryKey(MassnahmeplanungTn Entry)
        => Entry.TeilnahmeverlaufID;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; }

    [DontShowInReport]
    public override bool SupportsLoadData => true;

    [DontShowInReport]
    public override bool IsRootToken => false;


    [Description("Beinhaltet das Thema des Planungsschritts.")]
    public TextToken Thema => new TextToken(Entry?.Thema);


    [Description("Beinhaltet die Lerninhalte des Planungsschritts.")]
    public TextToken Inhalt => new TextToken(Entry?.Inhalt);


    [Description("Beinhaltet die Bemerkungen des Planungsschritts.")]
    public TextToken Bemerkungen => new TextToken(Entry?.Bemerkungen);


    [Description("Beinhaltet die Basiskompetenz bzw. Qualifizierungssequenz.")]
    public KompetenzToken Kompetenz => new KompetenzToken(Tokenizer, Entry?.Kompetenz);


    [Description("Gibt den Zeitraum des Planungsschritts an.")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(Entry?.Zeitraum, "d");


    [Description("Die einzelnen Inhalte des Planungsschritts.")]
    public ListToken<PlanungTnInhaltToken> Inhalte
        => new ListToken<PlanungTnInhaltToken>(Tokenizer,
            Entry?.Planungsschritte.Select(x => new PlanungTnInhaltToken(Tokenizer, x)).ToArray());

    public override async Task LoadData(object PrimaryKey)
    {
        // The key is stored before the branching so that the Teilnahme query can read it through
        // PrimaryKeyInt.
        this.PrimaryKey = PrimaryKey;
        await using var db = Tokenizer.NewDataContext();
        // The Praktikum branch needs an ID in the tokenizer's context. If there is none, the
        // Teilnahme test fails for a Praktikum key type and control reaches the error branch.
        if (PrimaryKeyType == ReferenceType.Praktikum && Tokenizer.ContextIds.ContainsKey(ReferenceType.Praktikum))
        {
            // The key that was passed in is replaced by the context ID, and a null context value
            // becomes 0. SingleOrDefault then leaves Entry null when no undeleted plan has that
            // ID.
            this.PrimaryKey = Tokenizer.ContextIds[ReferenceType.Praktikum] ?? 0;
            Entry = await db.EntryBase.OfType<MassnahmeplanungTn>().AsNoTracking()
                .SingleOrDefaultAsync(x => x.ID == PrimaryKeyInt && x.TechDaten.Geloescht == false);
        }
        else if (PrimaryKeyType == ReferenceType.Teilnahme)
        {
            var result = await db.EntryBase.OfType<MassnahmeplanungTn>().AsNoTracking()
                .Where(x => x.TeilnahmeverlaufID == this.PrimaryKeyInt && x.TechDaten.Geloescht == false).ToArrayAsync();
            if (result.Any())
            {
                // This picks the plan whose period contains the reference date, otherwise the
                // first plan ending after it, otherwise the last row. Example: with periods of
                // days 1–10 and 20–30 and reference day 15, the second plan is chosen; with
                // reference day 40, the last row is chosen. If there are no rows, Entry keeps its
                // value.
                Entry = result.FirstOrDefault(x => x.Zeitraum.Contains(Tokenizer.ReferenceDate))
                        ?? result.FirstOrDefault(x => x.Zeitraum.Bis is not null
                                                      && x.Zeitraum.Bis.Value > Tokenizer.ReferenceDate)
                        ?? result.Last();
            }
        }
        else if (!(Tokenizer?.SuppressExceptions ?? false))
        {
            throw new ArgumentException($"Der Id-Typ {PrimaryKeyType} wird nicht im Praktikum-Platzhalter unterstützt.");
        }
    }

    /// <summary>
    /// Using this token directly as text throws unless exceptions are suppressed, because a member
    /// such as .Inhalt must follow it.
    /// </summary>
    public override string ToString()
        => Tokenizer?.SuppressExceptions == true
            ? null
            : throw new ArgumentException("Der " + "Planung" + "-Platzhalter muss erweitert werden, z.B. mit .Inhalt.");
}
