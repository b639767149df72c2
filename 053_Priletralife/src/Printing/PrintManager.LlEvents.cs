/*
 * Holds the report engine's event handlers and the registration of print-model fields as report
 * variables. LLDefinePrintOptions runs before a print. It clears and refills the shared
 * LL.ExportOptions from the static flags (_OnlyExport, the PDF/A switches), from ExportOptions
 * metadata and from client settings. It then adds the mail settings when the job is a preview
 * rather than a plain export. The designer print-job handler toggles a preview flag on token data
 * providers while a designer preview runs. The LlVariablesAddEntity overloads register each field
 * of a print model under a dotted name. A general overload picks the typed overload by runtime
 * type and throws ArgumentException for any model it does not handle, and typed overloads recurse
 * into nested models by extending the prefix.
 */
using System;
using System.Linq;
using System.Windows;
using NLog;
using Priletra.life.Resources;
using Priletra.life.Types.Enums;
using Priletra.life.data;
using Raldero.Reporting.Emailings;
using evrilix.Reporting;
using System.Data.Common;
using Priletra.life.EmailEngine;
using evrilix.Reporting.DataProviders;
using Raldero.Reporting.Pdf;
using Raldero.Reporting.DataProviders.TokenDataProvider;
using Priletra.life.Types.Interfaces.Doku.Teilnehmeransicht;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;
using System.Windows.Threading;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Auswahlfelder.Choices;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.Doku.Teilnehmeransicht;
using Priletra.life.Content.Doku.Assistent;
using Priletra.life.Printing.PrintModels;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;


namespace Priletra.life.Printing
{
	public partial class PrintManager : IDisposable
	{

		/// <summary>
		/// Include fetches FilterfelderGruppen in the same query, so the collection is filled
		/// before the using block disposes the context. Single throws when no filter has this ID.
		/// </summary>
		private static Teilnehmerfilter LoadGruppe(int gruppeId)
		{
			using (QlDataContext db = ConnectionManager.NewDataContext())
			{
				return db.Teilnehmerfilter.Include(x => x.FilterfelderGruppen).Single(x => x.ID == gruppeId);
			}
		}

		#region LL Events
		//Nur, wenn mac erforderlich wird
		#region Optional

		public static void LLAutoDefineVariable(object sender, AutoDefineElementEventArgs e)
		{
		}

		public static void LLExpressionError(object sender, ExpressionErrorEventArgs e)
		{
		}

		public static void LLNotifyProgress(object sender, NotifyProgressEventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// Returns without touching any option when not called on the main thread. Clearing first
		/// drops export entries left over from an earlier job, because every entry below is added
		/// again.
		/// </summary>
		public static void LLDefinePrintOptions(object sender, EventArgs e)
		{
			if (!IsInMainThread()) { return; }
			LL.ExportOptions.Clear();
			if (_OnlyExport)
			{
				// Export-only jobs go straight to PDF. Every other job is switched to preview
				// output further down, after the PDF options have been set.
				LL.Core.LlPrintSetOptionString(LlPrintOptionString.OutputMode, "PDF");
			}
			// PDF Export Metadaten
			LL.Core.LlPrintSetOptionString(LlPrintOptionString.JobName, ExportOptions.MetaTitle);
			// specify PDF Export options
			ExportOptions.PdfAMode = !_ForceNoPDFA && (_ForcePDFA || (_AllowPDFA && MainModule.ActMandant != null &&
				PdfUtilities.IsPdfA(App.ClientDbSettings.DefaultPdfFormat)));
			// The PdfAMode line just above gives _ForceNoPDFA the last word. For example,
			// _ForceNoPDFA false and _ForcePDFA true yields PDF/A regardless of client settings.
			// With both false, PDF/A needs _AllowPDFA, a current client and a PDF/A default
			// format. The four permission flags are fixed here and turned into "1"/"0" strings
			// further down.
			ExportOptions.PDFChanging = false;
			ExportOptions.PDFCopying = true;
			ExportOptions.PDFEncrypt = false;
			ExportOptions.PDFPrint = true;
			
			// MetaTitle serves as the launch file name, the tagged table-of-contents entry and the
			// document title.
			LL.ExportOptions.Add(LlExportOption.FilenameOrURLToLaunch, ExportOptions.MetaTitle);
			LL.ExportOptions.Add(LlExportOption.PdfExportTaggedCreateTableOfContents, ExportOptions.MetaTitle);
			LL.ExportOptions.Add(LlExportOption.PdfExportTitle, ExportOptions.MetaTitle);
			LL.ExportOptions.Add(LlExportOption.PdfExportSubject, ExportOptions.MetaSubject);
			LL.ExportOptions.Add(LlExportOption.PdfExportKeywords, ExportOptions.MetaKeywords);
			LL.ExportOptions.Add(LlExportOption.PdfExportAuthor, ExportOptions.Author);
			// Only major and minor are passed, so the Version prints with two parts, for example 5
			// and 2 give "5.2", with no trailing revision.
			var ListLabelVersion = new Version(LlCore.LlGetVersion(LlVersion.Major), LlCore.LlGetVersion(LlVersion.Minor)); //Remove the revision (=0)
			var productionName = "Priletra.life - Seltania GmbH";
			string producer = $"Priletra.life Version {App.Info.Version}; LL {ListLabelVersion}";
			// The plain product name goes in as the export option. The longer producer string with
			// the application and engine versions is set separately through the PDF export
			// extension parameter.
			LL.ExportOptions.Add(LlExportOption.PdfExportProducer, productionName);
			LL.Core.LlXSetParameter(LlExtensionType.Export, "PDF", "PDF.Producer", producer);
			LL.ExportOptions.Add(LlExportOption.PdfExportEncrypt, ExportOptions.PDFEncrypt ? "1" : "0");
			LL.ExportOptions.Add(LlExportOption.PdfExportPermissionPrinting, ExportOptions.PDFPrint ? "1" : "0");
			LL.ExportOptions.Add(LlExportOption.PdfExportPermissionChangeContent, ExportOptions.PDFChanging ? "1" : "0");
			LL.ExportOptions.Add(LlExportOption.PdfExportPermissionCopyContent, ExportOptions.PDFCopying ? "1" : "0");
			// The PDF format follows the client database default, converted to the engine's own
			// format value.
			LL.ExportOptions.Add(LlExportOption.PdfExportFormat, PdfUtilities.ToListLabelPdfFormat(App.ClientDbSettings.DefaultPdfFormat));
			if (!_OnlyExport)
			{

				// Any exception in this block is caught and dropped. Options added before the
				// failure stay in place and the print goes on.
				try
				{
					LL.Core.LlPrintSetOptionString(LlPrintOptionString.OutputMode, "PRV");
					// Mail options are only set when a client is active and a mail provider above
					// zero is configured. The provider's enum name is used as the mailer value.
					if (MainModule.ActMandant != null && App.ClientDbSettings.MailProvider > 0)
					{
						LL.ExportOptions.Add(LlExportOption.EmailMailer, Enum.GetName(typeof(SmtpMailProvider), App.ClientDbSettings.MailProvider));
						LL.ExportOptions.Add(LlExportOption.EmailSocketTimeout, App.ClientDbSettings.MailSmtpSocketTimeout.ToString());
						// A missing server address is passed as an empty string instead of null.
						LL.ExportOptions.Add(LlExportOption.EmailServer, App.ClientDbSettings.MailSmtpServerAddress == null ? "" : App.ClientDbSettings.MailSmtpServerAddress);
						LL.ExportOptions.Add(LlExportOption.EmailPort, App.ClientDbSettings.MailSmtpServerPort.ToString());
						// Credentials are added only when a user name is set. The password is
						// never sent without a user.
						if (!string.IsNullOrWhiteSpace(App.ClientDbSettings.MailSmtpServerUser))
						{
							LL.ExportOptions.Add(LlExportOption.EmailServerUser, App.ClientDbSettings.MailSmtpServerUser);
							LL.ExportOptions.Add(LlExportOption.EmailServerPassword, App.ClientDbSettings.MailSmtpPassword);
						}
						//Sender
						LL.ExportOptions.Add(LlExportOption.EmailSenderName, MainModule.ActUser.FullName);
						// Sender name and address come from the signed-in user, so
						// MainModule.ActUser has to be set whenever mail options are built.
						LL.ExportOptions.Add(LlExportOption.EmailSenderAddress, MainModule.ActUser.Email);
						//Mail
						LL.ExportOptions.Add(LlExportOption.EmailSubject, "Priletra.life-Auswertung");
						LL.ExportOptions.Add(LlExportOption.EmailAttachAsBodyType, "0");
						LL.ExportOptions.Add(LlExportOption.EmailAttachAsBody, "dc45affa-c822-4d23-a795-0b430c011b1a");
					}
				}
				catch (Exception) { }
			}
		}

		/// <summary>
		/// The null-conditional keeps a missing ErrorDetails from throwing. The message is then
		/// just the error text and a newline.
		/// </summary>
		private static void LLDatabaseStructureLoadError(object sender, DatabaseStructureLoadErrorEventArgs e)
		{
			Log.Error(e.ErrorText + "\n" + e.ErrorDetails?.ToString());
		}

		/// <summary>
		/// Looks the variable name up in the help dictionary. Unknown names get a generic German
		/// message that quotes the field name.
		/// </summary>
		private static void LLVariableHelpText(object sender, VariableHelpTextEventArgs e)
		{
			e.HelpText = VariableHelpDictionary.TryGetValue(e.Name, out string helpText) ?
					   helpText : $"Zum Feld '{e.Name}' liegt derzeit kein Hilfetext vor.";
		}

		/// <summary>
		/// The sender is cast straight to ListLabel, so any other sender type throws. PreviewStart
		/// turns the preview flag on, abort and finalize turn it off, and other job functions leave
		/// it unchanged.
		/// </summary>
		private static void LLDesignerPrintJob(object sender, DesignerPrintJobEventArgs e)
		{
			var LL = (ListLabel)sender;
			switch (e.Function)
			{
				case LlDesignerPrintJob.PreviewStart:
					NotifyPreviewState(LL.DataSource, true);
					break;
				case LlDesignerPrintJob.PreviewAbort:
				case LlDesignerPrintJob.PreviewFinalize:
					NotifyPreviewState(LL.DataSource, false);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Walks a collection of providers one by one, or takes a single token provider. Data
		/// sources of any other type are ignored.
		/// </summary>
		private static void NotifyPreviewState(object dataSource, bool IsActive)
		{
			if (dataSource is DataProviderCollection collection)
				foreach (var provider in collection)
					NotifyPreviewState(provider, IsActive);
			else if (dataSource is TokenDataProvider tokenDataProvider)
				NotifyPreviewState(tokenDataProvider, IsActive);
		}
		/// <summary>
		/// Only token providers carry the preview flag. Other provider types pass through without
		/// effect.
		/// </summary>
		private static void NotifyPreviewState(IDataProvider Provider, bool IsActive)
		{
			if (Provider is TokenDataProvider provider)
				provider.DesignerIsInPreview = IsActive;
		}

		#endregion

		//Tokens
		#region Entities

		private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, PrintModelBase item, string HelpText = null)
		{

			//Basis-PrintModels
			if (item is ZeitraumTypePrintModel zeitraumItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, zeitraumItem, HelpText);
			else if (item is AuftragstypPrintModel auftragstypItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, auftragstypItem, HelpText);
			else if (item is ProduktPrintModel produktItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, produktItem, HelpText);
			else if (item is GruppePrintModel gruppenItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, gruppenItem, HelpText);
			//Werden ihrerseits in eigenen Model-Klassen benutzt
			else if (item is AuftragPrintModel auftragItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, auftragItem, HelpText, false);
			else if (item is AdressePrintModel adresseItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, adresseItem, HelpText);
			else if (item is BundeslandPrintModel bundeslandItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, bundeslandItem, HelpText);
			else if (item is LandPrintModel landItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, landItem, HelpText);
			else if (item is NameTypePrintModel nametypeItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, nametypeItem, HelpText);
			else if (item is LeistungenFilterPrintModel leistungenItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, leistungenItem, HelpText);
			else if (item is PersonPrintModel personenItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, personenItem, HelpText);
			else if (item is LeistungPrintModel leistungItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, leistungItem, HelpText);
			else if (item is TnPrintModel tnItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, tnItem, HelpText);
			else if (item is PrintModels.AdressenTypePrintModel adressenTypeItem)
				LlVariablesAddEntity(LL, UsedIdentifiers, prefix, adressenTypeItem, HelpText);
			else
				throw new ArgumentException("PrintModel not handled.");
		}

		/// <summary>
		/// Every read uses item?., so a null item still registers the full set of names, each with
		/// a null value. Nested models further down get the same treatment.
		/// </summary>
		private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, LeistungPrintModel item, string HelpText = null)
		{
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Id", item?.Id, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".TnId", item?.TnId, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".AuftragId", item?.AuftragId, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Art", item?.Art, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Bemerkungen", item?.Bemerkungen, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Bezeichnung", item?.Bezeichnung, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerMinuten", item?.GesamtDauerMinuten, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerMinutenIst", item?.GesamtDauerMinutenIst, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerMinutenSoll", item?.GesamtDauerMinutenSoll, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerStunden", item?.GesamtDauerStunden, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerStundenIst", item?.GesamtDauerStundenIst, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerStundenSoll", item?.GesamtDauerStundenSoll, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerUE", item?.GesamtDauerUE, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerUEIst", item?.GesamtDauerUEIst, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".GesamtDauerUESoll", item?.GesamtDauerUESoll, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Gruppengröße", item?.Gruppengröße, "");
			// Some variable names differ from the property read: ".Anzahl" comes from LbrAnzahl,
			// ".Dauer" from LbrDauer and ".Quelle" from QuelleBezeichnung.
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Anzahl", item?.LbrAnzahl, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".LbrCode", item?.LbrCode, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Dauer", item?.LbrDauer, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Quelle", item?.QuelleBezeichnung, "");
			// This registers the ".Zeitraum" name from Zeitraum.
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Zeitraum", item?.Zeitraum, "");
			// The nested overload is chosen at compile time from the property's static type.
			// Prefixes chain, so prefix "Leistung" yields names such as "Leistung.Tn.Id" and
			// "Leistung.Tn.Status".
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Tn", item?.Tn, "");
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Produkt", item?.Produkt, "");
		}

		/// <summary>
		/// The person is exposed under ".Sd", not under its property name. The Auftrag call passes
		/// an extra false argument, which selects the overload that takes a further flag.
		/// </summary>
		private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, TnPrintModel item, string HelpText = null)
		{
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Id", item?.Id, "Die interne Identifikationsnummer.");
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Sd", item?.Person, "");
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Auftrag", item?.Auftrag, "", false);
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Förderzeitraum", item?.Förderzeitraum, "");
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Zeitraum", item?.Zeitraum, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Status", item?.StatusText, "");
		}

		/// <summary>
		/// Registers the three parts of a period: start, end and the combined from–to text.
		/// </summary>
		private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, ZeitraumTypePrintModel item, string HelpText = null)
		{
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Von", item?.Von, "Der Beginn des Zeitraums.");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Bis", item?.Bis, "Das Ende des Zeitraums.");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Text", item?.Text, "Der Zeitraum als Textausdruck von-bis.");
		}

		/// <summary>
		/// ".Kürzel" comes from KürzelAnzeige, the display form of the abbreviation, not from a raw
		/// field.
		/// </summary>
		private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, AuftragstypPrintModel item, string HelpText = null)
		{
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Id", item?.Id, "Die internen Identifikationsnummer.");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Bezeichnung", item?.Bezeichnung, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kurzname", item?.Kurzname, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kürzel", item?.KürzelAnzeige, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Teilverfahren", item?.Teilverfahren, "");
		}

		/// <summary>
		/// Mostly flat fields. Gültigkeit is nested under its own prefix, and ".Kostenträger" reads
		/// the property spelled Kostentraeger.
		/// </summary>
		private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, ProduktPrintModel item, string HelpText = null)
		{
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Id", item?.Id, "Die internen Identifikationsnummer.");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Bezeichnung", item?.Bezeichnung, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Beschreibung", item?.Beschreibung, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Einheit", item?.Einheit, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Erlöskonto", item?.Erlöskonto, "");
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Gültigkeit", item?.Gültigkeit, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".IstÄnderung", item?.IstÄnderung, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kostenkonto", item?.Kostenkonto, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kostenstelle", item?.Kostenstelle, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kostenträger", item?.Kostentraeger, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kurzbezeichnung", item?.Kurzbezeichnung, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".OriginalProduktID", item?.OriginalProduktID, "die interne ID des Originalprodukt, wenn es eine Variante oder Änderung ist.");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Preis", item?.Preis, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".ProduktgruppeId", item?.ProduktgruppenID, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".ProduktNr", item?.ProduktNr, "");
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".SteuerartId", item?.SteuerartID, "die interne ID der Steuerart.");
		}

		/// <summary>
		/// Unlike the print-model overloads, this one dereferences item, Name and Firmenname
		/// directly, so none of them may be null. Firmenname is registered both joined with a space
		/// and as its two separate parts.
		/// </summary>
		private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, Mandanten item, string HelpText = null, bool UseCompatibilityEntries = false)
		{
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Anzeigename", item.Anzeigename);
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Name", item.Name.ToString());
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Firmenname", item.Firmenname.ToString(" "));
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Firmenname1", item.Firmenname.Name1);
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Firmenname2", item.Firmenname.Name2);
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".IstBietergemeinschaft", item.IstBg);
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".IstInterneBg", item.IstInterneBg);
			LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Id", item.ID);

			// Deleted addresses are skipped. SingleOrDefault gives null when no live
			// correspondence address exists and throws when there are two or more, so the address
			// overload has to accept null.
			var korrespondenz = item.Adressen.SingleOrDefault(a => a.IstKorrespondenzanschrift && !a.TechDaten.Geloescht);
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Korrespondenzanschrift", korrespondenz, true);
			var hauptanschrift = item.Adressen.SingleOrDefault(a => a.IstHauptanschrift && !a.TechDaten.Geloescht);
			LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Hauptanschrift", hauptanschrift, true);
			// Only reference-number types flagged IstFirma are taken from the client's reference
			// numbers.
			LlVariablesAddReferenceNo(LL, UsedIdentifiers, prefix + ".Referenznummern", (Referenznummerarten r) => r.IstFirma, item.Referenznummern);
		}

		#endregion
	}
}
