/*
 * Describes the INRAM measure type, supported by Jobcenter and Agentur. It is built with an SGB
 * number that serves as its sub-identifier. Start and progress agreements share one set of rows:
 * need, goal, goal note and a period row that is stored on the Zielvereinbarung and reused.
 * Closing agreements get no extra rows. Tasks, competence fields and result fields stay empty.
 */
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class InramMnType<TLuvType>(Zielvereinbarung zv, int sgbNumber) : MnTypeBase<TLuvType>(zv)
        where TLuvType : LuvTypeBase
    {
        /// <summary>
        /// Set once from the constructor and used only to form the sub-identifier.
        /// </summary>
        private readonly int SgbNumber = sgbNumber;

        /// <summary>
        /// Gives the number in decimal, so a type built with 2 yields "2".
        /// </summary>
        public override string GetSubIdentifier()
        {
            return SgbNumber.ToString();
        }

        internal override Auftragstyp AuftragstypMT => Auftragstyp.INRAM_MN;

        public override bool IsJobcenterSupported => true;

        public override bool IsAgenturSupported => true;

        /// <summary>
        /// Every agreement except a start one needs a previous agreement.
        /// </summary>
        public override bool NeedsPrevZv => !IsStartLuv;

        /// <summary>
        /// Five performers in display order, each with the StartLuv and VerlaufLuv types; the
        /// labels differ from BvB, for example "Ausbildungsbegleiter/-in" for Ausbilder.
        /// </summary>
        internal override (AufgabenArten, string, Type[])[] Ausführende =>
        [
            (AufgabenArten.Person, "Teilnehmer/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Ausbilder, "Ausbildungsbegleiter/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Sozialpädagoge, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Lehrkraft, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Gemeinsame, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
        ];

        /// <summary>
        /// Every predicate returns true; BeruflicheKenntnisse takes the slot that Fachlich holds in
        /// BvB.
        /// </summary>
        internal override (Basiskompetenz, string, Func<bool>)[] Kompetenzen =>
        [
            (Basiskompetenz.Schul, "Schulische Basiskompetenzen", () => true),
            (Basiskompetenz.Personal, "Personale Kompetenzen", () => true),
            (Basiskompetenz.Methodisch, "Methodische Basiskompetenzen", () => true),
            (Basiskompetenz.Sozial_Komm, "Sozial-kommunikative Kompetenz", () => true),
            (Basiskompetenz.BeruflicheKenntnisse, "berufliche Kenntnisse", () => true),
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

        /// <summary>
        /// Unlike BvB, a closing agreement adds no need row.
        /// </summary>
        public override void CreateAbschlussSpecificZvFields()
        {
            
        }

        /// <summary>
        /// Returns an empty array, so CreateKompetenzenFields receives no tasks.
        /// </summary>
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
        /// Adds three text rows and then the period row, always in this order.
        /// </summary>
        public void CreateStartVerlaufZvFields()
        {
            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Bedarf, 22, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Massnahmeziel, 22, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.MassnahmezielNotiz, 22, 100));

            // The row is created only when zv has none. The handler is attached before LoadAsync
            // so that changes raised while loading reach zv.ZeitraumChanged.
            if (zv.ZeitraumRow == null)
            {
                zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, nameof(zv.Zeitraum), 22, 100);
                zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
                zv.ZeitraumRow.LoadAsync();
            }

            // Added on every call, whether the row is new or reused from zv.
            ZielvereinbarungFields.Add(zv.ZeitraumRow);
        }
    }
}
