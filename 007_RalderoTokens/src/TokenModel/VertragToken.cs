/*
 * Exposes a contract record, identified by contract number and version, as a root token whose
 * properties wrap its fields in text, date, period, number, bool and enum tokens. LoadData fetches
 * the contract with its type, its non-deleted conditions and its Zuständigkeiten in a fresh
 * QlDataContext, then stores it in a private field that the properties read. Kunde, Merkmal and
 * Produkt create dependent tokens when accessed, load them synchronously, and reuse them while
 * their key still matches the current contract. Before loading, these three return null, and the
 * value properties wrap null.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Attributes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.Model;
using Priletra.life.data.Querying.Columns;
using Priletra.life.data.Querying.Conditions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Types;
using Priletra.life.Types.Converters.JsonConverters;
using Priletra.life.Types.Tokens;
using Priletra.life.Types.Tokens.Attributes;
using Priletra.life.Types.Tokens.TokenInfoModel;
using Priletra.life.Types.Tokens.TokenModel;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel;

[DataType("Vertrag", "Verträge")]
[Description("Ein Vertrag inkl. der Vertragsdaten.")]
[DirectoryVisibility(false, false)]
public class VertragToken : TokenBase
{
    [DontShowInReport]
    public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Vertrag;

    /// <summary>
    /// Holds the loaded contract entity. It stays null until LoadData has completed.
    /// </summary>
    private Verträge? Vertrag;

    public VertragToken(Tokenizer tokenizer) : base(tokenizer)
    {
    }

    [DontShowInReport]
    public override string PrimaryTokenname => "Vertrag";
    [DontShowInReport]
    public override bool SupportsLoadData => true;
    [DontShowInReport]
    public override bool IsRootToken => true;

    [Description("")]
    public TextToken Tarif => new TextToken(Vertrag?.Tarifbezeichnung);
    [Description("Das Datum, an dem der Auftrag zum Vertrag erteilt wurde.")]
    public DatumToken Auftragsdatum => new DatumToken(Vertrag?.Auftragsdatum, "d");
    [Description("")]
    public TextToken BedingungenText => new TextToken(Vertrag?.BedingungenText);
    [Description("")]
    public TextToken Präamble => new TextToken(Vertrag?.Präamble);
    [Description("")]
    public TextToken Bemerkungen => new TextToken(Vertrag?.Bemerkungen);
    [Description("")]
    public ZeitraumToken GeplanterZeitraum => new ZeitraumToken(Vertrag?.GeplanterZeitraum, "d");
    [Description("")]
    public BoolToken IstRahmenvertrag => new BoolToken(Vertrag?.IstRahmenvertrag);
    [Description("")]
    public ZahlToken<int> RahmenvertragsNr => new ZahlToken<int>(Vertrag?.RahmenvertragsNr);
    [LazyLoading][IgnoreProperties(true)]
    [Description("")]
    public KontaktToken? Kunde
    {
        get
        {
            if (Vertrag is null)
                return null;
            // The cached contact is reused only while its PrimaryKeyInt equals the contract's
            // KundeID, so loading a different contract leads to a new customer lookup.
            if (kundeToken is not null && kundeToken.PrimaryKeyInt == Vertrag.KundeID)
                return kundeToken;
            kundeToken = new KontaktToken(this.Tokenizer);
            // Blocks the calling thread until the asynchronous load finishes; Wait rethrows any
            // load failure wrapped in an AggregateException.
            Task.Run(async () => await kundeToken.LoadData(Vertrag!.KundeID)).Wait();
            return kundeToken;
        }
    }
    private KontaktToken? kundeToken;

    [Description("")]
    public ZahlToken<int> LaufzeitMonate => new ZahlToken<int>(Vertrag?.LaufzeitMonate);

    private MerkmalToken<VertragToken>? merkmalToken;
    [Description("Der Inhalt eines definierten Merkmals. Geben Sie den Namen des Merkmals als Parameter ein.")]
    [DontShowInReport][LazyLoading]
    public virtual MerkmalToken<VertragToken>? Merkmal
    {
        get
        {
            if (Vertrag is null)
                return null;
            // A cache hit needs both the contract number and the version to match. For example, a
            // token built for contract 17 version 1 is replaced once the contract held here is 17
            // version 2.
            if (merkmalToken is not null && merkmalToken.PrimaryKeyInt == Vertrag.VertragsNr && merkmalToken.PrimaryKey2 == Vertrag.Version)
                return merkmalToken;
            // PrimaryKey2 is set in the initializer, before LoadData runs, so the version check
            // above can compare it on later calls.
            merkmalToken = new MerkmalToken<VertragToken>(this.Tokenizer, ReferenceType.Vertrag) { PrimaryKey2 = Vertrag!.Version };
            Task.Run(async () => await merkmalToken.LoadData(Vertrag!.VertragsNr)).Wait();
            return merkmalToken;
        }
    }
    private ProduktToken? produktToken;
    [Description("")]
    [LazyLoading]
    public virtual ProduktToken? Produkt
    {
        get
        {
            if (Vertrag is null)
                return null;
            if (produktToken is not null && produktToken.PrimaryKeyInt == Vertrag.ProduktID)
                return produktToken;
            produktToken = new ProduktToken(this.Tokenizer);
            // Same blocking load as for Kunde, keyed by the contract's ProduktID.
            Task.Run(async () => await produktToken!.LoadData(Vertrag.ProduktID)).Wait();
            return produktToken;
        }
    }
    [Description("")]
    public EnumToken<Raldero.Types.Enums.RechnungVersandarten>? Rechnungsform => new EnumToken<Raldero.Types.Enums.RechnungVersandarten>(Vertrag?.Rechnungsform);
    [Description("")]
    public ZahlToken<int> Version => new ZahlToken<int>(Vertrag?.Version);
    [Description("")]
    public TextToken Vertragsart => new TextToken(Vertrag?.Vertragsart?.Bezeichnung);
    [Description("")]
    public ZeitraumToken Zeitraum => new ZeitraumToken(Vertrag?.Vertragszeitraum, "d");
    [Description("")]
    public ZahlToken<int> ZahlPeriode => new ZahlToken<int>(Vertrag?.ZahlPeriode);

    [Description("Ruft eine Zuständigkeit ab. Verwenden Sie als Parameter die Zuständigkeitsbezeichnung wie z.B. Geschäftsführer.")]
    [DontShowInReport]
    public ZuständigkeitToken<VerträgeZuständigkeiten> Zust
    {
        get
        {
            // Passes only Zuständigkeiten that are not deleted, whose Zeitraum contains the
            // tokenizer's ReferenceDate, and whose Status is 0. If Vertrag or its Zuständigkeiten
            // are null, the token receives null instead of an array.
            var tok = new ZuständigkeitToken<VerträgeZuständigkeiten>(this.Tokenizer,
                Vertrag?.Zuständigkeiten?.Where(x => x.TechDaten.Geloescht == false &&
                x.Zeitraum.Contains(this.Tokenizer.ReferenceDate) && x.Status == 0).ToArray());
            tok.Tokenizer = this.Tokenizer;
            return tok;
        }
    }

    [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
    [DirectoryVisibility(false, false)]
    public TechDatenToken DsInfo => new TechDatenToken(Vertrag?.TechDaten);

    public override async Task LoadData(object PrimaryKey)
    {
        // Forwards to the two-argument overload with PrimaryKeyInt and version 1.
        await LoadData(PrimaryKeyInt, 1);
    }

    /// <summary>
    /// Opens its own data context for each call and disposes it asynchronously at the end, so the
    /// stored entity outlives the context it was loaded in. Related data it needs is therefore
    /// fetched inside this block.
    /// </summary>
    public async Task LoadData(int VertragNr, int Version)
    {
        await using (QlDataContext db = Raldero.Tokens.Tokenizer.NewDataContext())
        {
            // The filtered Include calls leave out soft-deleted children. SingleAsync throws when
            // no row, or more than one row, matches the number and version.
            var verträge = await db.Verträge.OfType<Verträge>()
                              .Include(x => x.Vertragsart)
                              .Include(x => x.Bedingungen.Where(p => !p.TechDaten.Geloescht))
                              .Include(x => x.PriletraBedingungen.Where(p => !p.TechDaten.Geloescht))
                              .Include(x => x.Zuständigkeiten.Where(p => !p.TechDaten.Geloescht))
                              .Where(x => x.VertragsNr == VertragNr && x.Version == Version)
                              .SingleAsync();

            // Stored before the follow-up queries; from here on, the properties read this entity
            // instead of returning null-backed tokens.
            Vertrag = verträge;

            // Collects the distinct Zuständigkeit type IDs from the loaded non-deleted
            // assignments; the query below runs only if at least one exists.
            var ZustArtIds = Vertrag.Zuständigkeiten.Select(x => x.ZustaendigkeitID).Distinct();
            if (ZustArtIds.Any())
            {
                var ZustAdrArt = await db.Zustaendigkeiten.OfType<Zustaendigkeiten>().Where(x => ZustArtIds.Contains(x.ID)).ToArrayAsync();
            }

            // Only assignments with a MitarbeiterID contribute, and the matching Mitarbeiter rows
            // are read in a single query in the same context.
            var ZustIds = Vertrag.Zuständigkeiten.Where(x => x.MitarbeiterID != null).Select(x => x.MitarbeiterID!.Value).Distinct();
            if (ZustIds.Any())
            {
                var Ansprechpartner = await db.PersonenBase.OfType<Mitarbeiter>().Where(x => ZustIds.Contains(x.ID)).ToArrayAsync();
            }
        }
    }

    public override string? ToString()
    {
        // A contract cannot be rendered as plain text and needs a sub-property. When the tokenizer
        // suppresses exceptions it yields null; otherwise it throws an ArgumentException.
        if (Tokenizer?.SuppressExceptions == true)
            return null;
        throw new ArgumentException("Der Vertrag-Platzhalter muss erweitert werden.");
    }
}
