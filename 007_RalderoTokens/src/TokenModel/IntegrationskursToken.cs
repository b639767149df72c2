using Raldero.bamf.inge;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;
using System.ComponentModel;
using Raldero.Types.Enums;
using Priletra.life.data.ProcedureClasses;
using System.Transactions;
using Priletra.life.data;
using System.Runtime.Versioning;
using Microsoft.EntityFrameworkCore;

namespace Raldero.Tokens.TokenModel
{
    [SupportedOSPlatform("windows")]
    [DataType("Integrationskursdaten")]
    [Description("Hiermit können Sie Zusatzdaten für Integrationskurse des BAMF abrufen.")]
    public class IntegrationskursToken : TokenBase
    {
        private AuftraegeInGeDaten? IngeDaten;
        private Auftraege? Auftrag;

        /// <summary>
        /// Der Primärschlüssel zur Abfrage des Platzhalters in der Datenbank.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

        /// <summary>
        /// Initialisiert die Instanz des Platzhalters und speichert die Referenz auf den Tokenizer
        /// </summary>
        /// <param name="Tokenizer"></param>
        public IntegrationskursToken(Tokenizer Tokenizer) : base(Tokenizer) { }

        /// <summary>
        /// Erzeugt eine Instanz aus vorhandenen Objekten.
        /// Muss für Subplatzhalter genutzt werden.
        /// </summary>
        /// <param name="Tokenizer"></param>
        /// <param name="Auftrag"></param>
        /// <param name="IngeDaten"></param>
        public IntegrationskursToken(Tokenizer Tokenizer, Auftraege? Auftrag, AuftraegeInGeDaten? IngeDaten) : this(Tokenizer)
        {
            this.Auftrag = Auftrag;
            this.IngeDaten = IngeDaten;
        }

        /// <summary>
        /// Der kanonische Name des Platzhalters (wie im Datenbankfeld FeldDaten.Feldname).
        /// </summary>
        [DontShowInReport]
        public override string PrimaryTokenname => "IntkDaten";

        /// <summary>
        /// Unterstützt das automatische Nachladen der relevanten Daten durch den IngeTokenizer
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData => true;


        /// <summary>
        /// Dem IntegrationskursToken darf kein führender Punkt vorangehen.
        /// Es ist ein Fehler, es in der Form .IntkDaten zu verwenden.
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Ermittelt die Kursart.
        /// </summary>
        public EnumToken<BamfKursarten> Kursart => new(IngeDaten?.Kursart);

        /// <summary>
        /// Ermittelt den Beginn-Kursabschnitt.
        /// </summary>
        public EnumToken<BamfKursabschnitte> BeginnKursabschnitt => new(this.IngeDaten?.Kursabschnitt);

        /// <summary>
        /// Ermittelt den Kursabschnitt nach Kontext oder nach dem Referenzdatum.
        /// </summary>
        public EnumToken<BamfKursabschnitte> Kursabschnitt
        {
            get
            {
                // Kursabschnitt has no section of its own and reads the one chosen by Abschnitt,
                // either from the context or from the reference date.
                var AbschnittId = this.Abschnitt?.ID;

                // Without a section the token itself is null, not an EnumToken holding null.
                if (AbschnittId == null) return null;

                // Property getters cannot be async, so the query runs on the thread pool and the
                // getter blocks on Result until it finishes.
                return new(Task.Run(async () =>
                {
                    await using var db = Raldero.Tokens.Tokenizer.NewDataContext();
                    // SingleAsync throws if the section row no longer exists. A section that
                    // exists but has no IntKAbschnitt yields a token holding null.
                    return await db.AuftraegeStufen.OfType<AuftraegeStufen>()
                                                .Where(x=>x.ID == AbschnittId)
                                                .Select(x=>x.IntKAbschnitt).SingleAsync();
                }).Result);
            }
        }

        /// <summary>
        /// Ermittelt die Form des Kurses, z.B. Präsenzunterricht oder virtuelles Klassenzimmer.
        /// </summary>
        public EnumToken<InGeKursform> Kursform => new(this.IngeDaten?.Kursausprägung ?? 0);

        /// <summary>
        /// Der aktuelle Status bei Verwendung der InGe-Online-Schnittstelle des BAMF.
        /// </summary>
        public EnumToken<BamfZulassungsstatus> Status => new(this.Abschnitt?.BamfZulassungsstatus);

        /// <summary>
        /// Gibt an, ob ein vorzeitiges Kursende vorliegt.
        /// Nur bei Verwendung der InGe-Online-Schnittstelle des BAMF.
        /// </summary>
        public BoolToken VorzeitigesKursende => new(VorzeitigkeitsStatus.Contains((BamfZulassungsstatus)(this.Abschnitt?.BamfZulassungsstatus ?? 0)));

        /// <summary>
        /// The statuses that count as an early course end for VorzeitigesKursende. A missing
        /// section is read as status 0, and VorzeitigesKursende is true only if 0 is one of these.
        /// </summary>
        private readonly BamfZulassungsstatus[] VorzeitigkeitsStatus = [ BamfZulassungsstatus.VorzeitigsEndeAngekündigt, BamfZulassungsstatus.VorzeitigsEndeGemeldet ];

        /// <summary>
        /// Bestimmt den zu verwendenden Kursabschnitt
        /// </summary>
        private AuftraegeStufen? Abschnitt
        {
            get
            {
                // A section ID in the tokenizer context wins over the lookup by reference date, so
                // documents created for a specific section always show that section.
                var AbschnittId = this.Tokenizer.ContextIds.GetIntValue(ReferenceType.Abschnitt);
                if (AbschnittId != null) return Task.Run(async () =>
                {
                    await using var db = Raldero.Tokens.Tokenizer.NewDataContext();
                    // SingleAsync throws if the context ID matches no row.
                    return await db.AuftraegeStufen.OfType<AuftraegeStufen>()
                                            .Where(x => x.ID == AbschnittId.Value)
                                            .SingleAsync();
                }).Result;


                // Der Kursabschnitt wird über das Referenzdatum ermittelt.

                if (this.IngeDaten == null) return null;

                // The date-based lookup needs IngeDaten only for its AuftragID. Without loaded
                // data it returns null above.
                return Task.Run(async () =>
                {
                    await using var db = Raldero.Tokens.Tokenizer.NewDataContext();
                    // Deleted sections are excluded, so they are never chosen by date or used as
                    // the fallback.
                    var abschnitte = await db.AuftraegeStufen
                                .Where(x=>x.AuftraegeID == IngeDaten!.AuftragID)
                                .Where(x=>!x.TechDaten.Geloescht).ToArrayAsync();

                    // Takes the first section whose period contains the reference date. If none
                    // does, for example a date after the course has ended, it falls back to the
                    // section with the latest start. The result is null only if no section exists
                    // at all.
                    return (abschnitte.FirstOrDefault(x => x.Zeitraum.Contains(Tokenizer.ReferenceDate)) ?? abschnitte.OrderBy(x => x.Zeitraum.Von).LastOrDefault()); 
                }).Result;
            }
        }

        /// <summary>
        /// Gibt an, ob es sich ei diesem Kurs um einen Deutschtest für Zuwanderer (DTZ) handelt.
        /// </summary>
        public BoolToken IstDtz => new(this.IngeDaten?.IsDtz);

        /// <summary>
        /// Gibt an, ob dieser Kurs im Rahmen einer KompAS-Maßnahme durchgeführt wird.
        /// </summary>
        public BoolToken IstKompAS=> new(this.IngeDaten?.KompAS);

        /// <summary>
        /// Gibt an, ob für den Kurs im Vorfeld ein Antrag auf eine Mindestvergütung
        /// für Regionen mit begrenztem Teilnehmerpotenzial bewilligt wurde.
        /// </summary>
        public BoolToken MinVergütung => new (this.IngeDaten?.MinVergütung);

        /// <summary>
        /// Gibt an, ob bei diesem Kurs am Fahrtkostenmodell teilgenommen wird (veraltet).
        /// </summary>
        [Obsolete("Das Fahrtkostenmodell wurde vom BAMF eingestellt.")]
        public BoolToken TnFahrtkosten=>new(this.IngeDaten?.TeilnahmeFahrtkostenmodell);

        /// <summary>
        /// Gibt an, ob der Kurs wird im Wege des Vergabeverfahrens gemäß § 18 Abs. 4 IntV durchgeführt wird.
        /// </summary>
        public BoolToken IstVergabe => new(this.IngeDaten?.Vergabe);

        /// <summary>
        /// Gibt an, wie viele Unterrichtseinheiten (UE) insgesamt durchgeführt werden.
        /// </summary>
        public ZahlToken<double> UeGesamt => new(this.IngeDaten?.UeGesamt);

        /// <summary>
        /// Listet die wöchentlichen Unterrichtszeiten auf.
        /// </summary>
        public WochentagListToken<UnterrichtszeitToken> UZeiten=>new(this.Tokenizer, this.uZeiten?.Select(x => new UnterrichtszeitToken(x)).ToArray());

        /// <summary>
        /// Listet die Unterrichtstage auf.
        /// </summary>
        public ListToken<UnterrichtstagToken>? UTage
        {
            get
            {
                // Auftrag is set only by the constructor used for sub-placeholders, because
                // LoadData fills only IngeDaten. On an instance loaded through LoadData, UTage is
                // always null.
                if (Auftrag?.Unterbrechungen == null) return null;
                if (IngeDaten == null) return null;
                if(uZeiten == null) return null;

                var Zeitraum = Auftrag!.Zeitraum;
                var Unterbrechungen = Auftrag!.Unterbrechungen;

                var result = new List<UnterrichtstagToken>();

                // Walks every day of the order period that GetDays yields for the reference date.
                foreach (var Tag in Zeitraum.GetDays(this.Tokenizer.ReferenceDate))
                {
                    // Maps DayOfWeek to a Monday-based index, with Sunday moved from 0 to the end.
                    // Monday gives 0, Wednesday (3) gives 2, Sunday (0) gives 7 - 1 = 6. This
                    // index must match the stored Wochentag.
                    var WochenTag = ((int)Tag.DayOfWeek==0? 7 : (int)Tag.DayOfWeek) - 1;

                    // A day counts as a lesson day only if a usable lesson time exists for its
                    // weekday and no interruption period covers it.
                    if (uZeiten.Any(x => x.Wochentag == WochenTag) && !Unterbrechungen.Any(x => x.Zeitraum.Contains(Tag)))
                    {
                        // Single throws if two usable lesson times share a weekday, so each
                        // weekday may hold at most one entry.
                        result.Add(new UnterrichtstagToken(Tag, uZeiten.Single(x => x.Wochentag == WochenTag)));
                    }
                }

                return new ListToken<UnterrichtstagToken>(this.Tokenizer, result.ToArray());
            }
        }

        /// <summary>
        /// Keeps only lesson times with both start and end set and a positive hour count, so an
        /// incomplete row never creates lesson days. The array is rebuilt on every access.
        /// </summary>
        private AuftraegeInGeDatenUnterrichtszeiten[]? uZeiten => IngeDaten?.Unterrichtszeiten
                .Where(x => x.Unterrichtszeit.Von != null && x.Unterrichtszeit.Bis != null
                        && (x.Stundenzahl??0) > 0)
            .ToArray();

        /// <summary>
        /// Holt die benötigten Daten für den Platzhalter
        /// </summary>
        /// <param name="PrimaryKey"></param>
        /// <returns></returns>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            // The context is disposed at the end of the method. Because of AsNoTracking and the
            // Include, all data read later has to be in memory already.
            await using var db = Raldero.Tokens.Tokenizer.NewDataContext();

            // Eigentliche Datenabfrage
            var Ingedaten = await db.AuftraegeInGeDaten.Include(nameof(AuftraegeInGeDaten.Unterrichtszeiten)).AsNoTracking()
                                .SingleOrDefaultAsync(a => a.AuftragID == this.PrimaryKeyInt);

            this.IngeDaten = Ingedaten;
        }

        /// <summary>
        /// Gibt den Platzhalter als Zeichenkette für den exportierten Text (Eingabe.doc) zurück.
        /// <note type="note">
        /// Damit der Platzhalter in Dokumente eingefügt werden kann, muss er um ein bestimmtes Datenfeld erweitert werden,
        /// z.B. Kursart.
        /// </note>
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentException">Falls der Platzhalter nicht um ein bestimmtes Datenfeld erweitert ist.</exception>
        public override string? ToString()
        {
            // Used bare, without a field, the placeholder has no text. With SuppressExceptions it
            // renders as null instead of aborting the document.
            if (Tokenizer?.SuppressExceptions ?? false) return null;
            throw new ArgumentException("Der Platzhalter IntkDaten muss erweitert werden, z.B. mit .Unterrichtszeiten.");
        }
    }
}
