/*
 * Defines the WMA order type for MnTypeBase. It carries an extra sgbNumber that is exposed as the
 * sub-identifier. Its performer and competence tables and its Start and Verlauf rows match those
 * of the VL_AuW type. It differs in needing a previous agreement only outside Start and in having
 * no custom Förderbedarf title.
 */
using DevExpress.Xpo.DB.Helpers;
using Priletra.connect.services;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class RehaWmaMnType<TLuvType>(Zielvereinbarung zv, int sgbNumber) : MnTypeBase<TLuvType>(zv) where TLuvType : LuvTypeBase
    {
        /// <summary>
        /// This is the only per-instance value besides zv. It is set once from the constructor and
        /// only read by GetSubIdentifier.
        /// </summary>
        private int SgbNumber = sgbNumber;
        /// <summary>
        /// Returns the number as decimal text, so an sgbNumber of 9 yields "9".
        /// </summary>
        public override string GetSubIdentifier() => SgbNumber.ToString();
        override internal Raldero.Types.Enums.Auftragstyp AuftragstypMT => Raldero.Types.Enums.Auftragstyp.WMA;
        public override bool IsJobcenterSupported => true;
        public override bool IsAgenturSupported => true;

        /// <summary>
        /// This is false in Start and true in Verlauf and Abschluss.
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

        /// <summary>
        /// All six delegates return true, so no competence is optional here.
        /// </summary>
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
        }
        public override void CreateAbschlussSpecificZvFields()
        {
        }

        public override AufgabenData[] GetAufgaben()
        {
            return [];
        }

        public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
        {
        }

        public override void CreateErgebnisFields()
        {
        }

        /// <summary>
        /// Start and Verlauf both call this method. Each call appends three content rows and then
        /// the period row shared through zv.
        /// </summary>
        public void CreateStartVerlaufZvFields()
        {
            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Zielbeschreibung));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.MaßnahmenZiel));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.BeschreibungMaßnahmeziel));

            // The null check makes the period row a single object per agreement. It is created,
            // subscribed to zv.ZeitraumChanged and loaded only on the first call, and reused
            // afterwards.
            if (zv.ZeitraumRow == null)
            {
                zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum");
                zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
                zv.ZeitraumRow.LoadAsync();
            }

            // The row is added here even when it was reused, so it always follows the content
            // rows.
            ZielvereinbarungFields.Add(zv.ZeitraumRow);
        }
    }
}
