/*
 * Adds the routed-command handlers that let an inbox page send an EMAW correction or answer for an
 * event, plus a check that matches event kinds to entity types. Each Executed handler takes the
 * event from ViewModel.SelectedEreignis when IsNewPageType is set, and otherwise from the
 * DataContext of the element that raised the command. It wraps the event in emawMessageData with
 * the page's db, opens a wizard, and on a confirmed dialog shows a message and calls RefreshData.
 * The shared IsProcessing flag is set while an Executed handler runs, and both CanExecute handlers
 * return false while it is set.
 */
#nullable enable
using DevExpress.Mvvm.CodeGenerators;
using DevExpress.Mvvm.Native;
using Raldero.Components.Dialogs;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using static Priletra.life.Resources.Strings;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Strings = Priletra.life.Resources.Strings;

namespace Priletra.life
{
	/// <summary>
	/// Basis-Seite für alle Seiten, die Daten aus der "Inbox" (Postfach) anzeigen und bearbeiten können.
	/// </summary>
	public abstract partial class PostfachPageBase : BasePage
	{
		#region Commands

		/// <summary>
		/// EMAW-Vorgang "Korrektur" der gewählten Meldung senden.
		/// </summary>
		internal void KorrekturCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Set first so both commands are disabled while the wizard is open; the finally block
			// clears it even if building the data or the dialog throws.
			IsProcessing = true;

			try
			{
				// In the older page type, the cast needs an EmawEreignis as DataContext;
				// KorrekturCommandCanExecute only enables the command when that pattern matches.
				IEmawData data = new emawMessageData((IsNewPageType ? ViewModel.SelectedEreignis : (EmawEreignis)((FrameworkElement)e.OriginalSource).DataContext).Data, EmawLibrary) { db = db }.getEmawData();

				// If SendKorrektur returns null, no dialog is shown and nothing is reloaded.
				var wizard = SendKorrektur(data.GetTn(db), data);

				// Only a wizard confirmed with true leads to the success message and reload; a
				// cancelled dialog changes nothing.
				if (wizard != null && wizard.ShowDialog(false) == true)
				{
					Msg.ShowThread("EMAW-Nachricht versenden", Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails);
					RefreshData(null, true);
				}
			}
			finally
			{
				IsProcessing = false;
			}
		}
		/// <summary>
		/// Prüfen, ob die Command <see cref="KorrekturCommandExecuted(object, ExecutedRoutedEventArgs)"/> ausgeführt werden kann.
		/// </summary>
		internal void KorrekturCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			var viewModel = ViewModel;
			
			// A correction is blocked once any event referring to this EreignisID has kind
			// "Korrektur" and either keeps its technical data or has a status in Fixstatus; a
			// correction with deleted data and another status does not block.
			if (IsNewPageType)
			{
				e.CanExecute = !IsProcessing && viewModel != null
					&& viewModel.SelectedEreignis != null // Korrektur muss auch für eine gültige Antwort ausgeführt werden können
					&& !viewModel.SelectedEreignis.DeniedSend // Aktion wurde erlaubt
					&& KorrekturAllowedStatus.Contains((int)viewModel.SelectedEreignis.EreignisStatus)
					&& viewModel.SelectedEreignis.Data != null && KorrekturTypes.Contains(viewModel.SelectedEreignis.Data.EreignisArt)
					// Wurde eine Korrektur des Ereignisses bereits bediehnt?
					&& !viewModel.GetEreignisseByBezugId(viewModel.SelectedEreignis.Data.EreignisID)
						.Any(x => x.EreignisArt == "Korrektur" && (!x.TechDatenGeloescht || Fixstatus.Contains(x.Status)))
					;
			}
			else
			{
				if (e.OriginalSource is FrameworkElement fe && fe.DataContext is EmawEreignis ereignis)
				{
					// The older page type requires Status exactly 13 instead of the
					// KorrekturAllowedStatus list, but uses the same duplicate rule.
					e.CanExecute = !IsProcessing && viewModel != null
						&& ereignis.DeniedSend == false // Aktion wurde erlaubt
						&& ereignis.Status == 13
						&& ereignis.Data != null && KorrekturTypes.Contains(ereignis.Data.EreignisArt)
						// Wurde eine Korrektur des Ereignisses bereits bediehnt?
						&& !viewModel.GetEreignisseByBezugId(ereignis.Data.EreignisID)
							.Any(x => x.EreignisArt == "Korrektur" && (!x.TechDatenGeloescht || Fixstatus.Contains(x.Status)))
						;
				}
				else
				{
					// Without an EmawEreignis behind the source element the command stays
					// disabled.
					e.CanExecute = false;
				}
			}
		}
		/// <summary>
		/// EMAW-Vorgang "Antwort" aauf die gewählte Meldung senden.
		/// </summary>
		internal void AnswerCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// For a received "Mitteilung", DoEntryCommand runs before the answer wizard, and
			// before IsProcessing is set; SelectedEreignis is not null-checked here because
			// AnswerCommandCanExecute requires it.
			if (IsNewPageType && ViewModel.SelectedEreignis.EreignisStatus == EreignisState.Empfangen
				&& ViewModel.SelectedEreignis.EreignisArt == "Mitteilung")
			{
				DoEntryCommand.Execute(null, this);
			}

			IsProcessing = true;
			try
			{
				var ereignis = new emawMessageData((IsNewPageType ? ViewModel.SelectedEreignis : (EmawEreignis)((FrameworkElement)e.OriginalSource).DataContext).Data, EmawLibrary) { db = db };

				IEmawData data = ereignis.getEmawData() as IEmawData;
				EmawWizardWindow wizard = null;

				// Only these event kinds get a wizard; any other kind leaves wizard null, so the
				// handler just resets IsProcessing.
				switch (ereignis.Ereignis.EreignisArt)
				{
					case nameof(EreignisArtTyp.MitteilungBNF):
						// The reply points back to the received event, e.g. Message "Termin" with
						// EreignisID 42 gives anlass "AW: Termin" and bezugsid "42".
						MitteilungTyp mitteilung = new MitteilungTyp()
						{
							anlass = "AW: " + data.Message,
							bezugsid = data.EreignisID.ToString()
						};
						wizard = new EmawWizardWindow(data.GetTn(db), mitteilung, data.EreignisID);
						break;
					case nameof(EreignisArtTyp.RueckmeldungBNF):
					case nameof(EreignisArtTyp.FragebogenESF):
						// Both kinds are answered with the RueckmeldungKontakt send type, linked
						// to the original EreignisID.
						wizard = new EmawWizardWindow(data.GetTn(db), EmawSendTypes.RueckmeldungKontakt, null, data.EreignisID);
						break;
				}

				if (wizard != null && wizard.ShowDialog(false) == true)
				{
					Msg.ShowThread("EMAW-Nachricht versenden", Strings.NachrichtErfolgreichErstellt, Strings.NachrichtErfolgreichErstelltDetails);
					RefreshData(null, true);
				}
			}
			finally
			{
				IsProcessing = false;
			}
		}
		/// <summary>
		/// Prüfen, ob die Command <see cref="AnswerCommandExecuted(object, ExecutedRoutedEventArgs)"/> ausgeführt werden kann.
		/// </summary>
		internal void AnswerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// e.Parameter selects the mode: true enables only when an event referring to this one
			// already exists, and false or null enables only when none exists
			// (Convert.ToBoolean(null) is false). Allowed statuses differ by page type: 0, 1 or 2
			// for the new type, and 1 or 2 for the old one, where the boxed ints still match
			// through Equals.
			e.CanExecute = !IsProcessing && ViewModel != null
				&& ((IsNewPageType)
					? ViewModel.SelectedEreignis != null
						&& ViewModel.SelectedEreignis.DeniedAnswer == false // Aktion wurde erlaubt
						&& new int[] { 0, 1, 2 }.Contains((int)ViewModel.SelectedEreignis.EreignisStatus)
						&& AnswerTypes.Contains(ViewModel.SelectedEreignis.EreignisArt)
						// Command-Parameter true: Wurde eine Antwort auf das Ereignis bereits bediehnt?
						&& ((Convert.ToBoolean(e.Parameter) != false) ? ViewModel.GetEreignisByBezugId(ViewModel.SelectedEreignis.Data.EreignisID) != null
						// Command-Parameter false: Wurde NCCHT eine Antwort auf das Ereignis bediehnt?
							: ViewModel.GetEreignisByBezugId(ViewModel.SelectedEreignis.Data.EreignisID) == null)
					: e.OriginalSource is FrameworkElement fe && fe.DataContext is EmawEreignis ereignis
						&& ereignis.DeniedAnswer == false // Aktion wurde erlaubt
						&& new object[] { 1, 2 }.Contains((int)ereignis.EreignisStatus)
						&& ereignis.Data != null && AnswerTypes.Contains(ereignis.Data.EreignisArt)
						// Command-Parameter true: Wurde eine Antwort auf das Ereignis bereits bediehnt?
						&& ((Convert.ToBoolean(e.Parameter) != false) ? ViewModel.GetEreignisByBezugId(ereignis.Data.EreignisID) != null
						// Command-Parameter false: Wurde NCCHT eine Antwort auf das Ereignis bediehnt?
							: ViewModel.GetEreignisByBezugId(ereignis.Data.EreignisID) == null)
					);
		}
		#endregion

		#region > Prüfung EMAW <

		/// <summary>
		/// Looks up the payload type of EreignisArt in EmawNamenDictionary (Item3) and tests it
		/// against a fixed set per entity type. For example, for AghAbrechnungen, a kind mapped to
		/// AGHMonatsabrechnungTyp returns true.
		/// </summary>
		private bool EreignisIsEntityRelevant<TEntity>(string EreignisArt)
			where TEntity : CommonEntityBase
		{
			Type[] types;

			#region TeilnehmerEmawDaten

			if (typeof(TEntity) == typeof(TeilnehmerEmawDaten))
			{
				types =
				[
					// RegFix
					typeof(RueckmeldungKontaktTyp),
					typeof(FragebogenESFTyp),

					// InbetriebnahmeFix
					typeof(EintrittTyp),				// Anmeldung AGH
					typeof(AGHBestaetigungTyp),			// Bestätigung AGH
					typeof(AGHAblehnungTyp),			// Ablehnung AGH
					typeof(AGHNichtantrittVonTraegerTyp),
					typeof(AGHZusageTraegerTyp),
					typeof(AGHAbsageTraegerTyp),
					typeof(NichtantrittTyp),			// Nichtteilnahme ASA
					typeof(AustrittBVBTyp),				// Teilnahme beendet
					typeof(AustrittBNFTyp),
					typeof(AGHAustrittVorzeitigVonTraegerTyp),
					typeof(AustrittTyp),				// Austritt
				];

				// Any kind that Helper.IsAnmeldung accepts counts at once, and the dictionary is
				// only consulted when it does not.
				return (Priletra.emaw.Core.Helper.IsAnmeldung(EreignisArt, true)
					|| types.Contains(Priletra.emaw.Core.Strings.EmawNamenDictionary[EreignisArt].Item3));
			}

			#endregion
			#region AghBerichte

			if (typeof(TEntity) == typeof(AghBerichte))
			{
				return Priletra.emaw.Core.Strings.EmawNamenDictionary[EreignisArt].Item3 == typeof(AGHMassnahmeberichtTyp);
			}

			#endregion
			#region AghAbrechnungen

			if (typeof(TEntity) == typeof(AghAbrechnungen))
			{
				types =
				[
					typeof(AGHNeuMonatsabrechnungTyp),
					typeof(AGHMonatsabrechnungTyp),
					typeof(AGHKorrekturMonatsabrechnungTyp),
					typeof(AGHNeuKorrekturMonatsabrechnungTyp),
				];

				return types.Contains(Priletra.emaw.Core.Strings.EmawNamenDictionary[EreignisArt].Item3);
			}

			#endregion
			#region AsaAbrechnungenTn

			if (typeof(TEntity) == typeof(AsaAbrechnungenTn))
			{
				return Priletra.emaw.Core.Strings.EmawNamenDictionary[EreignisArt].Item3 == typeof(AsABegleitungsstundenTyp);
			}

			#endregion
			#region Kontingente

			if (typeof(TEntity) == typeof(Kontingente))
			{
				// Both the refusal and the approval of a changed number of hours count for
				// Kontingente.
				return Priletra.emaw.Core.Strings.EmawNamenDictionary[EreignisArt].Item3 == typeof(AsAAblehnungAenderungStundenanzahlTyp)
					|| Priletra.emaw.Core.Strings.EmawNamenDictionary[EreignisArt].Item3 == typeof(AsAZustimmungAenderungStundenanzahlTyp);
			}

			#endregion

			// Entity types without a branch above are rejected rather than answered with false.
			throw new NotImplementedException($"Type {typeof(TEntity)} is not handled");
		}
		#endregion
	}
}
