/*
 * Exposes one Praktika entity as a placeholder token whose properties wrap its fields in
 * sub-tokens. LoadData picks the entity in one of two ways: by a Praktikum id from
 * Tokenizer.ContextIds, or from a participation's non-deleted entries using
 * Tokenizer.ReferenceDate. Every field property reads through the private Praktikum property,
 * which falls back to the inherited Entry. Betrieb and BetriebAp load their related tokens on
 * first use and cache them. ToString refuses direct output, so a template has to name a
 * sub-property.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens.Enums;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Views.TokenViews;

namespace Raldero.Tokens.TokenModel;

[DataType("Praktische Tätigkeit", "Tätigkeiten", "Tätigkeit")]
[Description("Hiermit können Daten zu praktische Tätigkeiten abgerufen werden. Wenn kein bestimmter Eintrag betroffen ist, wird hier der nach Zeitraum aktuelle oder das nächste in der Zukunft liegende Eintrag genutzt.")]
public class PraktikumToken : EntryTokenBase<Praktika>
{
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Praktikum;
    private Praktika praktikum;

    public PraktikumToken()
    {
    }

    public PraktikumToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    public PraktikumToken(Tokenizer tokenizer, ReferenceType OverridePrimaryKeyType) : this(tokenizer)
    {
        PrimaryKeyType = OverridePrimaryKeyType;
    }

    public PraktikumToken(Tokenizer tokenizer, Praktika Praktikum) : this(tokenizer)
    {
        this.Praktikum = Praktikum;
    }

    /// <summary>
    /// An explicitly set entity (from the constructor or LoadData) wins; otherwise the inherited
    /// Entry is used, and assigning null brings that fallback back.
    /// </summary>
    private Praktika Praktikum
    {
        get { return praktikum ?? Entry; }
        set { praktikum = value; }
    }


    /// <inheritdoc />
    [DontShowInReport]
    public override string PrimaryTokenname => nameof(Praktikum);


    /// <summary>
    /// Returns the participation key TeilnahmeverlaufID, not the entry's own ID.
    /// </summary>
    public override long RequestPrimaryKey(Praktika Entry)
    {
        return Entry.TeilnahmeverlaufID;
    }

    /// <inheritdoc />
    [DontShowInReport]
    public override bool SupportsLoadData => true;

    /// <inheritdoc />
    [DontShowInReport]
    public override bool IsRootToken => true;


    [Description("Gibt die Art des Praktikums an.")]
    public EnumToken<PraktikaArtEnum> Art => new EnumToken<PraktikaArtEnum>(this.Praktikum?.Art);

    [Description("Beinhaltet die Bezeichnung des Praktikums.")]
    public TextToken Bezeichnung => new TextToken(this.Praktikum?.Bezeichnung);

    [Description("Gibt des Berufsfeld des Praktikums an.")]
    public BerufsfeldToken Berufsfeld => new BerufsfeldToken(this.Tokenizer, this.Praktikum?.Berufsfeld);

    [Description("Gibt den Zeitraum des Praktikums an.")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(this.Praktikum?.Zeitraum, "d");

    [Obsolete("Verwenden Sie den Platzhalter 'Zeitraum.Von'.")]
    public DatumToken Von => new DatumToken(this.Tokenizer, this.Praktikum?.Zeitraum?.Von, "d");

    [Obsolete("Verwenden Sie den Platzhalter 'Zeitraum.Bis'.")]
    public DatumToken Bis => new DatumToken(this.Tokenizer, this.Praktikum?.Zeitraum?.Bis, "d");


    [Description("Beinhaltet den Anbieter des Praktikums als Freitext.")]
    public TextToken Anbieter => new TextToken(this.Praktikum?.Anbieter);

    KontaktToken betrieb;

    [LazyLoading]
    [Description("Der Betrieb, in dem die praktische Tätigkeit durchgeführt wird.")]
    public KontaktToken Betrieb
    {
        get
        {
            // The property pattern returns null both when there is no entity and when BetriebID is
            // null.
            if (this.Praktikum is not { BetriebID: not null })
            {
                return null;
            }

            // The cached token is reused only while its key still equals the current BetriebID;
            // any other value triggers a reload.
            if (betrieb is not null)
            {
                if (betrieb.PrimaryKeyInt == Praktikum.BetriebID.Value)
                {
                    return betrieb;
                }
            }

            this.betrieb = new KontaktToken(this.Tokenizer);
            // Blocks until the asynchronous load finishes; a failure surfaces through Wait as an
            // AggregateException.
            Task.Run(async delegate { await this.betrieb.LoadData(Praktikum.BetriebID.Value); }).Wait();

            return this.betrieb;
        }
    }

    AnsprechpartnerToken betriebAp;

    [LazyLoading]
    [Description("Der Ansprechpartner im Betrieb.", "Betrieb.Ap")]
    public AnsprechpartnerToken BetriebAp
    {
        get
        {
            if (this.Praktikum is not { BetriebAnsprechpartnerID: not null })
            {
                return null;
            }

            if (betriebAp is not null)
            {
                if (betriebAp.PrimaryKeyInt == Praktikum.BetriebAnsprechpartnerID.Value)
                {
                    return betriebAp;
                }
            }

            // Same caching rule as Betrieb, keyed on BetriebAnsprechpartnerID.
            this.betriebAp = new AnsprechpartnerToken(this.Tokenizer);
            Task.Run(async delegate { await this.betriebAp.LoadData(this.Praktikum.BetriebAnsprechpartnerID.Value); }).Wait();

            return this.betriebAp;
        }
    }

    [Description("Beinhaltet die Inhalte des Praktikums.")]
    public TextToken Inhalte => new TextToken(this.Praktikum?.Inhalte);

    [Description("Beinhaltet die Ziele des Praktikums.")]
    public TextToken Ziel => new TextToken(this.Praktikum?.Ziel);

    [Description("Beinhaltet die Arbeitszeit des Praktikums")]
    public TextToken Arbeitszeit => new TextToken(this.Praktikum?.Arbeitszeit);

    [Description("Gibt den Status des Praktikums an.")]
    public EnumToken<AusbildungenStatus> Status => new EnumToken<AusbildungenStatus>(this.Praktikum?.Status);

    [Description("Beinhaltet die Beurteilung des Praktikums.")]
    public TextToken Beurteilung => new TextToken(this.Praktikum?.Beurteilung);

    [Description("Beinhaltet Bemerkungen zum Praktikum.")]
    public TextToken Bemerkungen => new TextToken(this.Praktikum?.Bemerkungen);


    [Description("Die Höhe eines etwaige Entgelts.")]
    public ZahlToken<double> Entgelt => new ZahlToken<double>(this.Praktikum?.Betrag);

    [Description("Ein Zahlungsintervall für das Entgelt.")]
    public ZahlToken<int> EntgeltIntervall => new ZahlToken<int>(this.Praktikum?.BetragEinheit);

    [Description("Ein Faktor, der je nach Kontext verschiedene Bedeutungen haben kann.")]
    public ZahlToken<double> BetragFaktor => new ZahlToken<double>(this.Praktikum?.BetragFaktor);

    [Description("Gibt den Betrag für die AGH-Mehraufwandsentschädigung an.")]
    public ZahlToken<double> BetragMaE => new ZahlToken<double>(this.Praktikum?.BetragMaE);

    /// <inheritdoc />
    public override async Task LoadData(object PrimaryKey)
    {
        // The passed key is kept unless the Praktikum branch replaces it with the context id.
        this.PrimaryKey = PrimaryKey;

        await using var db = Tokenizer.NewDataContext();

        // This branch runs only when the context holds a Praktikum id, and it then ignores the
        // passed key. With type Praktikum but no context id, control falls to the final else.
        if (this.PrimaryKeyType == ReferenceType.Praktikum && this.Tokenizer.ContextIds.TryGetValue(ReferenceType.Praktikum, out var praktikumId))
        {
            // A null context id becomes 0. SingleOrDefaultAsync returns null when no row matches
            // and throws when more than one does.
            this.PrimaryKey = praktikumId ?? 0;

            var Praktikum = await db.EntryBase
                .OfType<Praktika>()
                .AsNoTracking()
                .SingleOrDefaultAsync(x => x.ID == Convert.ToInt64(this.PrimaryKey) && x.TechDaten.Geloescht == false);
            // The local shadows the property, so the assignment goes through this; assigning null
            // lets the getter fall back to Entry.
            this.Praktikum = Praktikum;
        }
        else if (this.PrimaryKeyType == ReferenceType.Teilnahme)
        {
            var query = db.EntryBase
                .OfType<Praktika>()
                .Where(x => x.TeilnahmeverlaufID == this.PrimaryKeyInt && x.TechDaten.Geloescht == false)
                .AsNoTracking();

            var Entries = await query.ToArrayAsync();

            // With no entries the current entity stays as it was.
            if (Entries.Any())
            {
                // Picks an entry whose Zeitraum contains ReferenceDate, else the first with an end
                // date after it, else the last, taken in the order the query returns. Each null
                // check reads the property, so a non-null Entry also ends the search. Example:
                // entries Jan–Mar and May–Jul with an April reference date gives May–Jul.
                Praktikum = Entries.FirstOrDefault(x => x.Zeitraum.Contains(Tokenizer.ReferenceDate));
                if (Praktikum is null)
                {
                    Praktikum = Entries.FirstOrDefault(x => x.Zeitraum.Bis is not null && x.Zeitraum.Bis > Tokenizer.ReferenceDate);
                    if (Praktikum is null)
                    {
                        Praktikum = Entries.Last();
                    }
                }
            }
        }
        else
        {
            // Any other key type returns with only PrimaryKey set when SuppressExceptions is on,
            // and throws otherwise; a null Tokenizer counts as off.
            if (Tokenizer?.SuppressExceptions ?? false)
            {
                return;
            }

            throw new ArgumentException($"Der Id-Typ {this.PrimaryKeyType} wird nicht im Prakikum-Platzhalter unterstützt.");
        }
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // Gives null instead of text when exceptions are suppressed; otherwise signals that the
        // token needs a sub-property such as Bezeichnung.
        if (Tokenizer?.SuppressExceptions ?? false)
        {
            return null;
        }

        throw new ArgumentException("Der Praktikum-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
    }
}
