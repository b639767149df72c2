/*
 * Turns one stored address into a placeholder token for serial documents, exposing recipient
 * names, salutation, contact data, region, feature values and reference numbers on top of the
 * inherited postal fields. The address, person and company come either from a constructor or from
 * LoadData, which reads them from a fresh data context without change tracking. Most properties
 * are computed again from these three fields on each access. Sd and Merkmal keep the last loaded
 * sub-token in a private field, reuse it while its key still matches, and otherwise block the
 * caller until a new one has loaded.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Attributes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel.DataAnnotations.Schema;


namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Dieser Token dient als Musteradresse um mit Adressen zu arbeiten. Alte Platzhalter sind
    /// aus Kompatibilitätsgründen noch immer verfügbar um zu verhindern, dass bereits definierte
    /// Steuerfelder nicht mehr funktionieren. In normalen Umgebungen stehen Sie nicht mehr für die Auswahl
    /// zur Verfügung.
    /// </summary>
    [DataTypeAttribute("Adresse", "Adressen")]
    [Description("Dieser Platzhalter wird beim Erstellen von Seriendokumenten genutzt, um die Stammdaten der Empfänger abzurufen.")]
    public class AdresseToken : AnschriftToken
    {
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Adresse;
        /// <summary>
        /// Person and Firma are the master records behind the address; the name, recipient and
        /// salutation properties fall back on them when the address itself carries no name.
        /// </summary>
        private PersonenBase Person;
        private FirmenBase Firma;
        /// <summary>
        /// Cache for Sd, compared against the current person or company ID before it is reused.
        /// </summary>
        private PersonenFirmenTokenBase _sd;
        /// <summary>
        /// Cache for Merkmal, compared against the current address ID before it is reused.
        /// </summary>
        private MerkmalToken<AdresseToken> _adressMerkmals;

        public AdresseToken(Tokenizer tokenizer) : base(tokenizer)
        { }

        /// <summary>
        /// Adresse must not be null here because its Anschrift is read before the body runs. Only
        /// one of Person and Firma is filled, according to whether the address is a person or a
        /// company address.
        /// </summary>
        public AdresseToken(Tokenizer tokenizer, AdressenBase Adresse) : base(tokenizer, Adresse.Anschrift)
        {
            this.Adresse = Adresse;
            Person = (Adresse as PersonenAdressen)?.Person;
            Firma = (Adresse as FirmenAdressen)?.Firma;
        }

        /// <summary>
        /// Die Adresse wurde bereits von der aufrufenden Methode geladen.
        /// </summary>
        public AdresseToken(Tokenizer tokenizer, AdressenBase Adresse, PersonenBase Person) : base(tokenizer, Adresse?.Anschrift)
        {
            // Unlike the previous constructor, Adresse may be null here, and Firma stays null even
            // for a company address.
            this.Adresse = Adresse;
            this.Person = Person;
        }

        /// <summary>
        /// Die Person wurde von der aufrufenden Methode bereits übergeben
        /// </summary>
        public AdresseToken(Tokenizer tokenizer, PersonenBase Person) : base(tokenizer)
        {
            // Adresse stays null until LoadData runs, so Sd and Merkmal return null and the
            // inherited postal fields are empty.
            this.Person = Person;
        }

        /// <summary>
        /// Die Firma wurde bereits von der aufrufenden Methode übergeben.
        /// </summary>
        public AdresseToken(Tokenizer tokenizer, FirmenBase Firma) : base(tokenizer)
        {
            this.Firma = Firma;
        }
        [DontShowInReport]
        public override string PrimaryTokenname => "Adresse";
        [DontShowInReport]
        public override bool SupportsLoadData => true;
        [DontShowInReport]
        public override bool IsRootToken => true;
        /// <summary>
        /// The key must be a boxed int, or the cast throws. SingleAsync throws when no address has
        /// that ID.
        /// </summary>
        public override async Task LoadData(object PrimaryKey)
        {
            var key = this.PrimaryKey = PrimaryKey;

            await using var ctx = Tokenizer.NewDataContext();
            // The previous address is kept so that loading a different ID clears the old person
            // and company. Reloading the same ID, or a first load after a person or company
            // constructor, keeps them.
            var previous = Adresse;
            // Referenznummern is included because Nr is built from it at the end of this method.
            Adresse = await ctx.AdressenBase.AsNoTracking().Include(x => x.Referenznummern).SingleAsync(a => a.ID == (int)key);
            Anschrift = Adresse.Anschrift;
            if (previous != null && previous.ID != Adresse.ID)
            {
                Person = null;
                Firma = null;
            }
            // Person or Firma is fetched only when neither was passed to a constructor. A
            // caller-supplied person therefore survives reloading the same address and may not
            // belong to the loaded address.
            if (Person == null && Firma == null)
            {
                if (Adresse is PersonenAdressen paa)
                    Person = await ctx.PersonenBase.AsNoTracking().SingleAsync(x => x.ID == paa.PersonID);

                if (Adresse is FirmenAdressen faa)
                    Firma = await ctx.FirmenBase.AsNoTracking().SingleAsync(x => x.ID == faa.FirmaId);
            }
            // Nr is only assigned here, so it stays null on tokens that never had LoadData called.
            Nr = new ReferenznummernToken<AdresseToken>(Tokenizer, Adresse.Referenznummern);
        }

        #region property
        private AdressenBase Adresse { get; set; }

        /// <summary>
        /// Both casts yield null when no address is set or when the address is of the other kind.
        /// </summary>
        private PersonenAdressen PersonenAdresse => Adresse as PersonenAdressen;
        private FirmenAdressen FirmenAdresse => Adresse as FirmenAdressen;
        #endregion

        #region Properties 

        [Description("Der Personenname zur Adresse")]
        public NameToken? Name
        {
            get
            {
                // The order is the address's own person name, then the address's company name,
                // then the person's and the company's master names. For example, a person address
                // whose name has blank Vorname and Nachname falls through to Person.Name. If
                // nothing is found, the token wraps null; the getter itself never returns null.
                var name = GetNullIfEmpty(PersonenAdresse?.Name) ?? GetNullIfEmpty(FirmenAdresse?.Name) ?? GetNullIfEmpty(Person?.Name) ?? GetNullIfEmpty(Firma?.Name);
                return new NameToken(Tokenizer, name);
            }
        }

        [Obsolete($"Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        [Description("Verwenden Sie stattdessen […].Name.Anrede.")]
        public TextToken Anrede => Name?.Anrede;
        [Obsolete($"Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        [Description("Verwenden Sie stattdessen […].Name.Titel.")]
        public TextToken Titel => Name?.Titel;

        [Obsolete($"Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        [Description("Verwenden Sie stattdessen […].Name.Vorname.")]
        public TextToken Vorname => Name?.Vorname;
        [Obsolete($"Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        [Description("Verwenden Sie stattdessen […].Name.Nachname.")]
        public TextToken Nachname => Name?.Nachname;
        [Obsolete($"Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        [Description("Verwenden Sie stattdessen […].Name.VornameNachname.")]
        public TextToken VornameNachname => Name?.VornameNachname;
        [Obsolete($"Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")]
        [Description("Verwenden Sie stattdessen […].Name.NachnameVorname.")]
        public TextToken NachnameVorname => Name?.NachnameVorname;

        [Description("Der Firmenname zur Adresse")]
        public FirmennameToken? Firmenname
        {
            get
            {
                var name = GetNullIfEmpty(FirmenAdresse?.Firmenname) ?? GetNullIfEmpty(Firma?.Firmenname);
                return new FirmennameToken(Tokenizer, name);
            }
        }
        [Description("Der Empfängername")]
        public NameTokenBase Empfänger
        {
            get
            {
                // The choice depends on the Firma field, not on the address type. A company
                // address built with the address-and-person constructor therefore yields the
                // person name.
                if (Firma == null)
                    return Name;
                else
                    return Firmenname;
            }
        }

        [LazyLoading]
        [IgnoreProperties]
        [Description("Beinhaltet die Stammdaten der zur Adresse zugehörigen Person oder Firma.\n" +
            "Verwenden Sie die Eigenschaften, die im Platz #Sd aufgelistet sind auch unter #Adresse.Sd, um bestimmte Daten abzurufen.")]
        public PersonenFirmenTokenBase? Sd
        {
            get
            {
                // Person is checked before Firma, so when both are set the person's master data
                // wins.
                if (Adresse == null)
                    return null;
                if (Person != null)
                {
                    if (_sd?.PrimaryKeyInt == Person.ID)
                        return _sd;
                    else
                        _sd = new PersonenToken(Tokenizer, Person);
                }
                else if (Firma != null)
                {
                    if (_sd?.PrimaryKeyInt == Firma.ID)
                        return _sd;
                    else
                        _sd = new FirmaToken(Tokenizer, Firma);
                }
                else return null;

                // The load runs on the thread pool while this getter blocks with Wait, so any load
                // failure surfaces here wrapped in an AggregateException. The load only happens
                // when the cached token did not match.
                Task.Run(async () => await _sd.LoadData(_sd.PrimaryKey)).Wait();
                return _sd;
            }
        }
        [Description("Die Grußformel \"Sehr geehrte...\" (ohne abschließendes Satzzeichen)")]
        public TextToken Briefanrede => new(CreateBriefanrede());
        [Description("Der interne Anzeigename für die Adresse.")]
        public TextToken Anzeigename => new(Adresse?.Anzeigename);
        [Description("Die erste Telefonnummer.", "Telefon")]
        public TextToken Telefon1 => new(Adresse?.Kommunikation?.Telefon1);
        [Description("Die zweite Telefonnummer.")]
        public TextToken Telefon2 => new(Adresse?.Kommunikation?.Telefon2);
        [Description("Die erste Mobilnummer.", "Mobil", "Handy", "Handy1")]
        public TextToken Mobil1 => new(Adresse?.Kommunikation?.Mobil1);
        [Description("Die zweite Telefonnummer.", "Handy2")]
        public TextToken Mobil2 => new(Adresse?.Kommunikation?.Mobil2);
        [Description("Die erste E-Mail-Adresse.", "E-Mail", "E-Mail1")]
        public TextToken Email1 => new(Adresse?.Kommunikation?.EMail1);
        [Description("Die zweite E-Mail-Adresse.", "E-Mail2")]
        public TextToken Email2 => new(Adresse?.Kommunikation?.EMail2);
        [Description("Die Faxnummer.", "Telefax")]
        public TextToken Fax => new(Adresse?.Kommunikation?.Telefax);
        [Description("Die Adresse der Homepage.", "Url", "Web", "Website")]
        public TextToken Homepage => new(Adresse?.Kommunikation?.Homepage);
        [Description("Bemerkungen zur Erreichbarkeit und anderen Notizen zur Kommunikation.")]
        public TextToken Bemerkungen => new(Adresse?.Kommunikation?.Bemerkungen);
        [LazyLoading]
        [Description("Das Land, in dem die Adresse liegt.")]
        public LandToken Land => new(Tokenizer, Adresse?.LandID);
        [LazyLoading]
        [Description("Das Bundesland, in dem die Adresse liegt.")]
        public BundeslandToken Bundesland => new(Tokenizer, Adresse?.BundeslandID);
        [LazyLoading]
        [DirectoryVisibility(true, true, typeof(AufträgeToken), typeof(TeilnahmeToken), typeof(AdresseToken))]
        [DontShowInReport]
        [Description("Der Inhalt eines definierten Merkmals. Geben Sie den Namen des Merkmals als Parameter ein.")]
        public virtual MerkmalToken<AdresseToken> Merkmal
        {
            get
            {
                // Without an address there is no ID to load features for.
                if (Adresse == null)
                    return null;
                if (_adressMerkmals?.PrimaryKeyInt == Adresse.ID)
                    return _adressMerkmals;

                _adressMerkmals = new MerkmalToken<AdresseToken>(Tokenizer, ReferenceType.Adresse);
                // Like Sd, this blocks until the features of the current address have loaded. A
                // later access for the same address reuses the result.
                Task.Run(async () => await _adressMerkmals.LoadData(Adresse.ID)).Wait();

                return _adressMerkmals;
            }
        }
        [Description("Gibt die gewünschte Referenznummer aus. (optional: Die Art der Nummer geben Sie in Klammern hinter dem Platzhalter an.)", "Referenznummer")]
        public ReferenznummernToken<AdresseToken> Nr { get; private set; }
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfo => new(Adresse?.TechDaten);
        #endregion

        #region private Methoden

        private string CreateBriefanrede()
        {
            // The neutral greeting is used only when a company is set and neither the company's
            // Name nor the company address's Name has a surname or first name. A company with a
            // contact name falls through to a personal greeting.
            if (Firma != null && GetNullIfEmpty(Firma.Name) == null)
                if (GetNullIfEmpty(FirmenAdresse?.Name) == null)
                    return "Sehr geehrte Damen und Herren";
            // When no name was resolved at all, the result is an empty string rather than a
            // greeting.
            if (Name?.Name == null)
                return string.Empty;

            // The person's stored gender takes precedence. Without it, the Anrede text decides,
            // compared case-insensitively: Frau or Fräulein means female, and Herr or Herrn means
            // male.
            var geschlecht = (Raldero.Types.Enums.Geschlecht?)Person?.Geschlecht;
            if (geschlecht == null)
            {
                if (string.Compare(Name?.Name.Anrede, "Frau", StringComparison.OrdinalIgnoreCase) == 0)
                    geschlecht = Raldero.Types.Enums.Geschlecht.Weiblich;
                else if (string.Compare(Name?.Name.Anrede, "Fräulein", StringComparison.OrdinalIgnoreCase) == 0)
                    geschlecht = Raldero.Types.Enums.Geschlecht.Weiblich;
                else if (string.Compare(Name?.Name.Anrede, "Herr", StringComparison.OrdinalIgnoreCase) == 0)
                    geschlecht = Raldero.Types.Enums.Geschlecht.Männlich;
                else if (string.Compare(Name?.Name.Anrede, "Herrn", StringComparison.OrdinalIgnoreCase) == 0)
                    geschlecht = Raldero.Types.Enums.Geschlecht.Männlich;
            }

            if (geschlecht != null) switch (geschlecht)
                {
                    case Raldero.Types.Enums.Geschlecht.Männlich:
                        // Trim drops the gap left by a missing title. Titel "Dr." and Nachname
                        // "Muster" give "Sehr geehrter Herr Dr. Muster"; with a null Titel the
                        // join gives " Muster", which trims to "Muster".
                        return "Sehr geehrter Herr " + string.Join(" ", [Name?.Name.Titel, Name?.Name.Nachname]).Trim();
                    case Raldero.Types.Enums.Geschlecht.Weiblich:
                        return "Sehr geehrte Frau " + string.Join(" ", [Name?.Name.Titel, Name?.Name.Nachname]).Trim();
                    // Any gender value other than male or female gets the gender-neutral form
                    // built from first and last name.
                    default:
                        return $"Sehr geehrte*r {Name?.VornameNachname}";
                }

            // Reached when neither the person nor the Anrede text gives a gender.
            return "Sehr geehrte Damen und Herren";
        }
        /// <summary>
        /// An empty name value counts as missing, so the ?? chains in Name and Firmenname move on
        /// to the next source. A NameType counts as empty when Vorname and Nachname are both blank,
        /// and a FirmennameType when Name1 and Name2 are both blank. Any other type passes through
        /// unchanged, and null matches no case and comes back as null.
        /// </summary>
        private T GetNullIfEmpty<T>(T name) where T : CommonValueTypeBase
        {
            switch (name)
            {
                case NameType n: //keine Stammdatenangabe, Addresse/Person/Firma-Value ist leer, aber nicht NULL
                    if (string.IsNullOrWhiteSpace(n.Nachname) && string.IsNullOrWhiteSpace(n.Vorname))
                        return null;
                    else return name;
                case FirmennameType f:
                    if (string.IsNullOrWhiteSpace(f.Name1) && string.IsNullOrWhiteSpace(f.Name2))
                        return null;
                    else return name;
                default: break;
            }
            return name;
        }
        #endregion

        public override string ToString()
        {
            // Returns null when no address has been set or loaded.
            return Adresse?.ToString();
        }
    }
}
