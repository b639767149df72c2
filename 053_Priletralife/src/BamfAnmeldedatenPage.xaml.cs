/*
 * Shows and edits a participant's BAMF placement-test and course-registration data, lists the
 * participant's BAMF transactions with their messages, and sends new registrations or starts a
 * participant query. Loading runs on a background worker. The worker hands each part of the data
 * to LoadDataAsyncPartial under a numeric code, and that method puts it into the view model.
 * Sending starts from a menu command that first saves the page and then runs SendBamfMessageAsync
 * on a worker thread. The worker builds the request from the view model's Schuldaten, archives the
 * request and response XML in a document library, stores the transaction and its messages, and
 * updates the participant's file numbers. The completion callback on the UI thread reports errors,
 * or saves and reloads the page. Print collects report variables and navigation paths from the
 * same view model.
 */
using evrilix.Reporting;
using Priletra.life.data;

using DevExpress.Xpf.Core.Native;

using seltania.controlsWPF.ValueConverter;

using NLog;

using Priletra.life;
using Priletra.life.Content.Personen.SchuleBeruf;
using Priletra.life.data.EntityClasses;
using Priletra.life.Documents;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.IngeManager;
using Priletra.life.Notes;
using Priletra.life.Pages.Teilnehmer.BamfAnmeldedaten.ViewModels;
using Priletra.life.Printing;
using Priletra.life.Processes.ExportManager;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Priletra.life.Resources;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Priletra.life.Utilities;
using Priletra.life.Wizards;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Raldero.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.ValueTypeClasses;
using Raldero.bamf.inge.InputMessages;

using Raldero.Types.Enums;
using System.ComponentModel;
using Priletra.life.Utilities.Threading;
using Priletra.life.Infrastructure.Ioc;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für BamfAnmeldedatenPage.xaml
	/// </summary>
	public partial class BamfAnmeldedatenPage : BasePage
	{
		/// <summary>
		/// Set as the page's DataContext. LoadDataAsyncPartial fills it, and the send worker gets
		/// it as an argument and reads the registration data from it.
		/// </summary>
		private readonly BamfAnmeldedatenPageViewModel ViewModel;
		/// <summary>
		/// Course types that may not be recommended when writing proficiency is Zweitschriftlerner.
		/// The constructor fills it and the first-procedure validation in SendBamfMessageAsync
		/// checks against it.
		/// </summary>
		private readonly BamfKursarten[] KursartenNichtZweitschriftlerner;

		/// <summary>
		/// Returns Personal whatever the arguments are, just like the instance override below.
		/// </summary>
		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
			=> PageRightZuständigkeitart.Personal;

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
			=> PageRightZuständigkeitart.Personal;

		/// <summary>
		/// The title is fixed; the parameters are ignored.
		/// </summary>
		public static string getTitle(params object[] Params)
		{
			return "Einstufungstest und Anmeldedaten (BAMF)";
		}

		/// <summary>
		/// Both BAMF entries use the same routed command. Their "ANMELDUNG" and "AUSKUNFT" strings
		/// become the command parameter, and BamfMessageCommandExecuted compares against those
		/// exact strings.
		/// </summary>
		protected override void ActivateActionMenu()
		{
			AddMenuItem(CloseAndSaveActionMenu,
				"Speichern & schließen",
				Icons.Ok_Small,
				false,
				IconColors.Dark,
				IconColors.Gray,
				false);

			AddMenuItem(CancelActionMenu,
				"Abbrechen",
				Icons.Cancel_Small,
				false,
				IconColors.Red,
				IconColors.Gray,
				false);

			AddMenuItem(BamfMessageCommand,
				"ANMELDUNG",
				"BAMF-Kursteilnahme anmelden",
				Icons.AddNew_Small,
				true,
				IconColors.Green,
				IconColors.Gray,
				false);

			AddMenuItem(BamfMessageCommand,
				"AUSKUNFT",
				"BAMF-Teilnehmerauskunft einholen",
				Icons.AddNew_Small,
				false,
				IconColors.Green,
				IconColors.Gray,
				false);
		}

		/// <summary>
		/// The flag goes to SavePage without ref, so nothing done here changes the caller's
		/// variable.
		/// </summary>
		public void Save(ref bool cancled)
		{
			SavePage(cancled);
		}

		/// <summary>
		/// Row type for the printed message list: one transaction message together with the
		/// transaction's type text and creation date.
		/// </summary>
		private class extendedTransaktionenMeldungen
		{
			public TransaktionenMeldungen meldung { get; set; }
			public string Datentyp { get; set; }
			public DateTime Datum { get; set; }
		}

		/// <summary>
		/// The view model is created and set as DataContext before InitializeComponent, so the
		/// elements built from XAML already find it when their bindings are set up.
		/// </summary>
		public BamfAnmeldedatenPage()
		{
			ViewModel = new BamfAnmeldedatenPageViewModel();
			this.DataContext = ViewModel;

			KursartenNichtZweitschriftlerner = [
				BamfKursarten.PR0dl,
				BamfKursarten.PR1dl_0_9,
				BamfKursarten.PR2sl_5_14,
				BamfKursarten.PR2sl_14_482,
				BamfKursarten.PR4dl_H_30_272,
				BamfKursarten.PR7lg30,
				BamfKursarten.PR7ka30,
				BamfKursarten.PR7lg60,
				BamfKursarten.PT7_50,
				BamfKursarten.PR7ka60,
				BamfKursarten.PT7_KOMPAKT,
				BamfKursarten.PR7lg100,
				BamfKursarten.PR7ka100,
				BamfKursarten.PR7denQu,
				BamfKursarten.PR7MME
			];

			InitializeComponent();
			// OnConstructor ignores its argument and only sets the view model's Parent.
			OnConstructor(TnData?.Data);
			// The handler sits on the page root. Any text box inside the page that gets keyboard
			// focus therefore selects its whole text.
			StandardGotFocusHandling(this);
		}

		/// <summary>Ties the view model to this page, whose data context and save it uses.</summary>
		private void OnConstructor(object Data) => ViewModel.Parent = this;

		/// <summary>A text box that gets the keyboard focus selects its whole text.</summary>
		private static void StandardGotFocusHandling(UIElement Root)
			=> Root.AddHandler(Keyboard.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler((s, e) => (e.OriginalSource as System.Windows.Controls.TextBox)?.SelectAll()));

		#region "Bamf Del"

		/// <summary>
		/// Deletion only marks the transaction; the row stays in the database.
		/// </summary>
		public static RoutedCommand BamfDelCommand = new RoutedCommand("Bamf_DEL", typeof(BamfAnmeldedatenPage));

		/// <summary>
		/// Only after a Yes does it set the deleted flag, time and user acronym on the
		/// transaction's TechDaten, then save the page. LoadDataAsync skips such rows on the next
		/// load.
		/// </summary>
		private void BamfDelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var Meldung = (Transaktionen)e.Parameter;

			if (Msg.Show("Transaktion löschen", "Transaktion löschen", "Wollen Sie diese Transaktion wirklich löschen?", MsgButtons.YesNo, MsgIcons.Stop, MsgResult.No, null) == MsgResult.Yes)
			{
				TechDatenType td = Meldung.TechDaten;
				td.Geloescht = true;
				td.GeloeschtDatum = DateTime.Now;
				td.GeloeschtUser = MainModule.ActUser.Acronym;
				SavePage(false);
			}
		}

		/// <summary>
		/// Deletion is offered for every transaction.
		/// </summary>
		private void BamfDelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		#endregion

		#region "Bamf Refresh"

		/// <summary>
		/// Refresh sends the same registration again as a continuation of an asynchronous
		/// transaction.
		/// </summary>
		public static RoutedCommand BamfRefreshCommand = new RoutedCommand("Bamf_REFRESH", typeof(BamfAnmeldedatenPage));

		/// <summary>
		/// A Datentyp of 1 continues a first-procedure registration and 2 a repeat-procedure one;
		/// any other value does nothing. Passing true with the transaction makes the worker reuse
		/// that transaction instead of creating a new one.
		/// </summary>
		private void BamfRefreshCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			Transaktionen Transaction = (Transaktionen)e.Parameter;
			if (Transaction.Datentyp == 1)
			{
				SendErstanmeldung(true, (Transaktionen)e.Parameter);
			}
			else if (Transaction.Datentyp == 2)
			{
				SendWiederholungAnmeldung(true, (Transaktionen)e.Parameter);
			}
		}

		/// <summary>
		/// Enabled only while IstAsync is set. The message loop in SendBamfMessageAsync sets it on
		/// START_ASYNC and RUN_ASYNC and clears it on completion, error or NOT_FOUND.
		/// </summary>
		private void BamfRefreshCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			Transaktionen Transaction = (Transaktionen)e.Parameter;
			e.CanExecute = Transaction.IstAsync;
		}

		#endregion

		#region "Bamf Meldung"

		/// <summary>
		/// The command parameter is a string that selects registration or participant query.
		/// </summary>
		public static RoutedCommand BamfMessageCommand = new RoutedCommand("Bamf_ANMELDUNG", typeof(BamfAnmeldedatenPage));

		/// <summary>
		/// Nothing is sent if saving fails, so the worker always reads data that is already stored.
		/// </summary>
		private void BamfMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Die aktuelle Bamf-Meldung speichern
			if (SavePage(false))
			{
				if (e.Parameter.ToString() == "ANMELDUNG")
				{
					// A BamfVerfahren of 1 means the first procedure. Any other value sends a
					// repeat-procedure registration.
					if (this.ViewModel.Schulisch.BamfVerfahren == 1)
					{
						// A waived placement test needs an explicit confirmation. Answering No
						// stops before anything is sent.
						if (this.ViewModel.Schulisch.BamfTestVerzicht)
						{
							if (Msg.Show("BAMF-Schnittstelle", "Einstufungstest verzichtbar?", "Die Durchführung des Einstufungstests ist zwingende Voraussetzung für die Teilnahme am Sprachkurs. Daher ist das Merkmal \"Einstufungstest verzichtbar\" nur zu aktivieren, wenn wegen bereits vorliegender ausreichender deutscher Sprachkenntnisse die unmittelbare Teilnahme am Sprachtest und/oder die Teilnahme am Orientierungskurs bzw. am Test zum Orientierungskurs beabsichtigt ist.<br><br>Kann auf den Einstufungstest wirklich verzichtet werden?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, null) == MsgResult.No)
								return;
						};

						SendErstanmeldung(false, null);
					}
					else
						SendWiederholungAnmeldung(false, null);
				}
				else if (e.Parameter.ToString() == "AUSKUNFT")
				{
					// Aktenzeichen holen
					string AzNummer = MainModule.GetReferenzNr(RefNrArten.BAMF_Aktenzeichen, TnData);
					// The query takes the first non-empty file number in the order BAMF, ABH, TGS,
					// BVA. For example, a participant with no BAMF number but with an ABH number
					// is queried with the ABH number.
					if (String.IsNullOrEmpty(AzNummer))
					{
						// ABH Aktenzeichen holen
						AzNummer = MainModule.GetReferenzNr(RefNrArten.ABH_Aktenzeichen, TnData);
						if (String.IsNullOrEmpty(AzNummer))
						{
							// TGS Aktenzeichen holen
							AzNummer = MainModule.GetReferenzNr(RefNrArten.TGS_Aktenzeichen, TnData);
							if (String.IsNullOrEmpty(AzNummer))
							{
								// BVA Aktenzeichen holen
								AzNummer = MainModule.GetReferenzNr(RefNrArten.BVA_Aktenzeichen, TnData);
								if (String.IsNullOrEmpty(AzNummer))
								{
									// With no usable file number the user is told what to enter,
									// and no wizard opens.
									Msg.Show("Nachricht ans BAMF", "Benötigtes Aktenzeichen fehlt", "Beim Teilnehmer wurde kein verwendbares Aktenzeichen (von BAMF, BVA, ABH oder TGS) hinterlegt. Dies ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Teilnehmers und legen Sie eine Referenznummer an. Ändern Sie die Beschreibung des Feldes auf \"BAMF-Aktenzeichen\" (oder ABH, TGS, BVA). Sollten Sie ein Aktenzeichen von der ABH, BVA oder dem TGS verwenden, wird das BAMF-Aktenzeichen automatisch übernommen, sobald es vorliegt.<br />Danach können Sie die Nachricht noch einmal versenden.", MsgButtons.Ok, MsgIcons.Stop, MsgResult.Ok);
									return;
								}
							}
						}
					}
					// Tn Geburtsdatum holen
					if (TnData.Data.Geburtsdatum == null)
					{
						// A missing birth date stops the query here, before the cast below.
						Msg.Show("Nachricht ans BAMF", "Geburtsdatum fehlt", "Beim Teilnehmer wurde kein Geburtsdatum hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Teilnehmers und geben Sie das Geburtsdatum ein. Danach können Sie die Nachricht noch einmal versenden.", MsgButtons.Ok, MsgIcons.Stop, MsgResult.Ok);
						return;
					}
					// The birth date is read from the view model's participant, which
					// LoadDataAsync loaded for the same ID.
					DateTime Geburtsdatum = (DateTime)ViewModel.Teilnehmer.Geburtsdatum;

					// Wizard starten
					TeilnehmerAuskunftWizard Wizard = new TeilnehmerAuskunftWizard(TnData, AzNummer, Geburtsdatum, IsSpecificTn: true);
					// The wizard gets the file number found above and does the query itself. This
					// page does not save or reload afterwards.
					Wizard.ShowDialog(false);
				};
			}
		}

		/// <summary>
		/// Checks its arguments, shows the busy state, and hands the work to SendBamfMessageAsync
		/// on a worker thread. A refresh needs the original transaction, and the catch-all Alle
		/// value is not a procedure that can be sent.
		/// </summary>
		private void SendBamfMessage(BamfDatentypen Verfahren, bool IsRefreshAsync, Transaktionen OriginalTransaction)
		{
			if (IsRefreshAsync && OriginalTransaction == null)
			{
				throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
			}

			if (Verfahren == BamfDatentypen.Alle)
			{
				throw new ArgumentException("Parameter Verfahren can't be BamfDatentypen.Alle.");
			}

			// Every branch of the completion callback clears the busy state again.
			ViewModel.SetBusy("Tn-Anmeldung wird durchgeführt...");

			// The argument array is read by index in SendBamfMessageAsync, so its order must stay
			// the same in both places. The completion callback treats an Exception result as a
			// failure of the worker.
			ThreadHelper.BeginAsyncThenDispatcher(
			// Worker Threads
				(Func<object, object>)SendBamfMessageAsync,
			// MainThread Completed
				Result =>
				{
					ViewModel.ClearBusy();
					// An ArgumentException carries the validation text written for the user, and
					// it is shown unchanged. The log entry is written only if the dialog returns
					// Help.
					if (Result is ArgumentException eArgument)
					{
						if (Msg.Show(Strings.TopError, "BAMF-Anmeldung: Fehlerhafte Daten", eArgument.Message, MsgButtons.Ok, MsgIcons.Stop, MsgResult.Cancel, eArgument) == MsgResult.Help)
						{
							Log.Info("TnAnmeldung: Fehlerhafte Daten: " + eArgument.Message);
						}
					}
					else if (Result is BamfConnectionException eConnection)
					{
						// A connection error gets its own caption but is otherwise handled like a
						// data error.
						if (Msg.Show(Strings.TopError, "BAMF-Anmeldung: Fehlerhafte Serververbindung", eConnection.Message, MsgButtons.Ok, MsgIcons.Stop, MsgResult.Cancel, eConnection) == MsgResult.Help)
						{
							Log.Info("TnAnmeldung: Fehlerhafte Serververbindung: " + eConnection.Message);
						}
					}
					else if (Result is Exception eAny)
					{
						// Any other exception gets a general text about an unstable network or
						// server, with the exception attached for analysis.
						if (Msg.Show(Strings.TopError, "BAMF-Anmeldung: Fehler bei der Anmeldung", "Es ist ein Fehler bei der Anfrage aufgetreten.<br />Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist oder der Server des BAMF nicht korrekt antwortet.<br/><br/>Die Fehleranalyse gibt evtl. Aufschluss über die Fehlerursache.", MsgButtons.Ok, MsgIcons.Failure, MsgResult.Cancel, eAny) == MsgResult.Help)
						{
							Log.Info("TnAnmeldung: Anmeldung fehlgeschlagen: " + eAny.Message);
						}
					}
					else
					{
						// On success the page saves its own context, reloads transactions and
						// data, and lets IngeHelper evaluate the returned transaction data against
						// the procedure and Schuldaten.
						SaveData(false);
						RefreshData(null, true);
						IngeHelper.AnalyzeTransaction((Transaktionsdaten)Result, Verfahren, ViewModel.Schulisch);
					}
				},
			// Arguments
				new object[] { Verfahren, IsRefreshAsync, OriginalTransaction, TnData.ID, ViewModel }
			);
		}

		/// <summary>
		/// Runs on the worker thread with its own data context, separate from the page's db.
		/// Validation failures are thrown as ArgumentException with a user message. The order is:
		/// load and validate, build the request, store the transaction and request file, send,
		/// store the response and messages, and return the transaction data.
		/// </summary>
		private object SendBamfMessageAsync(object Parameter)
		{
			// The indices match the array built in SendBamfMessage: procedure, refresh flag,
			// original transaction, participant ID, view model.
			BamfDatentypen Verfahren = (BamfDatentypen)((object[])Parameter)[0];
			bool IsRefreshAsync = (bool)((object[])Parameter)[1];
			Transaktionen OriginalTransaction = (Transaktionen)((object[])Parameter)[2];
			int TnID = Convert.ToInt32(((object[])Parameter)[3]);
			BamfAnmeldedatenPageViewModel ActTnAusbildung = (BamfAnmeldedatenPageViewModel)((object[])Parameter)[4];

			// The context is disposed at the end of the method. Every entity saved below belongs
			// to it.
			using var DB = ConnectionManager.NewDataContext();
			// Tn holen
			Teilnehmer Tn = DB.Teilnehmer.Include(p => p.Referenznummern).Include(p => p.Staatsangehörigkeiten)
				.Single(y => y.ID == TnID);
			// Adresse holen
			PersonenAdressen HauptAdresse = DB.PersonenAdressen.Single(y => y.PersonID == TnID && y.TechDaten.Geloescht == false && y.IstHauptanschrift);
			// Single needs exactly one non-deleted correspondence address, like the main address
			// above. Otherwise it throws, and the throw ends in the general error dialog.
			PersonenAdressen KorrAdresse = DB.PersonenAdressen.Single(y => y.PersonID == TnID && y.TechDaten.Geloescht == false && y.IstKorrespondenzanschrift);
			// When one address is both main and correspondence address, null is passed on as the
			// correspondence address, so it is not given twice.
			if (HauptAdresse.ID == KorrAdresse.ID)
			{
				KorrAdresse = null;
			}

			// DeBeVUsers holen
			var BamfUserID = (MainModule.GetRightsManager()?.User?.UserId ?? MainModule.ActUser.UserId);
			if (BamfUserID != MainModule.ActUser.UserId)
			{
				Log.Info($"Benutze DeBeVDaten von anderem User: {BamfUserID}");
			}

			// The DeBeV entry of that user holds the BAMF login. If there is none, the user gets a
			// message instead of a failed connection.
			DeBeVUsers BamfUser = DB.DeBeVUsers.Where(x => x.UserID == BamfUserID).SingleOrDefault();
			if (BamfUser == null)
				throw new ArgumentException("Beim aktuellen Benutzer wurden keine Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.", "DeBeVDaten");

			// Both user name and password must be non-empty.
			if (string.IsNullOrEmpty(BamfUser.Username) | string.IsNullOrEmpty(BamfUser.Password))
				throw new ArgumentException("Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch Benutzername oder Kennwort nicht eingegeben. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.", "DeBeVDaten");
			string LogonName = BamfUser.Username;
			string LogonPwdDencrypted = string.Empty;
			try
			{
				// A failed decryption is wrapped in an ArgumentException, so the user sees a data
				// message with the inner exception attached.
				LogonPwdDencrypted = ValueConverter.EncryptedToDecryptedTextConverter.Instance.Convert(BamfUser.Password, null, null, null).ToString();
			}
			catch (Exception eError)
			{
				throw new ArgumentException("Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch konnte das Kennwort nicht entschlüsselt werden. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung erneut ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.", "Password", eError);
			}

			string TrägerKennung = string.Empty;
			string TeilnehmerKennung = string.Empty;
			string LogonTrägerKennung = string.Empty;
			// Only these two procedures get this far, because SendBamfMessage rejects Alle and the
			// message builder below throws for anything else.
			bool IsErsterVersuch = Verfahren == BamfDatentypen.AnmeldungErstverfahren;
			bool IsWieder = Verfahren == BamfDatentypen.AnmeldungWiederholverfahren;
			int? LernerOrt = null;

			// The current client's carrier ID is always required. It forms the Mandant value of
			// the transaction control, and it is the default carrier of the course.
			LogonTrägerKennung = MainModule.GetReferenzNr<Mandanten>(RefNrArten.BAMF_Traegerkennung, MainModule.ActMandant);
			if (string.IsNullOrEmpty(LogonTrägerKennung))
			{
				throw new ArgumentException("Beim Kursträger (der aktuelle Mandant) wurde keine Trägerkennung (Kennziffer BAMF) hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Mandanten und geben Sie in eines der 3 Referenznummernfelder die Trägerkennung ein. Ändern Sie die Beschreibung des Feldes auf \"Kennziffer BAMF\". Danach können Sie die Nachricht noch einmal versenden.", "Träger BamfKennung");
			}

			// The carrier stays the logon carrier unless a learning-place carrier is chosen for
			// the procedure being sent. For example, a repeat-procedure send with
			// BamfTrägerWiederholerverfahrenID set uses that contact's carrier ID, even if a
			// first-procedure carrier is also set.
			TrägerKennung = LogonTrägerKennung;
			if (IsErsterVersuch && ActTnAusbildung.Schulisch.BamfTrägerErstverfahrenID != null)
				LernerOrt = ActTnAusbildung.Schulisch.BamfTrägerErstverfahrenID;
			else if (IsWieder && ActTnAusbildung.Schulisch.BamfTrägerWiederholerverfahrenID != null)
				LernerOrt = ActTnAusbildung.Schulisch.BamfTrägerWiederholerverfahrenID;

			if (LernerOrt.HasValue)
			{
				// Lernträger
				Kontakte Lernträger = DB.Kontakte.Include(p => p.Referenznummern).FirstOrDefault(y => y.ID == LernerOrt);
				// A chosen carrier without a BAMF carrier ID stops the send; it does not fall back
				// to the logon carrier.
				TrägerKennung = MainModule.GetReferenzNr<Kontakte>(RefNrArten.BAMF_Traegerkennung, Lernträger);
				if (string.IsNullOrEmpty(TrägerKennung))
				{
					throw new ArgumentException($"Beim angegebenen Kursträger für das {(IsErsterVersuch ? "Erstverfahren" : "Wiederholerverfahren")} wurde keine Trägerkennung (Kennziffer BAMF) hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Trägers und geben Sie in eines der 3 Referenznummernfelder die Trägerkennung ein. Ändern Sie die Beschreibung des Feldes auf \"Kennziffer BAMF\". Danach können Sie die Nachricht noch einmal versenden.", "Träger BamfKennung");
				}
			}

			// The file number is taken in this order: the procedure-specific BAMF number (EV or
			// WV), the general BAMF number, then ABH, TGS and BVA. The first non-empty one is
			// used, so this order differs from the one used for the participant query.
			TeilnehmerKennung = MainModule.GetReferenzNr<Teilnehmer>(IsErsterVersuch ? RefNrArten.BAMF_Aktenzeichen_EV : RefNrArten.BAMF_Aktenzeichen_WV, Tn); // primär spezifische Kennungen
			if (String.IsNullOrEmpty(TeilnehmerKennung))
			{
				TeilnehmerKennung = MainModule.GetReferenzNr<Teilnehmer>(RefNrArten.BAMF_Aktenzeichen, Tn); // sekundär dedizierte BAMF-Kennung
				if (String.IsNullOrEmpty(TeilnehmerKennung))
				{
					TeilnehmerKennung = MainModule.GetReferenzNr<Teilnehmer>(RefNrArten.ABH_Aktenzeichen, Tn); // überflüssige ABH-Kennung
					if (String.IsNullOrEmpty(TeilnehmerKennung))
					{
						TeilnehmerKennung = MainModule.GetReferenzNr<Teilnehmer>(RefNrArten.TGS_Aktenzeichen, Tn); // überflüssige TGS-Kennung
						if (String.IsNullOrEmpty(TeilnehmerKennung))
						{
							TeilnehmerKennung = MainModule.GetReferenzNr<Teilnehmer>(RefNrArten.BVA_Aktenzeichen, Tn); // tertiär BVA-Kennung
							if (string.IsNullOrEmpty(TeilnehmerKennung))
							{
								throw new ArgumentException("Beim Tn wurde kein verwendbares Aktenzeichen (von BAMF, BVA, ABH oder TGS) hinterlegt. Dies ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Teilnehmers und legen Sie eine Referenznummer an. Ändern Sie die Beschreibung des Feldes auf \"BAMF-Aktenzeichen\" (oder ABH, TGS, BVA). Sollten Sie ein Aktenzeichen von der ABH, BVA oder dem TGS verwenden, wird das BAMF-Aktenzeichen automatisch übernommen, sobald es vorliegt.<br />Danach können Sie die Nachricht noch einmal versenden.", "Tn Referenznummer");
							}
						}
					}
				}
			}

			// Transaktionssteuerung erstellen
			Transaktionssteuerung ts = new()
			{
				Benutzer = LogonName,
				Mandant = "Traeger_" + LogonTrägerKennung,
				NurValidieren = App.ClientDbSettings.EnableBamfOnlyValidation,
				NurSynchron = App.ClientDbSettings.EnableBamfOnlySynchron || IsRefreshAsync
			};

			// Identifikation des Teilnehmers erstellen
			TeilnehmerIdentifikation teilnIdent = new()
			{
				Aktenzeichen = TeilnehmerKennung
			};
			// The birth date is sent as a short date string of the current culture. A missing date
			// throws through the ?? expression.
			teilnIdent.Geburtsdatum = ActTnAusbildung.Teilnehmer.Geburtsdatum?.ToShortDateString() ?? throw new ArgumentException("Beim Tn wurde kein Geburtsdatum hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Teilnehmers und geben Sie das Geburtsdatum ein. Danach können Sie die Nachricht noch einmal versenden.", "Geburtsdatum");

			// Personendaten erstellen
			Personendaten persDaten = null;
			// Personal data goes only with new registrations; a refresh continues an existing
			// transaction without them.
			if (!IsRefreshAsync)
			{
				persDaten = IngeHelper.CreatePersonendaten(Tn, HauptAdresse, KorrAdresse);
			}

			// A refresh always runs asynchronously and continues the original transaction by its
			// Kennung, whatever the client settings say.
			if (IsRefreshAsync)
			{
				ts.NurSynchron = false; // Async
				ts.FortzusetzendeTransaktion = OriginalTransaction.Kennung;
			}

			// Auswerten der eingestellten Version
			var VS = Raldero.bamf.inge.Version.GetVersion(App.ClientDbSettings.EnableBamfTestEnvironment, Verfahren == BamfDatentypen.AnmeldungErstverfahren ? typeof(AnmeldungBeimTrägerErstverfahren) : typeof(AnmeldungBeimTrägerWiederholerverfahren)).Version;

			// Create Input Message
			InputMessageBase Anmeldung;

			// Meldung erstellen
			if (Verfahren == BamfDatentypen.AnmeldungErstverfahren)
			{
				// Test environment flag and login go to the message itself, which also carries the
				// send method used below.
				AnmeldungBeimTrägerErstverfahren Ersterversuch = new AnmeldungBeimTrägerErstverfahren(
					App.ClientDbSettings.EnableBamfTestEnvironment,
					LogonName,
					LogonPwdDencrypted
				);
				Ersterversuch.Transaktionssteuerung = ts;
				Ersterversuch.teilnehmer = teilnIdent;
				Ersterversuch.teilnehmerdaten = persDaten;
				Ersterversuch.anmeldedaten = new TrägeranmeldungErstverfahren();

				TrägeranmeldungErstverfahren anmeldedaten = Ersterversuch.anmeldedaten;

				// Testdaten eintragen
				if (ActTnAusbildung.Schulisch.BamfAnmeldedatum.HasValue)
					anmeldedaten.anmeldedatum = ActTnAusbildung.Schulisch.BamfAnmeldedatum.Value;
				else
					throw new ArgumentException("Das Datum der Anmeldung des Tn beim Träger wurde nicht eingeben. Dieses ist jedoch unbedingt erforderlich. Geben Sie das Anmeldedatum im Programmbereich \"Einstufungstest/Kursanmeldung\" ein. Danach können Sie die Nachricht noch einmal versenden.", "BamfAnmeldedatum");

				// ISCED levels "1" and "10" need the number of school years, rounded to an
				// integer. Math.Round rounds to even by default, so 8.5 becomes 8 and 9.5 becomes
				// 10.
				if (ActTnAusbildung.Schulisch.AnzahlSchuljahre != null && (ActTnAusbildung.Schulisch.IscedLevel == "1" || ActTnAusbildung.Schulisch.IscedLevel == "10"))
				{
					anmeldedaten.anzahlSchuljahre = (int)Math.Round(ActTnAusbildung.Schulisch.AnzahlSchuljahre.Value);
					anmeldedaten.anzahlSchuljahreSpecified = true;
				}
				else if (ActTnAusbildung.Schulisch.IscedLevel == "1" || ActTnAusbildung.Schulisch.IscedLevel == "10") // ISCED Level in Access ist Text
				{
					throw new ArgumentException("Beim Tn wurde das ISCED-Level 1 eingestellt. Bei diesem Level sollte die Anzahl an Schuljahren eingegeben werden. Geben Sie den Anzahl im Programmbereich \"Einstufungstest/Kursanmeldung\" ein. Danach können Sie die Nachricht noch einmal versenden.", "AnzahlSchuljahre");
				}

				// An empty level and level "0" or "00" are both rejected before the level is
				// converted below.
				if (string.IsNullOrEmpty(ActTnAusbildung.Schulisch.IscedLevel))
				{
					throw new ArgumentException("Beim Tn wurde kein Bildungsstand hinterlegt. Dieser ist jedoch unbedingt erforderlich. Geben Sie den Bildungsstand im Programmbereich \"Einstufungstest/Kursanmeldung\" ein. Danach können Sie die Nachricht noch einmal versenden.");
				}
				else if (ActTnAusbildung.Schulisch.IscedLevel == "0" || ActTnAusbildung.Schulisch.IscedLevel == "00")
				{
					throw new ArgumentException("Beim Tn wurde der Bildungsstand mit dem ISCED-Level 0 versehen. Dieses Level darf beim BAMF jedoch nicht verwendet werden. Ändern Sie den Bildungsstand in ein anderes Level oder verwenden Sie Level 9 (keine Angabe). Korrigieren Sie den Bildungsstand im Programmbereich \"Einstufungstest/Kursanmeldung\". Danach können Sie die Nachricht noch einmal versenden.", "ISCEDLevel");
				}

				// From schema version 2.3 on, the level text is translated to the code from
				// GetBamfCode820; below it, the upper-cased text is sent as it is.
				var BildungsstandCodes820 = VS >= new System.Version("2.3");
				var ActISCEDLevel = IscedHelper.FromBamfLevelText(ActTnAusbildung.Schulisch.IscedLevel);

				// Registrations after the cut-off day must use the 2011 catalogue, those up to it
				// the 1997 one. The comparison includes the time, so a registration at midnight of
				// the cut-off day counts as before it.
				var Stichtag = new DateTime(2023, 4, 30);
				var IstNachStichtag = Stichtag < ActTnAusbildung.Schulisch.BamfAnmeldedatum.Value;
				// Both range checks depend on the order in which the Bildungsstand members are
				// declared.
				if (IstNachStichtag && ActISCEDLevel >= Bildungsstand.Alevel_1_Basisausbildung && ActISCEDLevel <= Bildungsstand.Alevel_1_LeichterArbeitsanforderungen)
				{
					throw new ArgumentException($"Beim Tn wurde der Bildungsstand nach dem ISCED Katalog von 1997 vergeben. Dies war nur für ein Anmeldedatum bis zum {Stichtag} zulässig. Verwenden Sie den Katalog von 2011. Korrigieren Sie den Bildungsstand im Programmbereich \"Einstufungstest/Kursanmeldung\". Danach können Sie die Nachricht noch einmal versenden.", "ISCEDLevel");
				}

				if (!IstNachStichtag && ActISCEDLevel >= Bildungsstand.Level_01_UadU && ActISCEDLevel <= Bildungsstand.Level_08_Forschung)
				{
					throw new ArgumentException($"Beim Tn wurde der Bildungsstand nach dem ISCED Katalog von 2011 vergeben. Dies ist erst ab dem Anmeldedatum {Stichtag.AddDays(1)} zulässig. Verwenden Sie den hier Katalog von 1997. Korrigieren Sie den Bildungsstand im Programmbereich \"Einstufungstest/Kursanmeldung\". Danach können Sie die Nachricht noch einmal versenden.", "ISCEDLevel");
				}

				anmeldedaten.bildungsstand = BildungsstandCodes820 ?
					IscedHelper.GetBamfCode820(ActTnAusbildung.Schulisch.IscedLevel?.ToUpper())
					: ActTnAusbildung.Schulisch.IscedLevel?.ToUpper();
				// Waiver and centralised-test flags are copied as they are. The waiver decides
				// whether test data are sent.
				anmeldedaten.einstufungstestVerzichtbar = ActTnAusbildung.Schulisch.BamfTestVerzicht;
				anmeldedaten.einstufungstestZentralisiert = ActTnAusbildung.Schulisch.BamfEinstufungstestZentralisiert;

				// Test data are required and sent only when the test is not waived.
				if (!anmeldedaten.einstufungstestVerzichtbar)
				{
					// fülle Einstuffungtest Daten
					anmeldedaten.einstufungstestdaten = new Einstufungstest();

					Einstufungstest einstufung = anmeldedaten.einstufungstestdaten;
					if (ActTnAusbildung.Schulisch.BamfKursart == null)
						throw new ArgumentException("Eine Empfehlung zur Teilnahme an einer bestimmten <b>Kursart fehlt</b>, obwohl der Einstufungstest nicht verzichtbar ist.<br /><br />Wählen Sie als Ergebnis des Tests die empfohlene Kursart aus. Danach können Sie die Nachricht noch einmal versenden.", "empfohleneKursart");
					// A Zweitschriftlerner may not be recommended any course type in
					// KursartenNichtZweitschriftlerner. The message shows the course type's
					// display name from its DisplayAttribute.
					if (ActTnAusbildung.Schulisch.Schreibkundigkeit == (int)Schreibkundigkeiten.Zweitschriftlerner && KursartenNichtZweitschriftlerner.Contains((BamfKursarten)ActTnAusbildung.Schulisch.BamfKursart))
						throw new ArgumentException($"Sie haben die Schreibkundigkeit des Tn mit \"Zweitschriftlerner\" eingestuft.<br/>Daher ist eine Empfehlung zur Teilnahme am <b>\"{((BamfKursarten)ActTnAusbildung.Schulisch.BamfKursart).GetAttribute<DisplayAttribute>().Name}\" nicht zugelassen</b>.<br /><br />Ändern Sie die \"Empfohlene Kursart\" oder korrigieren Sie die \"Schreibkundigkeit\". Danach können Sie die Nachricht noch einmal versenden.", "empfohleneKursart");
					if (ActTnAusbildung.Schulisch.BamfKursabschnitt == null)
						throw new ArgumentException("Eine Empfehlung zum <b>Beginn-Kursabschnitt fehlt</b>.<br /><br />Wählen Sie im Feld \"Beginn-Kursabschnitt\" aus, mit welchem Abschnitt der Tn den Kurs beginnen soll. Danach können Sie die Nachricht noch einmal versenden.", "empfohlenerKursabschnitt");

					// Course type and section are sent as the ToString text of the stored values.
					einstufung.empfohleneKursart = ActTnAusbildung.Schulisch.BamfKursart.ToString();
					einstufung.empfohlenerKursabschnitt = ActTnAusbildung.Schulisch.BamfKursabschnitt.ToString();

					if (ActTnAusbildung.Schulisch.BamfTestdatum.HasValue)
					{
						einstufung.testdatum = ActTnAusbildung.Schulisch.BamfTestdatum.Value;
						// Only the dates are compared, so a test on the day of registration is
						// accepted.
						if (einstufung.testdatum.Date < Ersterversuch.anmeldedaten.anmeldedatum.Date)
						{
							throw new ArgumentException("Das Datum der Durchführung des Einstufungstests liegt vor dem Datum der Anmeldung. Der Einstufungstest darf jedoch erst am Tag oder nach dem Tag der Anmeldung stattfinden. Korrigieren Sie die Datumsangaben. Danach können Sie die Nachricht noch einmal versenden.<br /><br />Sollte der Tests tatsächlich vor der Anmeldung beim Träger stattgefunden haben (z.B. zentralisierter Einstufungstest), wenden Sie sich an die zuständige Regionalstelle.", "Anmeldedatum");
						}
					}
					else
						throw new ArgumentException("Das Datum der Durchführung des Einstufungstests fehlt. Diese Angabe ist jedoch unbedingt erforderlich. Geben Sie das Testdatum ein. Danach können Sie die Nachricht noch einmal versenden.", "BamfTestdatum");

					einstufung.traeger = new KursträgerIdentifikation();
					// An external test must name its carrier, and that carrier's BAMF carrier ID
					// is sent. A test at the own site uses the course carrier ID worked out above.
					if (ActTnAusbildung.Schulisch.BamfTestExtern)
					{
						if (ActTnAusbildung.Schulisch.BamfTestTräger == null)
							throw new ArgumentException("Sie haben angegeben, dass der Einstufungstest bei einem anderen Träger durchgeführt wurde, jedoch den Kursträger nicht hinterlegt. Diese Angabe ist jedoch unbedingt erforderlich. Geben Sie den Kursträger an. Danach können Sie die Nachricht noch einmal versenden.", "BamfTestTräger");

						// Get Testkennung des Kurträger
						int Art = (int)RefNrArten.BAMF_Traegerkennung;
						// SingleOrDefault throws if the test carrier has more than one non-deleted
						// carrier ID. That ends in the general error dialog and not in the
						// missing-ID message.
						string Testträgerkennung = DB.Referenznummern
							.Where(a => a.Art.EnumID == Art & a.FirmaID == ActTnAusbildung.Schulisch.BamfTestTräger.ID == true & a.TechDaten.Geloescht == false)
							.Select(a => a.Wert)
							.SingleOrDefault();

						if (Testträgerkennung == null)
							throw new ArgumentException("Beim Kursträger des Einstufungstests wurde keine Trägerkennung (BAMF-Kennung) hinterlegt. Diese ist jedoch unbedingt erforderlich, wenn der Test extern durchgeführt wurde. Öffnen Sie die Stammdaten des Trägers im Adressbuch und legen Sie in eine Referenznummer an. Ändern Sie die Beschreibung dieses Feldes auf \"BAMF-Kennung\". Danach können Sie die Nachricht noch einmal versenden.", "Testträgerkennung");
						einstufung.traeger.kennung = Testträgerkennung;
					}
					else
					{
						einstufung.traeger.kennung = TrägerKennung;
					}
				}

				// Writing proficiency is required and sent as its integer value in text form.
				if (ActTnAusbildung.Schulisch.Schreibkundigkeit != null)
					anmeldedaten.schreibkundigkeit = ((int)ActTnAusbildung.Schulisch.Schreibkundigkeit).ToString();
				else
					throw new ArgumentException("Beim Tn wurde keine Schreibkundigkeit hinterlegt. Diese Angabe ist jedoch unbedingt erforderlich. Geben Sie die Schreibkundigkeit im Programmbereich \"Schule und Beruf\" ein. Danach können Sie die Nachricht noch einmal versenden.", "Schreibkundigkeit");

				// Child-care information is optional in the message. Leaving it empty is rejected
				// only from schema version 2.3 on.
				if (ActTnAusbildung.Schulisch.AngabeKibe != null)
				{
					anmeldedaten.angabeKiBeSpecified = true;
					anmeldedaten.angabeKiBe = (bool)ActTnAusbildung.Schulisch.AngabeKibe;
				}
				else
				{
					if (VS >= new System.Version("2.3"))
						throw new ArgumentException("In den Anmeldedaten fehlt die Aussage zur Kinderbeaufsichtigung. Diese Angabe ist jedoch unbedingt erforderlich. Geben Sie in den Anmeldedaten an, ob Kinderbeaufsichtigung erforderlich ist oder nicht.", "Angabe Kinderbeaufsichtigung");
				}

				// The restriction field is always marked as given. angabeEinschraenkung keeps its
				// default unless at least one weekday has time slots.
				anmeldedaten.angabeEinschraenkungSpecified = true;
				if (!string.IsNullOrEmpty(ActTnAusbildung.Schulisch.AngabeEinschränkung))
				{
					BamfEinschränkung einschr = BamfAnmeldedatenPageViewModel.GetEinschränkungen(ActTnAusbildung.Schulisch.AngabeEinschränkung);
					if (einschr.Any(x => x.Value.Any()))
					{
						// Each weekday with at least one time slot becomes one entry: the
						// weekday's integer as text plus one integer text per slot. A weekday with
						// two slots gives one entry with two codes. Weekdays without slots are
						// left out.
						anmeldedaten.teilnahmeEinschraenkung = einschr.Where(x => x.Value.Any()).Select(x => new TeilnahmeEinschränkung() { wochentag = ((int)x.Key).ToString(), zeitlicheEinschraenkung = x.Value.Select(y => ((int)y).ToString()).ToArray() }).ToArray();
						anmeldedaten.angabeEinschraenkung = anmeldedaten.teilnahmeEinschraenkung.Any();
					}
				}

				// Kursträger
				anmeldedaten.traeger = new KursträgerIdentifikation()
				{
					kennung = TrägerKennung
				};

				Anmeldung = Ersterversuch;
			}
			else if (Verfahren == BamfDatentypen.AnmeldungWiederholverfahren)
			{
				// The repeat procedure sends only registration date, child care, restrictions and
				// carrier. There are no test, education or writing data.
				AnmeldungBeimTrägerWiederholerverfahren Wiederholung = new AnmeldungBeimTrägerWiederholerverfahren(
					App.ClientDbSettings.EnableBamfTestEnvironment,
					LogonName,
					LogonPwdDencrypted
				);
				Wiederholung.Transaktionssteuerung = ts;
				Wiederholung.teilnehmer = teilnIdent;
				Wiederholung.teilnehmerdaten = persDaten;
				Wiederholung.anmeldedaten = new TrägeranmeldungWiederholerverfahren();

				TrägeranmeldungWiederholerverfahren anmeldedaten = Wiederholung.anmeldedaten;

				// Testdaten eintragen
				if (ActTnAusbildung.Schulisch.BamfAnmeldedatumWdh.HasValue)
					anmeldedaten.anmeldedatum = ActTnAusbildung.Schulisch.BamfAnmeldedatumWdh.Value;
				else
					throw new ArgumentException("Das Datum der Anmeldung des Tn beim Träger wurde nicht eingeben. Dieses ist jedoch unbedingt erforderlich. Geben Sie das Anmeldedatum im Programmbereich \"Einstufungstest/Kursanmeldung\" ein. Danach können Sie die Nachricht noch einmal versenden.", "BamfAnmeldedatumWdh");

				// Child-care information is optional here, with no version check.
				if (ActTnAusbildung.Schulisch.AngabeKibe != null)
				{
					anmeldedaten.angabeKiBeSpecified = true;
					anmeldedaten.angabeKiBe = (bool)ActTnAusbildung.Schulisch.AngabeKibe;
				}

				if (!string.IsNullOrEmpty(ActTnAusbildung.Schulisch.AngabeEinschränkung))
				{
					BamfEinschränkung einschr = BamfAnmeldedatenPageViewModel.GetEinschränkungen(ActTnAusbildung.Schulisch.AngabeEinschränkung);
					if (einschr.Any(x => x.Value.Any()))
					{
						// Unlike the first procedure, the restriction field is marked as given
						// only when restrictions exist.
						anmeldedaten.angabeEinschraenkungSpecified = true;
						anmeldedaten.angabeEinschraenkung = true;
						anmeldedaten.teilnahmeEinschraenkung = einschr.Where(x => x.Value.Any()).Select(x => new TeilnahmeEinschränkung() { wochentag = ((int)x.Key).ToString(), zeitlicheEinschraenkung = x.Value.Select(y => ((int)y).ToString()).ToArray() }).ToArray();
					}
				}

				// Kursträger
				anmeldedaten.traeger = new KursträgerIdentifikation()
				{
					kennung = TrägerKennung
				};

				Anmeldung = Wiederholung;
			}
			else throw new Exception("This Verfahren is not support by SendBamfMessage.");

			// Transaktionsobjekt für DB vorbereiten
			Transaktionen transaction = null;

			// BAMF-Transaktionsdaten als XML-Archiv öffnen
			using OnlineDokumentenBibliothek DocLib = new OnlineDokumentenBibliothek("BAMFlib_Anmeldedaten", MainModule.DbConnectionString, "[intern] bamf_(BAMF-Transaktionsdaten)", InterneBibliotheksarten.BAMF_Transaktionsdaten) { CheckSpace = false };

			// in xml String serialisieren
			int? TypID = null;
			// The request and the response file are both placed in the library's root folder.
			TreeNode Root = DocLib.DirectoryRootTreeNode;

			// The request is serialised with its concrete type, so the stored XML matches the
			// message that is sent.
			Serialization Ser = new Raldero.bamf.inge.Serialization();
			string SerializedString = string.Empty;
			if (Verfahren == BamfDatentypen.AnmeldungErstverfahren)
			{
				SerializedString = Ser.GetString<AnmeldungBeimTrägerErstverfahren>((AnmeldungBeimTrägerErstverfahren)Anmeldung);
			}
			else if (Verfahren == BamfDatentypen.AnmeldungWiederholverfahren)
			{
				SerializedString = Ser.GetString<AnmeldungBeimTrägerWiederholerverfahren>((AnmeldungBeimTrägerWiederholerverfahren)Anmeldung);
			}

			// The XML text is stored as UTF-8 bytes.
			MemoryStream SendStream = new MemoryStream(new UTF8Encoding().GetBytes(SerializedString));
			DirectoryEntryFile DocEntry = null;

			// if transaction is not readed from db
			if (transaction == null)
			{
				// A refresh reuses the original transaction and stores no new request file.
				// DocEntry stays null, so the request file is not rewritten after sending.
				if (IsRefreshAsync)
				{
					transaction = OriginalTransaction;
				}
				else
				{
					// Transaktion erzeugen
					transaction = new Transaktionen()
					{
						Datentyp = (int)Verfahren,
						PersonID = Tn.ID,
						Benutzer = ts.Benutzer,
						FortsetzungKennung = ts.FortzusetzendeTransaktion,
						Mandant = ts.Mandant,
						TechDaten = new TechDatenType(),
					};

					// XML-Dokument in der Bibliothek ablegen
					DocEntry = DocLib.CreateFile(SendStream, Root, "BAMF_" + Guid.NewGuid().ToString() + ".xml", null, TypID, null);
					// The type ID of the first stored file is reused for the response file.
					if (TypID == null)
					{
						TypID = DocEntry.TypId;
					}

					// Dokumentenreferenz in das Transaktionsobjekt speichern
					transaction.Dokument = ((OnlineDirectoryEntryFile)DocEntry).File;

					// neue Transaktion in die DB eintragen
					DB.Transaktionen.Add(transaction);
				}
			}

			// Status eintragen
			ActTnAusbildung.Schulisch.BamfZulassungsstatus = 1; // Cliente bereit, warten auf Bestätigung

			// The transaction and its request file are saved before sending, so they exist even
			// when Send fails.
			DB.SaveChanges();

			// senden
			string AntwortString = string.Empty;
			Transaktionsdaten TransaktionsDaten = null;
			string bamfAktenzeichen = string.Empty;

			object SendSerializedError = null;
			object SendError = null;
			// Send returns the response and puts the serialised request and any error object into
			// its out parameters.
			if (Verfahren == BamfDatentypen.AnmeldungErstverfahren)
			{
				Raldero.bamf.inge.OutputMessages.AnmeldungBeimTrägerErstverfahren response = (Raldero.bamf.inge.OutputMessages.AnmeldungBeimTrägerErstverfahren)((AnmeldungBeimTrägerErstverfahren)Anmeldung).Send(out SendSerializedError, out SendError);
				TransaktionsDaten = response.transaktionsdaten;
				bamfAktenzeichen = response.bamfAktenzeichen;
				// The archived response text is the error object when there is one, otherwise the
				// response.
				AntwortString = Ser.GetString(SendError ?? response);
			}
			else if (Verfahren == BamfDatentypen.AnmeldungWiederholverfahren)
			{
				Raldero.bamf.inge.OutputMessages.AnmeldungBeimTrägerWiederholerverfahren response = (Raldero.bamf.inge.OutputMessages.AnmeldungBeimTrägerWiederholerverfahren)((AnmeldungBeimTrägerWiederholerverfahren)Anmeldung).Send(out SendSerializedError, out SendError);
				TransaktionsDaten = response.transaktionsdaten;
				bamfAktenzeichen = response.bamfAktenzeichen;
				AntwortString = Ser.GetString(SendError ?? response);
			}

			// Gesendete Daten in das XML-Archiv schreiben
			if (DocEntry != null)
			{
				// For a new transaction, the request file is overwritten with the serialised
				// request as Send returned it.
				SerializedString = Ser.GetString(SendSerializedError);
				SendStream = new MemoryStream(new UTF8Encoding().GetBytes(SerializedString));
				DocEntry.FillWithStream(SendStream);
				DocEntry.Save(true);
			}

			// The Kennung stored here is what a later refresh passes as FortzusetzendeTransaktion.
			transaction.Kennung = TransaktionsDaten.kennung;
			transaction.Aktenzeichen = bamfAktenzeichen;

			// A returned file number is stored as the general BAMF number and as the
			// procedure-specific one (EV or WV). This makes it the first choice in the fallback
			// order of later sends.
			if (!string.IsNullOrEmpty(bamfAktenzeichen))
			{
				MainModule.SetReferenzNr<Teilnehmer>(RefNrArten.BAMF_Aktenzeichen, Tn, bamfAktenzeichen);

				if (IsErsterVersuch)
				{
					MainModule.SetReferenzNr<Teilnehmer>(RefNrArten.BAMF_Aktenzeichen_EV, Tn, bamfAktenzeichen);
				}
				else
				{
					MainModule.SetReferenzNr<Teilnehmer>(RefNrArten.BAMF_Aktenzeichen_WV, Tn, bamfAktenzeichen);
				}
			}

			DB.SaveChanges();

			// Antwort als Stream vorbereiten
			MemoryStream RecStream = new MemoryStream(new UTF8Encoding().GetBytes(AntwortString));

			// XML-Dokument mit der Antwort speichern
			DocEntry = DocLib.CreateFile(RecStream, Root, "BAMF_" + Guid.NewGuid().ToString() + ".xml", null, TypID, null);
			// The response file is stored for every send, including refreshes.
			if (TypID == null)
			{
				TypID = DocEntry.TypId;
			}
			// The response file is linked to the same transaction, so each transaction carries
			// both the request and the response document.
			transaction.DokumentAntwort = ((OnlineDirectoryEntryFile)DocEntry).File;

			DB.SaveChanges();

			// Meldungen in die DB Übernehmen
			foreach (Meldung us in TransaktionsDaten.meldung.OrderBy(m => m.sequenz).ToList())
			{
				// Parts that are missing become empty strings, and parts after the fourth are
				// ignored. A Kennung without hyphens gives only TRX_MELDUNG.
				string[] Tokens = us.kennung.Split('-');
				string TRX_MELDUNG = Tokens[0];                           // "M" im Fall "M-001-VALIDATE_CONNECTION"
				string MELDUNGSART = Tokens.Length >= 2 ? Tokens[1] : string.Empty;   // "001" im Fall "M-001-VALIDATE_CONNECTION"
				string MELDUNGSURSACHE = Tokens.Length >= 3 ? Tokens[2] : string.Empty; // "VALIDATE_CONNECTION" im Fall "M-001-VALIDATE_CONNECTION"
				string AKTENZEICHEN = Tokens.Length >= 4 ? Tokens[3] : string.Empty;  // AKTENZEICHEN bei "M-990-NOTIFY_CERTIFICATE_TO-D801"

				TransaktionenMeldungen DB_Meldung = new TransaktionenMeldungen()
				{
					Beschreibung = us.beschreibung,
					Meldung = us.meldung,
					Sequenz = us.sequenz,
					Kennung = us.kennung,
					Sichtbar = true
				};

				// Messages are added in sequence order and saved one by one. The Sichtbar and
				// IstAsync changes below are saved by the next save in the loop or by the final
				// one.
				transaction.Meldungen.Add(DB_Meldung);
				DB.SaveChanges();

				// Only D messages change the transaction. Those with MELDUNGSART "VALID" are
				// skipped, and causes not listed below leave it unchanged.
				if (TRX_MELDUNG == "D")
				{
					if (MELDUNGSART == "VALID")
						continue;

					switch (MELDUNGSURSACHE)
					{
						// Starting and running messages mark the transaction as asynchronous,
						// which enables refresh. RUN_ASYNC, COMPLETE_ASYNC and COMPLETE_SYNC
						// messages are hidden, and Print leaves them out as well.
						case "START_ASYNC":
							transaction.IstAsync = true;
							break;
						case "RUN_ASYNC":
							transaction.IstAsync = true;
							DB_Meldung.Sichtbar = false;
							break;
						case "COMPLETE_ASYNC":
							transaction.IstAsync = false;
							DB_Meldung.Sichtbar = false;
							break;
						case "ERROR_ASYNC":
							transaction.IstAsync = false;
							break;
						case "COMPLETE_SYNC":
							transaction.IstAsync = false;
							DB_Meldung.Sichtbar = false;
							break;
						case "ERROR_SYNC":
							transaction.IstAsync = false;
							break;
						case "NOT_FOUND":
							transaction.IstAsync = false;
							break;
					}
				}
			}
			// Saves the flags changed for the last message.
			DB.SaveChanges();

			// The completion callback casts this result to Transaktionsdaten and passes it to
			// IngeHelper.AnalyzeTransaction.
			return TransaktionsDaten;
		}

		/// <summary>
		/// Starts a first-procedure send, new or as a refresh.
		/// </summary>
		private void SendErstanmeldung(bool IsRefreshAsync, Transaktionen OriginalTransaction)
		{
			SendBamfMessage(BamfDatentypen.AnmeldungErstverfahren, IsRefreshAsync, OriginalTransaction);
		}

		/// <summary>
		/// Starts a repeat-procedure send, new or as a refresh.
		/// </summary>
		private void SendWiederholungAnmeldung(bool IsRefreshAsync, Transaktionen OriginalTransaction)
		{
			SendBamfMessage(BamfDatentypen.AnmeldungWiederholverfahren, IsRefreshAsync, OriginalTransaction);
		}

		/// <summary>
		/// Always enabled; saving and the checks happen when the command runs.
		/// </summary>
		private void BamfMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		#endregion

		#region "LOAD & SAVE"

		/// <summary>
		/// Loads Schuldaten, transactions, participant infos and participant under dbLock and
		/// reports each through progress codes 3, 1, 4 and 2. LoadDataAsyncPartial puts each part
		/// into the view model. It returns null, so the loaded data reach the page only as partial
		/// data.
		/// </summary>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			// Renews the page context before any queries run on it.
			RenewContext(worker);

			int TnId = TnData.ID;

			using (dbLock.EnterScope())
			{
				db.Sprachkenntnisse.Where(s => s.PersonID == TnId && s.TechDaten.Geloescht == false).ToArray();
				// Cancellation is checked between steps. Returning null here skips the parts that
				// are not loaded yet.
				if (worker.CancellationPending)
					return null;

				// A participant without Schuldaten gets a new record in the page context, which is
				// written on the next page save.
				Schuldaten Schulisch = LoadSchuldaten(db, TnId);

				PartialdataLoaded(Schulisch, 3);
				if (worker.CancellationPending)
					return null;

				// Only the participant's non-deleted transactions, with their messages, newest
				// first.
				var Transaktionen = db.Transaktionen
					.Include(m => m.Meldungen)
					.Where(x => x.TechDaten.Geloescht == false & x.PersonID == TnId == true)     // alle Transaktionen holen
					.OrderByDescending(x => x.TechDaten.ErstelltDatum)
					.ToArray();

				// An unset procedure, 0, takes the type of the newest registration transaction, or
				// 1 if there is none. If the newest registration was a repeat procedure, Datentyp
				// 2, BamfVerfahren becomes 2.
				if (Schulisch.BamfVerfahren == 0)
				{
					var actTrx = Transaktionen.Where(t => new int[] { (int)BamfDatentypen.AnmeldungErstverfahren, (int)BamfDatentypen.AnmeldungWiederholverfahren }.Contains(t.Datentyp)).OrderByDescending(t => t.TechDaten.ErstelltDatum).FirstOrDefault();
					if (actTrx != null)
					{
						Schulisch.BamfVerfahren = actTrx.Datentyp;
					}
					else
						Schulisch.BamfVerfahren = 1;
				}
				// Code 1 delivers the whole transaction array; LoadDataAsyncPartial adds its items
				// to the view model list.
				worker.ReportProgress(1, Transaktionen);

				TeilnehmerInfos tnInfos = db.TeilnehmerInfos.Where(x => x.TeilnehmerID == TnId).FirstOrDefault();
				// A missing infos record is added to the context, so the page always has one to
				// bind and save.
				if (tnInfos == null)
				{
					// neues DB Objekt anlegen
					tnInfos = new TeilnehmerInfos()
					{
						TechDaten = new TechDatenType(),
						TeilnehmerID = TnId
					};

					db.TeilnehmerInfos.Add(tnInfos);
				}
				PartialdataLoaded(tnInfos, 4);

				// Single throws if the participant ID is not found; the error then reaches
				// LoadDataAsyncComplete.
				Teilnehmer Teilnehmer = db.Teilnehmer.Include(p => p.Referenznummern).Where(x => x.ID == TnId).Single();
				PartialdataLoaded(Teilnehmer, 2);
				return null;
			}
		}

		/// <summary>
		/// Returns the participant's first non-deleted Schuldaten including the test carrier. If
		/// there is none, it creates one with BamfVerfahren 1 and adds it to the given context; the
		/// caller must save that context.
		/// </summary>
		public static Schuldaten LoadSchuldaten(QlDataContext db, int personId)
		{
			Schuldaten schulisch = db.Schuldaten.Include(y => y.BamfTestTräger).Where(x => x.TeilnehmerID == personId && !x.TechDaten.Geloescht).FirstOrDefault();

			// Schuldaten für den Teilnehmer anlegen
			if (schulisch == null)
			{
				schulisch = new Schuldaten()
				{
					TechDaten = new TechDatenType(),
					TeilnehmerID = personId,
					BamfVerfahren = 1,
				};

				db.Schuldaten.Add(schulisch);
			}

			return schulisch;
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
			// The codes match those reported in LoadDataAsync: 1 transactions, 2 participant, 3
			// Schuldaten, 4 infos.
			switch (PercentageLoaded)
			{
				case 1:
					foreach (var item in (IEnumerable<Transaktionen>)PartialLoadedData)
					{
						ViewModel.Transaktionen.Add(item);
					}
					break;
				case 2:
					ViewModel.Teilnehmer = (Teilnehmer)PartialLoadedData;
					break;
				case 3:
					ViewModel.Schulisch = (Schuldaten)PartialLoadedData;
					break;
				case 4:
					ViewModel.TnInfos = (TeilnehmerInfos)PartialLoadedData;
					break;
			}

			// The base class handles the partial data after the view model is filled.
			base.LoadDataAsyncPartial(worker, PartialLoadedData, PercentageLoaded);
		}

		/// <summary>
		/// On a load error, Retry clears the busy state and returns true, Cancel returns false, and
		/// any other answer returns true. With no error, the selected menu item is evaluated once
		/// all data are in place.
		/// </summary>
		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
				switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden,
					Strings.TextFehlerLaden, MsgButtons.RetryAbort,
					MsgIcons.Failure, MsgResult.Retry, Exception))
				{
					case MsgResult.Retry:
						ViewModel.ClearBusy();
						return true;
					case MsgResult.Cancel:
						return false;
					default:
						return true;
				}
			}

			ViewModel.EvaluateSelectedMenuItem();
			ViewModel.ClearBusy();
			return true;
		}

		/// <summary>
		/// The transaction list is cleared before loading, because code 1 in LoadDataAsyncPartial
		/// only appends.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			ViewModel.SetBusy("Anmeldedaten und Transaktionen werden abgerufen...");
			ViewModel.Transaktionen.Clear();
			ViewModel.Sprachkenntnisse = new SprachkenntnisseViewModel(null);

			return true;
		}

		/// <summary>
		/// Shows the busy state while another participant is opened. TNOpenCanceled clears it if
		/// opening is cancelled.
		/// </summary>
		internal override void TNBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
		{
			ViewModel.SetBusy("Teilnehmer wird geöffnet...");
			base.TNBeginOpening(sender, e);
		}

		internal override void TNOpenCanceled(object sender, PersonOperations.OpenCanceledEventArgs e)
		{
			ViewModel.ClearBusy();
		}

		#endregion

		#region "Print"

		/// <summary>
		/// Builds the navigation paths and report variables and passes them to base.Print with the
		/// view model as AO and the visible transaction messages.
		/// </summary>
		public override void Print(bool Preview, bool Design)
		{
			var AusbildungBeruf = new EntityDataProvider.NavigationProperties("AusbildungBeruf");
			var AO_nav = AusbildungBeruf.Add("AO", "");
			var beruflich_nav = AO_nav.Add("Beruflich");
			var b_Ausbildung_nav = beruflich_nav.Add("Ausbildungen");
			_ = b_Ausbildung_nav.Add("Ausbildungsbetrieb");
			_ = b_Ausbildung_nav.Add("AnsprechpartnerBetrieb");

			_ = beruflich_nav.Add("Praktika");
			_ = beruflich_nav.Add("Qualifikationen");

			var b_Werdegang_nav = beruflich_nav.Add("Werdegang");
			_ = b_Werdegang_nav.Add("Betrieb");
			_ = b_Werdegang_nav.Add("AnsprechpartnerBetrieb");

			var schulisch_nav = AO_nav.Add("Schulisch");
			var s_Akademisch_nav = schulisch_nav.Add("Akademisch");
			_ = s_Akademisch_nav.Add("Institut");
			var s_Allgemein_nav = schulisch_nav.Add("Allgemein");
			_ = s_Allgemein_nav.Add("Institut");
			var s_Beruflich_nav = schulisch_nav.Add("Beruflich");
			_ = s_Beruflich_nav.Add("Institut");

			var Transaktionen_nav = AusbildungBeruf.Add("Transaktionen");
			var Meldungen = Transaktionen_nav.Add("meldung");
			_ = Meldungen.Add("Transaktion");

			var AO = this.ViewModel;

			Dictionary<string, object> Variables = new();

			// The file numbers are read from the participant data the page already holds; an empty
			// one is added as returned.
			Variables.Add("Tn.Az.Aktenzeichen", MainModule.GetReferenzNr(RefNrArten.BAMF_Aktenzeichen, TnData.Data));
			Variables.Add("Tn.Az.AktenzeichenEV", MainModule.GetReferenzNr(RefNrArten.BAMF_Aktenzeichen_EV, TnData.Data));
			Variables.Add("Tn.Az.AktenzeichenWV", MainModule.GetReferenzNr(RefNrArten.BAMF_Aktenzeichen_WV, TnData.Data));
			Variables.Add("Tn.Az.Quelle", "BAMF");
			Variables.Add("Tn.Personenkennziffer", MainModule.GetReferenzNr(RefNrArten.BAMF_Traegerkennung, TnData.Data));

			// Address and phone variables are empty strings when the participant has no main
			// address.
			Variables.Add("Tn.Straße", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Strasse : "");
			Variables.Add("Tn.Zustellzusatz", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Zustellzusatz : "");
			Variables.Add("Tn.Plz", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Plz : "");
			Variables.Add("Tn.Ort", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Ort : "");
			Variables.Add("Tn.Geburtsort", TnData.Data.Geburtsort);
			Variables.Add("Tn.Geburtsdatum", TnData.Data.Geburtsdatum);

			string strStaat = "";
			// The nationality adjectives are joined with ", ". TrimEnd removes every trailing
			// comma and space, so "A, B, " becomes "A, B".
			foreach (var Staat in TnData.Staatsangehörigkeiten)
			{
				strStaat += Staat.Land.Adjektiv + ", ";
			}
			Variables.Add("Tn.Staatsangehörigkeit", strStaat.TrimEnd(", ".ToCharArray()));

			Variables.Add("Tn.Telefon1", TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Telefon1 : "");
			Variables.Add("Tn.Telefon2", TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Telefon2 : "");
			Variables.Add("Tn.Mobil1", TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Mobil1 : "");
			Variables.Add("Tn.Mobil2", TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Mobil2 : "");

			// The benefit data are queried from the page context, and only the fields needed for
			// the variables are read.
			var infos = db.TeilnehmerInfos
				.Where(x => x.TeilnehmerID == TnData.ID);
			var A = infos.Select(x =>
				new
				{
					x.ALGI,
					x.ALGIbis,
					x.ALGII,
					x.Sozialhilfe,
					Härtefall = x.Härtefall
				}).SingleOrDefault();
			// If no registration date is set, the print time is used as the reference date.
			DateTime Anmeldedatum = ViewModel.Schulisch.BamfAnmeldedatum ?? DateTime.Now;

			if (A != null)
			{
				// SGB III counts only when ALGI is set and its end date is missing or not before
				// the reference date. ALGIbis one day before the registration date prints false.
				Variables.Add("Tn.LeistungenSGBIII", A.ALGI == true && (A.ALGIbis ?? DateTime.Now) >= Anmeldedatum);
				Variables.Add("Tn.LeistungenSGBII", A.ALGII ?? false);
				Variables.Add("Tn.LeistungenSGBXII", A.Sozialhilfe ?? false);
				Variables.Add("Tn.Härtefall", A.Härtefall ?? false);
			}
			else
			{
				Variables.Add("Tn.LeistungenSGBIII", false);
				Variables.Add("Tn.LeistungenSGBII", false);
				Variables.Add("Tn.LeistungenSGBXII", false);
				Variables.Add("Tn.Härtefall", false);
			}
			Variables.Add("Tn.EntgeltGrenze", ViewModel.Schulisch.BamfEntgeltUnterhalbGrenze ?? false);

			Variables.Add("Kurs.Anmeldedatum", ViewModel.Schulisch.BamfAnmeldedatum);
			Variables.Add("Kurs.AntragKostenbefreiung", ViewModel.Schulisch.BamfAntragKostenbefreiung);

			Variables.Add("Kurs.Kursabschnitt", ViewModel.Schulisch.BamfKursabschnitt);
			// The course type goes out together with the field type Numeric for the report
			// variable.
			Variables.Add("Kurs.Kursart", new WritableTuple<object, LlFieldType>()
			{
				Item1 = ViewModel.Schulisch.BamfKursart,
				Item2 = LlFieldType.Numeric
			});


			Variables.Add("Kurs.Träger.Anzeigename", MainModule.ActMandant.Anzeigename);
			Variables.Add("Kurs.Träger.Ort", MainModule.ActMandant.Adressen.Where(a => a.IstHauptanschrift & !a.TechDaten.Geloescht).Select(a => a.Anschrift.Ort).SingleOrDefault());
			// "--" is printed when the client has no BAMF carrier ID.
			Variables.Add("Kurs.Träger.Kennziffer", MainModule.GetReferenzNr(RefNrArten.BAMF_Traegerkennung, MainModule.ActMandant, "--"));

			Variables.Add("Test.Datum", ViewModel.Schulisch.BamfTestdatum);
			Variables.Add("Test.ExternerTräger", ViewModel.Schulisch.BamfTestExtern);
			Variables.Add("Test.Status", ViewModel.Schulisch.BamfTestStatus);
			Variables.Add("Test.Verzicht", ViewModel.Schulisch.BamfTestVerzicht);
			// Carrier details are printed only for an external test with a carrier ID. Otherwise
			// the three variables are empty strings.
			if (ViewModel.Schulisch.BamfTestExtern && ViewModel.Schulisch.BamfTestExternID != null)
			{
				Kontakte BamfTestExtern = db.Kontakte.Include(p => p.Adressen).Single(a => a.ID == ViewModel.Schulisch.BamfTestExternID);
				Variables.Add("Test.Träger.Anzeigename", BamfTestExtern.Anzeigename);
				Variables.Add("Test.Träger.Ort", BamfTestExtern.Adressen.Where(a => a.IstHauptanschrift & !a.TechDaten.Geloescht).Select(a => a.Anschrift.Ort).SingleOrDefault());
				Variables.Add("Test.Träger.Kennziffer", MainModule.GetReferenzNr(RefNrArten.BAMF_Traegerkennung, BamfTestExtern, "--"));
			}
			else
			{
				Variables.Add("Test.Träger.Anzeigename", "");
				Variables.Add("Test.Träger.Ort", "");
				Variables.Add("Test.Träger.Kennziffer", "");
			}

			ISCEDLevels aISCEDLevel = ISCEDLevels.Other_Undefined;
			if (!String.IsNullOrEmpty(ViewModel.Schulisch.IscedLevel))
			{
				// Picks the first ISCEDLevels member whose name ends with the stored level text.
				// If none matches, the enum's zero value is used, and an empty level keeps
				// Other_Undefined.
				aISCEDLevel = ((IEnumerable)typeof(ISCEDLevels).GetEnumValues()).OfType<ISCEDLevels>().Where(e => e.ToString().EndsWith(ViewModel.Schulisch.IscedLevel)).FirstOrDefault();
			}
			Variables.Add("Bildung.IscedLevel.Code", ViewModel.Schulisch.IscedLevel?.ToUpper());
			Variables.Add("Bildung.IscedLevel.Beschreibung", aISCEDLevel.GetEnumDescription());
			Variables.Add("Bildung.AnzahlSchuljahre", ViewModel.Schulisch.AnzahlSchuljahre);
			Variables.Add("Bildung.Muttersprache", ViewModel.Schulisch.Muttersprache);
			Variables.Add("Bildung.Niederschwellig", ViewModel.Schulisch.Niederschwellig);
			// Writing proficiency is printed as the description of its enum value, or null if it
			// is not set.
			Variables.Add("Bildung.Schreibkundigkeit", ViewModel.Schulisch.Schreibkundigkeit == null ? null : ((Schreibkundigkeiten)ViewModel.Schulisch.Schreibkundigkeit).GetEnumDescription());
			if (string.IsNullOrEmpty(ViewModel.Schulisch.Sprachkundigkeit))
			{
				Variables.Add("Bildung.Sprachlevel", "");
			}
			else
			{
				// The language level is found by the same name-suffix match, and the stored
				// extension text is appended to its description.
				Sprachlevels aSprachlevel = ((IEnumerable)typeof(Sprachlevels).GetEnumValues()).OfType<Sprachlevels>().Where(e => e.ToString().EndsWith(ViewModel.Schulisch.Sprachkundigkeit)).FirstOrDefault();
				Variables.Add("Bildung.Sprachlevel", aSprachlevel.GetEnumDescription() + ViewModel.Schulisch.SprachkundigkeitExt);
			}

			var aTransaktionen = ViewModel.Transaktionen;
			var meldungen = new List<extendedTransaktionenMeldungen>();
			// Only visible messages are printed, which leaves out the hidden status messages. A
			// message whose transaction is not loaded is skipped, because its type and date come
			// from that transaction.
			foreach (var Item in aTransaktionen.Select(t => t.Meldungen.Where(m => m.Sichtbar).ToList()).ToList())
			{
				foreach (TransaktionenMeldungen meldung in Item)
				{
					if (meldung.Transaktion == null)
						continue;

					meldungen.Add(new extendedTransaktionenMeldungen()
					{
						meldung = meldung,
						Datentyp = IntToEnumDescriptionConverter.Instance.Convert(meldung.Transaktion.Datentyp, null, typeof(BamfDatentypen), null)?.ToString(),
						Datum = meldung.Transaktion.TechDaten.ErstelltDatum
					});
				}
			}

			// The anonymous object hands the report the view model as AO and the flattened message
			// rows as Transaktionen.
			base.Print(Raldero.Types.Enums.PrintDocument.BAMF_Anmeldung, new { AO, Transaktionen = meldungen }, AusbildungBeruf, Variables, Preview, Design, false);
		}

		#endregion
	}
}
