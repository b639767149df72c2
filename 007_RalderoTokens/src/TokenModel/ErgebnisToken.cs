/*
 * Exposes a participation's qualification result to the tokenizer as a set of sub-tokens. LoadData
 * reads all non-deleted results and follow-up development entries for the participation key. It
 * then picks the current result, either by the section period that contains the tokenizer's
 * reference date or as the single result without a section. It also picks the newest development
 * entry already valid at that date. Many properties prefer the development entry's value and fall
 * back to the result's, so follow-up data overrides the original result; GetValue builds a new
 * token over the same loaded arrays, bound to a result chosen by section.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Enums;
using Raldero.Tokens;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Constants;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Resources;
using System;
using System.Linq;
using Task = System.Threading.Tasks.Task;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Placeholder for a participation's result. It only makes sense through one of its members, as
    /// ToString shows, or through a section parameter handled by GetValue.
    /// </summary>
    [DataType("Ergebnis", "Ergebnisse")]
    [Description(@"Ruft das Qualifizierungsergebnis ab. 
                    Standardmäßig wird das zum Stichtag gültig Ergebnis ausgegeben. 
                    Bei Verwendung von Abschnitten kann das Ergebnis eines bestimmten Abschnitts ausgegeben werden, indem das Kürzel des Abschnitts als Parameter angegeben wird.")]
    public class ErgebnisToken : TokenBase, IStringParameter1<ErgebnisToken>, IStringParameter0
    {
        #region Instanzen

        /// <summary>
        /// All loaded results of the participation. GetValue searches this array for a
        /// section-specific result, so it must be filled by LoadData or the full constructor before
        /// a parameter is used.
        /// </summary>
        private Massnahmeergebnisse[] DataErgebnisse;
        private Massnahmeergebnisse CurrentErgebnis;
        /// <summary>
        /// Development entries in descending GültigAb order. GetValue passes this array on
        /// unchanged.
        /// </summary>
        private MaßnahmeergebnisseWeitereEntwicklung[] DataEntwicklung;
        private MaßnahmeergebnisseWeitereEntwicklung CurrentEntwicklung;
        /// <summary>
        /// Caches the last loaded company contact for VBetrieb, so repeated reads for the same
        /// company ID skip the database.
        /// </summary>
        private KontaktToken rx;

        #endregion

        /// <summary>
        /// LoadData treats its key as a participation ID and filters both queries on
        /// TeilnahmeverlaufID.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        public ErgebnisToken(Tokenizer tokenizer) : base(tokenizer)
        { }

        /// <summary>
        /// Used by GetValue to bind a chosen result while sharing the already loaded arrays, so no
        /// new query runs.
        /// </summary>
        public ErgebnisToken(Tokenizer tokenizer, Massnahmeergebnisse[] Data, Massnahmeergebnisse Primär, MaßnahmeergebnisseWeitereEntwicklung[] DataEntwicklung, MaßnahmeergebnisseWeitereEntwicklung Entwicklung) : this(tokenizer)
        {
            DataErgebnisse = Data;
            CurrentErgebnis = Primär;
            this.DataEntwicklung = DataEntwicklung;
            CurrentEntwicklung = Entwicklung;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Ergebnis";

        [DontShowInReport]
        public override bool IsRootToken { get { return false; } } 

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        /// <summary>
        /// Nullable values use ??, so a null on the development entry, or a missing entry, falls
        /// back to the result's value.
        /// </summary>
        [Description("Gibt an, ob das Qualifizierungsziel erreicht wurde.")]
        public BoolToken ZielErreicht => new(CurrentEntwicklung?.MassnahmzielErreicht ?? CurrentErgebnis?.MassnahmzielErreicht);

        /// <summary>
        /// Only the result is read here, so a development entry never changes this value.
        /// </summary>
        [Description("Der Grund der Nichterreichung des Ziels.")]
        public TextToken ZielGrund => new(CurrentErgebnis?.ZielNichtErreichtGrund);

        [Description("Der Verbleibsgrund gibt an, wo Tn nach Beendigung der Maßnahme verblieben sind.")]
        public VerbleibsgrundToken VG => new(Tokenizer, CurrentEntwicklung?.Verbleibsgrund ?? CurrentErgebnis?.Verbleibsgrund, CurrentEntwicklung?.VerbleibsgrundText ?? CurrentErgebnis?.VerbleibsgrundText);

        [Description("Der Beendigungsgrund gibt an, warum die Teilnehme beendet wurde.")]
        public BeendigungsgrundToken BG => new(Tokenizer, CurrentErgebnis?.Beendigungsgrund, CurrentErgebnis?.BeendigungsgrundText);

        [Description("Stand oder Art der Vermittlung. Ausprägungen sind stark abhängig vom Auftragstypen.")]
        public EnumToken<Vermittlungsarten> StandV => new(CurrentEntwicklung?.Vermittlungsart ?? CurrentErgebnis?.Vermittlungsart);

        [Description("Ab wann die Vermittlung wirksam ist.")]
        public DatumToken VwirksamAb => new(Tokenizer, CurrentEntwicklung?.VermittlungWirksamAb ?? CurrentErgebnis?.VermittlungWirksamAb);

        [Description("Vermittlungsdatum.")]
        public DatumToken VDatum => new(Tokenizer, CurrentEntwicklung?.VermittlungDatum ?? CurrentErgebnis?.VermittlungDatum);

        [Description("Arbeitszeitform der Vermittlung.")]
        public EnumToken<VermittlungArbeitszeitform> VAZeitForm => new(CurrentEntwicklung?.VermittlungArbeitszeitform ?? CurrentErgebnis?.VermittlungArbeitszeitform);

        /// <summary>
        /// Strings fall back when the development value is null, empty or whitespace, not only when
        /// it is null.
        /// </summary>
        [Description("Auftragstyp bei Vermittlung in andere Maßnahme.")]
        public TextToken VMnTyp => new(string.IsNullOrWhiteSpace(CurrentEntwicklung?.VermittlungAuftragstyp) ? CurrentErgebnis?.VermittlungAuftragstyp : CurrentEntwicklung?.VermittlungAuftragstyp);

        [Description("Ausbildungsform bei Vermittlung in Ausbildung.")]
        public EnumToken<Ausbildungsform> VAusbForm => new(CurrentEntwicklung?.VermittlungAusbildungsform ?? CurrentErgebnis?.VermittlungAusbildungsform);

        [Description("Begründung zur Vermittlung.")]
        public TextToken VBegründung => new(string.IsNullOrWhiteSpace(CurrentEntwicklung?.VermittlungBegruendung) ? CurrentErgebnis?.VermittlungBegruendung : CurrentEntwicklung?.VermittlungBegruendung);

        [Description("Kurzbeurteilung zur Vermittlung.")]
        public TextToken VKurzbeurteilung => new(CurrentErgebnis?.Kurzbeurteilung);

        /// <summary>
        /// The unguarded access to CurrentEntwicklung is reached only when its string is non-blank,
        /// which implies the entry exists.
        /// </summary>
        [Description("Aussagen zur Vermittlungsfähigkeit.")]
        public TextToken VAussagenVermittlungsfähigkeit => new(string.IsNullOrWhiteSpace(CurrentEntwicklung?.AussagenVermittlungsfaehigkeit) ? CurrentErgebnis?.AussagenVermittlungsfaehigkeit : CurrentEntwicklung.AussagenVermittlungsfaehigkeit);

        [Description("Der Betrieb, in den vermittelt wurde.")]
        [LazyLoading, IgnoreProperties(true)]
        public KontaktToken VBetrieb
        {
            get
            {
                // The development entry's KontaktID takes precedence over the result's company ID.
                int? betriebId = CurrentEntwicklung?.KontaktID ?? CurrentErgebnis?.VermittlungBetriebID;

                if (!betriebId.HasValue)
                    return null;

                // Reuses the cached contact when it already holds this ID; a different ID replaces
                // the cache.
                if ((rx != null) && (rx.PrimaryKeyInt == betriebId))
                    return rx;

                rx = new KontaktToken(Tokenizer);
                // LoadData is asynchronous, but a property getter must return a value, so the
                // getter blocks until loading finishes.
                Task.Run(async () => await rx.LoadData(betriebId)).Wait();
                return rx;
            }
        }

        [Description("Die Tätigkeit, in die vermittelt wurde.")]
        public TextToken VTätigkeit => new(string.IsNullOrWhiteSpace(CurrentEntwicklung?.Taetigkeit) ? CurrentErgebnis?.Taetigkeit : CurrentEntwicklung?.Taetigkeit);

        /// <summary>
        /// Comes only from the development entry and is empty when no entry was valid at the
        /// reference date.
        /// </summary>
        [Description("Der Tag ab dem das neue, geänderte Ergebnis im Rahmen der Nachbetreuung gültig wurde.")]
        public DatumToken GültigAb => new(Tokenizer, CurrentEntwicklung?.GültigAb);

        [Description("Aus dem Fragebogen ESF: Aufnahme einer Arbeit")]
        public BoolToken EsfArbeit => new(CurrentErgebnis?.EsfArbeit);

        [Description("Aus dem Fragebogen ESF: ist arbeitssuchend")]
        public BoolToken EsfArbeitssuchend => new(CurrentErgebnis?.EsfArbeitssuchend);

        [Description("Aus dem Fragebogen ESF: schulische oder berufliche Ausbildung")]
        public BoolToken EsfBildung => new(CurrentErgebnis?.EsfBildung);

        [Description("Aus dem Fragebogen ESF: hat eine Qualifizierung erhalten")]
        public BoolToken EsfQualifizierung => new(CurrentErgebnis?.EsfQualifizierung);

        [Description("Erläuterungen zum Ergebnis der Ausbildung.")]
        public TextToken AusbErgebnis => new(CurrentErgebnis?.Ergebnis);

        [Description("Ausbildung bestanden oder Ausbildungsreife erreicht (auftragstypbedingt)")]
        public BoolToken AusbErreicht => new(CurrentEntwicklung?.Bool1 ?? CurrentErgebnis?.Bool1);

        [Description("Unterstützungsbedarf erforderlich (auftragstypbedingt)")]
        public BoolToken Unterstützung => new(CurrentEntwicklung?.Bool2 ?? CurrentErgebnis?.Bool2);

        [Description("wird derzeit nicht verwendet (auftragstypbedingt)")]
        [DirectoryVisibility(false, false)]
        public BoolToken Bool3 => new(CurrentEntwicklung?.Bool3 ?? CurrentErgebnis?.Bool3);

        [Description("Aussagen zum Förderbedarf oder Unterstützungsbedarf (auftragstypbedingt)")]
        public TextToken AussagenBedarf => new(string.IsNullOrWhiteSpace(CurrentEntwicklung?.String1) ? CurrentErgebnis?.String1 : CurrentEntwicklung?.String1);

        [Description("Aussagen zur Berufseignung (auftragstypbedingt)")]
        public TextToken Berufseignung => new(string.IsNullOrWhiteSpace(CurrentEntwicklung?.String2) ? CurrentErgebnis?.String2 : CurrentEntwicklung?.String2);

        [Description("Empfehlung für das weitere Vorgehen (auftragstypbedingt)")]
        public TextToken Empfehlung => new(string.IsNullOrWhiteSpace(CurrentEntwicklung?.String3) ? CurrentErgebnis?.String3 : CurrentEntwicklung?.String3);

        /// <summary>
        /// As with VAussagenVermittlungsfähigkeit, the unguarded access runs only for a non-blank
        /// development value.
        /// </summary>
        [Description("Aussagen zum Verbleib nach Beendigung der Teilnahme.")]
        public TextToken AussagenVerbleib => new(string.IsNullOrWhiteSpace(CurrentEntwicklung?.AussagenVerbleib) ? CurrentErgebnis?.AussagenVerbleib : CurrentEntwicklung.AussagenVerbleib);

        [Description("Weitere Angaben zur weiteren Entwicklung.")]
        public TextToken PostVermittlungBemerkung => new(CurrentEntwicklung?.PostVermittlungBemerkung);

        [Description("Letzter Status in der weiteren Entwicklung.")]
        public EnumToken<PostVermittlungsstatus> PostVermittlungsstatus => new(CurrentEntwicklung?.PostVermittlungsstatus);

        [Description("Gibt die ID des Ergebnisses an.")]
        public ZahlToken<long> Id => new(CurrentErgebnis?.ID);

        [Description("Gibt die ID des Eintrags zur weiteren Entwicklung an.")]
        public ZahlToken<long> IdEntw => new(CurrentEntwicklung?.ID);

        [Description("Stellt allgemeine Angaben zum Datensatz (Ergebnis) zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfoErg => new(CurrentErgebnis?.TechDaten);

        [Description("Stellt allgemeine Angaben zum Datensatz (weitere Entwicklung) zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfoEntw => new(CurrentEntwicklung?.TechDaten);

        /// <summary>
        /// Access without a parameter yields a copy bound to the current result, or null if there
        /// is none.
        /// </summary>
        object IStringParameter0.GetValue() => GetValue(null);

        public ErgebnisToken GetValue(string Param1)
        {
            var p = CurrentErgebnis;
            var e = CurrentEntwicklung;

            // Null or empty parameters keep the current result and entry as chosen by LoadData.
            if (!string.IsNullOrEmpty(Param1))
            {
                if (Param1 == "Abschluss") // Ausnahme für Maßnahmen mit Abschnitten (z.B. Gesamtbeurteilung + Kursergebnis). Ergebnis steht ohne Abschnitts-Bezug in der Datenbank, Abschluss wird an Kursergebnisse gebunden.
                {
                    // Results without a section count as the overall completion result.
                    p = DataErgebnisse.FirstOrDefault(x => !x.TeilnahmeverlaufAbschnittID.HasValue);
                }
                else
                {
                    // Matches the section's Kuerzel or Bezeichnung case-insensitively and takes
                    // the first hit in section ID order. The Auftragsstufe it reads was included
                    // by LoadData.
                    p = DataErgebnisse.FirstOrDefault(x => x.TeilnahmeverlaufAbschnitt != null && (string.Compare(x.TeilnahmeverlaufAbschnitt.Auftragsstufe.Kuerzel, Param1, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(x.TeilnahmeverlaufAbschnitt.Auftragsstufe.Bezeichnung, Param1, StringComparison.OrdinalIgnoreCase) == 0));
                }
            }

            // The development entry is passed on unchanged, since it is not tied to a section.
            // Returns null when no result matched.
            return p != null ? new ErgebnisToken(Tokenizer, DataErgebnisse, p, DataEntwicklung, e) : null;
        }

        public async override Task LoadData(object PrimaryKey)
        {
            // Set before the queries, which filter on PrimaryKeyInt.
            this.PrimaryKey = PrimaryKey;
            // The context is disposed at the end of the method. All data is materialized as
            // untracked arrays first, with the navigation properties needed later (section,
            // Auftragsstufe, Verbleibsgrund, Beendigungsgrund) loaded by Include.
            await using QlDataContext db = Tokenizer.NewDataContext();

            DataErgebnisse = await db.Massnahmeergebnisse.OfType<Massnahmeergebnisse>()
                        .Include(x => x.TeilnahmeverlaufAbschnitt)
                        .Include(x => x.TeilnahmeverlaufAbschnitt.Auftragsstufe)
                        .Include(x => x.Verbleibsgrund)
                        .Include(x => x.Beendigungsgrund)
                        .Where(x => x.TeilnahmeverlaufID == PrimaryKeyInt && !x.TechDaten.Geloescht)
                        .AsNoTracking()
                        .OrderBy(x => x.TeilnahmeverlaufAbschnittID)
                        .ToArrayAsync();

            // A lone result is used whether or not it has a section. Only with zero or several
            // results is the section lookup run, and with zero the current result stays null.
            CurrentErgebnis = DataErgebnisse?.Count() == 1 ? DataErgebnisse.Single() : GetCurrentErgebnis(DataErgebnisse);

            DataEntwicklung = await db.MaßnahmeergebnisseWeitereEntwicklung.OfType<MaßnahmeergebnisseWeitereEntwicklung>()
                        .Include(x => x.Verbleibsgrund)
                        .Where(x => x.TeilnahmeverlaufID == PrimaryKeyInt && !x.TechDaten.Geloescht)
                        .AsNoTracking()
                        .OrderByDescending(x => x.GültigAb)
                        .ToArrayAsync();

            // The array is sorted newest first, so the first entry not after the reference date is
            // the one in force. With entries valid from January, April and September and a June
            // reference date, this yields the April entry. If none qualifies, every property uses
            // the result alone.
            CurrentEntwicklung = DataEntwicklung.FirstOrDefault(x => x.GültigAb <= Tokenizer.ReferenceDate);
        }

        private Massnahmeergebnisse GetCurrentErgebnis(Massnahmeergebnisse[] Data)
        {
            // A missing real bound falls back to the planned bound, and a missing planned bound to
            // an unbounded one. A section with only a planned start and a real end thus spans from
            // planned start to real end. With several matching sections, the lowest section ID
            // wins because of the query's ordering.
            var primary = Data.Where(x => x.TeilnahmeverlaufAbschnitt != null).FirstOrDefault(x => new ZeitraumType(x.TeilnahmeverlaufAbschnitt.RealerZeitraum.Von ?? x.TeilnahmeverlaufAbschnitt.GeplanterZeitraum.Von ?? DateTime.MinValue, x.TeilnahmeverlaufAbschnitt.RealerZeitraum.Bis ?? x.TeilnahmeverlaufAbschnitt.GeplanterZeitraum.Bis ?? DateTime.MaxValue).Contains(Tokenizer.ReferenceDate));

            // If no section matches, the result must be the single one without a section. When
            // there is none, the current result stays null.
            return primary ?? Data.SingleOrDefault(x => !x.TeilnahmeverlaufAbschnittID.HasValue);
        }

        public override string ToString()
        {
            // With suppressed exceptions, the bare placeholder renders as null instead of failing
            // the whole evaluation.
            if (Tokenizer?.SuppressExceptions ?? false)
                return null;

            // Reached when the template uses the placeholder without a member.
            throw new ArgumentException("Der Ergebnis-Platzhalter muss erweitert werden, z.B. mit .Beendigungsgrund.");
        }
    }
}
