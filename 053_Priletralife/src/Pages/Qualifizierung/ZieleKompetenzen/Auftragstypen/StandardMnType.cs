/*
 * Defines the standard order type for MnTypeBase. Neither Jobcenter nor Agentur support it. Start
 * and Verlauf share CreateStartVerlaufZvFields, and Verlauf adds one row to
 * AfterZielvereinbarungFields. Abschluss adds a single result row. Outside Abschluss, GetAufgaben
 * builds five task lists that all load through zv.LoadAufgaben. Competence and result fields stay
 * empty.
 */
using DevExpress.Xpo.DB.Helpers;
using Priletra.connect.services;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class StandardMnType<TLuvType>(Zielvereinbarung zv) : MnTypeBase<TLuvType>(zv) where TLuvType : LuvTypeBase
    {
        override internal Raldero.Types.Enums.Auftragstyp AuftragstypMT => Raldero.Types.Enums.Auftragstyp.Standard;
        /// <summary>
        /// Both support flags are false here, while the two Reha types return true for each.
        /// </summary>
        public override bool IsJobcenterSupported => false;
        public override bool IsAgenturSupported => false;

        /// <summary>
        /// A previous agreement is needed in Verlauf and Abschluss but not in Start.
        /// </summary>
        public override bool NeedsPrevZv => !IsStartLuv;
        override internal (Raldero.Types.Enums.AufgabenArten id, string text, Type[] luvTypen)[] Ausführende =>
        [
            (Raldero.Types.Enums.AufgabenArten.Teilnehmer, "Teilnehmer/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Ausbildungsbegleiter, "Ausbildungsbegleiter/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Sozialpädagoge, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Lehrkraft, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.GemeinsameAufgaben, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
        ];

        override internal (Basiskompetenz id, string text, Func<bool> istErforderlich)[] Kompetenzen =>
        [
            (Basiskompetenz.Schulisch, "Schulische Basiskompetenzen", () => true),
            (Basiskompetenz.Personal, "Personale Kompetenzen", () => true),
            (Basiskompetenz.Methodisch, "Methodische Basiskompetenzen", () => true),
            (Basiskompetenz.Sozial, "Sozial-kommunikative Kompetenz", () => true),
            (Basiskompetenz.Beruflich, "berufliche Kenntnisse", () => true),
            (Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true)
        ];

        public override void CreateStartSpecificZvFields()
        {
            CreateStartVerlaufZvFields();
        }

        public override void CreateVerlaufSpecificZvFields()
        {
            CreateStartVerlaufZvFields();
            // This row goes to AfterZielvereinbarungFields rather than ZielvereinbarungFields, so
            // it is kept apart from the shared rows added just before.
            AfterZielvereinbarungFields.Add(new ZvInhaltRow("Ergänzende Erläuterungen", zv, LuvInhaltTypen.ErgänzendeErläuterungen));
        }
        public override void CreateAbschlussSpecificZvFields()
        {
            // Abschluss does not call CreateStartVerlaufZvFields. This single row is therefore its
            // only ZielvereinbarungFields entry, and no period row is added or created in this
            // stage.
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ergebnis der Maßnahme", zv, LuvInhaltTypen.ErgebnisderMaßnahme, 80, 175));
        }

        public override AufgabenData[] GetAufgaben()
        {
            List<AufgabenData> result = [];
            // In Abschluss the list stays empty and an empty array is returned. In every other
            // stage five entries are returned in the order shown.
            if (!IsAbschlussLuv)
            {
                // Each entry receives zv and zv.LoadAufgaben, so every list loads through the same
                // agreement and the same loader, keyed only by its AufgabenArten value.
                result.Add(new AufgabenData("Aufgaben Teilnehmer/-in", zv, AufgabenArten.Teilnehmer, zv.LoadAufgaben));
                // The label reads "Ausbilder/-in", but the entry is keyed to
                // AufgabenArten.Ausbildungsbegleiter. Its list order also differs from the
                // Ausführende table, with Lehrkraft before Sozialpädagoge here.
                result.Add(new AufgabenData("Aufgaben Ausbilder/-in", zv, AufgabenArten.Ausbildungsbegleiter, zv.LoadAufgaben));
                result.Add(new AufgabenData("Aufgaben Lehrkraft", zv, AufgabenArten.Lehrkraft, zv.LoadAufgaben));
                result.Add(new AufgabenData("Aufgaben Sozialpädagoge/-in", zv, AufgabenArten.Sozialpädagoge, zv.LoadAufgaben));
                result.Add(new AufgabenData("Gemeinsame Aufgaben", zv, AufgabenArten.GemeinsameAufgaben, zv.LoadAufgaben));
            }            
            return result.ToArray();
        }

        public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
        {
        }

        public override void CreateErgebnisFields()
        {
        }

        /// <summary>
        /// Each call appends three content rows and then the period row held on zv. Start and
        /// Verlauf therefore share the same leading rows.
        /// </summary>
        public void CreateStartVerlaufZvFields()
        {
            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Zielbeschreibung));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.MaßnahmenZiel));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.BeschreibungMaßnahmeziel));

            // Creating the period row only when zv has none keeps one row and one ZeitraumChanged
            // subscription per agreement. LoadAsync runs only at that first creation.
            if (zv.ZeitraumRow == null)
            {
                zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum");
                zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
                zv.ZeitraumRow.LoadAsync();
            }

            ZielvereinbarungFields.Add(zv.ZeitraumRow);

        }
    }
}
