/*
 * Makes one membership record available to templates. LoadData turns a key into a set of
 * memberships, reading it as a membership, person or contact ID depending on PrimaryKeyType, and
 * picks one of them as CurrentMgs. Every other property reads CurrentMgs. Person, Unternehmen and
 * Merkmal build child tokens on first access, load them synchronously and cache them until the
 * current membership points at another record. Name, KA and HA use the person data first and fall
 * back to the company. LoadData must run before the properties are read; otherwise they see no
 * membership and yield null or empty tokens.
 */
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.Extensions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.Persistence;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Stellt allgemeine Angaben zu einer Mitgliedschaft zur Verfügung. Falls es sich bei dem Mitglied um eine Person handelt,
    /// stehen zusätzlich entsprechende Stammdaten zur Verfügung.
    /// </summary>
    [Description("Bietet Zugriff auf Mitgliedschafts- und Stammdaten des Mitglieds. Diese Platzhalter stehen nur Vereinen und Verbänden zur Verfügung.")]
    [DataType("Mitglied", "Mitglieder")]
    public class MitgliedToken : TokenBase
    {
        /// <summary>
        /// The membership chosen by LoadData; it stays null when no record matched the key.
        /// </summary>
        private Mitgliedschaften CurrentMgs;
        /// <summary>
        /// All memberships found for the key, from which LoadData picks CurrentMgs.
        /// </summary>
        private IEnumerable<Mitgliedschaften> Mgs;
        /// <summary>
        /// Decides how LoadData reads PrimaryKey. It defaults to a membership ID, but can be set to
        /// Person or Kontakt to look up the memberships of that member instead.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Mitgliedschaft;

        public MitgliedToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "Mg"; }
        }

        [DontShowInReport]
        public override bool SupportsLoadData
        {
            get { return true; }
        }

        [DontShowInReport]
        public override bool IsRootToken => true;

        [DontShowInReport]
        public override string[] AliasTokennames
        {
            get { return new string[] { }; }
        }

        /// <summary>
        /// Cached token for Person, reused only while its key equals CurrentMgs.MitgliedPersonID.
        /// </summary>
        private PersonenTokenBase person;

        [Description("Der Name des Mitglieds. Je nachdem, ob es sich um eine Person oder ein Unternehmen handelt, stehen entsprechende Eigenschaften zur Verfügung.")]
        public NameTokenBase Name
        {
            get
            {
                // Reading Person may query the database. When neither a person nor a company is
                // found, for example with no membership loaded, Name is null rather than an empty
                // token.
                if (Person == null)
                {
                    if (Unternehmen == null)
                        return null;
                    else
                        return new FirmennameToken(Tokenizer, Unternehmen.Firmenname.Name);
                }
                else
                    return new NameToken(Tokenizer, Person.Name.Name);
            }
        }

        [Description("Wenn es sich bei der Mitgliedschaft um eine Person handelt, erlaubt dieser Platzhalter Zugriff auf die Stammdaten.")]
        [LazyLoading]
        public PersonenTokenBase Person
        {
            get
            {
                // Nothing is loaded when there is no current membership or it has no person; the
                // field is then returned as it stands.
                if (CurrentMgs?.MitgliedPersonID != null)
                {
                    if (person != null)
                    {
                        if (person.PrimaryKeyInt == CurrentMgs.MitgliedPersonID.Value)
                        {
                            return person;
                        };

                        // Sonst kann eine neue Person nachgeladen werden.
                    }
                    // A fresh token replaces one cached for a different person. LoadData is
                    // awaited on a pool thread and blocked on with Wait, so the getter only
                    // returns once the token is fully loaded.
                    person = new PersonenToken(Tokenizer);
                    Task.Run(async () => { await person.LoadData(CurrentMgs.MitgliedPersonID.Value); }).Wait();
                }
                return person;
            }
        }

        private KontaktToken unternehmen;
        [IgnoreProperties(true)]
        [Description("Wenn es sich bei der Mitgliedschaft um ein Unternehmen handelt, erlaubt dieser Platzhalter Zugriff auf die Stammdaten.")]
        [LazyLoading]
        public KontaktToken Unternehmen
        {
            get
            {
                // Same caching and synchronous loading as Person, keyed by MitgliedFirmaID.
                if (CurrentMgs?.MitgliedFirmaID != null)
                {
                    if (unternehmen != null)
                    {
                        if (unternehmen.PrimaryKeyInt == CurrentMgs.MitgliedFirmaID.Value)
                        {
                            return unternehmen;
                        };
                    }
                    unternehmen = new KontaktToken(Tokenizer);
                    Task.Run(async () => { await unternehmen.LoadData(CurrentMgs.MitgliedFirmaID.Value); }).Wait();
                }
                return unternehmen;
            }
        }

        [Category("Stammdaten - Korrespondenzadresse")]
        [Description("Die Korrespondenzadresse (KA).")]
        public AdresseToken KA
        {
            get
            {
                // If the membership has a person, that person's address is used even when a
                // company is also set; otherwise the company's address is used, or null if there
                // is neither.
                if (Person == null)
                    return Unternehmen?.KA;
                else
                    return Person.KA;
            }
        }

        [Category("Stammdaten - Korrespondenzadresse")]
        [Description("Die Hauptadresse (HA) bzw. der Wohnort.")]
        public AdresseToken HA
        {
            get
            {
                if (Person == null)
                    return Unternehmen?.HA;
                else
                    return Person.HA;
            }
        }

        [Description("Das Beitragsmerkmal der Mitgliedschaft.")]
        public TextToken Beitragsmerkmal
        {
            // These simple properties each wrap one field of CurrentMgs; with no membership the
            // token receives null instead of throwing.
            get { return new TextToken(CurrentMgs?.Beitragsmerkmal); }
        }

        [Description("")]
        public TextToken Bemerkungen
        {
            get { return new TextToken(CurrentMgs?.Bemerkungen); }
        }

        [Description("")]
        public DatumToken Kündigungsdatum
        {
            get { return new DatumToken(Tokenizer, CurrentMgs?.Kündigungsdatum); }
        }

        [Description("")]
        public EnumToken<Mitgliedschaftsarten> Mitgliedschaftsart
        {
            get { return new EnumToken<Mitgliedschaftsarten>(CurrentMgs?.Mitgliedschaftsart); }
        }

        [Description("")]
        public ZeitraumToken Zeitraum
        {
            get { return new ZeitraumToken(CurrentMgs?.Zeitraum); }
        }

        [Description("")]
        public BoolToken Zusatzbeitrag
        {
            get { return new BoolToken(CurrentMgs?.Zusatzbeitrag); }
        }

        [Description("")]
        public TextToken ZusatzbeitragBemerkung
        {
            get { return new TextToken(CurrentMgs?.ZusatzbeitragBemerkung); }
        }

        [Description("")]
        public ZahlToken<double> ZusatzbeitragFaktor
        {
            get { return new ZahlToken<double>(CurrentMgs?.ZusatzbeitragFaktor); }
        }


        private MerkmalToken<MitgliedToken> merkmal;

        [Description("Der Inhalt eines definierten Merkmals. Geben Sie den Namen des Merkmals als Parameter ein.")]
        [DontShowInReport]
        [LazyLoading]
        public virtual MerkmalToken<MitgliedToken> Merkmal
        {
            get
            {
                // Without a membership there is no record to read feature values from.
                if (CurrentMgs == null)
                    return null;

                // The cached token is reused only while it belongs to the same membership ID;
                // otherwise a new one is loaded synchronously, as Person does.
                if (merkmal != null && merkmal.PrimaryKeyInt == CurrentMgs.ID)
                    return merkmal;

                merkmal = new MerkmalToken<MitgliedToken>(Tokenizer, ReferenceType.Mitgliedschaft);
                Task.Run(async () => { await merkmal.LoadData(CurrentMgs.ID); }).Wait();
                return merkmal;
            }
        }

        [Description("Die interne Identifikationsnummer der Mitgliedschaft.")]
        public ZahlToken<int> Id
        {
            get { return new ZahlToken<int>(CurrentMgs?.ID); }
        }

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfo
        {
            get { return new TechDatenToken(CurrentMgs?.TechDaten); }
        }

        public override async Task LoadData(object PrimaryKey)
        {
            // Taken once, so every period comparison below uses the same day.
            var ReferenceDate = DateTime.Today;
            this.PrimaryKey = PrimaryKey;

            // The (int) cast unboxes the key, so it must be a boxed int here. Records flagged as
            // deleted are not filtered on this path.
            if (PrimaryKeyType == ReferenceType.Mitgliedschaft)
            {
                // Each query opens its own data context and disposes it. AsNoTracking returns
                // detached entities, which suffices because they are only read.
                await using (var db = Tokenizer.NewDataContext.Invoke())
                {
                    Mgs = await db.Mitgliedschaften.OfType<Mitgliedschaften>()
                    .Where(x => x.ID == (int)PrimaryKey).AsNoTracking().ToArrayAsync();
                }
            }

            if (PrimaryKeyType == ReferenceType.Person)
            {
                await using (var db = Tokenizer.NewDataContext.Invoke())
                {
                    // A person or contact key fetches all non-deleted memberships of that member,
                    // so several records may come back.
                    Mgs = await db.Mitgliedschaften.OfType<Mitgliedschaften>()
                    .Where(x => x.MitgliedPersonID == PrimaryKeyInt && x.TechDaten.Geloescht == false).AsNoTracking().ToArrayAsync();
                }
            }

            if (PrimaryKeyType == ReferenceType.Kontakt)
            {
                await using (var db = Tokenizer.NewDataContext.Invoke())
                {
                    Mgs = await db.Mitgliedschaften.OfType<Mitgliedschaften>()
                    .Where(x => x.MitgliedFirmaID == PrimaryKeyInt && x.TechDaten.Geloescht == false).AsNoTracking().ToArrayAsync();
                }
            }


            // A single match is taken as it is, whatever its period.
            if (Mgs.Count() == 1)
            {
                CurrentMgs = Mgs.Single();
                return;
            }

            // Otherwise the first membership whose period contains today wins. If none does, the
            // one with the latest end date is used, and open-ended periods are ignored. Example:
            // two periods ending at A and B with A < B, neither covering today, give the one
            // ending at B. With no matches at all, CurrentMgs stays null.
            CurrentMgs = Mgs.FirstOrDefault(x => x.Zeitraum.Contains(ReferenceDate));
            if (CurrentMgs == null)
                CurrentMgs = Mgs.Where(x => x.Zeitraum.Bis != null).OrderByDescending(x => x.Zeitraum.Bis.Value)
                    .FirstOrDefault();
        }


        public override string ToString()
        {

            // The member token cannot print itself, so a template must pick a property. With
            // SuppressExceptions set, the placeholder renders as null instead of raising an error.
            if (Tokenizer?.SuppressExceptions ?? false) return null;

            throw new ArgumentException(
                "Der Mitglied-Platzhalter muss erweitert werden (z.B. mit .Person).");
        }
    }
}
