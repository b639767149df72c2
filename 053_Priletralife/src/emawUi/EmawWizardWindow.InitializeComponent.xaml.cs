using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Raldero.Components.Controls.Wpf;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.emaw.Core.emaw218;
using Priletra.ai.Desktop.ViewModels.KI_Generierung;
using Priletra.life.Content.Bewerberportal.Lager;
using Priletra.life.Content.Massnahmen.Assessments;
using Priletra.life.Content.Massnahmen.Beurteilungsbloecke;
using Priletra.life.Content.Massnahmen.Massnahmen;
using Priletra.life.Content.Massnahmen.Stellen;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure.DependencyInjection;
using Priletra.life.Infrastructure.Projektspur;
using Priletra.life.Reporting;
using Priletra.life.ShellSystem;


namespace Priletra.life.emawUi
{
    using Formulare = Priletra.life.data.EntityClasses.Formulare;
	public partial class EmawWizardWindow : ThemedWindow
	{
		private static readonly int[] StatusGesendet = new int[] { 10, 11, 12, 13 };

		/// <summary>
		/// Liste der Ereignistypen für die Mehrfachausgabe aktivieren
		/// </summary>
		private static readonly EmawSendTypes[] MehrfachSendenEreignistypen = new EmawSendTypes[]
		{
			EmawSendTypes.Anwesenheit,
			EmawSendTypes.UebermittlungMassnahmeDokumente,
			EmawSendTypes.UebermittlungTeilnehmerDokumente,
			EmawSendTypes.NachweisFörderzielbereich,
			EmawSendTypes.AusbildungsvertragVonTraeger,
			EmawSendTypes.AusbildungsvertragVonTraegerV2,
			EmawSendTypes.Mitteilung,
			EmawSendTypes.AsAAblehnungAenderungStundenanzahl,EmawSendTypes.AsAAblehnungMeldungBegleitungsstunden,EmawSendTypes.AsAAenderungStundenFoerderdauer,EmawSendTypes.AsABegleitungsstunden, EmawSendTypes.AsAZustimmungAenderungStundenanzahl, EmawSendTypes.AsAZustimmungMeldungBegleitungsstunden,
			EmawSendTypes.AblehnungAufstockungPlatzkapazitaet,EmawSendTypes.BestaetigungAufstockungPlatzkapazitaet,
			EmawSendTypes.AGHNeuMonatsabrechnung,
			EmawSendTypes.AGHMassnahmebericht,
		};

		#region AGH

		/// <summary>
		/// Array aller AGH orientierten Ereignisarten
		/// </summary>
		private static readonly EmawSendTypes[] AghSendTypes = new EmawSendTypes[]
		{
			EmawSendTypes.AGHMassnahmebericht, EmawSendTypes.AGHMonatsabrechnung, EmawSendTypes.AGHNeuMonatsabrechnung, EmawSendTypes.AGHKorrekturMonatsabrechnung, EmawSendTypes.AGHNeuKorrekturMonatsabrechnung
		};

		#endregion

		#region Dependency properties

		/// <summary>
		/// Hidden by default, which keeps the layout space reserved while the commit option is not
		/// shown.
		/// </summary>
		public static readonly DependencyProperty CommitVisibilityProperty =
			DependencyProperty.Register("CommitVisibility", typeof(Visibility), typeof(EmawWizardWindow), new UIPropertyMetadata(Visibility.Hidden));

		/// <summary>
		/// Changes are handled in OnIsCommitCheckedChanged.
		/// </summary>
		public static readonly DependencyProperty IsCommitCheckedProperty =
			DependencyProperty.Register("IsCommitChecked", typeof(bool), typeof(EmawWizardWindow),
				new UIPropertyMetadata(false, OnIsCommitCheckedChanged));

		#endregion

		#region Layout

		private Wizard wizard;
		private WizardPage FillDaten;
		private WizardPage TnSelect;
		private WizardPage TnAGHSelect;
		private WizardPage MnAGHSelect;
		private WizardPage MnSelect;
		private WizardPage TnBegin;
		private NavigationButton Foerderbedarf;
		private WizardPage AntrittsmeldungAGH;
		private WizardPage Antrittsmeldung;
		private WizardPage TnVerlauf;
		private WizardPage TnEnde;
		private WizardPage BezugEreignis;
		private WizardPage ChooseAusbildung;
		private WizardPage FillEreignis;
		private Grid Gridtemp;
		private StackPanel ContentPanel;
		private ComboBoxEdit EmawBemerkung;
		private ComboBoxEdit BezugAuswahl;
		private TextBlock BezugAnzeige;
		private WizardPage finishPage;

		/// <summary>
		/// The wizard pages are added in a fixed order, and that order sets the page sequence;
		/// FillEreignis hosts the remark, reference choice and reference display in a single
		/// StackPanel. The keyed resources the window looks up on itself are merged from
		/// EmawWizardWindowResources.xaml.
		/// </summary>
		private void InitializeComponent()
		{
			Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/Priletra.life;component/src/emawUi/EmawWizardWindowResources.xaml", UriKind.Relative) });
			CommandBindings.Add(new CommandBinding(SetTypCommand, SetTypCommandExecuted, SetTypCommandCanExecute));
			CommandBindings.Add(new CommandBinding(DoCommand, DoCommandExecuted, DoCommandCanExecute));

			// The window has no wizard view model, so the wizard takes its own (as the XAML wizards do).
			wizard = new Wizard { LegacyMode = true };
			FillDaten = new WizardPage();
			TnSelect = new WizardPage();
			TnAGHSelect = new WizardPage();
			MnAGHSelect = new WizardPage();
			MnSelect = new WizardPage();
			TnBegin = new WizardPage();
			Foerderbedarf = new NavigationButton();
			TnBegin.Content = Foerderbedarf;
			AntrittsmeldungAGH = new WizardPage();
			Antrittsmeldung = new WizardPage();
			TnVerlauf = new WizardPage();
			TnEnde = new WizardPage();
			BezugEreignis = new WizardPage();
			ChooseAusbildung = new WizardPage();
			FillEreignis = new WizardPage();

			Gridtemp = new Grid();
			ContentPanel = new StackPanel();
			EmawBemerkung = new ComboBoxEdit();
			BezugAuswahl = new ComboBoxEdit();
			BezugAnzeige = new TextBlock();
			ContentPanel.Children.Add(EmawBemerkung);
			ContentPanel.Children.Add(BezugAuswahl);
			ContentPanel.Children.Add(BezugAnzeige);
			Gridtemp.Children.Add(ContentPanel);
			FillEreignis.Content = Gridtemp;

			finishPage = new WizardPage();

			// The choice pages offer their send types as buttons that set the type (SetTypCommand): a
			// participant's types, an AGH participant's (AghAllowedSendTypes), a contract's and an AGH
			// contract's (those MainCommands lets pass without a participant), and entry or non-entry
			// (SpecialTyp.EintrittNichtantritt). SetTypCommandExecuted maps Austritt and the AGH billing types to
			// the variant of the contract.
			TnSelect.Content = TypButtons(EmawSendTypes.Eintritt, EmawSendTypes.Nichtantritt, EmawSendTypes.Anwesenheit, EmawSendTypes.Beurteilung,
				EmawSendTypes.Verlaengerung, EmawSendTypes.PhaseIVerlaengerung, EmawSendTypes.Unterbrechungszeitraum, EmawSendTypes.WechselAusbildungsform,
				EmawSendTypes.WechselAusbildungsformV2, EmawSendTypes.KooperationBetrieb, EmawSendTypes.KooperationBetriebV2, EmawSendTypes.AusbildungsvertragVonTraeger,
				EmawSendTypes.AusbildungsvertragVonTraegerV2, EmawSendTypes.UebermittlungTeilnehmerDokumente, EmawSendTypes.NachweisFörderzielbereich,
				EmawSendTypes.AsABegleitungsstunden, EmawSendTypes.AsAZustimmungAenderungStundenanzahl, EmawSendTypes.AsAAblehnungAenderungStundenanzahl,
				EmawSendTypes.AsAZustimmungMeldungBegleitungsstunden, EmawSendTypes.AsAAblehnungMeldungBegleitungsstunden, EmawSendTypes.AsAAenderungStundenFoerderdauer,
				EmawSendTypes.MitteilungPraktikumsverguetung, EmawSendTypes.Mitteilung, EmawSendTypes.FragebogenESF, EmawSendTypes.PhaseIEnde, EmawSendTypes.Austritt);
			TnAGHSelect.Content = TypButtons(EmawSendTypes.AGHZusageTraeger, EmawSendTypes.AGHAbsageTraeger, EmawSendTypes.AGHNichtantrittVonTraeger, EmawSendTypes.AGHAustrittVorzeitigVonTraeger);
			MnSelect.Content = TypButtons(EmawSendTypes.BestaetigungAufstockungPlatzkapazitaet, EmawSendTypes.AblehnungAufstockungPlatzkapazitaet, EmawSendTypes.UebermittlungMassnahmeDokumente);
			MnAGHSelect.Content = TypButtons(EmawSendTypes.AGHMassnahmebericht, EmawSendTypes.AGHMonatsabrechnung, EmawSendTypes.AGHKorrekturMonatsabrechnung);
			Antrittsmeldung.Content = TypButtons(EmawSendTypes.Eintritt, EmawSendTypes.Nichtantritt);
			AntrittsmeldungAGH.Content = TypButtons(EmawSendTypes.AGHZusageTraeger, EmawSendTypes.AGHAbsageTraeger, EmawSendTypes.AGHNichtantrittVonTraeger);

			// NextPage is looked up by page name (XAML's x:Name). Leaving the number page goes on where
			// FillDaten_UnSelecting sends it, the reference and training pages lead to the event, and
			// leaving the event forward checks it (ValidateAndFinish) on the way to the finish page,
			// whose Finish sends it (wizard_Finish).
			FillEreignis.Name = nameof(FillEreignis);
			finishPage.Name = nameof(finishPage);
			FillDaten.NextPage = BezugEreignis.NextPage = ChooseAusbildung.NextPage = nameof(FillEreignis);
			FillEreignis.NextPage = nameof(finishPage);
			finishPage.FinishButtonEnabled = true;

			wizard.Items.Add(FillDaten);
			wizard.Items.Add(TnSelect);
			wizard.Items.Add(TnAGHSelect);
			wizard.Items.Add(MnAGHSelect);
			wizard.Items.Add(MnSelect);
			wizard.Items.Add(TnBegin);
			wizard.Items.Add(AntrittsmeldungAGH);
			wizard.Items.Add(Antrittsmeldung);
			wizard.Items.Add(TnVerlauf);
			wizard.Items.Add(TnEnde);
			wizard.Items.Add(BezugEreignis);
			wizard.Items.Add(ChooseAusbildung);
			wizard.Items.Add(FillEreignis);
			wizard.Items.Add(finishPage);

			Content = wizard;
		}

		/// <summary>
		/// One button per send type, named as the messages name it (EmawData.ArtToText).
		/// </summary>
		private static StackPanel TypButtons(params EmawSendTypes[] Types)
		{
			var Panel = new StackPanel();
			foreach (var Typ in Types)
				Panel.Children.Add(new NavigationButton { Content = EmawData.ArtToText(Typ.ToString()), Command = SetTypCommand, CommandParameter = Typ });
			return Panel;
		}

		#endregion

		#region Commands

		/// <summary>
		/// Command zur Auswahl des EmawTyps
		/// </summary>
		public static RoutedCommand SetTypCommand = new RoutedCommand();

		/// <summary>
		/// Command für die Do-Aktion im Wizard (Schließen, Absenden, Korrigieren)
		/// </summary>
		public static RoutedCommand DoCommand = new RoutedCommand();

		/// <summary>
		/// The send action is enabled only with a send type plus its required payload: the AGH
		/// report needs both a form and the extra report file, AGH billing types need MaStream, and
		/// document types need a report or a form.
		/// </summary>
		private void DoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			#region AGH Abrechnung

			// AGH Abrechnung
			e.CanExecute = SendType.HasValue &&
						  ((SendType.Value == EmawSendTypes.AGHMassnahmebericht && Formular != null && AdditionalAghBerichtFile != null) ||
						   (AghAbrTypen.Contains(SendType.Value) && MaStream != null) ||
						   (DocumentSendTypes.Contains(SendType.Value) && (ActBericht != null && ActBericht.ObjectInstance is Berichte || Bericht != null || ActBericht != null && ActBericht.ObjectInstance is Formulare || Formular != null)));

			#endregion
		}

		private void SetTypCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Accepts both EmawSendTypes values and SpecialTyp values as the parameter; anything
			// else keeps the command disabled.
			e.CanExecute = e.Parameter is EmawSendTypes || e.Parameter is SpecialTyp;
		}

		/// <summary>
		/// Sets Cancel to true on a missing date, a date before 01.01.2000 or one on or after
		/// 01.01.3001; it never sets Cancel back to false, so several checks can share one flag.
		/// </summary>
		private void DatumCheck(DatumTyp Datum, String Bezeichnung, ref Boolean Cancel)
		{
			if (Datum == null)
			{
				Msg.Show("EMAW-Assistent", "Datum nicht angegeben", "Füllen Sie das Feld \"" + Bezeichnung + "\" mit einer gültigen Datumsangabe.", MsgButtons.OK, MsgIcons.Information);
				Cancel = true;
			}
			else if (Datum.ToDate() < new DateTime(2000, 1, 1))
			{
				Msg.Show("EMAW-Assistent", "Datum fehlerhaft", "Füllen Sie das Feld \"" + Bezeichnung + "\" mit einer gültigen Datumsangabe.<br/>Das Datum darf nicht vor dem 01.01.2000 liegen.", MsgButtons.OK, MsgIcons.Information);
				Cancel = true;
			}
			else if (Datum.ToDate() >= new DateTime(3001, 1, 1))
			{
				Msg.Show("EMAW-Assistent", "Datum fehlerhaft", "Füllen Sie das Feld \"" + Bezeichnung + "\" mit einer gültigen Datumsangabe.<br/>Das Datum darf nicht nach dem 01.01.3001 liegen.", MsgButtons.OK, MsgIcons.Information);
				Cancel = true;
			}
		}

		/// <summary>
		/// Nullable DateTime variant that checks only for a missing date and the lower bound of
		/// 01.01.2000, with no upper bound.
		/// </summary>
		private void DatumCheck(DateTime? Datum, String Bezeichnung, ref Boolean Cancel)
		{
			if (Datum == null)
			{
				Msg.Show("EMAW-Assistent", "Datum nicht angegeben", "Füllen Sie das Feld \"" + Bezeichnung + "\" mit einer gültigen Datumsangabe.", MsgButtons.OK, MsgIcons.Information);
				Cancel = true;
			}
			else if (Datum.Value < new DateTime(2000, 1, 1))
			{
				Msg.Show("EMAW-Assistent", "Datum fehlerhaft", "Füllen Sie das Feld \"" + Bezeichnung + "\" mit einer gültigen Datumsangabe.<br/>Das Datum darf nicht vor dem 01.01.2000 liegen.", MsgButtons.OK, MsgIcons.Information);
				Cancel = true;
			}
		}

		private Boolean DeepCompareEreignisTyp(EreignisTyp ereignis1, EreignisTyp ereignis2)
		{
			return DeepCompareEreignisTypIntern(ereignis1, ereignis2);
		}

		/// <summary>
		/// Typen welche zur Entitätsklasse EreignisTyp gehören
		/// </summary>
		private static readonly Type[] EreignisBaseTypes = new Type[] { typeof(EreignisTyp), typeof(EreignisOhneReaktionTyp), typeof(EreignisMitReaktionTyp), typeof(EreignismitBezugTyp) };

		/// <summary>
		/// Recursive structural comparison used to decide whether a reported event differs from a
		/// stored one; the result is true only when every compared value matches.
		/// </summary>
		private Boolean DeepCompareEreignisTypIntern(Object obj1, Object obj2)
		{
			// NOTE: mit .Trim() wurde extra gesetzt, um Ereignismeldungen besser freigeben zu können.
			// ursprünglich gab es hier im Vergleich fehler, wenn in der Bezeichnung z.B. ein Enter-Zeichen ist, das nicht so einfach seitens des
			// Entwicklers entfernt werden kann (nach Replace überbleibendes Leerzeichen hinterm Punkt lässt sich meist nicht per Copy & Paste sichtbar machen)
			if (obj1 != null || obj2 != null)
			{
				// A string pair counts as equal when both sides match after trimming, so trailing
				// spaces or line breaks in a text field do not register as a change; a null string
				// is treated as empty here.
				if ((obj1 ?? obj2) is String && ((obj1 ?? string.Empty).ToString() ?? string.Empty).Trim() == ((obj2 ?? string.Empty).ToString() ?? string.Empty).Trim())
				{
					return true;
				}
			}
			else
			{
				// Both values null counts as equal.
				return true;
			}

			// Different runtime types are unequal, except that two arrays of different element
			// types fall through to the element-by-element comparison.
			if (obj1 == null || obj2 == null || 
				(obj1.GetType() != obj2.GetType() && (!obj1.GetType().IsArray || !obj2.GetType().IsArray)))
			{
				return false;
			}

			// Value types and IComparable objects are compared by CompareTo, which throws if a
			// value type does not implement IComparable.
			if (obj1.GetType().IsValueType || obj1 is IComparable)
			{
				return ((IComparable)obj1).CompareTo(obj2) == 0;
			}

			if (obj1 is System.Collections.IEnumerable)
			{
				var enumerator1 = (obj1 as System.Collections.IEnumerable).GetEnumerator();
				var enumerator2 = (obj2 as System.Collections.IEnumerable).GetEnumerator();

				Boolean moveNext1;
				Boolean moveNext2;
				// The single & makes both enumerators advance on every pass, so after the loop
				// both flags show whether either sequence still had items.
				while ((moveNext1 = enumerator1.MoveNext()) & (moveNext2 = enumerator2.MoveNext()))
				{
					if (!DeepCompareEreignisTypIntern(enumerator1.Current, enumerator2.Current))
					{
						return false;
					}
				}

				// Sequences of different length are unequal even when the shared prefix matches.
				return !moveNext1 && !moveNext2;
			}

			foreach (var property in obj1.GetType().GetProperties())
			{
				// Properties declared on the EreignisTyp base types are skipped, except
				// "bemerkung", so only event-specific data and the remark decide whether an event
				// has changed.
				if (!EreignisBaseTypes.Contains(property.DeclaringType) || property.Name == "bemerkung")
				{
					if (!DeepCompareEreignisTypIntern(property.GetValue(obj1, null), property.GetValue(obj2, null)))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Ereignismeldungen welche einer Reaktion unterliegen und einen Datumsvergleich zwingend durchführen müssen (statt des default ja/nein)
		/// </summary>
		private static readonly String[] EintrittsreaktionEreignisarten = new String[] { "AnmeldungABH", "AnmeldungAMP", "AnmeldungBAE", "AnmeldungBVB", "AnmeldungREHA", "AnmeldungBeiTraeger" };

		#endregion

		#region Private Members


		/// <summary>
		/// Created on first access and reused afterwards; ResetLibraries disposes the instance and
		/// clears the field so the next access opens a fresh library.
		/// </summary>
		private OnlineDokumentenBibliothek Library => _Library ?? (_Library = _Library = new OnlineDokumentenBibliothek("libemaw", MainModule.DbConnectionString, "[intern] emaw_(EMAW-Nachrichten)", InterneBibliotheksarten.EMAW));
		private OnlineDokumentenBibliothek BerichtLibrary =>
			_BerichtLibrary ?? (_BerichtLibrary = _BerichtLibrary = new OnlineDokumentenBibliothek("libBerichte", MainModule.DbConnectionString, "[intern] Berichte_(Berichte)", InterneBibliotheksarten.Berichte));

		#endregion

		#region AGH
		/// <summary>
		/// Erlaubte EMAW Ereignisse für die Absenden Shortcuts für die Fachlichkeit 2
		/// Die Shortcuts sind mit ShouldShortcutBeEnabled aktiviert.
		/// C Zusage AGH
		/// D Absage AGH
		/// E Nichtantritt AGH
		/// F vorzeitiger Austritt 
		/// G AGH Abr
		/// G AGH neue Abr
		/// G AGH Korrektur Abr
		/// </summary>
		private static readonly EmawSendTypes[] AghAllowedSendTypes = new[]
		{
			EmawSendTypes.AGHAbsageTraeger,
			EmawSendTypes.AGHAustrittVorzeitigVonTraeger,
			EmawSendTypes.AGHNichtantrittVonTraeger,
			EmawSendTypes.AGHKorrekturMonatsabrechnung,
			EmawSendTypes.AGHMassnahmebericht,
			EmawSendTypes.AGHMonatsabrechnung,
			EmawSendTypes.AGHNeuKorrekturMonatsabrechnung,
			EmawSendTypes.AGHNeuMonatsabrechnung,
			EmawSendTypes.AGHZusageTraeger
		};

		#endregion

		#region Ereignisarten
		/// <summary>
		/// Document send types are enabled only once a report or form is selected, as checked in
		/// DoCommandCanExecute.
		/// </summary>
		private static readonly EmawSendTypes[] DocumentSendTypes = new EmawSendTypes[]
		{
			EmawSendTypes.Beurteilung,
			EmawSendTypes.AusbildungsvertragVonTraeger,
			EmawSendTypes.AusbildungsvertragVonTraegerV2,
			EmawSendTypes.UebermittlungTeilnehmerDokumente,
			EmawSendTypes.UebermittlungMassnahmeDokumente,
			EmawSendTypes.AsABegleitungsstunden,EmawSendTypes.AsAAblehnungAenderungStundenanzahl,EmawSendTypes.AsAAblehnungMeldungBegleitungsstunden, EmawSendTypes.AsAZustimmungAenderungStundenanzahl, EmawSendTypes.AsAZustimmungMeldungBegleitungsstunden,EmawSendTypes.AsAAenderungStundenFoerderdauer,
			EmawSendTypes.KooperationBetriebV2,
			EmawSendTypes.NachweisFörderzielbereich
		};

		/// <summary>
		/// AGH billing types need MaStream before sending is allowed.
		/// </summary>
		private static readonly EmawSendTypes[] AghAbrTypen = new EmawSendTypes[] { EmawSendTypes.AGHMonatsabrechnung,
			EmawSendTypes.AGHNeuMonatsabrechnung, EmawSendTypes.AGHKorrekturMonatsabrechnung, EmawSendTypes.AGHNeuKorrekturMonatsabrechnung };


		/// <summary>
		/// Ereignisse die als üblich einen Bezug zwingend haben - alle bisherigen Ereignisse
		/// </summary>
		private static readonly IEnumerable<EmawSendTypes> NeedBezug = new[]
		{
			EmawSendTypes.RueckmeldungKontakt,
			EmawSendTypes.AGHZusageTraeger,
			EmawSendTypes.AGHAbsageTraeger,
			EmawSendTypes.AGHMassnahmebericht,
			EmawSendTypes.AblehnungAufstockungPlatzkapazitaet,

			EmawSendTypes.AsAZustimmungAenderungStundenanzahl,EmawSendTypes.AsAAblehnungAenderungStundenanzahl,EmawSendTypes.AsAZustimmungMeldungBegleitungsstunden,EmawSendTypes.AsAAblehnungMeldungBegleitungsstunden
		};

		/// <summary>
		/// Ereignisse die als zwingend einen EreignisTyp als Bezug haben
		/// </summary>
		private static readonly IEnumerable<EmawSendTypes> NeedBezugEreignisTyp = new[]
		{
			EmawSendTypes.AblehnungAufstockungPlatzkapazitaet,
			EmawSendTypes.AsAZustimmungAenderungStundenanzahl,
			EmawSendTypes.AsAAblehnungAenderungStundenanzahl, EmawSendTypes.AsAZustimmungMeldungBegleitungsstunden,
			EmawSendTypes.AsAAblehnungMeldungBegleitungsstunden
		};

		public bool IsKorrektur
		{
			get { return _IsKorrektur; }
			set { _IsKorrektur = value; }
		}

		/// <summary>
		/// Laufzeit-Referenz auf das korrigiert zu versendende Ereignis (alternativ via <see cref="EreignisID"/> möglich)
		/// </summary>
		public EreignisTyp KorrekturEreignis { get; set; }

		/// <summary>
		/// EreignisArt String zum zugrundeliegenden Ereignis
		/// </summary>
		public String KorrekturEreignisArt { get; set; }

		public Guid? EreignisID { get; set; }

		#endregion

		/// <summary>
		/// Queued on the dispatcher and not run synchronously; callers must not expect EmawProvider
		/// to hold EmawTyp when this returns.
		/// </summary>
		private void UpdateEmawBinding()
		{
			Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				EmawProvider.ObjectInstance = null;
				// The nested dispatch resets the provider to null first and sets EmawTyp at Loaded
				// priority, so bindings see a real change even when the same instance is assigned
				// again.
				Application.Current.Dispatcher.BeginInvoke(new Func<object>(() =>
				{
					return EmawProvider.ObjectInstance = EmawTyp;
				}), DispatcherPriority.Loaded);
			}), DispatcherPriority.Normal);
		}

		/// <summary>
		/// Disposes both document libraries if they were created and clears the fields, so later
		/// access to Library or BerichtLibrary creates new instances.
		/// </summary>
		public void ResetLibraries()
		{
			_Library?.Dispose();
			_BerichtLibrary?.Dispose();

			_Library = _BerichtLibrary = null;
		}
	}
}
