/*
 * Adapts a PDF form template to the template manager in one of two modes. In server mode a
 * headless DevExpress PdfDocumentProcessor holds the document; in client mode a viewer control
 * shows it, fed from DocumentSource. Loading, saving, unloading and field lookups branch on
 * ServerMode, so the processor is only usable after LoadDocument has created it. UpdateDataPreview
 * resolves every content item's formulas in one batched tokenizer run and then writes the results
 * into the matching AcroForm fields. CheckForUnsupportedControls reads the template's fields with
 * Aspose.Pdf and keeps the content item list in step with them.
 */
using DevExpress.Mvvm;
using System.Windows;
using System.IO;
using DevExpress.Pdf;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.PdfViewer;

using Raldero.Components.PdfViewer;
using Raldero.Reporting.Pdf;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;

using static Priletra.emaw.Core.Helper;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Documents;
using Priletra.life.Formulare;
using Priletra.life.Types;

using PdfViewerControl = Raldero.Components.PdfViewer.PdfViewerControl;
using PdfDocument = Priletra.life.Documents.PdfDocument;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;

public class PdfTemplateDocument : TemplateDocumentBase
{

	/// <summary>
	/// Exists only in server mode, where Initialize creates it; client-mode paths never touch it.
	/// </summary>
	PdfDocumentProcessor PdfDoc;

	#region Constructor

	Aspose.Pdf.SaveFormat CurrentTemplatePdfFormatAspose;

	public PdfTemplateDocument(bool ServerMode, TemplateViewModel TemplateItem, TemplateManagerPageViewModel PageVm)
		: base(ServerMode, TemplateItem, PageVm)
	{ }

	#endregion

	#region Internal Properties

	/// <summary>
	/// Null-forgiving cast: this yields null until SetUiControl has stored a PdfViewerControl,
	/// which HasDocumentUi checks.
	/// </summary>
	internal PdfViewerControl PdfViewer => (UiControl as PdfViewerControl)!;

	/// <summary>
	/// Client-mode stream passed in by LoadDocument; ResetDocumentSource disposes it.
	/// </summary>
	internal Stream? DocumentSource { get; set; }

	#endregion

	#region Public Interface

	/// <summary>
	/// Each call creates a new processor, so every server-mode load starts from a fresh instance.
	/// </summary>
	public override void Initialize()
	{
		if (ServerMode)
		{
			PdfDoc = new PdfDocumentProcessor();
		}
	}

	public override void LoadDocument(Stream DataStream)
	{
		// A template without a stored format gets the enum's default value.
		CurrentTemplatePdfFormatAspose = TemplateItem.PdfFormat.GetValueOrDefault();
		if (ServerMode)
		{
			Initialize();
			PdfDoc.LoadDocument(DataStream);
		}
		else
		{
			DocumentSource = DataStream;
		}
	}

	public override void SaveDocument(Stream DataStream, string SaveFormat)
	{
		// True for any extension other than ".pdf", compared case-insensitively: ".PDF" gives
		// false, ".docx" gives true.
		bool IsAbpMode = string.Compare(SaveFormat, ".pdf", StringComparison.OrdinalIgnoreCase) != 0;
		using MemoryStream TempStream = new();
		if (ServerMode) PdfDoc.SaveDocument(TempStream);
		else PdfViewer.SaveDocument(TempStream);
		// Rewound so Aspose reads the snapshot from its first byte.
		TempStream.Position = 0;

		if (!IsAbpMode)
		{
			// PDF output: metadata is stamped and the file is converted to the default PDF format
			// from the client database settings; ConvertErrorAction.Delete drops objects that fail
			// conversion instead of aborting.
			Aspose.Pdf.Document NewDoc = new(TempStream);
			var AsposeVersion = typeof(Aspose.Pdf.Document).Assembly.GetName().Version;

			var InuCreator = "Priletra.life - Seltania GmbH";
			var InuProducer = $"Priletra.life Version {App.Info.Version}; Aspose {AsposeVersion}";
			// One timestamp is used for both creation and modification dates, so they match
			// exactly.
			var InuDateTime = DateTime.Now;

			NewDoc.Info.Creator = InuCreator;
			NewDoc.Info.Producer = InuProducer;
			NewDoc.Info.CreationDate = InuDateTime;
			NewDoc.Info.ModDate = InuDateTime;

			var opts = new Aspose.Pdf.PdfFormatConversionOptions(PdfUtilities.ToAsposePdfFormat(App.ClientDbSettings.DefaultPdfFormat), Aspose.Pdf.ConvertErrorAction.Delete);
			NewDoc.Convert(opts);

			NewDoc.Save(DataStream);
		}
		else
		{
			// Other formats: Aspose picks the save format from the extension; the result is
			// buffered, rewound and copied so DataStream gets it from the start.
			Aspose.Pdf.Document doc = new(TempStream);
			using MemoryStream TempStream2 = new();
			doc.Save(TempStream2, PdfDocument.GetSaveFormatFromFileExtension(SaveFormat));
			TempStream2.Position = 0;
			TempStream2.CopyTo(DataStream);
		}

	}

	/// <summary>
	/// Writes the current document directly, without the Aspose conversion or metadata of the
	/// stream overload.
	/// </summary>
	public override void SaveDocument(string fileName)
	{
		if (ServerMode) PdfDoc.SaveDocument(fileName);
		else PdfViewer.SaveDocument(fileName);
	}

	public override void UnloadDocument()
	{
		if (ServerMode) PdfDoc.CloseDocument();
		else PdfViewer.CloseDocumentCommand.Execute(null);
	}

	public override void SetUiControl(UIElement element)
	{
		// Any other element type throws and leaves UiControl unchanged.
		if (element is PdfViewerControl NewControl)
		{
			UiControl = NewControl;
		}
		else
		{
			throw new ArgumentException("Element must be from type PdfViewerControl");
		}
	}

	public override void ResetDocumentSource()
	{
		if (DocumentSource is not null)
		{
			// Setting null after disposing prevents a second dispose and makes HasDocumentUi
			// false.
			DocumentSource.Dispose();
			DocumentSource = null;
		}
	}

	public override Task UpdateDataPreview(ITemplateDataSettings Settings)
	{
		// Every usage value, null included, reaches the default branch; the "as" cast turns a
		// settings object of another type into null.
		switch (TemplateItem.Usage ?? TemplateUsageType.TnFormulare)
		{
			default:
				return UpdateDataPreview(Settings as TemplateDataSettings);
		}
	}

	/// <summary>
	/// Runs in two passes. The first only registers formulas with callbacks; ExecuteCollection
	/// resolves them together and the callbacks fill ConditionFormulaResolved and ContentResolved.
	/// The second pass reads those fields, so it must come after the await.
	/// </summary>
	async Task UpdateDataPreview(TemplateDataSettings Settings)
	{
		MainModule.ActivateSplashScreen("Platzhalter werden verarbeitet...", isIndeterminate: true, position: SplashScreenPosition.CenterPage);
		var Tokenizer = Settings.PredefinedTokenizer;
		Tokenizer.BeginCollection();
		foreach (var ci in TemplateItem.ContentItems)
		{
			if (ci.HasConditionFormula)
			{
				Tokenizer.Collect(ci.ConditionFormula, (Result) => { ci.ConditionFormulaResolved = Result; });
			}
			if (ci.HasContent)
			{
				Tokenizer.Collect(ci.Content, (Result) => { ci.ContentResolved = Result; });
			}
		}
		await Tokenizer.ExecuteCollection();

		MainModule.ActivateSplashScreen("Inhaltselemente werden verarbeitet...", isIndeterminate: true, position: SplashScreenPosition.CenterPage);
		var Document = ServerMode ? PdfDoc.DocumentFacade : PdfViewer.GetDocumentFacade();
		foreach (var ci in TemplateItem.ContentItems)
		{
			// Items whose condition does not hold are left out, and their fields keep the
			// template's value.
			if (GetConditionResult(ci))
			{
				if (ci.HasContent)
				{
					switch (ci.ContentType)
					{
						// Unsupported and image elements are skipped, layout content types throw,
						// and form field types are filled.
						case ContentTypes.UnsupportedElement:
							break;
						case ContentTypes.Default:
						case ContentTypes.Text:
						case ContentTypes.Formula:
						case ContentTypes.Comment:
						case ContentTypes.FormulaResult:
						case ContentTypes.Foreground:
						case ContentTypes.Background:
						case ContentTypes.TnTableStart:
						case ContentTypes.TnTablePause:
						case ContentTypes.TnTableEnd:
							throw new ArgumentException("Content type not supported in PDF document.");
						case ContentTypes.ImageField:
							break;
						case ContentTypes.TextField:
						case ContentTypes.CheckField:
						case ContentTypes.DateField:
						case ContentTypes.OptionsField:
						case ContentTypes.BarcodeField:
						case ContentTypes.DropdownField:
						case ContentTypes.ListField:
							RecognizeValue(Document, ci);
							break;
						default:
							throw new ArgumentOutOfRangeException();
					}
				}
			}
		}

		if (ServerMode) // in client mode all existing forms are available within PdfViewerControl - in server mode they need to be removed manually
		{
			// ToList takes a copy first, so fields can be removed while the loop runs; only text
			// fields are removed.
			var FormsTxt = PdfDoc.DocumentFacade.AcroForm.GetFields().Where(f => f.Type == PdfFormFieldType.Text);
			foreach (var form in FormsTxt.ToList())
			{
				PdfDoc.RemoveFormField(form.FullName);
			}
		}

		MainModule.DeactivateSplashScreen();
	}

	/// <summary>
	/// Looks up the field by PdfReference and retries once with line feeds turned into carriage
	/// returns, so "A\nB" is retried as "A\rB". If the field is still missing, the outer handler
	/// swallows the KeyNotFoundException and the item is skipped.
	/// </summary>
	private void RecognizeValue(PdfDocumentFacade document, TemplateContentViewModel ci)
	{
		try
		{
			var Form = document.AcroForm;
			object fld;
			try
			{
				fld = Form.GetFormField(ci.PdfReference);
			}
			catch (KeyNotFoundException)
			{
				if (ci.PdfReference.Contains('\n'))
				{
					var reference2 = ci.PdfReference.Replace('\n', '\r');
					fld = Form.GetFormField(reference2);
				}
				else throw;
			}
			switch (fld)
			{
				case PdfCheckBoxFormFieldFacade chk:
					// ProcessContent receives the field's current value alongside the item.
					chk.IsChecked = ProcessContent(ci, chk.IsChecked);
					break;
				case PdfComboBoxFormFieldFacade combo:
					// Choice fields match on exact export value or case-insensitive display text,
					// and the first match wins; with no match the value becomes null, clearing the
					// selection.
					combo.Value = combo.Items.FirstOrDefault(x => x.Value == ci.ContentResolved || string.Compare(x.DisplayText, ci.ContentResolved, StringComparison.OrdinalIgnoreCase) == 0)?.Value;
					break;
				case PdfListBoxFormFieldFacade lstB:
					// List boxes get a one-element array, which holds null when nothing matched.
					lstB.Values = [lstB.Items.FirstOrDefault(x => x.Value == ci.ContentResolved || string.Compare(x.DisplayText, ci.ContentResolved, StringComparison.OrdinalIgnoreCase) == 0)?.Value];
					break;
				case PdfRadioGroupFormFieldFacade rb:
					rb.Value = rb.Items.FirstOrDefault(x => x.Value == ci.ContentResolved || string.Compare(x.DisplayText, ci.ContentResolved, StringComparison.OrdinalIgnoreCase) == 0)?.Value;
					break;
				case PdfTextFormFieldFacade txt:
					// Multiline text fields are made scrollable before the value is written.
					if (txt.Multiline)
					{
						txt.Scrollable = true;
					}
					// Only Left, Center and Right are mapped; any other alignment keeps the
					// field's existing justification.
					txt.TextJustification = ci.HorizontalAlignment switch
					{
						HorizontalAlignments.Left => PdfTextJustification.LeftJustified,
						HorizontalAlignments.Center => PdfTextJustification.Centered,
						HorizontalAlignments.Right => PdfTextJustification.RightJustified,
						_ => txt.TextJustification	// no change
					}; // map/set text alignment
					txt.Value = ProcessContent(ci, txt.Value);
					break;
				// Buttons, signatures and unknown field types are left untouched.
				case PdfButtonFormFieldFacade:
				case PdfSignatureFormFieldFacade:
				default:
					break;
			}

		}
		catch (KeyNotFoundException)
		{ /* nothing to do - widget not available in template */ }
		catch (Exception ex)
		{
			// Any error other than a missing field is written to the console and rethrown.
			Console.WriteLine(ex);
			throw;
		}
	}

	public override Task ProcessUnsupportedElements(Tokenizer Tokenizer, TemplateContentViewModel[] Elements)
	{
		// Nothing to process for PDF templates; completes at once.
		return Task.CompletedTask;
	}

	public override void ProcessDocumentProperties(PriletraLifeConfiguration Config)
	{
		// Here the producer string names the DevExpress version, whereas the PDF save path names
		// the Aspose version.
		var DxVersion = typeof(PdfDocumentProcessor).Assembly.GetName().Version;
		var InuCreator = "Priletra.life - Seltania GmbH";
		var InuProducer = $"Priletra.life Version {App.Info.Version}; DX {DxVersion}";

		if (ServerMode)
		{
			PdfDoc.Document.Producer = InuProducer;
			PdfDoc.Document.Creator = InuCreator;
		}
		else // ClientMode
		{
			PdfViewer.DocumentProducer = InuProducer;
			PdfViewer.DocumentCreator = InuCreator;
		}
	}

	public override bool CheckForUnsupportedControls()
	{
		// The list is cleared on each call, so repeated calls rebuild it from the template stream
		// instead of appending.
		using (var doc = new Aspose.Pdf.Document(TemplateItem.GetStream()))
		{
			TemplateItem.UnsupportElements.Clear();
			foreach (var elem in doc.Form.Fields)
			{
				if (!UnsupportedElement.UnsupportedFieldTypes.Contains(elem.GetType()))
				{
					TemplateItem.UnsupportElements.Add(new UnsupportedElement(elem, doc));
				}
			}
		}
		// Names are compared after NormalizeReferenceName; with no match a new content item is
		// added, otherwise every match takes the element's content type and exact name.
		foreach (var Item in TemplateItem.UnsupportElements)
		{
			var ContentItemsMatching = TemplateItem.ContentItems.Where(x => TemplateViewModel.NormalizeReferenceName(x.PdfReference) == TemplateViewModel.NormalizeReferenceName(Item.Name)).ToArray();
			if (ContentItemsMatching.FirstOrDefault() is null)
			{
				TemplateItem.ContentItems.Add(new TemplateContentViewModel() { PdfReference = Item.Name, PdfName = Item.Title, ContentType = Item.ContentType });
			}
			else
			{
				foreach (var item in ContentItemsMatching)
				{
					item.ContentType = Item.ContentType;
					item.PdfReference = Item.Name;
				}
			}
		}
		// Returns false in every case.
		return false;
	}

	public override bool HasDocumentUi => PdfViewer != null && DocumentSource != null;

	public override void SelectSheetOrPage(string PageNo)
	{
		// int.Parse throws on a non-numeric page string; the 1x1 rectangle at the origin just
		// marks the target page.
		var LocationRectangle = new PdfDocumentArea(int.Parse(PageNo), new PdfRectangle(0, 0, 1, 1));
		PdfViewer.ScrollIntoView(LocationRectangle, ScrollIntoViewMode.Position);
	}

	public override string GetFileFormatExtension()
	{
		return ".pdf";
	}

	public override void FixContentTypes()
	{
		// Takes each type from UnsupportElements, so that list must already be filled by
		// CheckForUnsupportedControls.
		foreach (var ci in TemplateItem.ContentItems)
		{
			ci.ContentType = GetContentType(ci.PdfReference);
		}
	}

	private ContentTypes GetContentType(string reference)
	{
		// The first element with the same normalized name wins; with none the item becomes
		// UnsupportedElement.
		return TemplateItem.UnsupportElements.Where(x => TemplateViewModel.NormalizeReferenceName(x.Name) == TemplateViewModel.NormalizeReferenceName(reference)).FirstOrDefault()?.ContentType ?? ContentTypes.UnsupportedElement;
	}

	/// <summary>
	/// No element selection for PDF templates.
	/// </summary>
	public override void TrySelectContentElement(UIElement element, bool isDelegated)	{}

	public override void ScrollFieldIntoView(TemplateContentViewModel? reference)
	{
		if (reference is null) return;
		// Returns early when there is no viewer or its document is not loaded yet.
		if (PdfViewer?.Document?.IsLoaded != true) return;
		var doc = PdfViewer.GetDocumentFacade();
		try
		{
			var fld = doc.AcroForm.GetFormField(reference.PdfReference);
			PdfViewerControl control = PdfViewer;
			// Takes the first widget, so a field with several widgets, such as a radio group,
			// scrolls to the first one.
			PdfWidgetFacade? widget = fld switch
			{
				PdfCheckBoxFormFieldFacade chk => chk.Widgets.FirstOrDefault(),
				PdfComboBoxFormFieldFacade combo => combo.Widgets.FirstOrDefault(),
				PdfButtonFormFieldFacade btn => btn.Widgets.FirstOrDefault(),
				PdfListBoxFormFieldFacade fld1 => fld1.Widgets.FirstOrDefault(),
				PdfRadioGroupFormFieldFacade fld2 => fld2.Widgets.FirstOrDefault(),
				PdfSignatureFormFieldFacade fld3 => fld3.Widgets.FirstOrDefault(),
				PdfTextFormFieldFacade fld4 => fld4.Widgets.FirstOrDefault(),
						 _ => null,
			};
			ScrollPdfWidgetInView(control, widget);
		}
		catch (KeyNotFoundException)
		{ /* nothing to do - widget not available in template */ }
		catch (Exception)
		{ throw; }
	}

	private static void ScrollPdfWidgetInView(PdfViewerControl control, PdfWidgetFacade? widget)
	{
		// A null widget makes the lookup compare with null, so no page matches and nothing is
		// scrolled.
		var pg =
			control.Document.Pages.FirstOrDefault(p => p.PageNumber == widget?.PageNumber);
		if (pg is not null)
		{
			var Location = new PdfDocumentArea(pg.PageNumber, widget?.Rectangle ?? new PdfRectangle(0, 0, 1, 1));
			// Scrolls first, then selects the same area so the field is highlighted in view.
			control.ScrollIntoView(Location, ScrollIntoViewMode.Reset);
			control.Select(Location);
		}
	}

	#endregion

}

/// <summary>
/// Settings passed to UpdateDataPreview; in this code only PredefinedTokenizer is read.
/// </summary>
public class TemplateDataSettings : ITemplateDataSettings
{
	public bool AutoDetectActiveSheet { get; set; }

	public AwListeExportModel? AwListeSettings { get; set; }

	public TnListeExportModel? TnListeSettings { get; set; }
	public CustomPageExportModel? CustomPageSettings { get; set; }

	public IDialogService? SheetSelectionDialogService { get; set; }

	public AuftragFormularExportModel? AuftragFormularSettings { get; set; }

	/// <summary>
	/// Must be set before UpdateDataPreview runs, which dereferences it without a check.
	/// </summary>
	public Tokenizer PredefinedTokenizer { get; set; } = null!;


}
