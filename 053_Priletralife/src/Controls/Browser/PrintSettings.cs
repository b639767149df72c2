/*
 * Plain mutable bag of options for one print run, passed whole to PrintManager by LlPrintHandler,
 * which also fills PrintVariables and sets Design before printing.
 */
using Raldero.Reporting.Pdf;

using Priletra.life.Printing;

using System.Collections.Generic;
using Raldero.Types.Enums;
using Windows = System.Windows;

namespace Priletra.life.Controls.Browser;

public class PrintSettings
{
	// Vorgabe des Dokument-Typ
	public PrintDocument PrintDocument;

	// Vorgabe des Priletra.emaw Dokument-Typ's
	public int? PrintDocumentID;

	public PrintDefinitionViewModel Definition;

	public BasePage PrintCallerPage;


	public bool Design;
	public bool IsExport;
	public bool ForcePdfA;
	public bool ForceNoPdfA;
	public bool PrintingAllowed;
	public bool SaveFile;
	public TokenizerReferenceContext TokenizerReferenceContext { get; set; }
	public object PrintParameter { get; set; }




	/// <summary>
	/// Vordefiniertes PDF-A - Format
	/// </summary>
	public SupportedPdfFormat DefaultPdfFormat { get; set; }
	/// <summary>
	/// Preview and AllowPdfA start as true; the other flags default to false.
	/// </summary>
	public bool Preview = true;
	public bool AllowPdfA = true;

	/// <summary>
	/// LlPrintHandler stores each value as a Tuple of value and LlFieldType, keyed by the report
	/// variable name.
	/// </summary>
	public Dictionary<string, object> PrintVariables = new();

	/// <summary>
	/// Used by LlPrintHandler as the Owner of the PrintManager window.
	/// </summary>
	internal System.Windows.Window OwnerWindow;
}
