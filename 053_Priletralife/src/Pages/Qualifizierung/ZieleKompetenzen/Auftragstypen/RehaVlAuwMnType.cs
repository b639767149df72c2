/*
 * Defines the VL_AuW order type for MnTypeBase. It provides fixed tables of task performers and
 * competences, and builds the goal-agreement rows for the Start and Verlauf stages through the
 * shared CreateStartVerlaufZvFields. The Abschluss stage adds no rows. No task lists, competence
 * fields or result fields are produced.
 */
using DevExpress.Xpo.DB.Helpers;
using Priletra.connect.services;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class RehaVlAuwMnType<TLuvType>(Zielvereinbarung zv) : MnTypeBase<TLuvType>(zv) where TLuvType : LuvTypeBase
    {
        override internal Raldero.Types.Enums.Auftragstyp AuftragstypMT => Raldero.Types.Enums.Auftragstyp.VL_AuW;
        public override bool IsJobcenterSupported => true;
        public override bool IsAgenturSupported => true;

        /// <summary>
        /// Returns true in every stage, Start included. The WMA and standard types return true only
        /// outside Start.
        /// </summary>
        public override bool NeedsPrevZv => true;

        override internal (Raldero.Types.Enums.AufgabenArten id, string text, Type[] luvTypen)[] Ausführende =>
        [
            (Raldero.Types.Enums.AufgabenArten.Teilnehmer, "Teilnehmer/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Ausbildungsbegleiter, "Ausbildungsbegleiter/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Sozialpädagoge, "Sozialpädagoge/-in", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (Raldero.Types.Enums.AufgabenArten.Lehrkraft, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.GemeinsameAufgaben, "Gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
        ];

        /// <summary>
        /// Each istErforderlich delegate returns true, so all six competences count as required in
        /// every stage.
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

        public override string GetFörderbedarfTitle(bool isFirst, bool isLast, bool isCurrent)
        {
            // Both conditions must hold. With isLast true outside Abschluss, or with a non-last
            // entry in Abschluss, the base title is used.
            if (isLast && IsAbschlussLuv)
            {
                return "Individueller Entwicklungsstand";
            }
            return base.GetFörderbedarfTitle(isFirst, isLast, isCurrent);
        }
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
        /// Each call appends four rows to ZielvereinbarungFields. Because Start and Verlauf both
        /// route here, the row set is identical in those stages.
        /// </summary>
        public void CreateStartVerlaufZvFields()
        {
            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Zielbeschreibung));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.MaßnahmenZiel));
            ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.BeschreibungMaßnahmeziel));

            // The period row is stored on zv rather than on this type. It is created, wired to
            // zv.ZeitraumChanged and loaded only on the first call for that agreement. Later calls
            // reuse it without adding a second handler.
            if (zv.ZeitraumRow == null)
            {
                zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum");
                zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
                zv.ZeitraumRow.LoadAsync();
            }

            // This row is appended after the three content rows, whether it was just created or
            // reused.
            ZielvereinbarungFields.Add(zv.ZeitraumRow);
        }
    }
}
