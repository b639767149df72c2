/*
 * Describes the BvB measure type for goal agreements, supported by both Jobcenter and Agentur. It
 * lists the task performers and the six basic competences. Start and progress agreements share one
 * field set: need, goal, goal note and a period row that is created once and then stored on the
 * Zielvereinbarung. A closing agreement gets only a need statement. This type supplies no tasks,
 * competence fields or result fields, and several variants derive from it and override only the
 * order type or the closing row.
 */
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class BvbMnType<TLuvType>(Zielvereinbarung zv) : MnTypeBase<TLuvType>(zv)
        where TLuvType : LuvTypeBase
    {
        internal override Auftragstyp AuftragstypMT => Auftragstyp.BvB_Mn;

        public override bool IsJobcenterSupported => true;

        public override bool IsAgenturSupported => true;

        /// <summary>
        /// Every agreement except a start one needs a previous agreement.
        /// </summary>
        public override bool NeedsPrevZv => !IsStartLuv;

        /// <summary>
        /// Each tuple holds the performer kind, its label and the StartLuv and VerlaufLuv types;
        /// the order here is the display order.
        /// </summary>
        internal override (AufgabenArten, string, Type[])[] Ausführende =>
        [
            (AufgabenArten.Person, "Aufgaben des/der Teilnehmers/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Ausbilder, "Ausbilder/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Lehrkraft, "Lehrkraft", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Sozialpädagoge, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Bildungsbegleiter, "Bildungsbegleiter/in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Gemeinsame, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
        ];

        /// <summary>
        /// Every predicate returns true, so none of the six competences depends on any state.
        /// </summary>
        internal override (Basiskompetenz, string, Func<bool>)[] Kompetenzen =>
        [
            (Basiskompetenz.Schul, "Schulische Basiskompetenzen", () => true),
            (Basiskompetenz.Personal, "Personale Kompetenzen", () => true),
            (Basiskompetenz.Methodisch, "Methodische Basiskompetenzen", () => true),
            (Basiskompetenz.Sozial_Komm, "Sozial-kommunikative Kompetenz", () => true),
            (Basiskompetenz.Fachlich, "fachliche Basiskompetenzen / Ergebnis der Erprobung in den Berufsfeldern", () => true),
            (Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true)
        ];

        /// <summary>
        /// Start and progress agreements build the same rows through CreateStartVerlaufZvFields.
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
        /// Adds to the field list held by zv itself, where the start and progress rows go to the
        /// inherited ZielvereinbarungFields.
        /// </summary>
        public override void CreateAbschlussSpecificZvFields()
        {
            zv.ZielvereinbarungFields.Add(new ZvInhaltRow("Aussagen zum Förderbedarf abH", zv, LuvInhaltTypen.Bedarf, 22, 100));
        }

        /// <summary>
        /// Returns an empty array, so CreateKompetenzenFields gets no tasks for this type.
        /// </summary>
        public override AufgabenData[] GetAufgaben()
        {
            return [];
        }

        /// <summary>
        /// Adds no competence fields and does not read aufgaben.
        /// </summary>
        public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
        {

        }

        /// <summary>
        /// Adds no result fields.
        /// </summary>
        public override void CreateErgebnisFields()
        {

        }

        /// <summary>
        /// Adds three text rows and then the period row, always in this order; each text row takes
        /// its content type and the values 22 and 100.
        /// </summary>
        public void CreateStartVerlaufZvFields()
        {
            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Bedarf, 22, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Massnahmeziel, 22, 100));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.MassnahmezielNotiz, 22, 100));

            // The period row lives on zv, so later calls reuse it instead of making a second row
            // and a second handler. The handler is attached before LoadAsync so that changes
            // raised while loading reach zv.ZeitraumChanged.
            if(zv.ZeitraumRow == null)
            {
                zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, nameof(zv.Zeitraum), 22, 100);
                zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
                zv.ZeitraumRow.LoadAsync();
            }

            // Added on every call, whether it was just created or already existed on zv.
            ZielvereinbarungFields.Add(zv.ZeitraumRow);
        }
    }
}
