/*
 * Carries the data of one Zielvereinbarung printout as plain settable properties, marked with a
 * report definition attribute. The class has no logic: values are assigned from outside. Most
 * printed fields come in pairs, a Wert_ value and a Bezeichnung_ label, and each role's task list
 * has a matching AufgabenBezeichnung_ heading. A few members have initializers, so a new instance
 * already has empty result texts, empty lists, one default participant and one default task entry.
 */
using DevExpress.Xpf.Editors;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.Reporting;
using Raldero.Infrastructure.Reporting.Attributes;
using Raldero.Components.MVVM;
using Priletra.life.Managers;
using Priletra.life.Managers.Executors;
using Priletra.life.Managers.RemoteTemplates.ViewModels;
using System;
using System.Collections.Generic;
using Priletra.Resources;
using Raldero.Enums;
using Priletra.life.Infrastructure;
using Raldero.Types.Enums;
using Priletra.Master.SharedClientAndServer.Captions;
using System.Windows;
using Priletra.life.Infrastructure.Navigation;
using Priletra.life.Ziele.Dialogs.LuV;
using Priletra.life.Ziele.Ziele.Krankheitsart;
using Priletra.life.Ziele.Vorlagen;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.Types.Interfaces.Ziele;
using System.Windows.Controls;

namespace Priletra.life.Ziele
{
	/// <summary>
	/// Marks the class as a report definition whose name, given here, differs from the class name.
	/// </summary>
	[ReportDefinition("Zielvereinbarung")]
	public class ZvPrintModel
	{
		public ZeitraumType Zeitraum { get; set; }
		public bool HatKompetenzen { get; set; }
		public FörderzielbereichContainerPrintModel[] Förderzielbereiche { get; set; }
		/// <summary>
		/// The nullable flags keep an unset answer apart from an explicit false.
		/// FörderzielbereicheHsaNichtAngestrebt, between them, is a plain bool that defaults to
		/// false.
		/// </summary>
		public bool? FörderzielbereicheHsaRelevant { get; set; }
		public bool FörderzielbereicheHsaNichtAngestrebt { get; set; }
		public bool? FörderzielbereicheErgebnisHsa { get; set; }
		/// <summary>
		/// Kept as a nullable int, so null means no kind was set.
		/// </summary>
		public int? FörderzielbereicheArt { get; set; }
		
		/// <summary>
		/// Four independent flags; nothing in this class keeps them mutually exclusive, so more
		/// than one can be true at once.
		/// </summary>
		public bool IstIrMovEV { get; set; }
		public bool IstIrMovBBB1 { get; set; }
		public bool IstIrMovBBB2 { get; set; }
		public bool IstBaeFortgeführteBetreuung { get; set; }


		/// <summary>
		/// One task list per role. Each is null until assigned, so code that enumerates them must
		/// handle null; an empty sequence means that role has no tasks.
		/// </summary>
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Tn { get; set; }
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Ausbilder { get; set; }
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Lehrkraft { get; set; }
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Sozialpädagoge { get; set; }
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Betreuer { get; set; }
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Gemeinsame { get; set; }
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Psychologen { get; set; }
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Therapeuten { get; set; }
		public IEnumerable<LuvAufgabePrintModel> Aufgaben_Fachpersonal { get; set; }
		

		/// <summary>
		/// Headings for the task lists above, paired by the suffix after the underscore; for
		/// example, AufgabenBezeichnung_Lehrkraft goes with Aufgaben_Lehrkraft.
		/// </summary>
		public string AufgabenBezeichnung_Tn { get; set; }
		public string AufgabenBezeichnung_Ausbilder { get; set; }
		public string AufgabenBezeichnung_Lehrkraft { get; set; }
		public string AufgabenBezeichnung_Sozialpädagoge { get; set; }
		public string AufgabenBezeichnung_Betreuer { get; set; }
		public string AufgabenBezeichnung_Gemeinsame { get; set; }
		public string AufgabenBezeichnung_Psychologen { get; set; }
		public string AufgabenBezeichnung_Therapeuten { get; set; }
		public string AufgabenBezeichnung_Fachpersonal { get; set; }
		
		/// <summary>
		/// Filled-in form values, each paired by suffix with a Bezeichnung_ label below, such as
		/// Wert_Stufe with Bezeichnung_Stufe. All are strings, so dates and numbers must arrive
		/// already formatted.
		/// </summary>
		public string Wert_Ziel1 { get; set; }
		public string Wert_Foerderbedarf { get; set; }
		public string Wert_Ziel2 { get; set; }
		public string Wert_BegründungZiel2 { get; set; }
		public string Wert_Stufe { get; set; }
		public string Wert_BegründungStufe { get; set; }
		public string Wert_VerlängerungBis { get; set; }
		public string Wert_VerlängerungUnterstützung { get; set; }
		public string Wert_VerlängerungText { get; set; }
		public string Wert_SachstandVermittlung { get; set; }
		public string Wert_Vorschlag { get; set; }
		public string Wert_ZielErreichbar { get; set; }
		public string Wert_Ergebnis { get; set; }
		public string Wert_Bemerkungen { get; set; }
		
		public string Wert_Bemerkungen2 { get; set; }

		public string Wert_AusbildungsreifeErreicht { get; set; }
		public string Wert_StufeZeitraum { get; set; }
		

		/// <summary>
		/// Labels held as data beside the values, so each caption is set at runtime just like its
		/// value.
		/// </summary>
		public string Bezeichnung_Ziel1 { get; set; }
		public string Bezeichnung_Foerderbedarf { get; set; }
		public string Bezeichnung_Ziel2 { get; set; }
		public string Bezeichnung_BegründungZiel2 { get; set; }
		public string Bezeichnung_Stufe { get; set; }
		public string Bezeichnung_BegründungStufe { get; set; }
		public string Bezeichnung_VerlängerungBis { get; set; }
		public string Bezeichnung_VerlängerungUnterstützung { get; set; }
		public string Bezeichnung_VerlängerungText { get; set; }
		public string Bezeichnung_SachstandVermittlung { get; set; }
		public string Bezeichnung_Vorschlag { get; set; }
		public string Bezeichnung_ZielErreichbar { get; set; }
		public string Bezeichnung_Ergebnis { get; set; }
		public string Bezeichnung_Bemerkungen { get; set; }
		public string Bezeichnung_Bemerkungen2 { get; set; }
		public string Bezeichnung_AusbildungsreifeErreicht { get; set; }
		public string Bezeichnung_StufeZeitraum { get; set; }
		
		
		//Weitere Ausfüllhilfen für das KQ
		public string Wert_Wochenstunden { get; set; }
		/// <summary>
		/// The pairs in this block and the blocks below follow the same value-and-label pattern,
		/// grouped by the kind of qualification named in each block's comment.
		/// </summary>
		public string Bezeichnung_Wochenstunden { get; set; }
		public string Wert_Fächer { get; set; }
		public string Bezeichnung_Fächer { get; set; }
		public string Wert_VorbereitungAbschluss { get; set; }
		public string Bezeichnung_VorbereitungAbschluss { get; set; }
		public string Wert_ErweiterteAbschlüsse { get; set; }
		public string Bezeichnung_ErweiterteAbschlüsse { get; set; }
		public string Wert_Unterrichtsort { get; set; }
		public string Bezeichnung_Unterrichtsort { get; set; }
		public string Wert_Themenstellung { get; set; }
		public string Bezeichnung_Themenstellung { get; set; }
		
		//Ausfüllhilfen Sonstige Qualifzierung
		public string Wert_Bedarfseinschätzung { get; set; }
		public string Bezeichnung_Bedarfseinschätzung { get; set; }
		public string Wert_EmpfehlungDauer { get; set; }
		public string Bezeichnung_EmpfehlungDauer { get; set; }
		public string Wert_EmpfehlungText { get; set; }
		public string Bezeichnung_EmpfehlungText { get; set; }

		//Ausfüllhilfen Unterstütztte Beschäftigung (QM-585)
		public string Wert_SufUnterrichtBenötigt { get; set; }
		public string Bezeichnung_SufUnterrichtBenötigt { get; set; }
		public string Wert_SufUnterrichtUmfang { get; set; }
		public string Bezeichnung_SufUnterrichtUmfang { get; set; }
		public string Wert_StützunterrichtErläuterungBedarf { get; set; }
		public string Bezeichnung_StützunterrichtErläuterungBedarf { get; set; }
		public string Wert_FörderunterrichtErläuterungBedarf { get; set; }
		public string Bezeichnung_FörderunterrichtErläuterungBedarf { get; set; }

		public string Wert_SozPädBegleitungBenötigt { get; set; }
		public string Bezeichnung_SozPädBegleitungBenötigt { get; set; }
		public string Wert_SozPädBegleitungUmfang { get; set; }
		public string Bezeichnung_SozPädBegleitungUmfang { get; set; }
		public string Wert_SozPädBegleitungErläuterungBedarf { get; set; }
		public string Bezeichnung_SozPädBegleitungErläuterungBedarf { get; set; }

		public string Wert_AusbildungBegleitungUmfang { get; set; }
		public string Bezeichnung_AusbildungBegleitungUmfang { get; set; }
		public string Wert_AusbildungBegleitungErläuterungBedarf { get; set; }
		public string Bezeichnung_AusbildungBegleitungErläuterungBedarf { get; set; }

		public string Wert_AngeboteAusbildungsbetriebBenötigt { get; set; }
		public string Bezeichnung_AngeboteAusbildungsbetriebBenötigt { get; set; }
		public string Wert_AngeboteAusbildungsbetriebUmfang { get; set; }
		public string Bezeichnung_AngeboteAusbildungsbetriebUmfang { get; set; }
		public string Wert_AngeboteAusbildungsbetriebErläuterungBedarf { get; set; }
		public string Bezeichnung_AngeboteAusbildungsbetriebErläuterungBedarf { get; set; }


		//ZV_NACH_VERMITTLUNG
		public bool? MassnahmzielErreicht { get; set; }
		/// <summary>
		/// A raw number beside a separate display string. The two are not linked here, so whoever
		/// fills the model must set both.
		/// </summary>
		public int? Vermittlungsart { get; set; }
		public string VermittlungsartAnzeige { get; set; }
		public string VermittlungBegründung { get; set; }
		/// <summary>
		/// Both dates are nullable, so an unset date stays null rather than DateTime.MinValue.
		/// </summary>
		public DateTime? VermittlungDatum { get; set; }
		public DateTime? VermittlungWirksamAb { get; set; }
		public string AussagenVermittlungsfähigkeit { get; set; }
		public string AussagenVerbleib { get; set; }
		public string Tätigkeit { get; set; }
		public string VermittlungBetriebName1 { get; set; }
		public string VermittlungBetriebName2 { get; set; }
		public string VermittlungBetriebStraße { get; set; }
		public string VermittlungBetriebPlz { get; set; }
		public string VermittlungBetriebOrt { get; set; }
		public string VermittlungBetriebZustellzusatz { get; set; }
		public string VermittlungBetriebPostfach { get; set; }
		public string GrundNichterreichung { get; set; }
		public string Kurzbeurteilung { get; set; }
		/// <summary>
		/// Nullable enums, so a missing selection stays null instead of taking the enum's first
		/// value.
		/// </summary>
		public VermittlungArbeitszeitform? VermittlungArbeitszeitform { get; set; }
		public string VermittlungAuftragstyp { get; set; }
		public Ausbildungsform? VermittlungAusbildungsform { get; set; }

		//Anlage ZV_NACH_VERMITTLUNG
		public bool? ErgebnisBool1 { get; set; }
		public bool? ErgebnisBool2 { get; set; }
		public bool? ErgebnisBool3 { get; set; }
		public string ErgebnisString1 { get; set; }
		public string ErgebnisString2 { get; set; }
		public string ErgebnisString3 { get; set; }
		/// <summary>
		/// Separate from Wert_Ergebnis; setting one leaves the other unchanged.
		/// </summary>
		public string Ergebnis {  get; set; }
		

		//ZV_NACH_AUFGABENUEBERTRAGUNG
		public string ProbezeitBemerkung { get; set; }
		public string ZwischenprüfungBemerkung { get; set; }
		public string AbschlussprüfungBemerkung { get; set; }
		/// <summary>
		/// Unlike the remarks above them, these three start as empty strings, so they are never
		/// null unless null is assigned explicitly.
		/// </summary>
		public string ProbezeitBestanden { get; set; } = "";
		public string ZwischenprüfungTeilgenommen  { get; set; } = "";
		public string AbschlussprüfungBestanden { get; set; } = "";
		public string VermittlungBetrieb { get; set; }
		public string Ausbildungsbetrieb { get; set; }
		public string Ausbildungsberuf { get; set; }
		

		/// <summary>
		/// Plain int that stays zero until set.
		/// </summary>
		public int CurrentAbschnittPosition { get; set; }

		/// <summary>
		/// Starts as an empty list, so comparisons can be added without a null check.
		/// </summary>
		public List<KompetenzVergleichPrintModel> Kompetenzen { get; set; } = new List<KompetenzVergleichPrintModel>();

		/// <summary>
		/// Defaults to a one-element array holding an entry of kind TnAufgabenÜbertragung with a
		/// null second argument, so a fresh model already has one participant task. Assigning an
		/// array replaces that entry.
		/// </summary>
		public AufgabePrintModel[] AufgabenTn { get; set; } = new AufgabePrintModel[]{ new AufgabePrintModel(AufgabenArten.TnAufgabenÜbertragung, null) };
		/// <summary>
		/// Starts as an empty list, unlike AufgabenTn, so it holds no default entry.
		/// </summary>
		public List<AufgabePrintModel> AufgabenTräger { get; set; } = new List<AufgabePrintModel>();


		/// <summary>
		/// Defaults to a one-element array with a new TnPrintModel, so a fresh instance already has
		/// one participant entry to fill rather than none.
		/// </summary>
		public TnPrintModel[] Teilnehmer { get; set; } = new[] { new TnPrintModel() };

	}
}
