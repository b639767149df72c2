/*
 * After a print run in export mode, the exported stream is stored as a PDF in an online document
 * library. A report record and an assessment record are then created for the selected
 * Zielvereinbarung and saved to the database together. Both take their values from
 * LuvConfigObject, which SaveLuvConfigSettings also copies into a Zielvereinbarung's LuV settings.
 * Text editors load their row when they gain focus and save it when they lose focus. Dialog
 * callbacks are forwarded to the page's parameterless handlers of the same name.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using seltania.controlsWPF;
using Priletra.ai.Desktop.ViewModels;
using Priletra.connect.core.ExtendedMailApi;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.Controls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Images;
using Priletra.life.Infrastructure;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.ViewModels;
using Priletra.life.Resources;
using Raldero.Components.Editors;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.Reporting.Models;
using Priletra.life.Printing;
using Priletra.life.Reporting;
using Priletra.life.Reporting.Services;
using Priletra.life.Types;

namespace Priletra.life.Ziele {
	/// <summary>
	/// Interaktionslogik für ZieleKompetenzenPage.xaml
	/// </summary>
	public partial class ZieleKompetenzenPage : BasePage {
		#region Members


		#region Routed Commands

		/// <summary>
		/// Each name string holds three pipe-separated parts: an identifier, a caption and a
		/// description. The owner type for each of these is ZielvereinbarungListBox.
		/// </summary>
		public static RoutedCommand AddZVCommand = new RoutedCommand("Zielvereinbarung_ADD|Zielvereinbarung hinzufügen|fügt eine neue Zielvereinbarung in diesem Programmbereich hinzu", typeof(ZielvereinbarungListBox));
		public static RoutedCommand ChangeZVCommand = new RoutedCommand("Zielvereinbarung_CHANGE|Typ der Zielvereinbarung ändern|Ermöglicht es, den Typ einer Zielvereinbarung (Start, Verlauf, Abschluss) zu ändern.", typeof(ZielvereinbarungListBox));
		public static RoutedCommand AddAZVCommand = new RoutedCommand("Abschluss_ADD|Abschlusseinschätzung hinzufügen|fügt eine Abschlusseinschätzung in diesem Programmbereich hinzu", typeof(ZielvereinbarungListBox));
		public static RoutedCommand GetFeinzielCommand = new RoutedCommand("Aufgaben_GET|Aufgaben aus Feinziel übernehmen|Übernimmt die Aufgaben aus Feinzielen in die aktuelle Zielvereinbarung.", typeof(ZielvereinbarungListBox));
		public static RoutedCommand GetGesamteinschätzungCommand = new RoutedCommand("StaerkenSchwaechen_GET|Gesamteinschätzung aus Stärken-/Schwächenanalyse übernehmen|Übernimmt Gesamteinschätzung aus einer Stärken-/Schwächenanalyse in die aktuelle Zielvereinbarung", typeof(ZielvereinbarungListBox));
		/// <summary>
		/// These three commands are created without a name or owner type, unlike the described
		/// commands around them.
		/// </summary>
		public static RoutedCommand LinkToBerichteCommand = new RoutedCommand();
		public static RoutedCommand ShowAufgabenOhneKompetenzCommand = new RoutedCommand();
		public static RoutedCommand PrintAllZVCommand = new RoutedCommand();
		public static RoutedCommand GenerateLuVCommand = new RoutedCommand("LUV_CREATE|Leistungs- und Verhaltensbeurteilung (LuV) erstellen|erstellt eine Leistungs- und Verhaltensbeurteilung aus der Zielvereinbarung", typeof(ZielvereinbarungListBox));
		public static RoutedCommand DeleteZVCommand = new RoutedCommand("Zielvereinbarung_DEL|Zielvereinbarung löschen|löscht eine Zielvereinbarung in diesem Programmbereich", typeof(ZielvereinbarungListBox));

		#endregion

		/// <summary>
		/// Matches one line break of any common form: CRLF, a lone CR or a lone LF.
		/// </summary>
		internal static Regex NewLineRegEx = new Regex(@"(\r\n?|\n)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
		/// <summary>
		/// Defaults to false, so a page starts outside manual mode until the property is set.
		/// </summary>
		public static readonly DependencyProperty IsInManualModeProperty = DependencyProperty.Register(nameof(IsInManualMode), typeof(bool), typeof(ZieleKompetenzenPage), new PropertyMetadata(false));

		#endregion


		#region Private Methods


		#region Event Handlers

		/// <summary>
		/// Does nothing unless zv, its LuvSettings and their Settings are all present;
		/// LuvConfigObject itself is read without a null check. The settings are persisted by the
		/// Save call at the end.
		/// </summary>
		private void SaveLuvConfigSettings(Zielvereinbarung zv) {
			if(zv?.LuvSettings?.Settings != null) {
				if(LuvConfigObject.LuV != null) {
					// The ID is extracted from the anonymous-type object held in LuV. If no LuV is
					// chosen, the ID is cleared but the LuV date is still copied.
					zv.LuvSettings.Settings.LuVID = MainModule.GetIdFromAnonymousType(LuvConfigObject.LuV);
					zv.LuvSettings.Settings.LuVDatum = LuvConfigObject.LuvDatum;
				}
				else {
					zv.LuvSettings.Settings.LuVID = null;
					zv.LuvSettings.Settings.LuVDatum = LuvConfigObject.LuvDatum;
				}

				zv.LuvSettings.Settings.IsDiscussedWithTn = LuvConfigObject.IsDiscussedWithTn;
				zv.LuvSettings.Settings.IsDiscussedWithTnDate = LuvConfigObject.IsDiscussedWithTnDate;
				zv.LuvSettings.Settings.IsSignedFromTn = LuvConfigObject.IsSignedFromTn;
				zv.LuvSettings.Settings.IsSignedFromTnDate = LuvConfigObject.IsSignedFromTnDate;
				zv.LuvSettings.Settings.IsIssuedToTn = LuvConfigObject.IsIssuedToTn;
				// The issue date from the config is stored under the field named TnDatum.
				zv.LuvSettings.Settings.TnDatum = LuvConfigObject.IsIssuedToTnDate;
				zv.LuvSettings.Settings.Ausstellungsdatum = LuvConfigObject.Ausstellungsdatum;
				zv.LuvSettings.Settings.Anlass = LuvConfigObject.Anlass;
				zv.LuvSettings.Settings.SonstigerAnlass = LuvConfigObject.SonstigerAnlass;
				zv.LuvSettings.Settings.Entscheidungsvorschlag = LuvConfigObject.Entscheidungsvorschlag;
				// The shipping-method enum is stored as its integer value.
				zv.LuvSettings.Settings.Versandart = (int)LuvConfigObject.Versandart;
				zv.LuvSettings.Settings.EinschätzungFörderbedarfShowMode = LuvConfigObject.EinschätzungFörderbedarfShowMode;
				zv.LuvSettings.Save();
			}
		}
		
		/// <summary>
		/// Creates a report only for a successful export with a config object and a selected
		/// Zielvereinbarung. ClearBusy runs on every path, including when nothing is exported.
		/// </summary>
		public override void AfterPrintExecute(object sender, AfterPrintEventArgs e) {
			if(this.IsExport && this.LuvConfigObject != null) {
				// A null e counts as failed, because HasException falls back to true.
				if(!(e?.HasException ?? true) && this.PageViewModel?.SelectedZv != null) {
					// The export flag is reset before the report is created, so a later ordinary
					// print is not treated as an export. On a read-only page the flag is still
					// cleared, but no report is written.
					this.IsExport = false;
					if(!IsReadOnly) {
						var zv = this.PageViewModel.SelectedZv;
						this.CreateBeurteilung(e.ExportStream, zv);
					}
				}
			}
			PageViewModel?.ClearBusy();
		}

		/// <summary>
		/// Shows a splash screen and stores the PDF. It fills a Berichte entity and a Beurteilungen
		/// entity, saves both with one SaveChanges call, marks BerichtePage for reload, then offers
		/// to open the reports area.
		/// </summary>
		void CreateBeurteilung(Stream stream, Zielvereinbarung zv)
		{
			MainModule.ActivateSplashScreen("Neuer Bericht wird abgelegt...", true, true, SplashScreenPosition.CenterPage);
			
			// The library is built on the first call and reused on later ones.
			if (Libary == null) {
				this.Libary = new OnlineDokumentenBibliothek("Berichtelib_ZK", MainModule.DbConnectionString,
					"[intern] Berichte_(Berichte)",
					InterneBibliotheksarten.Berichte);

			}		

			var emaw218 = new data.EntityClasses.Beurteilungen();
			var vm = new BeurteilungViewModel(emaw218);
			// A Versandart of Ausdruck gives the Beurteilung type; any other shipping method gives
			// BeurteilungEmaw. Bemerkungen joins whichever parts are non-blank. For example,
			// Anlass "A" and Entscheidungsvorschlag "B" give "Anlass: A", a newline, then
			// "Entscheidungsvorschlag: B". If both are blank, the result is empty. Datum falls
			// back to today's date when no issue date is set.
			var bericht = new data.EntityClasses.Berichte{Art = this.LuvConfigObject.Versandart == LuvVersandarten.Ausdruck ? (int) Berichtsarten.Beurteilung : (int) Berichtsarten.BeurteilungEmaw, 
				Bezeichnung = "Leistungs- und Verhaltensbeurteilung",					
				Bemerkungen = $"{(!string.IsNullOrWhiteSpace(this.LuvConfigObject.Anlass)? "Anlass: " + this.LuvConfigObject.Anlass + Environment.NewLine : string.Empty)}{(!string.IsNullOrWhiteSpace(this.LuvConfigObject.Entscheidungsvorschlag) ? "Entscheidungsvorschlag: " + this.LuvConfigObject.Entscheidungsvorschlag : string.Empty)}", Status = (int)Berichtsstatus.angelegt, Datum = LuvConfigObject.Ausstellungsdatum??DateTime.Now.Date
			};

			// The file is placed in the library root as "Leistungs- und
			// Verhaltensbeurteilung.pdf". The ID of the created file links the report to the
			// document and is also passed to the view model below.
			bericht.DokumentID = this.Libary.CreateFile(stream,this.Libary.DirectoryRootTreeNode,$"{bericht.Bezeichnung}{'.'}pdf").File.ID;
			bericht.Gültigkeitszeitraum = this.LuvConfigObject.Zeitraum;
			bericht.TeilnahmeverlaufID = zv.TeilnahmeverlaufId;		


			
			// LuvTyp Start maps to StartLuV and Ende maps to AbschlussLuV; every other type
			// becomes VerlaufsLuV.
			vm.Anlass = zv.LuvTyp == LuvTypen.Start? AnlassTyp.StartLuV :
				zv.LuvTyp == LuvTypen.Ende? AnlassTyp.AbschlussLuV : AnlassTyp.VerlaufsLuV;

			
			vm.Ausgehändigt = LuvConfigObject.IsIssuedToTn;
			vm.AusgehändigtAm = LuvConfigObject.IsIssuedToTnDate;
			vm.DatumVorgängerLuV = LuvConfigObject.LuvDatum;
			vm.DokumentId = bericht.DokumentID; 
			vm.Entscheidungsvorschlag = LuvConfigObject.Entscheidungsvorschlag;
			vm.Gültigkeitszeitraum = LuvConfigObject.Zeitraum;
			vm.SonstigerAnlass = LuvConfigObject.SonstigerAnlass;
			// A new assessment always starts in the Beantragt status.
			vm.Status = LuVStatus.Beantragt;
			vm.Versandart = LuvConfigObject.Versandart;
			vm.ZielvereinbarungId = zv.ID;
			vm.Properties.IsDiscussedWithTn = LuvConfigObject.IsDiscussedWithTn;
			vm.Properties.IsDiscussedWithTnDate = LuvConfigObject.IsDiscussedWithTnDate;
			vm.Properties.IsSignedFromTn = LuvConfigObject.IsSignedFromTn;
			vm.Properties.IsSignedFromTnDate = LuvConfigObject.IsSignedFromTnDate;
			vm.Properties.IsIssuedToTn = LuvConfigObject.IsIssuedToTn;
			vm.Properties.IsIssuedToTnDate = LuvConfigObject.IsIssuedToTnDate;
			
			// Copies the view-model values into the entity, so all assignments above must be made
			// before this call.
			vm.WriteValues(emaw218);

			db.Berichte.Add(bericht);
			
			db.Beurteilungen.Add(emaw218);
			
			// The report ID is logged only after this save, so the log shows the ID the record
			// holds once it has been saved.
			db.SaveChanges();

			Log.Info($"Bericht mit ID: {bericht.ID} angelegt");

			MustReload(typeof(BerichtePage));

			MainModule.DeactivateSplashScreen();
			// No is the default result; only the "Berichte öffnen" button (Yes) navigates to the
			// reports area.
			var result = Msg.Show("Ziele & Kompetenzen", "Berichtserstellung abgeschlossen",
				$"Der angeforderte Bericht wurde erstellt und gespeichert.<br/><br/>Sie finden ihn im Programmbereich QUALIFIZIERUNG{'→'}Berichte unter dem Namen<br/><br/><b>{bericht.Bezeichnung}</b>",
				new MsgCustomButtons(MsgButtons.YesNo, "Berichte öffnen", "Ok"), MsgIcons.Information, MsgResult.No);
			if(result == MsgResult.Yes)
				MainCommands.BerichteCommand.Execute(null);
		}

		/// <summary>
		/// Loading on focus and saving on lost focus (below) make each row's editing start and end
		/// with a data round trip.
		/// </summary>
		private void TextEditor_OnGotFocus(object Sender, RoutedEventArgs E)
		{

			if(Sender is FrameworkElement element && element.DataContext is ZvRowBase row)
				row.LoadAsync();
		}

		private void TextEditor_OnLostFocus(object Sender, RoutedEventArgs E) {
			if(Sender is FrameworkElement element && element.DataContext is ZvRowBase row)
				row.SaveAsync();
		}

		/// <summary>
		/// Adapts the dialog callback signature to the page's parameterless handler; the other
		/// dialog handlers below do the same.
		/// </summary>
		private void CloseKompetenz(object sender, EditDialogWindow e) {
			this.CloseKompetenz();
		}

		private void ConflictOk(object sender, EditDialogWindow e)
		{
			this.ConflictOk();
		}

		private void ConflictCancel(object sender, EditDialogWindow e)
		{
			this.ConflictCancel();
		}


		private void StärkenSchwächenÜbernahmeWindowOk(object sender, EditDialogWindow e)
		{
			this.StärkenSchwächenÜbernahmeWindowOk();
		}

		private void StärkenSchwächenÜbernahmeWindowCancel(object sender, EditDialogWindow e)
		{
			this.StärkenSchwächenÜbernahmeWindowCancel();
		}

		#endregion

		/// <summary>
		/// Holds one day entry: its name, validity period, place, day number and time of day.
		/// </summary>
		private class LoadUtag {
			internal string Bezeichnung;
			internal ZeitraumType Gültig;
			internal string Ort;
			internal int Tag;
			internal UnterrichtszeitType Tageszeit;
		}


		#endregion

	}
}
