/*
 * Configures target-agreement content for the AsaFlex24_2024_ order type, with the LUV type as a
 * generic argument so that start and progress agreements share one definition. The Ausführende and
 * Kompetenzen tables drive what gets built: task categories are filtered by the LUV type argument,
 * and competencies by predicates evaluated on each read. Start and Verlauf field creation both run
 * CreateStartVerlaufZvFields, which reads the active participant's current apprenticeship record
 * to word the goal choices and adds a period row stored on the shared Zielvereinbarung. Task
 * tables are built from the agreement's loaded tasks, matched by performer category.
 */
using DevExpress.Mvvm;
using Microsoft;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using System.Linq.Expressions;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class AsaFlex24MnType<TLuvType>(Zielvereinbarung zv, int Sgb, bool IsVorphase) : MnTypeBase<TLuvType>(zv) where TLuvType : LuvTypeBase
    {
        public int Sgb { get; set; } = Sgb;
        public bool IsVorphase { get; set; } = IsVorphase;
        /// <summary>
        /// Each entry holds a performer category, its caption and the LUV types it applies to,
        /// where null in the third slot means every LUV type in GetAufgaben. Order matters, because
        /// the team task tables are added in this order.
        /// </summary>
        internal override (Raldero.Types.Enums.AufgabenArten, string, Type[]?)[] Ausführende =>
        [
                (Raldero.Types.Enums.AufgabenArten.TN, "Aufgaben der teilnehmenden Person (ohne Lern- und Austauschangebote)", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Ausbildungsbegleitung, "Ausbildungsbegleitung",[typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Sozialpaed, "Sozialpädagogische Begleitung", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Unt, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.gemeins, "gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)]),
        ];
        /// <summary>
        /// The predicates are lambdas, so IsStartLuv and IsVorphase are read when they are
        /// evaluated, not when the array is built. Example: a start LUV with IsVorphase false keeps
        /// the four general entries plus Rahmenbedingungen and Arbeitsverhalten, and drops
        /// Berufswahl, Praktika and Ausbildungsstellensuche. BeruflicheTaetigkeit appears twice
        /// with different captions, once for start plus Vorphase and once for Verlauf.
        /// </summary>
        internal override (Raldero.Types.Enums.Basiskompetenz, string, Func<bool>)[] Kompetenzen =>
        [
            (Raldero.Types.Enums.Basiskompetenz.schulisch, "schulische Basiskompetenzen", () => true),
            (Raldero.Types.Enums.Basiskompetenz.personal, "personale Kompetenz", () => true),
            (Raldero.Types.Enums.Basiskompetenz.methodisch, "methodische Basiskompetenz", () => true),
            (Raldero.Types.Enums.Basiskompetenz.sozial, "sozial-kommunikative Kompetenz", () => true),
            (Raldero.Types.Enums.Basiskompetenz.Rahmenbedingungen, "Rahmenbedingungen", () => IsStartLuv),
            (Raldero.Types.Enums.Basiskompetenz.Berufswahl, "Berufswahl (ggf. Berufsorientierung)", () => IsStartLuv && IsVorphase),
            (Raldero.Types.Enums.Basiskompetenz.BeruflicheTaetigkeit, "Praktika; berufliche Erfahrungen", () => IsStartLuv && IsVorphase),
            (Raldero.Types.Enums.Basiskompetenz.BeruflicheTaetigkeit, "berufliche Kenntnisse", () => IsVerlaufLuv),
            (Raldero.Types.Enums.Basiskompetenz.Suche, "Ausbildungsstellensuche", () => IsStartLuv && IsVorphase),
            (Raldero.Types.Enums.Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true),
        ];
        internal override Raldero.Types.Enums.Auftragstyp AuftragstypMT => Raldero.Types.Enums.Auftragstyp.AsaFlex24_2024_;

        public override bool IsJobcenterSupported => true;

        public override bool IsAgenturSupported => true;

        /// <summary>
        /// Any agreement other than a start LUV relies on a previous agreement.
        /// </summary>
        public override bool NeedsPrevZv => !IsStartLuv;
        /// <summary>
        /// Start and Verlauf agreements get the same type-specific rows, and the phase difference
        /// is handled inside through IsVorphase.
        /// </summary>
        public override void CreateStartSpecificZvFields()
        {
            CreateStartVerlaufZvFields();
        }
        public override void CreateVerlaufSpecificZvFields()
        {
            CreateStartVerlaufZvFields();
        }
        /// <summary>
        /// Abschluss agreements of this type add no type-specific rows.
        /// </summary>
        public override void CreateAbschlussSpecificZvFields()
        {
        }

        public override AufgabenData[] GetAufgaben()
        {
            List<AufgabenData> aufgaben = [];
            // Keeps entries whose LUV list is null or contains the closed generic argument. With
            // the current table, StartLuv or VerlaufLuv yields all five entries, and any other LUV
            // type yields none. Each AufgabenData receives zv.LoadAufgaben as its task source.
            aufgaben.AddRange(from Ausführender in Ausführende
                              where (Ausführender.Item3 == null || Ausführender.Item3.Contains(typeof(TLuvType)))
                              select new AufgabenData(Ausführender.Item2, zv, Ausführender.Item1, zv.LoadAufgaben, null));

            return [.. aufgaben];
        }

        public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
        {
        }

        public override void CreateErgebnisFields()
        {
        }

        public void CreateStartVerlaufZvFields()
        {
            using QlDataContext db = ConnectionManager.NewDataContext(nameof(CreateStartVerlaufZvFields));
            // The query below filters on this participant's ID, so an active participant must be
            // set before this runs.
            var TnData = MainModule.TeilnehmerOperations.Active;
            // SingleOrDefault yields null when no current, undeleted record exists and throws when
            // more than one exists. In the null case the profession is left blank in the goal
            // texts below.
            var AktuelleBerufsdaten = (from x in db.BerufsdatenAusbildungen.AsNoTracking()
                                       where x.IstAktuell
                                           && x.TechDaten.Geloescht == false
                                           && x.BerufsdatenTeilnehmerID == TnData.ID
                                       select new
                                       {
                                           x.ID,
                                           x.AusbildungsbetriebID,
                                           x.Ausbildungsberuf
                                       }).SingleOrDefault();

            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, Raldero.Types.Enums.LuvInhaltTypen.Foerderbedarf, zv.LabelWidth, zv.MaxWidth));
            if (IsVorphase)
            {
                // In the Vorphase the only goal offered is starting the apprenticeship. The stored
                // value differs from the shown text by a leading marker character, which is not
                // the same as the one used outside the Vorphase.
                ZielvereinbarungFields.Add(new ZvInhaltComboBoxRow("Ziel (Bildungsträger)", zv, Raldero.Types.Enums.LuvInhaltTypen.Ziel, [new($"Aufnahme einer Ausbildung zum/ zur {AktuelleBerufsdaten?.Ausbildungsberuf}", $"²Aufnahme einer Ausbildung zum/ zur {AktuelleBerufsdaten?.Ausbildungsberuf}")], zv.LabelWidth, zv.MaxWidth));
            }
            else
            {
                ZielvereinbarungFields.Add(new ZvInhaltComboBoxRow("Ziel (Bildungsträger)", zv, Raldero.Types.Enums.LuvInhaltTypen.Ziel, [new($"Stabilisierung der Ausbildung zum/ zur {AktuelleBerufsdaten?.Ausbildungsberuf}", $"³Stabilisierung der Ausbildung zum/ zur {AktuelleBerufsdaten?.Ausbildungsberuf}"),
                new($"Abschluss der Ausbildung zum/ zur {AktuelleBerufsdaten?.Ausbildungsberuf}", $"³Abschluss der Ausbildung zum/ zur {AktuelleBerufsdaten?.Ausbildungsberuf}"),
                new("Stabilisierung der Einstiegsqualifizierung", "³Stabilisierung der Einstiegsqualifizierung"),
                new("Abschluss der Einstiegsqualifizierung", "³Abschluss der Einstiegsqualifizierung")],
                zv.LabelWidth, zv.MaxWidth));
            }
            ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, Raldero.Types.Enums.LuvInhaltTypen.ZielNotiz, zv.LabelWidth, zv.MaxWidth));
            // The period row is created and wired only once per agreement, so a second call reuses
            // it and does not attach ZeitraumChanged twice. LoadAsync is started without being
            // awaited, so its data can arrive after this method returns.
            if(zv.ZeitraumRow == null)
            {
                zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum", zv.LabelWidth, zv.MaxWidth);
                zv.ZeitraumRow.PropertyChanged += (zv.ZeitraumChanged);
                zv.ZeitraumRow.LoadAsync();
            }
            // The row is added on every call, including when it already existed.
            ZielvereinbarungFields.Add(zv.ZeitraumRow);
        }
        /// <summary>
        /// Builds the steps section that follows the agreement fields: the participant's task table
        /// first, then the learning and needs rows, then one table per team role in Ausführende
        /// order.
        /// </summary>
        void CreateSchrittZielerreichung()
        {
            AfterZielvereinbarungFields.Add(new ZvHeaderRow("Schritte zur Zielerreichung/ Einschätzung des Bedarfes/ Empfehlung Bedarfsanpassung\r\n(Aktuelle Zielvereinbarung zwischen teilnehmender Person und Bildungsträger unter Berücksichtigung der erhobenen Förderbedarfe)", zv, 22, 100));
            // Single requires exactly one TN entry in Ausführende, and the table holds exactly
            // one.
            var TeilnAufgabe = Ausführende.Single(x => x.Item1 == Raldero.Types.Enums.AufgabenArten.TN);
            AfterZielvereinbarungFields.Add(CreateAufgabenField(TeilnAufgabe));
            ZvInhaltRow LernUndAustauschFeld = new("Lern- und Austauschangebote\r\n(ohne Stütz- und Förderunterricht)", zv, Raldero.Types.Enums.LuvInhaltTypen.VereinbarteUnterrichtsfaecher, 100, 100);
            AfterZielvereinbarungFields.Add(LernUndAustauschFeld);
            // The Stütz- und Förderunterricht rows appear only for a start LUV outside the
            // Vorphase.
            if (IsStartLuv && !IsVorphase)
            {
                AfterZielvereinbarungFields.Add(new ZvInhaltRow("Fächer des Stütz- und Förderunterrichts", zv, Raldero.Types.Enums.LuvInhaltTypen.IndividuelleUnterrichtsfaecher, 100, 100));
            }
            if (IsStartLuv && !IsVorphase)
            {
                AfterZielvereinbarungFields.Add(new ZvInhaltRow("Bedarf, Bedarfszeitraum und Unterrichtszeiten des Stütz- und Förderunterrichts", zv, Raldero.Types.Enums.LuvInhaltTypen.BedarfundUnterrichtszeiten, 100, 100));
            }
            AfterZielvereinbarungFields.Add(new ZvInhaltRow("Bedarfseinschätzung/ Bedarfsempfehlung", zv, Raldero.Types.Enums.LuvInhaltTypen.BedarfEinschaetzungBildungsberatung, 100, 100));
            AfterZielvereinbarungFields.Add(new ZvHeaderRow("Aufgaben Team/Trägerpersonal", zv, 22, 100));

            // Every category except TN gets its own table here, because TN was already placed
            // above.
            foreach (var Ausführender in Ausführende.Where(x => x.Item1 != Raldero.Types.Enums.AufgabenArten.TN))
            {
                AfterZielvereinbarungFields.Add(CreateAufgabenField(Ausführender));
            }
        }

        /// <summary>
        /// Returns a standalone task table for one performer category, prefilled from the
        /// agreement's loaded tasks.
        /// </summary>
        ZvRowBase CreateAufgabenField((Raldero.Types.Enums.AufgabenArten Aufgabenart, string Bezeichnung, Type[]? Zvs) Ausführender)
        {
            // Only general tasks count here: those for this performer with no basic competency and
            // no alternative. The enum is compared by its integer value, because Ausfuehrender is
            // stored as an int.
            var aufgaben = (from Aufgabe in zv.LoadAufgaben
                            where Aufgabe.Ausfuehrender == (int)Ausführender.Aufgabenart
                                && Aufgabe.BasiskompetenzID == null
                                && Aufgabe.AlternativeID == null
                            select Aufgabe).ToArray();
            // The load object carries the same agreement ID and performer value that the filter
            // above used.
            ZvStandAloneAufgabenTableRow AufgabenErgebnis = new(Ausführender.Bezeichnung, zv, new AufgabenLoadObject() { ZielvereinbarungID = zv.ID, Ausfuehrender = (int)Ausführender.Aufgabenart }, aufgaben, 22, 1000);
            // The row gets 0 here, while the filter above matched tasks whose BasiskompetenzID is
            // null.
            AufgabenErgebnis.BasiskompetenzID = 0;
            AufgabenErgebnis.Ausführender = Ausführender.Aufgabenart;
            return AufgabenErgebnis;
        }
    }
}
