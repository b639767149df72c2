/*
 * Exposes company-style records (company, address-book contact, client) as placeholder tokens,
 * where each property wraps one field of the loaded entity in a typed token. LoadData opens a
 * fresh data context and fetches the entity by key. It includes only non-deleted main and
 * correspondence addresses, then stores the non-deleted reference numbers in Nr. Lazy properties
 * build a child token on first access, block until its async LoadData finishes, and cache it in a
 * private field keyed by the id it loaded. Subclasses keep their own typed entity and also assign
 * it to the shared Firma field so that the base properties see it.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Enums;
using Raldero.Infrastructure.Helpers;
using Raldero.Types.Attributes;
using Priletra.life.data.Extensions;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Basis-Token für Firmen
    /// </summary>
    [DataType("Unternehmensstammdaten")]
    public abstract class FirmenTokenBase : PersonenFirmenTokenBase
    {
        /// <summary>
        /// Entity that every base property reads from. It stays null until a constructor or
        /// LoadData sets it; then the value properties wrap null and the lazy ones return null.
        /// Subclasses assign it the same object as their typed field.
        /// </summary>
        internal Priletra.life.data.EntityClasses.FirmenBase Firma;
        /// <summary>
        /// Keys default to contact references; LoadData still casts the key to int.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Kontakt;

        /// <summary>
        /// Leaves Firma and PrimaryKey unset, so LoadData must run before the properties yield
        /// data.
        /// </summary>
        public FirmenTokenBase(Tokenizer tokenizer) : base(tokenizer)
        {
        }
        /// <summary>
        /// Binds an already loaded entity and takes its ID as key. Firma must not be null here, and
        /// Nr stays unset because only LoadData assigns it.
        /// </summary>
        public FirmenTokenBase(Tokenizer tokenizer, Priletra.life.data.EntityClasses.FirmenBase Firma) : this(tokenizer)
        {
            this.Firma = Firma;

            PrimaryKey = Firma.ID;
        }

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get
            {
                return "Firma";
            }
        }
        /// <summary>
        /// The KontaktToken and MandantToken subclasses override this to true.
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => false;


        /// <summary>
        /// Anzeigename
        /// </summary>
        [Description("Beinhaltet den internen Anzeigenamen.")]

        public TextToken Anzeigename
        {
            get
            {
                return new TextToken(Firma?.Anzeigename);
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        [Description("Beinhaltet den Personennamen. Als Parameter können Sie angeben, welche Namensteile oder in welcher Form Sie den Namen benötigen.")]

        public NameToken Name
        {
            get
            {
                return new NameToken(Tokenizer, Firma?.Name);
            }
        }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        [Description("Beinhaltet den Unternehmensnamen.", "Bezeichnung")]

        public FirmennameToken Firmenname
        {
            get
            {
                return new FirmennameToken(Tokenizer, Firma?.Firmenname);
            }
        }


        /// <summary>
        /// Gesellschaftsform
        /// </summary>
        [Description("Beinhaltet die Gesellschaftsform.")]

        public EnumToken<Gesellschaftsform> Gesellschaftsform
        {
            get
            {
                return new EnumToken<Gesellschaftsform>((int?)Firma?.Gesellschaftsform);
            }
        }

        /// <summary>
        /// Nr
        /// </summary>
        [Description("Gibt die gewünschte Referenznummer aus. (optional: Die Art der Nummer geben Sie in Klammern hinter dem Platzhalter an.)", "Referenznummer")]
        public ReferenznummernToken<FirmenTokenBase> Nr { get; internal set; }

        /// <summary>
        /// HA
        /// </summary>
        [Category("Stammdaten - Wohnortadresse")]
        [Description("Die Hauptadresse (HA) bzw. der Wohnort.")]
        [LazyLoading]
        public AdresseToken HA
        {
            get
            {
                // With no entity, the result is null rather than an empty address token.
                if (Firma == null)
                    return null;

                // An empty address list triggers a reload through the virtual LoadData, which
                // replaces Firma, so the next line reads the reloaded entity. A null list makes
                // the comparison false, so no reload happens.
                if (Firma.Adressen?.Count == 0)
                    AsyncHelper.RunSync(async () => await this.LoadData(Firma.ID));
                // The first address flagged as main address wins; LoadData's include has already
                // dropped deleted addresses.
                var mAdresse = Firma.Adressen.FirstOrDefault(x => x.IstHauptanschrift);

                // A missing main address throws with the name and ID unless the tokenizer
                // suppresses exceptions; in that case an empty AdresseToken is returned and
                // nothing is cached.
                if (mAdresse == null && !Tokenizer.SuppressExceptions)
                    throw new System.Exception($"Hauptanschrift des Kontakts {Firma.Anzeigename} ({Firma.ID}) wurde nicht gefunden.");
                if (mAdresse == null)
                    return new AdresseToken(Tokenizer);


                // The cache is keyed by address id, not company id. Example: two reads while the
                // main address is 42 load once; if a reload makes 43 the main address, a new token
                // is built.
                int adrId = mAdresse.ID;
                if (xa != null && xa.PrimaryKeyInt == adrId)
                    return xa;

                // Task.Run(...).Wait() blocks the caller until the address data is loaded, and a
                // failure surfaces as an AggregateException.
                xa = new AdresseToken(Tokenizer, Firma);
                Task.Run(async () => await xa.LoadData(adrId)).Wait();

                return xa;
            }
        }
        /// <summary>
        /// Cached main-address token, replaced whenever the main address id changes.
        /// </summary>
        private AdresseToken xa;

        /// <summary>
        /// KA
        /// </summary>
        [Category("Stammdaten - Korrespondenzadresse")]
        [Description("Die Korrespondenzadresse (KA).")]
        [LazyLoading]
        public AdresseToken KA
        {
            get
            {
                if (Firma == null)
                    return null;

                // Same reload rule as HA: only an empty, non-null list triggers LoadData.
                if (Firma.Adressen?.Count == 0)
                    AsyncHelper.RunSync(async () => await this.LoadData(Firma.ID));
                var mAdresse = Firma.Adressen.FirstOrDefault(x => x.IstKorrespondenzanschrift);

                // Same fallback as HA: throw unless suppressed, otherwise return an uncached empty
                // token.
                if (mAdresse == null && !Tokenizer.SuppressExceptions)
                    throw new System.Exception($"Korrespondenzanschrift des Kontakts {Firma.Anzeigename} ({Firma.ID}) wurde nicht gefunden.");
                if (mAdresse == null)
                    return new AdresseToken(Tokenizer);

                int adrId = mAdresse.ID;
                // Cached separately from HA, so one address flagged as both main and
                // correspondence is still loaded twice.
                if (xb != null && xb.PrimaryKeyInt == adrId)
                    return xb;

                xb = new AdresseToken(Tokenizer, Firma);
                Task.Run(async () => await xb.LoadData(adrId)).Wait();

                return xb;
            }
        }
        /// <summary>
        /// Cached correspondence-address token, keyed by its address id.
        /// </summary>
        private AdresseToken xb;
        /// <summary>
        /// Merkmal
        /// </summary>
        [Description("Der Inhalt eines definierten Merkmals. Geben Sie den Namen des Merkmals als Parameter ein.")]

        [DontShowInReport]
        [LazyLoading]
        [DirectoryVisibility(true, false, typeof(FirmaToken), typeof(KontaktToken))]
        public virtual MerkmalToken<FirmenTokenBase> Merkmal
        {
            get
            {
                if (Firma == null)
                    return null;
                // Unlike the address caches, this one is keyed by the company id itself.
                if (xc != null && xc.PrimaryKeyInt == Firma.ID)
                    return xc;

                // Built as a contact reference and loaded synchronously with the company id.
                xc = new MerkmalToken<FirmenTokenBase>(Tokenizer, ReferenceType.Kontakt);
                Task.Run(async () => await xc.LoadData(Firma.ID)).Wait();

                return xc;
            }
        }
        private MerkmalToken<FirmenTokenBase> xc;
        /// <summary>
        /// Konto
        /// </summary>
        [Description("Bietet Zugriff auf die Informationen zu Bankkonten.")]

        [LazyLoading]
        public BankkontoToken Konto
        {
            get
            {
                if (Firma == null)
                    return null;
                // Reused only while the company id matches; a different Firma forces a fresh load.
                if (xd != null && xd.PrimaryKeyInt == Firma.ID)
                    return xd;

                // Bank accounts are looked up as a contact reference by company id, blocking until
                // loaded.
                xd = new BankkontoToken(Tokenizer, ReferenceType.Kontakt);
                Task.Run(async () => await xd.LoadData(Firma.ID)).Wait();

                return xd;
            }
        }
        private BankkontoToken xd;

        /// <summary>
        /// Id
        /// </summary>
        [Description("Beinhaltet die interne Identifikationsnummer.")]

        public ZahlToken<int> Id
        {
            get
            {
                // The null-conditional hands null to the token when no entity is loaded.
                return new ZahlToken<int>(Firma?.ID);
            }
        }

        /// <summary>
        /// DsInfo
        /// </summary>
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfo
        {
            get
            {
                return new TechDatenToken(Firma?.TechDaten);
            }
        }

        /// <summary>
        /// The key must be a boxed int: the query unboxes it with (int), so any other type throws
        /// InvalidCastException.
        /// </summary>
        public async override Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            // Each call uses its own data context, disposed asynchronously when the block ends.
            await using (var db = Tokenizer.NewDataContext())
            {
                // OfType limits the set to FirmenBase rows, and the filtered include loads only
                // live main and correspondence addresses. An unknown id yields null.
                var mFirma = await db.FirmenBase.OfType<Priletra.life.data.EntityClasses.FirmenBase>()
                    .Include(x => x.Adressen.Where(a => a.TechDaten.Geloescht == false && (a.IstHauptanschrift || a.IstKorrespondenzanschrift)))
                    .Where(t => t.ID == (int)PrimaryKey)
                    .FirstOrDefaultAsync();
                // Firma is overwritten even with null, so a failed lookup clears a previously
                // bound entity.
                this.Firma = mFirma;

                // Nr is rebuilt on every load and gets an empty array when the company has no live
                // reference numbers.
                var mNr = await db.Referenznummern.Include("Art")
                    .Where(x => x.FirmaID.HasValue && x.FirmaID.Value == this.PrimaryKeyInt && x.TechDaten.Geloescht == false).AsNoTracking().ToArrayAsync();
                this.Nr = new ReferenznummernToken<FirmenTokenBase>(Tokenizer, mNr);

            }

        }

        /// <summary>
        /// A bare company placeholder has no text of its own. It returns null when exceptions are
        /// suppressed; otherwise, including when Tokenizer is null, it throws and asks for a
        /// sub-property.
        /// </summary>
        public override string ToString()
        {
            if (Tokenizer?.SuppressExceptions ?? false)
                return null;
            throw new System.ArgumentException("Der Firma-Platzhalter muss erweitert werden (z.B. mit .Firmenname).");
        }

    }


    /// <summary>
    /// Token Kontakt
    /// </summary>
    [DataType("Kontaktstammdaten (Adressbuch)", "Kontaktstammdaten")]
    [Description("Hiermit erhalten Sie Zugriff auf die Stammdaten eines Kontakts aus dem Adressbuch.")]
    public class KontaktToken : FirmenTokenBase
    {
        /// <summary>
        /// Typed view of the same object that Firma holds. The contact-only properties below read
        /// this field, so it must be set alongside Firma.
        /// </summary>
        protected Priletra.life.data.EntityClasses.Kontakte Kontakt;
        /// <summary>
        /// Konstruktor
        /// </summary>
        public KontaktToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        /// <summary>
        /// Sets both entity fields but, unlike the base constructor, leaves PrimaryKey unset.
        /// </summary>
        public KontaktToken(Tokenizer tokenizer, Priletra.life.data.EntityClasses.Kontakte Kontakt) : base(tokenizer)
        {
            this.Kontakt = Kontakt;
            this.Firma = Kontakt;
        }
        /// <summary>
        /// Stores only the key; both entity fields stay null until LoadData runs.
        /// </summary>
        public KontaktToken(Tokenizer tokenizer, int KontaktId) : base(tokenizer)
        {
            PrimaryKey = KontaktId;
        }

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get
            {
                return "Kt";
            }
        }
        /// <summary>
        /// A contact can stand at the top of a placeholder path, unlike the base token.
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => true;

        /// <summary>
        /// Organisationsform
        /// </summary>
        [Description("Beinhaltet die Organisationsform des Bildungsunternehmens.")]

        public EnumToken<BildungOrganisationsform> Organisationsform
        {
            get
            {
                // Contact-specific values come from Kontakt, not Firma, and become null when the
                // entity or its Betrieb is missing.
                return new EnumToken<BildungOrganisationsform>((int?)Kontakt?.BildungOrganisationsform);
            }
        }

        /// <summary>
        /// Wz
        /// </summary>
        [Description("Beinhaltet den Wirtschaftszweig nach WZ 2008, in dem das Unternehmen tätig ist.")]
        [LazyLoading]
        public WirtschaftszweigToken Wz
        {
            get
            {
                // The Betrieb navigation is filled only by this class's LoadData include; an
                // entity passed to the constructor may lack it.
                return new WirtschaftszweigToken(Tokenizer, Kontakt?.Betrieb?.Wz2008Code);
            }
        }

        /// <summary>
        /// IstAusbildungsbetrieb
        /// </summary>
        [Description("Gibt an, ob das Unternehmen als Ausbildungsbetrieb tätig ist.")]

        public BoolToken IstAusbildungsbetrieb
        {
            get
            {
                return new BoolToken(Kontakt?.Betrieb?.IstAusbildungsbetrieb);
            }
        }

        /// <summary>
        /// IstPraktikumsbetrieb
        /// </summary>
        [Description("Gibt an, ob das Unternehmen als Praktikumsbetrieb tätig ist.")]

        public BoolToken IstPraktikumsbetrieb
        {
            get
            {
                return new BoolToken(Kontakt?.Betrieb?.IstPraktikumsbetrieb);
            }
        }

        /// <summary>
        /// RankingWert
        /// </summary>
        [Description("Gibt an den Ranking-Wert an, der dem Unternehmen zugewiesen wurde.")]

        public ZahlToken<double> RankingWert
        {
            get
            {
                return new ZahlToken<double>(Kontakt?.Betrieb?.RankingWert);
            }
        }

        /// <summary>
        /// BerufsfeldPrimär
        /// </summary>
        [Description("Gibt das primäre Berufsfeld an, dem das Unternehmen zugeordnet wurde.")]

        public BerufsfeldToken BerufsfeldPrimär
        {
            get
            {
                return new BerufsfeldToken(Tokenizer, Kontakt?.Betrieb?.BerufsfeldPrimaer);
            }
        }

        /// <summary>
        /// BerufsfeldSekundär
        /// </summary>
        [Description("Gibt das sekundäre Berufsfeld an, dem das Unternehmen zugeordnet wurde.")]

        public BerufsfeldToken BerufsfeldSekundär
        {
            get
            {
                return new BerufsfeldToken(Tokenizer, Kontakt?.Betrieb?.BerufsfeldSekundaer);
            }
        }

        /// <summary>
        /// Replaces the base load so that Betrieb is included and both Kontakt and Firma are set.
        /// The key is likewise unboxed as int.
        /// </summary>
        public async override Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            await using (var db = Tokenizer.NewDataContext())
            {
                var mKontakt = await db.FirmenBase.OfType<Priletra.life.data.EntityClasses.Kontakte>().AsNoTracking()
                    .Include(x => x.Betrieb)
                    .Include(x => x.Adressen.Where(a => a.TechDaten.Geloescht == false && (a.IstHauptanschrift || a.IstKorrespondenzanschrift)))
                    .Where(t => t.ID == (int)PrimaryKey)
                    .FirstOrDefaultAsync();
                // Assigning both fields keeps the base properties (addresses, Name, Merkmal) in
                // step with the contact ones.
                this.Kontakt = mKontakt;
                this.Firma = Kontakt;

                // Same reference-number filter as the base class, matched on PrimaryKeyInt.
                var mNr = await db.Referenznummern.Include("Art")
                    .Where(x => x.FirmaID.HasValue && x.FirmaID.Value == this.PrimaryKeyInt && x.TechDaten.Geloescht == false).ToArrayAsync();
                this.Nr = new ReferenznummernToken<FirmenTokenBase>(Tokenizer, mNr);

            }

        }

        /// <summary>
        /// Returns the formatted company name instead of throwing, or null when no contact is
        /// loaded.
        /// </summary>
        public override string ToString()
        {
            return Kontakt?.ToName(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.FirmaName);
        }
    }


    /// <summary>
    /// Token Mandant
    /// </summary>
    [DataType("Mandantenstammdaten")]
    [Description("Bietet Zugriff auf die Mandantenstammdaten.")]
    public class MandantToken : FirmenTokenBase
    {
        /// <summary>
        /// Client entity, set only by LoadData and mirrored into Firma.
        /// </summary>
        private Priletra.life.data.EntityClasses.Mandanten Mandant;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public MandantToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }
        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get
            {
                return "Mandant";
            }
        }
        [DontShowInReport]
        public override bool IsRootToken => true;

        /// <summary>
        /// Organisationsform
        /// </summary>
        [Description("Beinhaltet die Organisationsform des Bildungsunternehmens.")]

        public EnumToken<BildungOrganisationsform> Organisationsform
        {
            get
            {
                return new EnumToken<BildungOrganisationsform>((int?)Mandant?.BildungOrganisationsform);
            }
        }

        /// <summary>
        /// IstBg
        /// </summary>
        [Description("Gibt an, ob der Mandant eine Bietergemeinschaft ist.")]

        public BoolToken IstBg
        {
            get
            {
                return new BoolToken(Mandant?.IstBg);
            }
        }

        /// <summary>
        /// IstInterneBg
        /// </summary>
        [Description("Gibt an, ob das Mandant eine Bietergemeinschaft ist, die nur aus eigenen Unternehmen besteht.")]

        public BoolToken IstInterneBg
        {
            get
            {
                return new BoolToken(Mandant?.IstInterneBg);
            }
        }

        /// <summary>
        /// Gründungsdatum
        /// </summary>
        [Description("Das Gründungsdatum des Mandanten.")]

        public DatumToken Gründungsdatum
        {
            get
            {
                return new DatumToken(Tokenizer, Mandant?.Gründungsdatum, "d");
            }
        }

        /// <summary>
        /// Registergericht
        /// </summary>
        [Description("Das Registergericht.")]

        public TextToken Registergericht
        {
            get
            {
                return new TextToken(Mandant?.Registergericht);
            }
        }

        /// <summary>
        /// Registernummer
        /// </summary>
        [Description("Die Registernummer.")]

        public TextToken Registernummer
        {
            get
            {
                return new TextToken(Mandant?.Registernummer);
            }
        }

        /// <summary>
        /// Arbeitszeiten
        /// </summary>
        [Description("Hiermit können Sie die aktuell gültigen Arbeitszeiten abrufen.")]

        [LazyLoading]
        public ArbeitszeitToken<Priletra.life.data.EntityClasses.FirmenBase> Arbeitszeiten
        {
            get
            {
                if (Mandant == null)
                    return null;

                // Reused while the client id is unchanged; otherwise it is rebuilt and loaded
                // synchronously.
                if (xg != null && xg.PrimaryKeyInt == Mandant.ID)
                    return xg;

                xg = new ArbeitszeitToken<Priletra.life.data.EntityClasses.FirmenBase>(Tokenizer);
                Task.Run(async () => await xg.LoadData(Mandant.ID)).Wait();

                return xg;
            }
        }
        private ArbeitszeitToken<Priletra.life.data.EntityClasses.FirmenBase> xg;
        /// <summary>
        /// Lst
        /// </summary>
        [Description("Hiermit können Sie Angaben zu erfassten Leistungen abrufen.")]
        [LazyLoading]
        [DontShowInReport]
        public IExternalLeistungToken Lst
        {
            get
            {
                if (Mandant == null)
                    return null;

                // object.Equals compares the boxed key by value, so a boxed int equal to
                // Mandant.ID counts as a match.
                if (xh != null && object.Equals(xh.PrimaryKey, Mandant.ID))
                    return xh;

                // May be null when no implementation can be resolved. The property then returns
                // null, and the next access tries to resolve again because nothing is cached.
                xh = Tokenizer.ResolveExternalToken<IExternalLeistungToken>();
                if (xh != null)
                {
                    // The key type and page mode are set before loading, since LoadData runs with
                    // this configuration.
                    xh.PrimaryKeyType = ReferenceType.Kontakt;
                    xh.LeistungPageMode = Raldero.Types.Enums.LeistungenPageMode.Teilnehmer;
                    Task.Run(async () => await xh.LoadData(Mandant.ID)).Wait();
                }

                return xh;
            }
        }
        private IExternalLeistungToken xh;

        /// <summary>
        /// Bilder
        /// </summary>
        [Description("Hiermit können Sie die in den Mandanteneinstellungen hinterlegten Bilder abrufen.")]
        [LazyLoading]
        public IExternalImagesToken Bilder
        {
            get
            {
                if (Mandant == null)
                    return null;

                // The images token is cached per client ID and reloaded only when the client
                // changes.
                if (bilder != null && object.Equals(bilder.PrimaryKey, Mandant.ID))
                    return bilder;

                // If the resolved token is not a TokenBase, its key is never set, so the cache
                // check fails and it is resolved anew on each access.
                bilder = Tokenizer.ResolveExternalToken<IExternalImagesToken>();
                // The images come from the client settings, not from LoadData, so only the key is
                // set for the check above.
                if (bilder is TokenBase token)
                    token.PrimaryKey = Mandant.ID;
                return bilder;
            }
        }
        private IExternalImagesToken bilder;

        /// <summary>
        /// The argument is ignored: the client always comes from Tokenizer.ClientId, so any key
        /// loads the current client.
        /// </summary>
        public async override Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = Tokenizer.ClientId;

            await using (var db = Tokenizer.NewDataContext())
            {
                // The lookup uses PrimaryKeyInt, which reflects the ClientId assigned just above.
                var mMandant = await db.FirmenBase.OfType<Priletra.life.data.EntityClasses.Mandanten>().AsNoTracking()
                    .Include(x => x.Adressen.Where(a => a.TechDaten.Geloescht == false && (a.IstHauptanschrift || a.IstKorrespondenzanschrift)))
                    .Where(t => t.ID == this.PrimaryKeyInt)
                    .FirstOrDefaultAsync();
                this.Mandant = mMandant;
                this.Firma = Mandant;

                // WhereNotDeleted takes the place of the explicit deleted-flag filter used in the
                // other loads.
                var mNr = await db.Referenznummern.WhereNotDeleted().Include(x => x.Art).AsNoTracking()
                    .Where(x => x.FirmaID.HasValue && x.FirmaID.Value == this.PrimaryKeyInt).ToArrayAsync();
                this.Nr = new ReferenznummernToken<FirmenTokenBase>(Tokenizer, mNr);
            }
        }
        /// <summary>
        /// Like the base token, a bare client placeholder must be extended with a sub-property.
        /// </summary>
        public override string ToString()
        {
            if (Tokenizer?.SuppressExceptions ?? false)
                return null;
            throw new System.ArgumentException("Der Mandant-Platzhalter muss erweitert werden (z.B. mit .Firmenname).");
        }
    }


}
