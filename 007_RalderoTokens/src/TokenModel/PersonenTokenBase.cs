using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Person master data placeholder base (Sd, Tn, Ma, Benutzer, Ap); the person counterpart of
    /// FirmenTokenBase. Written from its subclasses and callers.
    /// </summary>
    [DataType("Personenstammdaten")]
    [Description("Bietet Zugriff auf Personen-Stammdaten")]
    public abstract class PersonenTokenBase : PersonenFirmenTokenBase, ISupportsListToken
    {
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

        public PersonenTokenBase(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        public PersonenTokenBase(Tokenizer tokenizer, PersonenBase Person) : this(tokenizer)
        {
            this.Person = Person;
            Infos = Person?.Infos;
            Adressen = Person?.Adressen?.ToArray();
            PrimaryKey = Person?.ID;
        }

        internal PersonenBase Person { get; set; }
        internal PersonenInfos Infos { get; set; }
        internal PersonenAdressen[] Adressen { get; set; }

        [DontShowInReport]
        public override string PrimaryTokenname => "Person";

        [DontShowInReport]
        public override bool IsRootToken => false;

        [Description("Beinhaltet den Personennamen. Als Parameter können Sie angeben, welche Namensteile oder in welcher Form Sie den Namen benötigen.")]
        public NameToken Name => new NameToken(Tokenizer, Person?.Name);

        [Description("Beinhaltet die Referenznummern.")]
        public ReferenznummernToken<PersonenTokenBase> Nr { get; internal set; }

        [Description("Die Kundennummer der Agentur für Arbeit.")]
        public TextToken KundenNrAA { get; internal set; }

        [Category("Stammdaten - Wohnortadresse")]
        [Description("Die Hauptadresse (HA) bzw. der Wohnort.")]
        [LazyLoading]
        public AdresseToken HA => GetAdresse(ref xa, x => x.IstHauptanschrift);
        private AdresseToken xa;

        [Category("Stammdaten - Korrespondenzadresse")]
        [Description("Die Korrespondenzadresse (KA).")]
        [LazyLoading]
        public AdresseToken KA => GetAdresse(ref xb, x => x.IstKorrespondenzanschrift);
        private AdresseToken xb;

        /// <summary>
        /// The address token for the first loaded address that matches, cached while it points at
        /// the same address; null without a person, an empty token when no address matches.
        /// </summary>
        private AdresseToken GetAdresse(ref AdresseToken cache, Func<PersonenAdressen, bool> match)
        {
            if (Person == null)
                return null;

            var mAdresse = Adressen?.FirstOrDefault(match);
            if (mAdresse == null)
                return new AdresseToken(Tokenizer);

            int adrId = mAdresse.ID;
            if (cache != null && cache.PrimaryKeyInt == adrId)
                return cache;

            var token = cache = new AdresseToken(Tokenizer, Person);
            Task.Run(async () => await token.LoadData(adrId)).Wait();
            return token;
        }

        /// <summary>
        /// Loads the person with its undeleted main and correspondence addresses, its infos and its
        /// reference numbers. The cast to int requires an int key.
        /// </summary>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            await using var db = Tokenizer.NewDataContext();
            await LoadData(db, (int)PrimaryKey);
        }

        /// <summary>
        /// Loads the person through an open context (a participation loads its person this way).
        /// </summary>
        protected async Task LoadData(QlDataContext db, int PersonId)
        {
            Person = await db.PersonenBase
                .Include(x => x.Infos)
                .Include(x => x.Adressen.Where(a => a.TechDaten.Geloescht == false && (a.IstHauptanschrift || a.IstKorrespondenzanschrift)))
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.ID == PersonId);

            Infos = Person?.Infos;
            Adressen = Person?.Adressen?.ToArray();

            var mNr = await db.Referenznummern.Include("Art")
                .Where(x => x.PersonID.HasValue && x.PersonID.Value == PersonId && x.TechDaten.Geloescht == false).AsNoTracking().ToArrayAsync();
            Nr = new ReferenznummernToken<PersonenTokenBase>(Tokenizer, mNr);
            KundenNrAA = new TextToken(mNr.FirstOrDefault(x => x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr)?.Wert);
        }

        public override string ToString()
            => Person?.ToName(NameType.NameFormat.VornameNachname);
    }
}
