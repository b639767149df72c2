/*
 * Shared base for documentation-entry tokens over one entity type. It holds the entity in Entry,
 * which is filled by SetInitialData, by a subclass constructor, or by LoadData using the primary
 * key. Its fields become typed tokens on each property access. Effort is stored in one unit and
 * converted by division into minutes, teaching units, hours or days. Link data for Zuordnungen
 * arrives only through SetInitialData, so tokens filled any other way expose no links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens.TokenModel;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;

namespace Raldero.Tokens.TokenModel;

[DataType("Basis für einen Eintrag in der Dokumentation")]
public abstract class EintragTokenBase<TEntity> : TokenBase, ISupportsListToken
    where TEntity : EintraegeBase
{
    /// <summary>
    /// Private, so only SetInitialData sets it. It stays null otherwise, and Zuordnungen then
    /// passes null to its list token.
    /// </summary>
    private List<EntryLinkData> LinkData;

    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.DokuEintrag;

    #region Konstruktoren

    protected EintragTokenBase()
    {
    }

    protected EintragTokenBase(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }
    #endregion Konstruktoren

    #region Interne Member

    internal TEntity Entry { get; set; }

    /// <summary>
    /// Fills a token in one step and returns it as the concrete type for chaining. The cast throws
    /// InvalidCastException if this object is not a TToken. A null Entry throws at Entry.ID after
    /// the other fields have already been assigned.
    /// </summary>
    public TToken SetInitialData<TToken>(Tokenizer Tokenizer, TEntity Entry, List<EntryLinkData> linkData) where TToken : EintragTokenBase<TEntity>
    {
        this.Entry = Entry;
        this.Tokenizer = Tokenizer;
        this.LinkData = linkData;
        PrimaryKey = Entry.ID;
        return (TToken)this;
    }
    #endregion Token-Properties

    #region Daten-Lademethoden

    [DontShowInReport]
    public override bool SupportsLoadData => true;

    [DontShowInReport]
    public override bool IsRootToken => false;

    /// <summary>
    /// Ignores its argument and uses PrimaryKeyLong. Each call opens and disposes its own data
    /// context and reads without tracking. Entry is left null when no non-deleted row of TEntity
    /// has that key, and more than one match makes SingleOrDefaultAsync throw.
    /// </summary>
    public override async Task LoadData(object UnusedPrimaryKey)
    {
        await using var db = Tokenizer.NewDataContext();
        var entry = await (from e in db.EintraegeBase.OfType<TEntity>().AsNoTracking()

                           where e.ID == PrimaryKeyLong && e.TechDaten.Geloescht == false
                           select e).SingleOrDefaultAsync();
        this.Entry = entry;
    }
    #endregion Daten-Lademethoden

    [Description("Gibt an, ob es sich um einen normalen oder internen Eintrag handelt. Als 'Privat' markierte Einträge werden nicht ausgegeben.")]
    public EnumToken<Sichtbarkeit> Schutzstufe => new EnumToken<Sichtbarkeit>(Entry?.Sichtbarkeit);


    [Description("Das Thema des Eintrags.")]
    public TextToken Thema => new TextToken(Entry?.Thema);


    [Description("Der Inhalt des Eintrags.")]
    public TextToken Eintrag => new TextToken(Entry?.Eintrag);


    [Description("Der Tag des Eintrags.")]
    public DatumToken Datum => new DatumToken(Tokenizer, Entry?.Datum, "d");


    /// <summary>
    /// A missing entry passes null rather than an empty array to the list token.
    /// </summary>
    [Description("Die Markierungen, standardmäßig Komma-separiert.")]
    public ListToken<MarkierungToken> Mark => new ListToken<MarkierungToken>(Tokenizer, Entry?.Categories.Select(x => new MarkierungToken(Tokenizer, x.Category)).ToArray());


    [Description("Der Betrag des Aufwands in der Einheit, die unter AufwandEinheit angegeben ist.")]
    public ZahlToken<double> Aufwand
    {
        get
        {
            // A missing entry or an unset unit gives a null number; otherwise Aufwand is divided
            // down from its stored unit, where dividing by 60 gives minutes. Example: Aufwand
            // 10800 yields 180 minutes, 3 hours or 4 teaching units of 45 minutes.
            var einheit = Entry?.AufwandEinheit == null ? default(AufwandEinheiten?) : (AufwandEinheiten)Entry.AufwandEinheit;
            if (einheit == null)
                return new ZahlToken<double>(null);
            var AufwandEinheit = einheit.GetValueOrDefault();

            switch (AufwandEinheit)
            {
                case AufwandEinheiten.Unterrichtseinheiten:
                    return new ZahlToken<double>(Entry.Aufwand / 60 / 45);
                case AufwandEinheiten.Minuten:
                    return new ZahlToken<double>(Entry.Aufwand / 60);
                case AufwandEinheiten.Stunden:
                    return new ZahlToken<double>(Entry.Aufwand / 60 / 60);
                case AufwandEinheiten.Tage:
                    return new ZahlToken<double>(Entry.Aufwand / 60 / 60 / 24);
                // Any enum value outside the four handled units throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }


    [Description("Die Einheit zum Betrag des Aufwands.")]
    public EnumToken<AufwandEinheiten> AufwandEinheit => new EnumToken<AufwandEinheiten>(Entry?.AufwandEinheit);


    [Description("Der Betrag des Aufwands in Minuten.")]
    public ZahlToken<double> AufwandMin => new ZahlToken<double>(Entry?.Aufwand / 60);


    [Description("Der Betrag des Aufwands in Unterrichtseinheiten."), DirectoryVisibility(false, false)]
    public ZahlToken<double> AufwandUE => new ZahlToken<double>(Entry?.Aufwand / 60 / 45);


    [Description("Der Betrag des Aufwands in Stunden.")]
    public ZahlToken<double> AufwandStd => new ZahlToken<double>(Entry?.Aufwand / 60 / 60);


    [Description("Der Betrag des Aufwands in Tagen."), DirectoryVisibility(false, false)]
    public ZahlToken<double> AufwandTage => new ZahlToken<double>(Entry?.Aufwand / 60 / 60 / 24);

    /// <summary>
    /// Null when no link data came through SetInitialData; otherwise one EntryLinkToken per link.
    /// </summary>
    [Description("Die Liste der Zielzuordnungen.")]
    public ListToken<EntryLinkToken> Zuordnungen => new ListToken<EntryLinkToken>(Tokenizer, LinkData?.Select(x => new EntryLinkToken(Tokenizer, x)).ToArray());

    #region allgemeine Eigenschaften
    [Description("Die interne Identifikationsnummer des Eintrags."), DirectoryVisibility(false, false)]
    public ZahlToken<long> Id => new ZahlToken<long>(Entry?.ID);


    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung."), DirectoryVisibility(false, false)]
    public TechDatenToken DsInfo => new TechDatenToken(Entry?.TechDaten);
    #endregion allgemeine Eigenschaften

    /// <inheritdoc />
    public override string ToString() => $"Eintrag vom {Entry?.Datum:d}";
    /// <inheritdoc />
    public string GetListItemDisplayText() => ToString();
}
