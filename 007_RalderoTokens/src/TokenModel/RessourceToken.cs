/*
 * Represents a resource assignment for report placeholders. It is loaded either for an owning
 * record of type Person, Teilnahme, Kontakt, Auftrag or Mitgliedschaft, or directly by assignment
 * ID. For owner keys, LoadData keeps all assignments not flagged as deleted in Data and picks one
 * as the current Zuweisung. It prefers a real period covering the tokenizer's reference date, then
 * a planned one, then the first row. GetValue lets a template choose among Data by resource-type
 * name, falling back to the current assignment. Plain properties read Zuweisung, while creditor,
 * debtor, product and feature properties load further tokens synchronously when accessed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Ressource", "Ressourcen")]
    [Description("Bietet Zugriff auf zugewiesene Ressourcen")]
    [DirectoryVisibility(false, false, typeof(RessourceToken))]
    public class RessourceToken : TokenBase, IStringParameter1<RessourceToken>, IStringParameter0
    {
        /// <summary>
        /// Defaults to Ressource, meaning the key is an assignment ID. The third constructor
        /// replaces it with an owner type, which switches LoadData to the owner query.
        /// </summary>
        [DontShowInReport]
        public sealed override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Ressource;

        /// <summary>
        /// A null name only matches an assignment whose resource-type name is also null; otherwise
        /// this returns the current assignment.
        /// </summary>
        object IStringParameter0.GetValue() => GetValue(null);

        /// <summary>
        /// Current assignment, chosen by LoadData or passed in. Every data property reads from it.
        /// </summary>
        private RessourcenZuweisung Zuweisung;
        /// <summary>
        /// All assignments loaded for an owner. It stays null for tokens built from a single
        /// assignment or loaded by assignment ID, so GetValue then only falls back.
        /// </summary>
        private RessourcenZuweisung[] Data;

        public RessourceToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        /// <summary>
        /// Wraps an already loaded assignment without querying, and PrimaryKeyType stays Ressource.
        /// </summary>
        public RessourceToken(Tokenizer tokenizer, RessourcenZuweisung Zuweisung) : base(tokenizer)
        {
            this.Zuweisung = Zuweisung;
        }

        public RessourceToken(Tokenizer tokenizer, ReferenceType ReferenceType) : this(tokenizer)
        {
            this.PrimaryKeyType = ReferenceType;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Ressource";

        [DontShowInReport]
        public override bool IsRootToken => false;

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        public RessourceToken GetValue(string Param1)
        {
            // Case-insensitive match on the resource-type name, taking the first hit in query
            // order. For example, "job-coach" matches a type named "Job-Coach". This relies on
            // LoadData having included Ressource and Ressourcenart.
            var Match = Data?.Where(x => string.Compare(x.Ressource.Ressourcenart.Bezeichnung, Param1, ignoreCase: true) == 0).FirstOrDefault();
            if (Match != null)
                return new RessourceToken(Tokenizer, Match);

            // For an unknown name, returns a new token for the current assignment, or null when
            // none was chosen.
            return Zuweisung is not null ? new RessourceToken(Tokenizer, Zuweisung) : null;
        }

        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            // A fresh context per call, disposed on return. Loaded entities are untracked and must
            // already carry the navigation data the properties need.
            await using var db = Tokenizer.NewDataContext();

            int? QuelleArt = null;

            // Maps the owner type to the code stored in QuelleArt. Ressource and any unlisted type
            // leave it null.
            switch (PrimaryKeyType)
            {
                // Bei Aufruf für einen Teilnehmer mit Parameter (z.B. "<%Teilname.Ressource(Job-Coach)%>" für eine ggf. vorhandene Ressource, die in einem vom Typ her passenden Vertrag vorkommt
                case ReferenceType.Person:
                    QuelleArt = 0;
                    break;

                case ReferenceType.Teilnahme:
                    QuelleArt = 4;
                    break;

                // Auch für andere Typen verzweigen ...
                case ReferenceType.Kontakt:  // Beim Aufruf für einen Vertrag, Datei orientiert sich am Vertragtyp: z.B. <%Profil.Ressource(Job-Coach)%> für eine ggf. vorhandene Ressource, die in einem Vertrag vorkommt.
                    QuelleArt = 1; break;
                case ReferenceType.Auftrag:
                    QuelleArt = 2; break;
                case ReferenceType.Mitgliedschaft:
                    QuelleArt = 3; break;
            }
            if (QuelleArt.HasValue)
            {
                // Mit Parameter wird ein Teilnehmer gesucht
                // Ansonsten soll nur die Ressource mit der übergebenen ID geladen werden
                var ds = await db.RessourcenZuweisung.Include("Ressource").Include("Ressource.Ressourcenart").Where(x => x.QuelleArt == QuelleArt.Value && x.QuelleID == PrimaryKeyInt && !x.TechDaten.Geloescht).AsNoTracking().ToArrayAsync();
                Data = ds;
                // Wenn mehrere Einträge vorkommen, gibt es zwei Möglichkeiten, die Prüfung erfolgt also in zwei Durchgängen
                // Erst einmal sauber definiert ein Datensatz (reale Zuweisung) prüfen
                var DatenSatz = Data.FirstOrDefault(x => x.ZeitraumReal.Contains(Tokenizer.ReferenceDate, true));
                if (DatenSatz != null)
                {
                    Zuweisung = DatenSatz;
                    return;
                }

                // Sonst kann auch eine geplante Zuweisung passen
                DatenSatz = Data.FirstOrDefault(x => x.ZeitraumGeplant.Contains(Tokenizer.ReferenceDate, true));
                if (DatenSatz != null)
                {
                    Zuweisung = DatenSatz;
                    return;
                }

                // Ansonsten (wenn nichts zum Referenzdatum vorhanden) das erste Element nehmen (wobei nicht klar ist, bei mehreren Elementen und gleichem Start welche Position erwünscht ist.)
                Zuweisung = Data.FirstOrDefault();
            }
            else if (PrimaryKeyType == ReferenceType.Ressource)
            {
                // Direct lookup by assignment ID. The key must be a boxed int, and Data stays null
                // on this path.
                var ds = await db.RessourcenZuweisung.Include("Ressource").Include("Ressource.Ressourcenart").Where(x => x.ID == (int)PrimaryKey).AsNoTracking().SingleOrDefaultAsync();
                Zuweisung = ds;
            }
        }


        [Description("Die Bezeichnung der zugewiesenen Ressource.")]
        public TextToken Bezeichnung => new TextToken(Zuweisung?.Ressource?.Bezeichnung);

        [Description("Das Kürzel der zugewiesenen Ressource.")]
        public TextToken Kürzel => new TextToken(Zuweisung?.Ressource?.Kürzel);

        [Description("Die Kursbeschreibung der zugewiesenen Ressource.")]
        public TextToken Kurzbeschreibung => new TextToken(Zuweisung?.Ressource?.BeschreibungKurz);

        [Description("Die Beschreibung der zugewiesenen Ressource.")]
        public TextToken Beschreibung => new TextToken(Zuweisung?.Ressource?.BeschreibungLang);

        [Description("Die Bemerkungen zu der zugewiesenen Ressource.")]
        public TextToken Bemerkungen => new TextToken(Zuweisung?.Bemerkungen);

        [Description("Die Zeitraum der zugewiesenen Ressource.")]
        public ZeitraumToken Zeitraum => new ZeitraumToken(Zuweisung?.ZeitraumReal, "d");

        [Description("Die Anzahl der zugewiesenen Ressource.")]
        public ZahlToken<double> Anzahl => new ZahlToken<double>(Zuweisung?.Anzahl);

        [Description("Der Status der zugewiesenen Ressource.")]
        public EnumToken<RessourcenZuweisungStatus> Status => new EnumToken<RessourcenZuweisungStatus>(Zuweisung?.Status);

        [Description("Beinhaltet den Bedarfsträger der zugrundeliegenden Ressource.")]
        [IgnoreProperties]
        [LazyLoading]
        public PersonenFirmenTokenBase Kreditor
        {
            get
            {
                // A company creditor takes precedence over a person creditor. Both come back typed
                // as PersonenFirmenTokenBase.
                if (Zuweisung?.Ressource?.KreditorFirmaID != null)
                {
                    var prop = new KontaktToken(this.Tokenizer);
                    // Blocks on the async load because getters cannot await. A new token is loaded
                    // on each access.
                    Task.Run(async () => await prop.LoadData(Zuweisung.Ressource.KreditorFirmaID.Value)).Wait();
                    return prop;
                }
                if (Zuweisung?.Ressource?.KreditorPersonID != null)
                {
                    var prop = new PersonenToken(this.Tokenizer);
                    Task.Run(async () => await prop.LoadData(Zuweisung.Ressource.KreditorPersonID.Value)).Wait();
                    return prop;
                }

                return null;
            }
        }

        [Description("Beinhaltet den Ansprechpartner des Bedarfsträgers der zugrundeliegenden Ressource.")]
        [IgnoreProperties]
        [LazyLoading]
        public AnsprechpartnerToken KreditorAp
        {
            get
            {
                // Without a contact-person ID, no token is built.
                if (Zuweisung?.Ressource?.KreditorAnsprechpartnerID is null)
                    return null;

                var prop = new AnsprechpartnerToken(this.Tokenizer);
                Task.Run(async () => await prop.LoadData(Zuweisung.Ressource.KreditorAnsprechpartnerID.Value)).Wait();

                return prop;
            }
        }

        [Description("Beinhaltet den Leistungsträger der zugrundeliegenden Ressource.")]
        [IgnoreProperties]
        [LazyLoading]
        public PersonenFirmenTokenBase Debitor
        {
            get
            {
                // As with the creditor, a company debtor is checked before a person debtor.
                if (Zuweisung?.Ressource?.DebitorFirmaID != null)
                {
                    var prop = new KontaktToken(this.Tokenizer);
                    Task.Run(async () => await prop.LoadData(Zuweisung.Ressource.DebitorFirmaID.Value)).Wait();
                    return prop;
                }
                if (Zuweisung?.Ressource?.DebitorPersonID != null)
                {
                    var prop = new PersonenToken(this.Tokenizer);
                    Task.Run(async () => await prop.LoadData(Zuweisung.Ressource.DebitorPersonID.Value)).Wait();

                    return prop;
                }
                return null;
            }
        }

        [Description("Beinhaltet den Ansprechpartner des Leistungsträgers der zugrundeliegenden Ressource.")]
        [IgnoreProperties]
        [DirectoryVisibility(false, false, typeof(PersonenTokenBase))]
        [LazyLoading]
        public AnsprechpartnerToken DebitorAp
        {
            get
            {
                if (Zuweisung?.Ressource?.DebitorAnsprechpartnerID is null)
                    return null;

                var prop = new AnsprechpartnerToken(this.Tokenizer);
                Task.Run(async () => await prop.LoadData(Zuweisung.Ressource.DebitorAnsprechpartnerID.Value)).Wait();

                return prop;
            }
        }

        /// <summary>
        /// Cache for Produkt, reused while its key still equals the resource's product ID.
        /// </summary>
        private ProduktToken zc;

        [Description("Das der Ressource zugewiesene Produkt.")]
        [LazyLoading]
        public ProduktToken Produkt
        {
            get
            {
                if (Zuweisung?.Ressource?.ProduktId is null)
                    return null;


                // Reloads only when the product changed. For example, a cached key of 7 with
                // ProduktId 7 returns the cache, while ProduktId 8 builds and loads a new token.
                if (zc != null && zc.PrimaryKeyInt == Zuweisung.Ressource.ProduktId.Value)
                    return zc;

                zc = new ProduktToken(this.Tokenizer);

                Task.Run(async () => await zc.LoadData(Zuweisung.Ressource.ProduktId.Value)).Wait();

                return zc;
            }
        }

        [Description("Der Inhalt eines definierten Merkmals. Geben Sie den Namen des Merkmals als Parameter ein.")]
        [DontShowInReport]
        [LazyLoading]
        public MerkmalToken<RessourceToken> Merkmal
        {
            get
            {
                if (Zuweisung is null)
                    return null;

                // Feature values are read for the resource itself, keyed by
                // ReferenceType.Ressource.
                var token = new MerkmalToken<RessourceToken>(Tokenizer, ReferenceType.Ressource);

                // Keyed by the assignment's RessourceID, not by the assignment ID.
                Task.Run(async () => await token.LoadData(Zuweisung.RessourceID.Value)).Wait();

                return token;
            }
        }

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility]
        public TechDatenToken DsInfo => new TechDatenToken(Zuweisung?.TechDaten);

        /// <summary>
        /// The token has no plain text form, so a template must pick a property such as
        /// .Bezeichnung. When SuppressExceptions is set this yields null instead of throwing
        /// ArgumentException.
        /// </summary>
        public override string ToString()
        {
            if (Tokenizer?.SuppressExceptions == true)
            {
                return null;
            }
            throw new ArgumentException($"Der Ressource-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
        }



    }
}
