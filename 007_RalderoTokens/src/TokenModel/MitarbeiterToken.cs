/*
 * Provides employee master data as the root token "Ma". The Mitarbeiter entity is either passed
 * in, which also sets Person and Infos, or loaded by LoadData from the id. Loading by id
 * additionally fills the addresses, reference numbers and KundenNrAA. Urlaub and Arbeitszeiten are
 * each loaded on first access for the current registration, held in a field, and reloaded only
 * when that registration's id changes.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources.Library21042015;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Raldero.Types.Helper;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

/// <summary>
///     Token-Klasse für Mitarbeiterstammdaten
/// </summary>
[DataType("Mitarbeiterstammdaten")]
[Description("Bietet Zugriff auf Mitarbeiter-Stammdaten")]
public class MitarbeiterToken : PersonenTokenBase
{
    private UrlaubToken urlaubToken;
    private ArbeitszeitToken<Teilnahmeverlauf> arbeitszeitenToken;

    public MitarbeiterToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public MitarbeiterToken(Tokenizer tokenizer, Mitarbeiter Person) : base(tokenizer)
    {
        Ma = Person;
        this.Person = Person;
        Infos = Person?.Infos;
    }

    /// <summary>
    /// Stores only the key; the Mitarbeiter data stays unset until LoadData runs.
    /// </summary>
    public MitarbeiterToken(Tokenizer tokenizer, int PersonId) : base(tokenizer)
    {
        PrimaryKey = PersonId;
    }

    [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

    [DontShowInReport]
    public override string PrimaryTokenname => "Ma";

    [DontShowInReport] public override bool IsRootToken => true;

    private Mitarbeiter Ma { get; set; }

    [Description("Gibt an, ob sich bei diesem Mitarbeiter um eine Lehrkraft handelt.")]
    public BoolToken IstLehrkraft => new(Ma?.IstLehrkraft);

    [Description("Der Ausstiegsgrund bei Beendigung des Arbeitsverhältnisses.")]
    public TextToken Ausstiegsgrund => new(Ma?.Ausstiegsgrund);

    [Description("Hiermit können Sie Angaben zum Urlaub abrufen.")]
    [LazyLoading]
    public UrlaubToken Urlaub
    {
        get
        {
            if (Person?.Registrierungen == null || !Person.Registrierungen.Any())
                return null;

            // Single throws unless exactly one registration has no AktuellID. That registration's
            // ID, not the person id, is the key for the holiday data.
            var PersonId = Person.Registrierungen.Single(x => x.AktuellID == null).ID;

            if (urlaubToken != null)
                if (urlaubToken.PrimaryKeyInt == PersonId)
                    return urlaubToken;

            urlaubToken = new UrlaubToken(Tokenizer);
            // Blocks until the data is loaded, because the getter is synchronous.
            Task.Run(async () =>
            {
                await
                    urlaubToken.LoadData(PersonId);
            }).Wait();

            return urlaubToken;
        }
    }

    [Description("Hiermit können Sie die aktuell gültigen Arbeitszeiten abrufen.")]
    [LazyLoading]
    public ArbeitszeitToken<Teilnahmeverlauf> Arbeitszeiten
    {
        get
        {
            if (Person?.Registrierungen == null || !Person.Registrierungen.Any())
                return null;

            // Uses the same key and caching as Urlaub, so both tokens follow the same current
            // registration.
            var PersonId = Person.Registrierungen.Single(x => x.AktuellID == null).ID;

            if (arbeitszeitenToken != null)
                if (arbeitszeitenToken.PrimaryKeyInt == PersonId)
                    return arbeitszeitenToken;

            arbeitszeitenToken = new ArbeitszeitToken<Teilnahmeverlauf>(Tokenizer);
            Task.Run(async () =>
            {
                await
                    arbeitszeitenToken.LoadData(PersonId);
            }).Wait();

            return arbeitszeitenToken;
        }
    }

    public override async Task LoadData(object PrimaryKey)
    {
        this.PrimaryKey = PrimaryKey;

        await using var db = Tokenizer.NewDataContext();

        // Deleted registrations and addresses are filtered inside the Includes. Only main or
        // correspondence addresses are kept, and these are what Adressen receives below.
        var query = from p in db.PersonenBase.OfType<Mitarbeiter>()
            .Include(x => x.Position)
            .Include(x => x.Registrierungen
                .Where(r => r.TechDaten.Geloescht == false))
            .Include(x => x.Adressen
                .Where(a => a.TechDaten.Geloescht == false && (a.IstHauptanschrift || a.IstKorrespondenzanschrift)))
            where p.ID == (int)PrimaryKey
            select p;

        // Null when no employee has this id. In that case Person, Adressen and the reference
        // number tokens stay as they were.
        Ma = await
            query
                .AsNoTracking()
                .FirstOrDefaultAsync();

        if (Ma != null)
        {
            Person = Ma;
            Adressen = Ma.Adressen.ToArray();

            // Include("Art") loads the kind that the KundenNrAA lookup reads through x.Art.
            var r = await db.Referenznummern
                .Include("Art")
                .Where(x => x.PersonID.HasValue && x.PersonID.Value == PrimaryKeyInt && x.TechDaten.Geloescht == false)
                .AsNoTracking()
                .ToArrayAsync();

            Nr = new ReferenznummernToken<PersonenTokenBase>(Tokenizer, r);
            const int BaArtId = 1;
            // Takes the first reference number whose kind has EnumID 1. If there is none, the
            // token wraps null.
            KundenNrAA = new TextToken(r.FirstOrDefault(x => x.Art.EnumID == BaArtId)?.Wert);
        }
    }

    public override string ToString()
    {
        // Formats with NameFormat.VornameNachname, and yields null while Ma is not set.
        return Ma?.ToName(NameType.NameFormat.VornameNachname);
    }
}
