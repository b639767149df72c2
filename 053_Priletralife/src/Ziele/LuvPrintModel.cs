/*
 * Flat print model for a LuV document, filled through property setters and read by whatever prints
 * it; it computes nothing itself. Most entries come as a triple: a value, a _Text string and a
 * _Vorhanden flag. Each flag is stored independently of its value, so whoever fills the model
 * decides what counts as present. Several properties are aliases that forward to another property
 * and have no storage of their own, so both names always read and write the same value. Tasks are
 * grouped into nine role-specific lists of nested AufgabePrintObject, and support needs into a
 * list of FoerderbedarfPrintObject.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Ziele
{
    public class LuvPrintModel
    {

        /// <summary>
        /// Both are plain integer codes copied as given; nothing here interprets or checks them.
        /// </summary>
        public int MaßnahmeTyp { get; set; }
        public int Typ_der_Beurteilung_LuV { get; set; }
        /// <summary>
        /// Holds the ZeitraumType itself, not text; formatting, and handling of a null or empty
        /// period, is left to the reader.
        /// </summary>
        public ZeitraumType Zeitraum_der_Zielvereinbarung { get; set; }
        public string Ziel1 { get; set; }
        public string Foerderbedarf { get; set; }
        public string Ziel2 { get; set; }
        public string BegründungZiel2 { get; set; }
        /// <summary>
        /// Alias of Abschnitt: getter and setter both go to Abschnitt, so setting Stufe and then
        /// Abschnitt leaves only the second value.
        /// </summary>
        public string Stufe
        {
            get { return Abschnitt; }
            set { Abschnitt = value; }
        }
        public string Abschnitt { get; set; }
        /// <summary>
        /// Alias of SachstandGrund with no backing field of its own.
        /// </summary>
        public string BegründungStufe
        {
            get { return SachstandGrund; }
            set { SachstandGrund = value; }
        }
        public string SachstandGrund { get; set; }
        public string Verlängerung { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime VerlängerungBis { get; set; }
        public string VerlängerungBeendigung { get; set; }
        public string VerlängerungText { get; set; }
        public string VerlängerungUnterstützung { get; set; }
        public string SachstandVermittlung { get; set; }
        public string Vorschlag { get; set; }
        public string ZielErreichbar { get; set; }
        public string Ergebnis { get; set; }
        public string Bemerkungen { get; set; }
        public string Bemerkungen2 { get; set; }
        public string AusbildungsreifeErreicht { get; set; }
        /// <summary>
        /// Alias of AbschnittZeitraum; the two names share one value.
        /// </summary>
        public ZeitraumType StufeZeitraum
        {
            get { return AbschnittZeitraum; }
            set { AbschnittZeitraum = value; }
        }
        /// <summary>
        /// Also the backing value of StufeZeitraum; it is a ZeitraumType, while its _Text
        /// counterpart is a plain string.
        /// </summary>
        public ZeitraumType AbschnittZeitraum { get; set; }
        public string Wochenstunden { get; set; }
        public string Fächer { get; set; }
        public string VorbereitungAbschluss { get; set; }
        public string ErweiterteAbschlüsse { get; set; }
        public string Unterrichtsort { get; set; }
        public string Themenstellung { get; set; }
        /// <summary>
        /// The _Text block mirrors the value properties one for one, each an independent string.
        /// </summary>
        public string Ziel1_Text { get; set; }
        public string Foerderbedarf_Text { get; set; }
        public string Ziel2_Text { get; set; }
        public string BegründungZiel2_Text { get; set; }
        /// <summary>
        /// Stufe_Text forwards to Sachstand_Text, whereas Stufe itself forwards to Abschnitt, so
        /// the Stufe value and its text are stored under different base names.
        /// </summary>
        public string Stufe_Text
        {
            get { return Sachstand_Text; }
            set { Sachstand_Text = value; }
        }
        public string Sachstand_Text { get; set; }
        /// <summary>
        /// Alias of SachstandGrund_Text, matching BegründungStufe → SachstandGrund.
        /// </summary>
        public string BegründungStufe_Text
        {
            get { return SachstandGrund_Text; }
            set { SachstandGrund_Text = value; }
        }
        public string SachstandGrund_Text { get; set; }
        public string Verlängerung_Text { get; set; }
        /// <summary>
        /// A string, while VerlängerungBis is a DateTime; nothing here converts one into the other.
        /// </summary>
        public string VerlängerungBis_Text { get; set; }
        public string VerlängerungBeendigung_Text { get; set; }
        public string VerlängerungText_Text { get; set; }
        public string VerlängerungUnterstützung_Text { get; set; }
        public string SachstandVermittlung_Text { get; set; }
        public string Vorschlag_Text { get; set; }
        public string ZielErreichbar_Text { get; set; }
        public string Ergebnis_Text { get; set; }
        public string Bemerkungen_Text { get; set; }
        public string Bemerkungen2_Text { get; set; }
        public string AusbildungsreifeErreicht_Text { get; set; }
        /// <summary>
        /// Alias of AbschnittZeitraum_Text, following StufeZeitraum → AbschnittZeitraum.
        /// </summary>
        public string StufeZeitraum_Text
        {
            get { return AbschnittZeitraum_Text; }
            set { AbschnittZeitraum_Text = value; }
        }
        public string AbschnittZeitraum_Text { get; set; }
        public string Wochenstunden_Text { get; set; }
        public string Fächer_Text { get; set; }
        public string VorbereitungAbschluss_Text { get; set; }
        public string ErweiterteAbschlüsse_Text { get; set; }
        public string Unterrichtsort_Text { get; set; }
        public string Themenstellung_Text { get; set; }
        /// <summary>
        /// Presence flags default to false; none is derived from its value or text, so a filled
        /// value with a false flag stays marked absent.
        /// </summary>
        public bool Ziel1_Vorhanden { get; set; }
        public bool Foerderbedarf_Vorhanden { get; set; }
        public bool Ziel2_Vorhanden { get; set; }
        public bool BegründungZiel2_Vorhanden { get; set; }
        /// <summary>
        /// Alias of Sachstand_Vorhanden, in line with Stufe_Text rather than with Stufe.
        /// </summary>
        public bool Stufe_Vorhanden
        {
            get { return Sachstand_Vorhanden; }
            set { Sachstand_Vorhanden = value; }
        }
        public bool Sachstand_Vorhanden { get; set; }
        /// <summary>
        /// Alias of SachstandGrund_Vorhanden.
        /// </summary>
        public bool BegründungStufe_Vorhanden
        {
            get { return SachstandGrund_Vorhanden; }
            set { SachstandGrund_Vorhanden = value; }
        }
        public bool SachstandGrund_Vorhanden { get; set; }
        public bool Verlängerung_Vorhanden { get; set; }
        public bool VerlängerungBis_Vorhanden { get; set; }
        public bool VerlängerungBeendigung_Vorhanden { get; set; }
        public bool VerlängerungText_Vorhanden { get; set; }
        public bool VerlängerungUnterstützung_Vorhanden { get; set; }
        public bool SachstandVermittlung_Vorhanden { get; set; }
        public bool Vorschlag_Vorhanden { get; set; }
        public bool ZielErreichbar_Vorhanden { get; set; }
        public bool Ergebnis_Vorhanden { get; set; }
        public bool Bemerkungen_Vorhanden { get; set; }
        public bool Bemerkungen2_Vorhanden { get; set; }
        public bool AusbildungsreifeErreicht_Vorhanden { get; set; }
        /// <summary>
        /// Alias of AbschnittZeitraum_Vorhanden.
        /// </summary>
        public bool StufeZeitraum_Vorhanden
        {
            get { return AbschnittZeitraum_Vorhanden; }
            set { AbschnittZeitraum_Vorhanden = value; }
        }
        public bool AbschnittZeitraum_Vorhanden { get; set; }
        public bool Wochenstunden_Vorhanden { get; set; }
        public bool Fächer_Vorhanden { get; set; }
        public bool VorbereitungAbschluss_Vorhanden { get; set; }
        public bool ErweiterteAbschlüsse_Vorhanden { get; set; }
        public bool Unterrichtsort_Vorhanden { get; set; }
        public bool Themenstellung_Vorhanden { get; set; }
        /// <summary>
        /// The flag for EmpfehlungText sits with the other flags, while its _Text and value are
        /// declared further down.
        /// </summary>
        public bool EmpfehlungText_Vorhanden { get; set; }
        /// <summary>
        /// Wert_/Bezeichnung_ pairs for three items. Bedarfseinschätzung and EmpfehlungText also
        /// have a value/_Text/_Vorhanden triple below, whereas EmpfehlungDauer has only this pair.
        /// </summary>
        public string Wert_Bedarfseinschätzung { get; set; }
        public string Bezeichnung_Bedarfseinschätzung { get; set; }
        public string Wert_EmpfehlungDauer { get; set; }
        public string Bezeichnung_EmpfehlungDauer { get; set; }
        public string Wert_EmpfehlungText { get; set; }
        public string Bezeichnung_EmpfehlungText { get; set; }

        public string EmpfehlungText_Text { get; set; }
        public string EmpfehlungText { get; set; }
        public bool Bedarfseinschätzung_Vorhanden { get; set; }
        public string Bedarfseinschätzung_Text { get; set; }
        public string Bedarfseinschätzung { get; set; }

        /// <summary>
        /// Support-offer block: each item again has a value, a _Text string and a _Vorhanden flag,
        /// with no cross-checks between them or between items.
        /// </summary>
        public string SufUnterrichtBenötigt { get; set; }
        public string SufUnterrichtBenötigt_Text { get; set; }
        public bool SufUnterrichtBenötigt_Vorhanden { get; set; }
        public string SufUnterrichtUmfang { get; set; }
        public string SufUnterrichtUmfang_Text { get; set; }
        public bool SufUnterrichtUmfang_Vorhanden { get; set; }
        public string StützunterrichtErläuterungBedarf { get; set; }
        public string StützunterrichtErläuterungBedarf_Text { get; set; }
        public bool StützunterrichtErläuterungBedarf_Vorhanden { get; set; }
        public string FörderunterrichtErläuterungBedarf { get; set; }
        public string FörderunterrichtErläuterungBedarf_Text { get; set; }
        public bool FörderunterrichtErläuterungBedarf_Vorhanden { get; set; }
        public string SozPädBegleitungBenötigt { get; set; }
        public string SozPädBegleitungBenötigt_Text { get; set; }
        public bool SozPädBegleitungBenötigt_Vorhanden { get; set; }
        public string SozPädBegleitungUmfang { get; set; }
        public string SozPädBegleitungUmfang_Text { get; set; }
        public bool SozPädBegleitungUmfang_Vorhanden { get; set; }
        public string SozPädBegleitungErläuterungBedarf { get; set; }
        public string SozPädBegleitungErläuterungBedarf_Text { get; set; }
        public bool SozPädBegleitungErläuterungBedarf_Vorhanden { get; set; }
        public string AusbildungBegleitungUmfang { get; set; }
        public string AusbildungBegleitungUmfang_Text { get; set; }
        public bool AusbildungBegleitungUmfang_Vorhanden { get; set; }
        public string AusbildungBegleitungErläuterungBedarf { get; set; }
        public string AusbildungBegleitungErläuterungBedarf_Text { get; set; }
        public bool AusbildungBegleitungErläuterungBedarf_Vorhanden { get; set; }
        public string AngeboteAusbildungsbetriebBenötigt { get; set; }
        public string AngeboteAusbildungsbetriebBenötigt_Text { get; set; }
        public bool AngeboteAusbildungsbetriebBenötigt_Vorhanden { get; set; }
        public string AngeboteAusbildungsbetriebUmfang { get; set; }
        public string AngeboteAusbildungsbetriebUmfang_Text { get; set; }
        public bool AngeboteAusbildungsbetriebUmfang_Vorhanden { get; set; }
        public string AngeboteAusbildungsbetriebErläuterungBedarf { get; set; }
        public string AngeboteAusbildungsbetriebErläuterungBedarf_Text { get; set; }
        public bool AngeboteAusbildungsbetriebErläuterungBedarf_Vorhanden { get; set; }


        /// <summary>
        /// Task lists for nine roles, each paired with its own _Text string and _Vorhanden flag
        /// below. The lists default to null, and no flag is computed from whether its list is null
        /// or empty.
        /// </summary>
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Tn { get; set; }
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Ausbilder { get; set; }
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Lehrkraft { get; set; }
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Sozialpädagoge { get; set; }
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Betreuer { get; set; }
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Gemeinsame { get; set; }
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Psychologen { get; set; }
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Therapeuten { get; set; }
        public IEnumerable<LuvPrintModel.AufgabePrintObject> Aufgaben_Fachpersonal { get; set; }
        public string Aufgaben_Tn_Text { get; set; }
        public string Aufgaben_Ausbilder_Text { get; set; }
        public string Aufgaben_Lehrkraft_Text { get; set; }
        public string Aufgaben_Sozialpädagoge_Text { get; set; }
        public string Aufgaben_Betreuer_Text { get; set; }
        public string Aufgaben_Gemeinsame_Text { get; set; }
        public string Aufgaben_Psychologen_Text { get; set; }
        public string Aufgaben_Therapeuten_Text { get; set; }
        public string Aufgaben_Fachpersonal_Text { get; set; }
        public bool Aufgaben_Tn_Vorhanden { get; set; }
        public bool Aufgaben_Ausbilder_Vorhanden { get; set; }
        public bool Aufgaben_Lehrkraft_Vorhanden { get; set; }
        public bool Aufgaben_Sozialpädagoge_Vorhanden { get; set; }
        public bool Aufgaben_Betreuer_Vorhanden { get; set; }
        public bool Aufgaben_Gemeinsame_Vorhanden { get; set; }
        public bool Aufgaben_Psychologen_Vorhanden { get; set; }
        public bool Aufgaben_Therapeuten_Vorhanden { get; set; }
        public bool Aufgaben_Fachpersonal_Vorhanden { get; set; }

        /// <summary>
        /// Support needs per competence as a list of FoerderbedarfPrintObject; it defaults to null
        /// like the task lists.
        /// </summary>
        public IEnumerable<LuvPrintModel.FoerderbedarfPrintObject> Förderbedarf { get; set; }
        /// <summary>
        /// Plain strings; TnPrintModel has properties of the same names, and nothing here copies
        /// between them.
        /// </summary>
        public string Ausbildungsberuf { get; set; }
        public string Ausbildungsbetrieb { get; set; }

        /// <summary>
        /// One printed task; Id, Aufgabe, Ergebnis and Status are kept beside the combined Text.
        /// </summary>
        public class AufgabePrintObject
        {
            public int Id { get; set; }
            public string Aufgabe { get; set; }
            public string Ergebnis { get; set; }
            /// <summary>
            /// A plain int, unlike the nullable status of LuvAufgabePrintModel, so an unset status
            /// reads as 0 and no null case exists.
            /// </summary>
            public int Status { get; set; }
            /// <summary>Task and result as one text, its tokens replaced (what the LuV prints).</summary>
            public string Text { get; set; }
        }

        public class FoerderbedarfPrintObject
        {
            public string Kompetenz { get; set; }
            /// <summary>
            /// Stored separately from Einschätzung; nothing here keeps the flag and the text in
            /// step.
            /// </summary>
            public bool HasEinschätzung { get; set; }
            public string Einschätzung { get; set; }
            public string Bedarf { get; set; }
            /// <summary>Assessment and need as one text, its tokens replaced (what the LuV prints).</summary>
            public string Text { get; set; }
        }
    }
}
