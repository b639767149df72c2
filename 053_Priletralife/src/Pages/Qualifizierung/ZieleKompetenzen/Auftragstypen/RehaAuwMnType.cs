/*
 * Measure type for AUW agreements, supported for both Jobcenter and Agentur. It matches the PerjAV
 * type except that NeedsPrevZv is always true, so every LuV kind gets a predecessor selector.
 * Start and Verlauf LuVs share one builder that adds support need, provider goal, measure note and
 * a period row, while an Abschluss-LuV adds nothing further. Task and competency builders do
 * nothing, and GetAufgaben returns an empty array.
 */
using Priletra.life.Ziele;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class RehaAuwMnType<TLuvType> : MnTypeBase<TLuvType>
        where TLuvType : Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen.LuvTypeBase
    {
        public RehaAuwMnType(Zielvereinbarung zv) : base(zv)
        { }

        internal override Auftragstyp AuftragstypMT => Auftragstyp.AUW;

        public override bool IsJobcenterSupported => true;
        public override bool IsAgenturSupported => true;
        /// <summary>
        /// For example, RehaAuwMnType&lt;StartLuv&gt; gets the selector labelled for the previous
        /// support need, because only an Abschluss-LuV uses the other label.
        /// </summary>
        public override bool NeedsPrevZv => true;

        internal override (AufgabenArten id, string text, System.Type[] luvTypen)[] Ausführende =>
        [
            (AufgabenArten.Teilnehmer, "Teilnehmer/-in", new System.Type[] { typeof(LuvTypen.StartLuv), typeof(LuvTypen.VerlaufLuv) }),
            (AufgabenArten.Ausbbegleiter, "Ausbildungsbegleiter/-in", new System.Type[] { typeof(LuvTypen.StartLuv), typeof(LuvTypen.VerlaufLuv) }),
            (AufgabenArten.Sozialpäd, "Sozialpädagoge/-in", new System.Type[] { typeof(LuvTypen.StartLuv), typeof(LuvTypen.VerlaufLuv) }),
            (AufgabenArten.Lehrkräfte, "Lehrkräfte", new System.Type[] { typeof(LuvTypen.StartLuv), typeof(LuvTypen.VerlaufLuv) }),
            (AufgabenArten.Gemeinsame, "Gemeinsame Aufgaben", new System.Type[] { typeof(LuvTypen.StartLuv), typeof(LuvTypen.VerlaufLuv) }),
        ];

        /// <summary>
        /// All six predicates return true, so each base competency is required. Unless individual
        /// competencies exist, AnwendbareKompetenzen throws if the agreement lacks one.
        /// </summary>
        internal override (Basiskompetenz id, string text, Func<bool> istErforderlich)[] Kompetenzen =>
        [
            (Basiskompetenz.Schulisch, "Schulische Basiskompetenzen", () => true),
            (Basiskompetenz.Personal, "Personale Kompetenzen", () => true),
            (Basiskompetenz.Methodisch, "Methodische Basiskompetenzen", () => true),
            (Basiskompetenz.Sozialkomm, "Sozial-kommunikative Kompetenz", () => true),
            (Basiskompetenz.Beruflich, "berufliche Kenntnisse", () => true),
            (Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true),
        ];

        public override void CreateStartSpecificZvFields() => CreateStartVerlaufZvFields();
        public override void CreateVerlaufSpecificZvFields() => CreateStartVerlaufZvFields();
        public override void CreateAbschlussSpecificZvFields()
        { }

        public override AufgabenData[] GetAufgaben() => Array.Empty<AufgabenData>();
        public override void CreateKompetenzenFields(AufgabenData[] aufgaben) { }
        public override void CreateErgebnisFields() { }

        public void CreateStartVerlaufZvFields()
        {
            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, Raldero.Types.Enums.LuvInhaltTypen.Förderbedarf, 22, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, Raldero.Types.Enums.LuvInhaltTypen.BildungsträgerZiel, 22, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, Raldero.Types.Enums.LuvInhaltTypen.Maßnahmeziel, 22, 100));

            // Erstellung eines neuen ZvZeitraumRow
            if (zv.ZeitraumRow == null)
            {
                // Created only when the agreement has no period row yet, so repeated builds keep
                // one row and one PropertyChanged subscription. The load is started without being
                // awaited.
                zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum", 22, 100);
                zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
                zv.ZeitraumRow.LoadAsync();
            }
            // The shared row instance is appended on every call.
            ZielvereinbarungFields.Add(zv.ZeitraumRow);
        }
    }
}
