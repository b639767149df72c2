/*
 * Prints the page currently shown in a WebView2 through the reporting engine. StartPrinting reads
 * the page's HTML and renders the page into a temporary A4 PDF. It stores the PDF path, the HTML
 * and, for an EmawEreignis parameter, the event fields as typed variables in
 * Settings.PrintVariables. StartLlPrinting then hands Settings to a PrintManager. The temporary
 * PDF path is kept in a field so that AfterPrintExecute can delete the file once the print run
 * reports completion.
 */
using evrilix.Reporting;

using Microsoft.Web.WebView2.Core;

using Ql;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;

using Priletra.life.Printing;
using Priletra.life.Resources;

using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

using static Priletra.life.MainModule;


namespace Priletra.life.Controls.Browser;

/// <summary>
/// LL-Ausgabe von Webseiten
/// </summary>
public class LlPrintHandler
{
	/// <summary>
	/// Raw numeric value cast to LlFieldType, used as the field type for several of the Ereignis
	/// variables set in StartPrinting.
	/// </summary>
	private const LlFieldType IntegerFieldType = (LlFieldType)2049;

	/// <summary>
	/// Shared with the PrintManager created in StartLlPrinting, so every variable and flag written
	/// here is what the report run sees.
	/// </summary>
	public readonly PrintSettings Settings;

	#region Print to IODevice
	/// <summary>
	/// Held only while a print run is active; AfterPrintExecute sets it back to null.
	/// </summary>
	private PrintManager HtmlPrintWindow;
	/// <summary>
	/// Set in StartPrinting and read again in AfterPrintExecute, so a second StartPrinting before
	/// the first run finishes overwrites the path the first cleanup deletes.
	/// </summary>
	private string TempPdfFile;
	#endregion Print to IODevice


	public LlPrintHandler(PrintSettings PrintSettings)
	{
		Settings = PrintSettings;
	}

	/// <summary>
	/// Runs in a fixed order: read the HTML, reserve a temp file, register variables, write the PDF
	/// into that file, and only then start the reporting run. The run must not start earlier,
	/// because it reads the finished PDF through the PdfPfad variable.
	/// </summary>
	public async void StartPrinting(Microsoft.Web.WebView2.Core.CoreWebView2 webView)
	{
		// Design mode is on when either Ctrl key is held at the moment printing starts; the flag
		// travels to the PrintManager through Settings.
		Settings.Design = System.Windows.Input.Keyboard.GetKeyStates(
			System.Windows.Input.Key.LeftCtrl) == System.Windows.Input.KeyStates.Down ||
			System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.RightCtrl) == System.Windows.Input.KeyStates.Down;

		// HTML source code of current loaded webpage in browser
		var html_org = await webView.ExecuteScriptAsync("document.documentElement.outerHTML");

		// ExecuteScriptAsync returns the script result JSON-encoded, i.e. a quoted and escaped
		// string, so it is deserialized to get the plain HTML markup.
		string html = JsonSerializer.Deserialize<string>(html_org);


		// File for Print via LL
		TempPdfFile = System.IO.Path.GetTempFileName();


		// LL PdfPath Variable for NoTokenization
		Settings!.PrintVariables.AddOrUpdate("PdfPfad", new Tuple<object, LlFieldType>(TempPdfFile, LlFieldType.PDF));

		// LL html variable for Tokenization
		Settings!.PrintVariables.AddOrUpdate("HtmlText", new Tuple<object, LlFieldType>(html, LlFieldType.HTML));


		// Umstellen der Ereignis-Felder einheitlich auf die neuen LlFieldType konforme Typen
		if (Settings.PrintParameter is EmawEreignis ereignis)
		{
			Settings!.PrintVariables.AddOrUpdate("Ereignis.Bezeichnung", new Tuple<object, LlFieldType>(ereignis.Bezeichnung, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("Ereignis.Art", new Tuple<object, LlFieldType>(ereignis.EreignisArt, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("Ereignis.Datum", new Tuple<object, LlFieldType>(ereignis.EreignisDatum, LlFieldType.Date));
			Settings!.PrintVariables.AddOrUpdate("Ereignis.Id", new Tuple<object, LlFieldType>(ereignis.EreignisCoSachId, IntegerFieldType));
			Settings!.PrintVariables.AddOrUpdate("Bemerkung", new Tuple<object, LlFieldType>(ereignis.Bemerkungen, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("Bezug.Bezeichnung", new Tuple<object, LlFieldType>(ereignis.Bezug, IntegerFieldType));
			Settings!.PrintVariables.AddOrUpdate("Bezug.Id", new Tuple<object, LlFieldType>(ereignis.BezugCoSachId, IntegerFieldType));
			Settings!.PrintVariables.AddOrUpdate("Bezug.Nr", new Tuple<object, LlFieldType>(ereignis.BezugNr, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("Kunde.EmawId", new Tuple<object, LlFieldType>(ereignis.KundeCoSachId, IntegerFieldType));
			Settings!.PrintVariables.AddOrUpdate("Kunde.Kundennummer", new Tuple<object, LlFieldType>(ereignis.KundenNr, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("Kunde.Name", new Tuple<object, LlFieldType>(ereignis.TeilnehmerName, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("Maßnahme.Bezeichnung", new Tuple<object, LlFieldType>(ereignis.MassnahmeName, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("Maßnahme.EmawId", new Tuple<object, LlFieldType>(ereignis.MassnahmeCoSachId, IntegerFieldType));
			Settings!.PrintVariables.AddOrUpdate("FehlerBA", new Tuple<object, LlFieldType>(ereignis.FehlerBA, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("Teilverfahren", new Tuple<object, LlFieldType>(ereignis.MassnahmeNrVZ, LlFieldType.Text));
			Settings!.PrintVariables.AddOrUpdate("EmawVersion", new Tuple<object, LlFieldType>(ereignis.EmawVersion, LlFieldType.Text));
		}


		#region Print Settings
		// Zero margins plus a custom media size make the PDF page match the page size set below
		// exactly.
		CoreWebView2PrintSettings printSettings = webView.Environment.CreatePrintSettings();

		// Optional features
		printSettings.MarginBottom = 0;  //inches
		printSettings.MarginLeft = 0;    //inches
		printSettings.MarginRight = 0;   //inches
		printSettings.MarginTop = 0;     //inches

		printSettings.MediaSize = Microsoft.Web.WebView2.Core.CoreWebView2PrintMediaSize.Custom;

		// Millimetres to inches: 297 mm × 0.0393701 ≈ 11.69 in high and 210 mm × 0.0393701 ≈ 8.27
		// in wide, i.e. A4 portrait.
		const double ConvFactor = 0.0393701;
		printSettings.PageHeight = 297 * ConvFactor;
		printSettings.PageWidth = 210 * ConvFactor;

		#endregion Print Settings


		// Writes into the file created by GetTempFileName, replacing its empty content before the
		// report reads it.
		await webView.PrintToPdfAsync(TempPdfFile, printSettings);


		StartLlPrinting();
	}

	/// <summary>
	/// Stops with an information message when reporting is disabled. Otherwise it builds a
	/// PrintManager from Settings, hooks the cleanup handler and starts the run without awaiting
	/// it.
	/// </summary>
	private void StartLlPrinting()
	{
		#region Ob Reporting aktiv ist...
		if (!PrintManager.IsReportingEnabled)
		{
			Msg.Show(
				Strings.TopDruckenNichtMöglich,
				"Auswertungssystem deaktiviert",
				"Das Auswertungssystem ist zurzeit deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich.<br/><br/>Der Vorgang wird nun abgebrochen.",
				MsgButtons.OK,
				MsgIcons.Information
				);

			return;
		}
		#endregion Ob Reporting aktiv ist...


		// A fresh object serves as the caller passed to PrintManager.
		object PrintCaller = new object();

		///HINWEIS: Einstellungen müssen bereits vor final erstellten PrintManager gesetzt werden... (ist ein Haken, da der Manager ja gleich beim Anlegen zu arbeiten beginnnt!!!)
		HtmlPrintWindow = new PrintManager(PrintCaller, Settings)
		{
			Owner = Settings.OwnerWindow
		};

		// Subscribed before ExecuteAsync so the completion event cannot be missed.
		HtmlPrintWindow.AfterPrintExecute += AfterPrintExecute;

		// The continuation runs only when the task faults; it reports the innermost exception's
		// message and passes the exception on for the details view.
		HtmlPrintWindow.ExecuteAsync().ContinueWith(t =>
		{
			var ex = t.Exception?.GetBaseException();
			if (ex != null)
			{
				Msg.Show(
					"Druckmanager",
					Strings.TopDruckenNichtMöglich,
					ex.GetLastInnerException()?.Message + "<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.",
					MsgButtons.OK,
					MsgIcons.Error,
					MsgResult.Undefined,
					ex
					);
			}
		}, TaskContinuationOptions.OnlyOnFaulted);


	}

	/// <summary>
	/// Releases the manager and deletes the temporary PDF. Any exception from File.Delete, such as
	/// a file still locked, is swallowed so cleanup never disturbs the caller.
	/// </summary>
	void AfterPrintExecute(object sender, AfterPrintEventArgs e)
	{
		HtmlPrintWindow = null;

		// Löschen der temp Datei
		try
		{
			File.Delete(TempPdfFile);
		}
		catch { }
	}
}
