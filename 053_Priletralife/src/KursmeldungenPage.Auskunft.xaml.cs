/*
 * Builds and sends two InGe-Online inquiries, for an exam and for a course, and shows the XML
 * reply in a printable browser window. It also swaps the reply's code-list tokens for readable
 * text and prepares the page's asynchronous data load. SendLidAuskunft and SendKursAuskunft run
 * the same chain of checks: credentials, identifier, then carrier identifier. They stop with a
 * warning box at the first gap, and only then hand the message to SendBamfMessage.
 * DisplayKursplanAuskunft renders a reply with ReplaceCodeListTokens, which resolves course-bound
 * tokens against the ViewModel and database and passes every other key to the shared CodeListText.
 */
using LiDPruefungAuskunft = Raldero.bamf.inge.InputMessages.LiDPruefungAuskunft;
using DisplayAttributeHelper = System.ComponentModel.DataAnnotations.DisplayAttribute;
using seltania.controlsWPF.ValueConverter;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Base;
using Raldero.bamf.inge.Base.Datentypen;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.InputMessages;
using Raldero.bamf.inge.OutputMessages;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Infrastructure;
using Priletra.connect.core.AutoStart;
using Priletra.connect.core.Xml.Ereader;
using Priletra.connect.Teilnehmerkarte;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Images;
using Priletra.Reporting.Interfaces;
using Priletra.life.Reporting.Reports;
using Priletra.life.Extensions;
using Priletra.Setup.Helper;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Serialization;
using Priletra.life;
using Priletra.life.Controls.Browser;
using Priletra.life.Windows;
using Priletra.life.Tools;
using Priletra.life.Types.ViewModels;
using Priletra.Resources;
using Priletra.Tokenization;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
	public partial class KursmeldungenPage : BasePage, System.Windows.Markup.IComponentConnector
	{
		// InGe-Online
		private void SendLidAuskunft(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
        {
            // A refresh must carry the original transaction, because its Kennung is passed to
            // GetTransaktionssteuerung below. A plain first send may pass null, and the
            // null-conditional access then yields null.
            if (IsRefreshAsync && OriginalTransaction is null)
                throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");

            // Prefers the user held by the rights manager and falls back to the logged-in user
            // when the manager or its user is null. A mismatch is only logged, not refused.
            int UserID = MainModule.GetRightsManager()?.User?.UserId ?? MainModule.ActUser.UserId;
            if (UserID != MainModule.ActUser.UserId)
                Log.Info($"Benutze DeBeVDaten von anderem User: {UserID}");

            // SingleOrDefault returns null when no row exists and throws if more than one DeBeV
            // row carries the same UserID.
            DeBeVUsers? user = db.DeBeVUsers.Where(x => x.UserID == UserID).SingleOrDefault();
            if (user == null)
            {
                Msg.Show("Nachricht ans BAMF", "Benutzerdaten fehlen",
                    "Beim aktuellen Benutzer wurden keine Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            // The non-short-circuit | evaluates both checks. This is harmless here because user is
            // already known to be non-null.
            if (string.IsNullOrEmpty(user.Username) | string.IsNullOrEmpty(user.Password))
            {
                Msg.Show("Nachricht ans BAMF", "Benutzerdaten unvollständig",
                    "Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch Benutzername oder Kennwort nicht eingegeben. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            // The exam identifier is read from the view model's Kurskennung property. An empty or
            // null value stops the send, because the inquiry is keyed solely on it.
            string Kennung = ViewModel.Kurskennung;
            if (string.IsNullOrEmpty(Kennung))
            {
                Msg.Show("Nachricht ans BAMF", "BAMF-Prüfungskennung fehlt",
                    "Bei dieser Prüfung wurde keine Kennung hinterlegt. Die Prüfungskennung erhalten Sie, wenn Sie die Prüfung angemeldet haben. Alternativ kann die Kennung auch manuell eingegeben werden, sofern die Prüfung in einer anderen Software gemeldet wurde.<br/>.Danach können Sie die Nachricht noch einmal versenden.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            // The carrier identifier is only checked for presence here; it is not placed into the
            // message built below.
            if (string.IsNullOrEmpty(ViewModel.Trägerkennung))
            {
                Msg.Show("Nachricht ans BAMF", "Trägerkennung fehlt",
                    "Beim Kursträger (der aktuelle Mandant) wurde keine Trägerkennung (Kennziffer BAMF) hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Mandanten und geben Sie in eines der 3 Referenznummernfelder die Trägerkennung ein. Ändern Sie die Beschreibung des Feldes auf \"Kennziffer BAMF\". Danach können Sie die Nachricht noch einmal versenden.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            LiDPruefungAuskunft lidAuskunft;
            // The test-environment flag and the ViewModel's Username and Password go into the
            // constructor. The transaction control built from the refresh flag and the original
            // Kennung is set in the initializer.
            lidAuskunft = new LiDPruefungAuskunft(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
            {
                Transaktionssteuerung = this.GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung)
            };
            lidAuskunft.pruefung = new LiDPrüfungIdentifikation { kennung = Kennung };
            // SuccessLidAuskunft is passed as the success callback and DoNothingAfterSend as the
            // after-send callback.
            SendBamfMessage(lidAuskunft, SuccessLidAuskunft, DoNothingAfterSend);
        }

		/// <summary>
		/// Mirrors SendLidAuskunft step for step. The differences are the identifier warning text,
		/// the KursAuskunft message with a KursIdentifikation, and SuccessKursauskunft as the
		/// success callback.
		/// </summary>
		private void SendKursAuskunft(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel vm)
        {
            if (IsRefreshAsync && OriginalTransaction is null)
                throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");

            int UserID = MainModule.GetRightsManager()?.User?.UserId ?? MainModule.ActUser.UserId;
            if (UserID != MainModule.ActUser.UserId)
                Log.Info($"Benutze DeBeVDaten von anderem User: {UserID}");

            // As in the exam inquiry, SingleOrDefault throws on duplicate DeBeV rows for one
            // UserID.
            DeBeVUsers? user = db.DeBeVUsers.Where(x => x.UserID == UserID).SingleOrDefault();
            if (user == null)
            {
                Msg.Show("Nachricht ans BAMF", "Benutzerdaten fehlen",
                    "Beim aktuellen Benutzer wurden keine Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            if (string.IsNullOrEmpty(user.Username) | string.IsNullOrEmpty(user.Password))
            {
                Msg.Show("Nachricht ans BAMF", "Benutzerdaten unvollständig",
                    "Beim aktuellen Benutzer wurden Zugangsdaten aus der Delegierten Benutzerverwaltung (DeBeV) angelegt, jedoch Benutzername oder Kennwort nicht eingegeben. Geben Sie Ihre Zugangsdaten in der Benutzerverwaltung ein. Ggfs. muss dies auch ein Administrator erledigen. Danach können Sie die Nachricht noch einmal versenden.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            string Kennung = vm.Kurskennung;
            if (string.IsNullOrEmpty(Kennung))
            {
                Msg.Show("Nachricht ans BAMF", "BAMF-Kurskennung fehlt",
                    "Bei diesem Kurs wurde keine Kurskennung hinterlegt. Die Kurskennung erhalten Sie, wenn Sie mindestens eine Kursplanung übermittelt haben. Alternativ kann die Kurskennung auch manuell eingegeben werden, sofern der Kurs bei einem anderen Träger geplant wurde.<br/>.Danach können Sie die Nachricht noch einmal versenden.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            if (string.IsNullOrEmpty(vm.Trägerkennung))
            {
                Msg.Show("Nachricht ans BAMF", "Trägerkennung fehlt",
                    "Beim Kursträger (der aktuelle Mandant) wurde keine Trägerkennung (Kennziffer BAMF) hinterlegt. Diese ist jedoch unbedingt erforderlich. Öffnen Sie die Stammdaten des Mandanten und geben Sie in eines der 3 Referenznummernfelder die Trägerkennung ein. Ändern Sie die Beschreibung des Feldes auf \"Kennziffer BAMF\". Danach können Sie die Nachricht noch einmal versenden.",
                    MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            KursAuskunft kursAuskunft;
            kursAuskunft = new KursAuskunft(App.ClientDbSettings.EnableBamfTestEnvironment, vm.Username, vm.Password)
            {
                Transaktionssteuerung = this.GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung)
            };
            // The course inquiry identifies the course only by this identifier.
            kursAuskunft.kurs = new KursIdentifikation { kennung = Kennung };
            SendBamfMessage(kursAuskunft, SuccessKursauskunft, DoNothingAfterSend);
        }

		/// <summary>
		/// Opens a non-modal themed window showing one InGe reply as HTML with a print command in
		/// its header. The version looked up for the test-environment flag and message type decides
		/// how the XML becomes HTML and how ISCED tokens are read.
		/// </summary>
		private void DisplayKursplanAuskunft(string WindowTitle, System.IO.MemoryStream KursplanAuskunftOutputMessageXmlStream, BamfDatentypen Typ)
		{
			IngeHistoryType IngeHistory = Raldero.bamf.inge.Version.GetVersion(App.ClientDbSettings.EnableBamfTestEnvironment, Typ);
			string HtmlString = IngeHtmlHelper.GenerateHtmlCode(KursplanAuskunftOutputMessageXmlStream, Typ, IngeHistory.Version);

			// Ersetzungen durchführen
			this.ReplaceCodeListTokens(ref HtmlString, IngeHistory.Version);

			var ctrl = new DisplayIngeMessageControl(HtmlString);

			// Setting the document gives the browser its print command (PrintCommandExt).
			ctrl.Browser.PrintDocument = Raldero.Types.Enums.PrintDocument.BamfErgebnisTransaktionBrowser;
			// The header button reuses the browser's own extended print command, which is
			// available once PrintDocument is set above.
			var PrintMessage = new CommandHeaderItemModel(ctrl.Browser.PrintCommandExt, null, "Ausgeben...", "share-small");

			var OuterWindow = new Raldero.Components.Windows.ThemedWindow(WindowTitle, ctrl, new BaseHeaderItemModel[] { PrintMessage })
			{
				ShowStatusPanel = true,
				Owner = MainModule.GetMainWindow()
			};
			// A one-way binding means zoom changes on MainModule.DynamicProperties flow into the
			// window, but zooming in the window is not written back.
			var Binding = new System.Windows.Data.Binding("AllZoomValue") { Source = MainModule.DynamicProperties, Mode = System.Windows.Data.BindingMode.OneWay };
			System.Windows.Data.BindingOperations.SetBinding(OuterWindow, Raldero.Components.Windows.ThemedWindow.ZoomValueProperty, Binding);
			// Print settings are configured on the browser's object before Show: PDF format from
			// client settings, a preview first, the current page as caller, and this window as
			// owner of print dialogs.
			var PrintSettings = ctrl.Browser.PrintSettings;
			PrintSettings.DefaultPdfFormat = App.ClientDbSettings.DefaultPdfFormat;
			PrintSettings.Preview = true;
			PrintSettings.PrintCallerPage = MainWindow.CurrentPage;
			PrintSettings.OwnerWindow = OuterWindow;
			OuterWindow.Show();
		}

		/// <summary>
		/// Resolves every token of the form {Key:Value} in the HTML. For example, "{802:1}" gives
		/// Key "802" and Value "1". Course-bound keys (804, Ort, Leiter, Tn) are resolved here; all
		/// other keys go to CodeListText.
		/// </summary>
		private void ReplaceCodeListTokens(ref string HtmlString, System.Version BamfVersion)
		{
			// Ersetzungen durchführen
			Regex regex = new Regex(@"\{(\d{3}|Tn|Ort|Leiter|Staat|ISCED)\:([^}]*)\}");
			// The MatchCollection keeps the string it was built from, so reassigning HtmlString
			// inside the loop does not disturb enumeration.
			foreach (Match match in regex.Matches(HtmlString))
			{
				if (match.Success)
				{
					string Key = match.Groups[1].Value;
					string Value = match.Groups[2].Value;
					string Tokenization = string.Empty;
					// Only used to word the "not found" hints as exam or course.
					bool IsLidPrüfung = ViewModel.LidPrüfung != null;

					switch (Key)
					{
						default:
							// Any three-digit key without a case in CodeListText, for example
							// "{999:x}", yields an empty string, so the token is simply removed.
							Tokenization = CodeListText(Key, Value, BamfVersion);
							break;
						case "804":
							// Database access is serialized through dbLock. If Value is not an
							// integer, Tokenization stays empty and the token disappears.
							// SingleOrDefault throws if two teaching materials share the key.
							lock (dbLock)
							{
								if (int.TryParse(Value, out int lehrmittelSchlüssel))
								{
									var lehrmittel = db.Lehrmittel.SingleOrDefault(x => x.InGeSchlüssel.HasValue && x.InGeSchlüssel.Value == lehrmittelSchlüssel);
									// The key is zero-padded to three digits, so key 7 prints as
									// "007 - name (maker)".
									Tokenization = lehrmittel == null ? "<span style=\"color: red;\">Dieses Lehrwerk ist Priletra.life nicht bekannt. Bitte informieren Sie den Support.</span>" : $"{lehrmittel.InGeSchlüssel.Value:000} - {lehrmittel.Bezeichnung} ({lehrmittel.Hersteller})";
								}
							}
							break;
						case "Ort":
							// Course-location entries are 0x1E-separated fields; the first field
							// is the identifier compared with Value. A found entry "A\x1EB" is
							// shown as "A - B".
							string? ort = ViewModel.Kursortkennungen.Values.FirstOrDefault(x => x.Split((char)0x1e).First() == Value);
							Tokenization = ort != null ? ort.Replace("\x1E", " - ") : $"{Value} <span style=\"color: red;\">(nicht {(IsLidPrüfung ? "in der Prüfung" : "im Kurs")} gefunden)</span>";
							break;
						case "Leiter":
							// A leader matches when an assigned employee has a reference number of
							// type BamfAz whose value equals the token value.
							var zuständigkeit = ViewModel.Auftrag.Zustaendigkeiten.FirstOrDefault(x => x.MitarbeiterID.HasValue && x.Mitarbeiter.Referenznummern.Any(r => r.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.BamfAz && r.Wert == Value));
							Tokenization = zuständigkeit == null ? "<span style=\"color: red;\">Die Lehrkraft mit der Kennung " + Value + " ist keine Zuständigkeit in diesem Kurs!</span>" : Value + " - " + zuständigkeit.Mitarbeiter.Name.ToString(NameType.NameFormat.NachnameVorname);
							break;
						case "Tn":
							// Any checks existence first. SingleOrDefault would still throw if two
							// participants share the same Aktenzeichen.
							Tokenization = ViewModel.Teilnehmer?.Any(x => x.Aktenzeichen == Value) == true ? ViewModel.Teilnehmer.SingleOrDefault(x => x.Aktenzeichen == Value).TnV.Teilnehmer.Name.ToString() : $"<span style=\"color: red;\">Tn nicht über Priletra.life {(IsLidPrüfung ? "in der Prüfung" : "im Kurs")} eingebucht</span>";
							break;
					}
					// Key and Value are inserted into the pattern as they stand. The first match
					// replaces every identical token at once, so later duplicate matches find
					// nothing left to replace.
					HtmlString = Regex.Replace(HtmlString, "\\{" + Key + "\\:" + Value + "\\}", Tokenization);
				}
			}
		}

		/// <summary>
		/// Replaces the code-list tokens of an InGe reply shown outside a course (participant
		/// inquiry, transaction log). Tokens that need the course (Tn, Ort, Leiter, 804) are dropped.
		/// </summary>
		internal static void ReplaceCodeTokens(ref string HtmlString, System.Version BamfVersion)
		{
			// Each token is replaced by the text CodeListText returns for its key and value.
			foreach (Match match in new Regex(@"\{(\d{3}|Tn|Ort|Leiter|Staat|ISCED)\:([^}]*)\}").Matches(HtmlString))
				HtmlString = Regex.Replace(HtmlString, "\\{" + match.Groups[1].Value + "\\:" + match.Groups[2].Value + "\\}", CodeListText(match.Groups[1].Value, match.Groups[2].Value, BamfVersion));
		}

		/// <summary>
		/// Text of one code-list token; empty for a key that needs the course.
		/// </summary>
		private static string CodeListText(string Key, string Value, System.Version BamfVersion)
		{
			// Keys without a case (Tn, Ort, Leiter, 804 and unknown codes) fall through and return
			// this empty string.
			string Tokenization = string.Empty;
			switch (Key)
			{
			case "005":
				// Enum.Parse works on the member name or number as given and throws for an unknown
				// text. The int.Parse cases below throw for non-numeric values, but accept any
				// number as an enum cast.
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfGeschlechter)Enum.Parse(typeof(BamfGeschlechter), Value)) as DisplayAttributeHelper).Name;
				break;
			case "010":
				// Federal states are looked up by Schlüssel; a miss becomes a red inline message
				// rather than an exception.
				Bundeslaender? land010 = Bundesländer.FirstOrDefault(l => l.Schlüssel == Value);
				Tokenization = land010 == null ? "<span style=\"color: red;\">Das Bundesland mit dem Code &quot;" + Value + "&quot; wurde nicht gefunden.</span>" : land010.Name;
				break;
			case "801":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((Schreibkundigkeiten)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "802":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfKursarten)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "803":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfKursabschnitte)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "805":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfKursunterbrechungsgründe)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "806":
				// The reply value gets the prefix "Code" to form the enum member name, so "X" is
				// parsed as "CodeX".
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfTeilnahmeberechtigungen)Enum.Parse(typeof(BamfTeilnahmeberechtigungen), "Code" + Value)) as DisplayAttributeHelper).Name;
				break;
			case "807":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfSprachtestarten)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "808":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfSprachtestergebnisse)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "809":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfKursartenAuskunft)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "810":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfKursabschnitteAuskunft)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "811":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfRegionalstellen)Enum.Parse(typeof(BamfRegionalstellen), Value)) as DisplayAttributeHelper).Name;
				break;
			case "812":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfKursZusatzangaben)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "814":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfKursplanStornoGründe)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "815":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfKontaktarten)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "816":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfGründeVorzeitigesKursende)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "817":
				Tokenization = (EnumToDisplayAttributeConverter.Instance.Convert((BamfBarrierefreiheit)int.Parse(Value)) as DisplayAttributeHelper).Name;
				break;
			case "818":
				Tokenization = EnumHelper<InGeKursform>.GetDisplayName((InGeKursform)int.Parse(Value));
				break;
			case "821":
				Tokenization = EnumHelper<BamfSonderausgaben>.GetDisplayName((BamfSonderausgaben)int.Parse(Value));
				break;
			case "822":
				Tokenization = EnumHelper<BamfAnwesenheitErsterTag>.GetDisplayName((BamfAnwesenheitErsterTag)int.Parse(Value));
				break;
			case "823":
				Tokenization = EnumHelper<BamfKurstageProWoche>.GetDisplayName((BamfKurstageProWoche)int.Parse(Value));
				break;
			case "ISCED":
				// For versions below 2.3 the value is read as ISCED level text, otherwise as a
				// BAMF code. For example, version 2.2 takes the first branch and 2.3 the second.
				// The raw value is kept in front of the name.
				Tokenization = BamfVersion < new System.Version("2.3") ? Value + " - " + EnumHelper<ISCEDLevels>.GetDisplayName(IscedHelper.FromLevelText(Value)) : Value + " - " + EnumHelper<Bildungsstand>.GetDisplayName(IscedHelper.FromBamfCode(Value));
				break;
			case "Staat":
				// Country tokens must be integers. Non-numeric input and unknown codes each
				// produce their own red message.
				if (int.TryParse(Value, out var inGeCode))
				{
					var land = Länder.FirstOrDefault(x => x.InGeCode == inGeCode);
					Tokenization = land == null
						? "<span style=\"color: red;\">Das Land mit dem Code &quot;" + Value + "&quot; wurde nicht gefunden.</span>"
						: Value + " - " + land.Kurzname;
				}
				else
				{
					Tokenization = "<span style=\"color: red;\">Der Ländercode &quot;" + Value + "&quot; ist fehlerhaft.</span>";
				}
				break;
			}
			return Tokenization;
		}

		/// <summary>
		/// Resets the page before loading. It sets the busy indicator, empties menu and selection,
		/// takes the active order ID, and renews the context with a fresh BackgroundWorker. It then
		/// verifies that the order's type supports InGe.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			ViewModel.SetBusy("Kurs- und Transaktionsdaten werden abgerufen...", true);
			ViewModel.MenuItems.Clear();
			ViewModel.SelectedItem = null;
			ViewModel.AuftragID = AuftragContainer.AktivAuftragID;
			RenewContext(new BackgroundWorker() { });

			bool IngeTypenAvailable = false;
			// The check runs under dbLock. It is false when no order has this ID or when the type
			// lacks InGe support.
			lock (dbLock)
			{
				IngeTypenAvailable = db.Auftraege.Include(x => x.InGeDaten).Any(a => a.ID == ViewModel.AuftragID && a.Typ.InGeUnterstuetzung);
			}

			if (!IngeTypenAvailable)
			{
				Msg.Show("InGe-Online", "Kein Integrationskurs", "Die BAMF-Kursdaten werden bei dem aktuellen Auftragstyp nicht unterstützt. Falls Sie die BAMF-Kursdaten dennoch nutzen wollen, bedarf es einer Änderung des Auftragstyps.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
				// The page is closed and false is returned, so nothing below runs and the
				// collections are left untouched.
				ClosePage(false);
				return false;
			}

			// The collections are cleared only after the support check passes.
			ViewModel.Transaktionen.Clear();
			ViewModel.TeilnehmerGesamt.Clear();
			return true;
		}
	}
}
