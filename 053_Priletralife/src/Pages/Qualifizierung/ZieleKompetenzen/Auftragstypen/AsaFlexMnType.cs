/*
 * Describes the Mn_AsaFlex order type: which task groups and base competencies a target agreement
 * shows, and the form rows built for it. The generic LuvType argument filters the task groups in
 * GetAufgaben. IsStartLuv, IsVerlaufLuv and IsVorphase decide which competencies and rows appear.
 * Start and Verlauf plans share one field builder, which reads the active participant's current
 * training record to word the goal choices. The Abschluss, competency and result builders add
 * nothing. CreateSchrittZielerreichung fills the rows placed after the agreement fields.
 */
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using Raldero.Types.Enums;
using Priletra.life.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class AsaFlexMnType<TLuvType>(Zielvereinbarung zv, int Sgb, bool IsVorphase) : MnTypeBase<TLuvType>(zv) where TLuvType : LuvTypeBase
    {
        public int Sgb { get; set; } = Sgb;
        public bool IsVorphase { get; set; } = IsVorphase;

        /// <summary>
        /// Each tuple holds a task group, its label and the plan types it is offered for. All five
        /// list StartLuv and VerlaufLuv, so GetAufgaben returns all five only when TLuvType is
        /// exactly one of those two, and none otherwise.
        /// </summary>
        internal override (AufgabenArten, string, Type[])[] Ausführende => [
            (AufgabenArten.TeilnehmerMnZv, "Aufgaben der teilnehmenden Person (ohne Lern- und Austauschangebote)", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Ausbildungsbegleitung, "Ausbildungsbegleitung", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.SozialPaedBegleitung, "Sozialpädagogische Begleitung", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.Lehrkräfte, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
            (AufgabenArten.gemeinsameAufgaben, "gemeinsame Aufgaben", [typeof(StartLuv),typeof(VerlaufLuv)])
        ];

        /// <summary>
        /// The predicates run at call time, so they read the current plan type and IsVorphase. For
        /// example, a start plan with IsVorphase false keeps Rahmenbedingungen but hides career
        /// choice, internships and apprenticeship search, while berufliche Kenntnisse shows only in
        /// Verlauf plans.
        /// </summary>
        internal override (Basiskompetenz, string, Func<bool>)[] Kompetenzen => [
            (Basiskompetenz.SchulischeBaskom, "schulische Basiskompetenzen", () => true),
            (Basiskompetenz.Personal, "personale Kompetenz", () => true),
            (Basiskompetenz.Methodisch, "methodische Basiskompetenz", () => true),
            (Basiskompetenz.sozKom, "sozial-kommunikative Kompetenz", () => true),
            (Basiskompetenz.UmfeldAngebot, "Rahmenbedingungen", () => IsStartLuv),
            (Basiskompetenz.BerufswahlOrientierung, "Berufswahl (ggf. Berufsorientierung)", () => IsStartLuv && IsVorphase),
            (Basiskompetenz.Praktikum, "Praktika; berufliche Erfahrungen", () => IsStartLuv && IsVorphase),
            (Basiskompetenz.BerufsspezificeBaskom, "berufliche Kenntnisse", () => IsVerlaufLuv),
            (Basiskompetenz.Ausbildungsstellensuche, "Ausbildungsstellensuche", () => IsStartLuv && IsVorphase),
            (Basiskompetenz.Arbeitsverhalten, "Arbeitsverhalten", () => true),
        ];

        internal override Auftragstyp AuftragstypMT => Auftragstyp.Mn_AsaFlex;

        public override bool IsJobcenterSupported => true;

        public override bool IsAgenturSupported => true;

        /// <summary>
        /// Every plan other than a start plan requires a previous agreement.
        /// </summary>
        public override bool NeedsPrevZv => !IsStartLuv;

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
            List<AufgabenData> aufgaben = [];
            // A null type list would admit the group for any plan type. Each kept group becomes an
            // AufgabenData built from its label, the agreement, its kind and zv.LoadAufgaben.
            aufgaben.AddRange(Ausführende.Where(x => x.Item3 == null || x.Item3.Contains(typeof(TLuvType))).Select(Ausführender => new AufgabenData(Ausführender.Item2, zv, Ausführender.Item1, zv.LoadAufgaben)));
            return aufgaben.ToArray();
        }

        public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
        {
        }

        public override void CreateErgebnisFields()
        {
        }

        public void CreateStartVerlaufZvFields()
        {
            ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Basiskompetenz, Priletra.life.Ziele.ZvRowBase.MaxLabelWith));
            // The data context lives only for the lookup and the row building below and is
            // disposed at the end of the block.
            using (QlDataContext dc = ConnectionManager.NewDataContext())
            {
                AutoLoadPerson TnData = MainModule.TeilnehmerOperations.Active;

                // SingleOrDefault throws if the participant has more than one current, non-deleted
                // training record. With none it yields null, and the ?. below leaves the
                // occupation empty, giving e.g. "Aufnahme einer Ausbildung zum/ zur ".
                var Ausbildungen = dc.BerufsdatenAusbildungen.AsNoTracking().Where(x => x.IstAktuell && x.TechDaten.Geloescht == false && x.BerufsdatenTeilnehmerID == TnData.ID).Select(x => new { x.ID, x.AusbildungsbetriebID, x.Ausbildungsberuf }).SingleOrDefault();
                // The pre-phase offers one goal, starting the training; otherwise four goals cover
                // stabilising or completing the training or the Einstiegsqualifizierung. In each
                // option the two texts differ only by a leading character, ² or ³.
                if (IsVorphase)
                {
                    ZielvereinbarungFields.Add(new ZvInhaltComboBoxRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Ausbildungsbegleitung, [new(@$"Aufnahme einer Ausbildung zum/ zur {Ausbildungen?.Ausbildungsberuf}", @$"²Aufnahme einer Ausbildung zum/ zur {Ausbildungen?.Ausbildungsberuf}")], Priletra.life.Ziele.ZvRowBase.MaxLabelWith));
                }
                else
                {
                    ZielvereinbarungFields.Add(new ZvInhaltComboBoxRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Ausbildungsbegleitung, [new(@$"Stabilisierung der Ausbildung zum/ zur {Ausbildungen?.Ausbildungsberuf}", @$"³Stabilisierung der Ausbildung zum/ zur {Ausbildungen?.Ausbildungsberuf}"), new(@$"Abschluss der Ausbildung zum/ zur {Ausbildungen?.Ausbildungsberuf}", @$"³Abschluss der Ausbildung zum/ zur {Ausbildungen?.Ausbildungsberuf}"), new(@$"Stabilisierung der Einstiegsqualifizierung", @$"³Stabilisierung der Einstiegsqualifizierung"), new(@$"Abschluss der Einstiegsqualifizierung", @$"³Abschluss der Einstiegsqualifizierung")], Priletra.life.Ziele.ZvRowBase.MaxLabelWith));
                }
                ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.NotizZumZiel, Priletra.life.Ziele.ZvRowBase.MaxLabelWith));
                // The period row is cached on the agreement, so later calls reuse it, and the
                // change handler is attached only once. LoadAsync is not awaited, so loading may
                // still run after this method returns.
                if (zv.ZeitraumRow == null)
                {
                    zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum", Priletra.life.Ziele.ZvRowBase.MaxLabelWith);
                    zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
                    zv.ZeitraumRow.LoadAsync();
                }
                // The cached row is appended on every call, whether new or reused.
                ZielvereinbarungFields.Add(zv.ZeitraumRow);
            }
        }

        private void CreateSchrittZielerreichung()
        {
            AfterZielvereinbarungFields.Add(new ZvHeaderRow("Schritte zur Zielerreichung/ Einschätzung des Bedarfes/ Empfehlung Bedarfsanpassung\r\n(Aktuelle Zielvereinbarung zwischen teilnehmender Person und Bildungsträger unter Berücksichtigung der erhobenen Förderbedarfe)", zv));

            // Single throws unless exactly one group is TeilnehmerMnZv; the Ausführende list holds
            // it once.
            var TeilnehmerAufgaben = Ausführende.Single(x => x.Item1 == AufgabenArten.TeilnehmerMnZv);
            AfterZielvereinbarungFields.Add(CreateAufgabenField(TeilnehmerAufgaben));
            ZvInhaltRow LuAS = new("Lern- und Austauschangebote\r\n(ohne Stütz- und Förderunterricht)", zv, LuvInhaltTypen.LuA);
            AfterZielvereinbarungFields.Add(LuAS);
            // The two support-lesson rows appear only in a start plan outside the pre-phase.
            if (IsStartLuv && !IsVorphase) AfterZielvereinbarungFields.Add(new ZvInhaltRow("Fächer des Stütz- und Förderunterrichts", zv, LuvInhaltTypen.AfgFöSchule));
            if (IsStartLuv && !IsVorphase) AfterZielvereinbarungFields.Add(new ZvInhaltRow("Bedarf, Bedarfszeitraum und Unterrichtszeiten des Stütz- und Förderunterrichts", zv, LuvInhaltTypen.AfgFöUnterricht));
            AfterZielvereinbarungFields.Add(new ZvInhaltRow("Bedarfseinschätzung/ Bedarfsempfehlung", zv, LuvInhaltTypen.Bedarfseinschätzung));

            AfterZielvereinbarungFields.Add(new ZvHeaderRow("Aufgaben Team/Trägerpersonal", zv));
            // The other four groups follow in declaration order under the team header.
            foreach (var Ausführender in Ausführende.Where(x => x.Item1 != AufgabenArten.TeilnehmerMnZv))
            {
                AfterZielvereinbarungFields.Add(CreateAufgabenField(Ausführender));
            }
        }

        private ZvRowBase CreateAufgabenField((AufgabenArten, string, Type[]) Ausführender)
        {
            // Only tasks of this group that have neither a base competency nor an alternative are
            // shown in the standalone table.
            var Aufgaben = zv.LoadAufgaben.Where(Aufgabe => Aufgabe.Ausfuehrender == (int)Ausführender.Item1 &&
                Aufgabe.BasiskompetenzID == null && Aufgabe.AlternativeID == null).ToArray();
            // The row receives the already filtered tasks plus a load object with the agreement ID
            // and group number, and BasiskompetenzID is set to 0.
            return new ZvStandAloneAufgabenTableRow(Ausführender.Item2, zv, new AufgabenLoadObject() { ZielvereinbarungID = zv.ID, Ausfuehrender = (int)Ausführender.Item1 }, Aufgaben) { Ausführender = Ausführender.Item1, BasiskompetenzID = 0 };
        }
    }
}
