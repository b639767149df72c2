/*
 * Wraps an Aspose.Words document as an external document that can be created blank, loaded from a
 * stream or a file dialog, filled with tokens, turned into form letters, saved and shown as an XPS
 * preview. Loading a template detects its format and sets both the load and save format, mapping
 * template formats to their plain document formats. Token methods build a fresh Tokenizer per
 * call, fill its context ids, collect the text tokens found in the document and either list them
 * or replace them in place. Form letters reuse the current document as a template stream and
 * create one copy per recipient, which are then either handed to the progress callback or appended
 * into the main document. Previews save a clone as XPS into a memory stream, which stays open
 * until DisposeFixedDocumentSequence or Dispose releases it.
 */
using Priletra.emaw.Core;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Loading;
using Aspose.Words.Saving;
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.life.Content.Allgemein.TokenizerControls;
using Priletra.life.data.EntityClasses;
using Priletra.life.DocumentProviders;
using Priletra.life.Types;
using Priletra.life.Types.Ressourcenzuweisung;
using DevExpress.Xpf.Core;
using DevExpress.XtraRichEdit;
using Priletra.life.Components.Dialogs;
using Priletra.life.data;
using Priletra.life.Expressions;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;

namespace Priletra.life.Documents;

/// <summary>
/// Keeps one Aspose Document per instance; every load, token and save operation works on the
/// document returned by InternalDocument.
/// </summary>
public class WordDocument :
ExternalDocumentBase, ISupportsFormLetter<Document>, IDisposable, ISupportsDocumentPaginatorSource
{
	internal static Dictionary<string, SaveFormat> ExtensionDocumentFormatMapping = new Dictionary<string, SaveFormat>();

	/// <summary>
	/// Format detected when a template was loaded; reused in CreateFormLetter to reload each
	/// recipient copy.
	/// </summary>
	private LoadFormat _WordLoadFormat;
	/// <summary>
	/// Format used by GetStream(false) and by the per-recipient saves; Unknown is replaced by Docx
	/// before saving.
	/// </summary>
	private SaveFormat _WordSaveFormat;
	private FileFormatInfo _WordFileFormatInfo;
	private Document _InternalDocument;
	private bool _IsFormletter;
	/// <summary>
	/// Shared by all instances and built once from WordFormats on first access.
	/// </summary>
	private static IEnumerable<DocumentSaveFormat> _AvailableSaveFormats;
	private DocumentSaveFormat _SelectedSaveFormat;

  private static void DocumentLoaded(object sender, EventArgs e)
  {


  }

	/// <summary>
	/// Starts with a minimal blank document carrying the application's document properties.
	/// </summary>
	public WordDocument()
	: base()
	{
		CreateNewDocument();
	}

	private void CreateNewDocument()
	{
		// Clearing the field makes the InternalDocument getter build a new Document, so any
		// earlier content is dropped.
		_InternalDocument = null;
		// EnsureMinimum gives the empty Aspose document a section, body and paragraph so text can
		// be inserted.
		InternalDocument.EnsureMinimum();
    SetDocumentSettings();
	}
	public LoadFormat WordLoadFormat
	{
		get { return _WordLoadFormat; }
		set
		{
			_WordLoadFormat = value;
			// Raises notifications for the derived IsWordFormat and Filename as well, since both
			// depend on the format.
			Changed("WordLoadFormat");
			Changed("IsWordFormat");
			Changed("Filename");
		}
	}

	public SaveFormat WordSaveFormat
	{
		get { return _WordSaveFormat; }
		set
		{
			_WordSaveFormat = value;
			Changed("WordSaveFormat");
			Changed("IsWordFormat");
			Changed("Filename");
		}
	}

	public FileFormatInfo WordFileFormatInfo
	{
		get { return _WordFileFormatInfo; }
		// Setting this also sets WordLoadFormat and WordSaveFormat, each raising their own change
		// notifications.
		set
		{
			_WordFileFormatInfo = value;

			WordLoadFormat = value.LoadFormat;

			WordSaveFormat = FileFormatUtil.LoadFormatToSaveFormat(value.LoadFormat);

			// Template save formats are swapped for their document counterparts so that saving
			// never writes a template; for example a .dotx file gives Dotx from
			// LoadFormatToSaveFormat and ends as Docx, while Docx or Pdf pass through unchanged.
			switch (WordSaveFormat)
			{
				case SaveFormat.Dot:
					WordSaveFormat = SaveFormat.Doc;
					break;
				case SaveFormat.Dotx:
					WordSaveFormat = SaveFormat.Docx;
					break;
				case SaveFormat.Dotm:
					WordSaveFormat = SaveFormat.Docm;
					break;
				case SaveFormat.FlatOpcTemplate:
					WordSaveFormat = SaveFormat.FlatOpc;
					break;
				case SaveFormat.FlatOpcTemplateMacroEnabled:
					WordSaveFormat = SaveFormat.FlatOpcMacroEnabled;
					break;
				case SaveFormat.Ott:
					WordSaveFormat = SaveFormat.Odt;
					break;
				case SaveFormat.FlatOpc:
				case SaveFormat.FlatOpcMacroEnabled:
				default:
					break;
			}
		}
	}

	public Document InternalDocument
	{
		get
		{
			// Creates the document lazily, so this getter never returns null.
			if (_InternalDocument == null)
			{
				_InternalDocument = new Document();
			}

			return _InternalDocument;
		}
	}

	/// <summary>
	/// One entry per letter in CreateFormLetter; the first entry is written into this document, the
	/// rest into copies.
	/// </summary>
	private readonly System.Collections.ObjectModel.ObservableCollection<RecipientsViewModel> _Recipients = new System.Collections.ObjectModel.ObservableCollection<RecipientsViewModel>();

	public System.Collections.ObjectModel.ObservableCollection<RecipientsViewModel> Recipients
	{
		get { return _Recipients; }
	}

	public override bool IsFormLetter
	{
		get { return _IsFormletter; }

		set { _IsFormletter = value; }
	}

	public override string Filename
	{
		get
		{
			// Reading the name also updates FileExtension from the selected save format, so
			// SelectedSaveFormat must be set before this getter runs.
			FileExtension = FileFormatUtil.SaveFormatToExtension((SaveFormat)SelectedSaveFormat.Format);

			var PriletraName = Bezeichnung.Trim().AsFilenameName();

			// With Docx selected, a Bezeichnung of "Brief " gives "Brief.docx", and a name already
			// ending in ".docx" is left as it is.
			if (!PriletraName.EndsWith(FileExtension))
			{
				return PriletraName + FileExtension;
			}
			return PriletraName;
		}
		set
		{
			// Cuts at the first dot: "Brief.v2.docx" stores "Brief"; a value with no dot, or one
			// starting with a dot, is stored whole.
			var Result = value.IndexOf(".");

			if (Result > 0)
			{
				Bezeichnung = value.Substring(0, Result);
			}
			else
			{
				Bezeichnung = value;
			}
		}
	}

  public static WordDocument CreateDocument(SaveFormat Format)
  {
    var Result = Create<WordDocument>();

    Result.WordSaveFormat = Format;
    // Picks the matching entry of AvailableSaveFormats or falls back to the first one, Docx; since
    // the SelectedSaveFormat setter also writes WordSaveFormat, a request for Dotx ends with Docx
    // in both.
    Result.SelectedSaveFormat = Result.AvailableSaveFormats.Any(x => (SaveFormat)x.Format == Format) ? Result.AvailableSaveFormats.Single(x => (SaveFormat)x.Format == Format) : Result.AvailableSaveFormats.First();

    return Result;
  }

  public override void LoadDocumentTemplate<T>(Stream Stream, T Format)
  {
		// The format is taken from detection, and the Format argument is not read; this sets
		// WordLoadFormat and a non-template WordSaveFormat.
		WordFileFormatInfo = FileFormatUtil.DetectFileFormat(Stream);

    LoadOptions loadOptions = new LoadOptions()
    {
      WarningCallback = new WordLoadingWarningCallback()
    };

    // Replaces the current document; load warnings go to WordLoadingWarningCallback instead of
    // being lost.
    _InternalDocument = new Document(Stream, loadOptions);
    // Overwrites author, dates and related properties of the loaded template with the current
    // user's values.
    SetDocumentSettings();
  }

	public override void LoadDocumentTemplateFileWithDialog<T>(string DialogTitle)
	{
		// Only WordDocument is accepted as the type argument; any other type throws before a
		// dialog opens.
		if (typeof(T) != typeof(WordDocument))
		{
			throw new ArgumentException("The document format of a word document ist limited to WordDocument.");
		}

		using (var Dialog = new CommonOpenFileDialog()
		{
			Title = DialogTitle,
			Multiselect = false,
			EnsureFileExists = true,
			EnsurePathExists = true
		})
		{
			Dialog.Filters.Add(new CommonFileDialogFilter("Alle unterstützten Formate", "*.doc;*.docx;*.dot;*.dotx;*.docm;*.dotm;*.rtf;*.html;*.epub;*.mht"));
			Dialog.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));

			// When the dialog is cancelled nothing changes and the current document stays loaded.
			if (Dialog.ShowDialog() == CommonFileDialogResult.Ok)
			{
				var NewDoc = new System.IO.FileInfo(Dialog.FileName);

				_InternalDocument = new Document(Dialog.FileName);
				WordFileFormatInfo = FileFormatUtil.DetectFileFormat(Dialog.FileName);
				// Goes through the Filename setter, so the extension is cut off and only the base
				// name becomes Bezeichnung.
				Filename = NewDoc.Name;

				SetDocumentSettings();
				// Set after SetDocumentSettings so the template property records the source file
				// name.
				InternalDocument.BuiltInDocumentProperties.Template = NewDoc.Name;
			}
		}
	}

	private void SetDocumentSettings()
	{
		var MyDoc = InternalDocument;

		// Falls back to UserName when the user has no FullName.
		MyDoc.BuiltInDocumentProperties.Author = MainModule.ActUser.FullName ?? MainModule.ActUser.UserName;
		MyDoc.BuiltInDocumentProperties.LastSavedBy = MainModule.ActUser.FullName ?? MainModule.ActUser.UserName;
		MyDoc.BuiltInDocumentProperties.Company = MainModule.ActMandant.Anzeigename;
		MyDoc.BuiltInDocumentProperties.Category = "Priletra.life";
		MyDoc.BuiltInDocumentProperties.Title = string.Empty;
		MyDoc.BuiltInDocumentProperties.Comments = $"Dieses Dokument wurde vom Schriftgut-Assistenten durch Priletra.life erstellt. Programmversion: {App.Info.Version}";
		MyDoc.BuiltInDocumentProperties.CreatedTime = DateTime.Now;
		MyDoc.BuiltInDocumentProperties.NameOfApplication = "Priletra.life";
		MyDoc.BuiltInDocumentProperties.Version = 1;
		MyDoc.BuiltInDocumentProperties.RevisionNumber = 1;

		// Added only when missing, so a loaded document keeps the version value it already
		// carries.
		if (!MyDoc.CustomDocumentProperties.Contains("Priletra.life-Version"))
		{
			MyDoc.CustomDocumentProperties.Add("Priletra.life-Version", App.Info.Version.ToString());
		}
	}
	private static readonly List<Tuple<SaveFormat, string>> _WordFormats = new List<Tuple<SaveFormat, string>>();
	public static List<Tuple<SaveFormat, string>> WordFormats
	{
		get
		{
			// Filled on the first read while empty, with seven entries whose first, Docx, serves
			// as the default save format elsewhere.
			if (!_WordFormats.Any())
			{
				_WordFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Docx, "Word-Dokument (*.docx)"));
				_WordFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Docm, "Word-Dokument mit Markos (*.docm)"));
				_WordFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Pdf, "PDF-Dokument (*.pdf)"));
				_WordFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Doc, "Word bis 2003 (*.doc)"));
				_WordFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Odt, "OpenDocument Text-Dokument (*.odt)"));
				_WordFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Rtf, "Richtext (*.rtf)"));
				_WordFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Text, "Nur-Text-Dokument (*.txt)"));
			}

			return _WordFormats;
		}
	}

	/// <summary>
	/// Matches the exact string including its leading dot and case, so ".DOCX" or "docx" give
	/// Undefined.
	/// </summary>
	public static DevExpress.XtraRichEdit.DocumentFormat GetDocumentFormatFromFileExtension(string FileExt)
	{
		switch (FileExt)
		{
			case ".docm":
				return DevExpress.XtraRichEdit.DocumentFormat.Docm;
			case ".docx":
				return DevExpress.XtraRichEdit.DocumentFormat.Docx;
			case ".dotx":
				return DevExpress.XtraRichEdit.DocumentFormat.Dotx;
			case ".doc":
				return DevExpress.XtraRichEdit.DocumentFormat.Doc;
			case ".dot":
				return DevExpress.XtraRichEdit.DocumentFormat.Dot;
			case ".dotm":
				return DevExpress.XtraRichEdit.DocumentFormat.Dotm;
			case ".fods":
				return DevExpress.XtraRichEdit.DocumentFormat.FlatOpc;
			case ".odt":
				return DevExpress.XtraRichEdit.DocumentFormat.Odt;
			case ".epub":
				return DevExpress.XtraRichEdit.DocumentFormat.ePub;
			case ".html":
				return DevExpress.XtraRichEdit.DocumentFormat.Html;
			case ".rtf":
				return DevExpress.XtraRichEdit.DocumentFormat.Rtf;
			case ".txt":
				return DevExpress.XtraRichEdit.DocumentFormat.PlainText;
			default:
				return DevExpress.XtraRichEdit.DocumentFormat.Undefined;
		}
	}

  /// <summary>
  /// Same exact matching as above; only the listed spellings count, so ".jpg" and ".tif" map but
  /// ".jpeg" and ".tiff" give Unknown.
  /// </summary>
  public static SaveFormat GetSaveFormatFromFileExtension(string FileExt)
  {
    switch (FileExt)
    {
      case ".docm":
        return SaveFormat.Docm;
      case ".docx":
        return SaveFormat.Docx;
      case ".dotx":
        return SaveFormat.Dotx;
      case ".doc":
        return SaveFormat.Doc;
      case ".dot":
        return SaveFormat.Dot;
      case ".dotm":
        return SaveFormat.Dotm;
      case ".fods":
        return SaveFormat.FlatOpc;
      case ".odt":
        return SaveFormat.Odt;
      case ".ott":
        return SaveFormat.Ott;
      case ".azw3":
        return SaveFormat.Azw3;
      case ".bmp":
        return SaveFormat.Bmp;
      case ".docling":
        return SaveFormat.Docling;
      case ".emf":
        return SaveFormat.Emf;
      case ".eps":
        return SaveFormat.Eps;
      case ".epub":
        return SaveFormat.Epub;
      case ".gif":
        return SaveFormat.Gif;
      case ".html":
        return SaveFormat.Html;
      case ".jpg":
        return SaveFormat.Jpeg;
      case ".md":
        return SaveFormat.Markdown;
      case ".mhtml":
        return SaveFormat.Mhtml;
      case ".mobi":
        return SaveFormat.Mobi;
      case ".oxps":
        return SaveFormat.OpenXps;
      case ".pcl":
        return SaveFormat.Pcl;
      case ".pdf":
        return SaveFormat.Pdf;
      case ".png":
        return SaveFormat.Png;
      case ".ps":
        return SaveFormat.Ps;
      case ".rtf":
        return SaveFormat.Rtf;
      case ".svg":
        return SaveFormat.Svg;
      case ".txt":
        return SaveFormat.Text;
      case ".tif":
        return SaveFormat.Tiff;
      case ".webp":
        return SaveFormat.WebP;
      case ".xaml":
        return SaveFormat.XamlFlow;
      case ".xlsx":
        return SaveFormat.Xlsx;
      case ".xps":
        return SaveFormat.Xps;
      default:
        return SaveFormat.Unknown;
    }
  }

	public override IEnumerable<DocumentSaveFormat> AvailableSaveFormats
	{
		get
		{
			if (_AvailableSaveFormats == null)
			{
				// Turned into an array so the cached sequence is not re-projected on every
				// enumeration.
				_AvailableSaveFormats = WordFormats.Select(x => new DocumentSaveFormat(x.Item1, x.Item2)).ToArray();
			}
			return _AvailableSaveFormats;
		}
	}

	public override DocumentSaveFormat SelectedSaveFormat
	{
		get { return _SelectedSaveFormat; }
		set
		{
			_SelectedSaveFormat = value;
			Changed("SelectedSaveFormat");
			// Keeps WordSaveFormat in step with the selection, so choosing Pdf also makes
			// GetStream(false) write Pdf.
			WordSaveFormat = (SaveFormat)value.Format;
		}
	}

	public static WordDocument CreateFromTemplate(SaveFormat Format, Stream TemplateStream)
	{
		WordDocument CreateFromTemplateRet = null;
		// Word-Dokument erstellen
		CreateFromTemplateRet = new WordDocument();

		try
		{
			CreateFromTemplateRet.LoadDocumentTemplate(TemplateStream, Format);

			// Picks the list entry for the detected format or falls back to Docx; a .doc template
			// selects "Word bis 2003", while an .html template falls back to Docx and the setter
			// then sets WordSaveFormat to Docx too.
			CreateFromTemplateRet.SelectedSaveFormat = CreateFromTemplateRet.AvailableSaveFormats.SingleOrDefault(x => (SaveFormat)x.Format == CreateFromTemplateRet.WordSaveFormat, CreateFromTemplateRet.AvailableSaveFormats.First());
		}
		catch (Exception ex)
		{
			// Any load failure, including format detection, is rethrown with a German message and
			// the original as inner exception.
			throw new Exception("Die Vorlage konnte nicht geladen werden.", ex);
		}

		return CreateFromTemplateRet;
	}

	public async Task CreateFormLetter(TokenReferenceModel TokenReference, bool CreateIndividualDocuments, bool MultiDocumentMode, Action<object> ProgressCallback, ISupportsTokenizerReference tokenizerReference)
	{
		var MyDoc = InternalDocument;

		// Progress payloads are object arrays of total and step: 0 at start, the 1-based recipient
		// index per letter, -2 before merging, -1 at the end, and -3 with the stream array instead
		// of the count for individual documents.
		if (ProgressCallback != null)
		{
			int ProgressValue = 0;
            ProgressCallback(new object[] { Recipients.Count, ProgressValue });
		}

		if (WordSaveFormat == SaveFormat.Unknown)
		{
			WordSaveFormat = SaveFormat.Docx;
		}

		// In single-document mode the shared, non-form-letter tokens are replaced once here; a
		// TnvID takes precedence over ID and switches the reference type to Teilnahme.
		if (!MultiDocumentMode)
		{
			var MainDocument = InternalDocument;
			await ReplaceTokens(MainDocument, TokenReference.TnvID ?? TokenReference.ID, TokenReference.TnvID.HasValue ? ReferenceType.Teilnahme : TokenReference.TokenReferenceType, TokenReference.TätigkeitID, TokenReference.AddressID, null, true, TokenReference.RessourcenzuweisungID, TokenReference.TnvAuftragId, null, tokenizerReference);
		}

		// Taken after the shared replacement, so every recipient copy starts from the already
		// filled template and only its own tokens remain.
		var TemplateStream = GetStream(false);

		Raldero.Components.UI.ViewModelBase.Log.Debug($"CreateFormLetter - START: {Recipients.Count} Recips");

		Stream[] DocumentList = new Stream[Recipients.Count];
		var Counter = 0;


		using (var NewDoc = new WordDocument())
		{
			foreach (var Item in Recipients)
			{
				if (ProgressCallback != null)
				{
					int ProgressValue = Recipients.IndexOf(Item) + 1;
					ProgressCallback(new object[] { Recipients.Count, ProgressValue });
				}

				// The first recipient is filled directly into this document; each later one
				// reloads the template stream from position 0 into NewDoc and is saved to its own
				// MemoryStream. With three recipients, slot 0 stays empty and slots 1 and 2 hold
				// streams.
				if (Counter > 0)
				{
					TemplateStream.Position = 0;

					NewDoc.LoadDocumentTemplate(TemplateStream, WordLoadFormat);
					await ((ISupportsFormLetter<Document>)this).ReplaceTokens(NewDoc.InternalDocument, Item, false, tokenizerReference);

					DocumentList[Counter] = new MemoryStream();
					NewDoc.InternalDocument.Save(DocumentList[Counter], WordSaveFormat);
				}
				else
				{
					await ((ISupportsFormLetter<Document>)this).ReplaceTokens(InternalDocument, Item, false, tokenizerReference);
				}

				Counter += 1;
			}
		}

		Raldero.Components.UI.ViewModelBase.Log.Debug($"CreateFormLetter: {DocumentList.Length} Docs");

		if (CreateIndividualDocuments)
		{
			if (ProgressCallback != null)
			{
				var ProgressValue = -3;
				// Slot 0 is filled with this document, the first recipient's letter, in the
				// selected save format before all streams are rewound and handed over.
				DocumentList[0] = GetStream(true);

				foreach (var TempStream in DocumentList)
				{
					TempStream.Position = 0;
				}

				ProgressCallback(new object[] { DocumentList, ProgressValue });
			}
		}
		else
		{
			if (ProgressCallback != null)
			{
				var ProgressValue = -2;
				ProgressCallback(new object[] { Recipients.Count, ProgressValue });
			}

			// Slot 0 is skipped because its letter already is this document; slots 1 onward are
			// appended after it and their streams closed.
			MergeDocuments(DocumentList.Except(new Stream[] { DocumentList.First() }), true);
		}

		Raldero.Components.UI.ViewModelBase.Log.Debug($"CreateFormLetter - END");

		if (ProgressCallback == null)
		{
			return;
		}

		{
			var ProgressValue = -1;
			ProgressCallback(new object[] { Recipients.Count, ProgressValue });
		}
	}

	public void MergeDocuments(IEnumerable<Stream> Streams, bool CloseStreams)
	{
		foreach (var Stream in Streams)
		{
			// Rewinds each stream because it may have been left at its end after saving.
			Stream.Position = 0;

			var NewDoc = new Document(Stream);

			// Each appended document starts on a new page so letters do not run into each other.
			NewDoc.FirstSection.PageSetup.SectionStart = SectionStart.NewPage;
			InternalDocument.AppendDocument(NewDoc, ImportFormatMode.KeepSourceFormatting);

			if (CloseStreams)
			{
				Stream.Close();
			}
			else
			{
				// Streams left open are recorded so Dispose(bool) can close them later.
				StreamsToDispose.AddRange(Streams);
			}
		}
	}

	private System.Collections.Generic.List<System.IO.Stream> StreamsToDispose = new System.Collections.Generic.List<System.IO.Stream>();

	public override IEnumerable<Raldero.Tokens.TokenModel.TokenBase> GetTokens(int? ID, ReferenceType ReferenceType, long? TätigkeitID = null, int? AdressId = null, int? AdressInhaberId = null, bool IgnoreFormLetterTokens = false, int? ResourcenzuweisungID = null, int? TnvAuftragId = null, int? MitgliedschaftId = null, ISupportsTokenizerReference tokenizerReference = null)
	{
		// Lists tokens without changing the document; no template document id is passed on.
		return GetTokens(InternalDocument, ID, ReferenceType, TätigkeitID, AdressId, AdressInhaberId, IgnoreFormLetterTokens, ResourcenzuweisungID, TnvAuftragId, null, MitgliedschaftId, tokenizerReference);
	}

	public IEnumerable<Raldero.Tokens.TokenModel.TokenBase> GetTokens(Document Document, int? ID, ReferenceType ReferenceType, long? TätigkeitID = null, int? AdressId = null, int? AdressInhaberId = null, bool IgnoreFormLetterTokens = false, int? ResourcenzuweisungID = null, int? TnvAuftragId = null, int? VorlageDokId = null, int? MitgliedschaftId = null, ISupportsTokenizerReference tokenizerReference = null)
	{
		var Tokenizer = new Raldero.Tokens.Tokenizer();

		ApplyReferences(Tokenizer, tokenizerReference);

		// Each id goes into ContextIds under its reference type; when ReferenceType is Adresse and
		// AdressId is also given, the later AdressId entry overwrites ID.
		if (ID != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType, ID.Value); }
		if (TätigkeitID != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Praktikum, TätigkeitID.Value); }
		if (AdressId != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Adresse, AdressId.Value); }
		if (ResourcenzuweisungID != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Ressource, ResourcenzuweisungID.Value); }
		if (TnvAuftragId != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, TnvAuftragId.Value); }
		if (VorlageDokId != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Dokument, VorlageDokId.Value); }
		if (MitgliedschaftId != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Mitgliedschaft, MitgliedschaftId.Value); }

		// Find all Text-Tokens
		var List = SearchReplaceHelper.FindTextInDocument(Document);

		Tokenizer.BeginCollection();

		{
			foreach (var Entry in List)
			{
				// Only collects the token texts; no replace callback is registered, so the
				// document stays unchanged.
				Tokenizer.Collect(Entry.Key);
			}

			var TokenList = Tokenizer.GetTokenCollection();
			// Records which token types occur in the collected tokens.
			DetermineUsedTokenTypes(Tokenizer, TokenList.ToArray());

			return TokenList;
		}


	}

	async Task ISupportsFormLetter<Document>.ReplaceTokens(Document Document, RecipientsViewModel Recipient, bool IgnoreFormLetterTokens, ISupportsTokenizerReference tokenizerReference)
	{
		// Maps the recipient's ids onto the context ids; no membership id is passed for form
		// letters.
		await ReplaceTokens(Document, Recipient.RecipientID, Recipient.RecipientReferenceType, Recipient.TätigkeitID, Recipient.RecipientAddressID, Recipient.RecipientAddressHolderId, IgnoreFormLetterTokens, Recipient.RessourcenzuweisungID, Recipient.TnvAuftragId, null, tokenizerReference);
	}

	public async override Task<IEnumerable<Raldero.Tokens.TokenModel.TokenBase>> ReplaceTokens(int? ID, ReferenceType ReferenceType, long? TätigkeitID = null, int? AdressId = null, int? AdressInhaberId = null, bool IgnoreFormLetterTokens = false, int? ResourcenzuweisungID = null, int? TnvAuftragId = null, int? MitgliedschaftId = null, ISupportsTokenizerReference tokenizerReference = null)
	{
		return await ReplaceTokens(InternalDocument, ID, ReferenceType, TätigkeitID, AdressId, AdressInhaberId, IgnoreFormLetterTokens, ResourcenzuweisungID, TnvAuftragId, MitgliedschaftId, tokenizerReference);
	}

	private async Task<IEnumerable<Raldero.Tokens.TokenModel.TokenBase>> ReplaceTokens(Document Document, int? ID, ReferenceType ReferenceType, long? TätigkeitID = null, int? AdressId = null, int? AdressInhaberId = null, bool IgnoreFormLetterTokens = false, int? ResourcenzuweisungID = null, int? TnvAuftragId = null, int? MitgliedschaftId = null, ISupportsTokenizerReference tokenizerReference = null)
	{
		var Tokenizer = new Raldero.Tokens.Tokenizer();

		ApplyReferences(Tokenizer, tokenizerReference);

		// Prepare TokenReferences
		if (ID != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType, ID.Value); }
		if (TätigkeitID != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Praktikum, TätigkeitID.Value); }
		if (AdressId != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Adresse, AdressId.Value); }
		if (ResourcenzuweisungID != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Ressource, ResourcenzuweisungID.Value); }
		if (TnvAuftragId != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, TnvAuftragId.Value); }
		// Unlike the GetTokens overload, the template document id comes from TemplateDocId rather
		// than a parameter.
		if (TemplateDocId != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Dokument, TemplateDocId.Value); }
		if (MitgliedschaftId != null) { Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Mitgliedschaft, MitgliedschaftId.Value); }

		// Find all Text-Tokens
		var List = SearchReplaceHelper.FindTextInDocument(Document);

		Tokenizer.BeginCollection();

		// Filter FormLetterToken
		if (IgnoreFormLetterTokens)
		{
			// Drops texts that start with any form letter token prefix, compared
			// case-insensitively in the current culture, so those remain for the per-recipient
			// pass.
			List = List.Where(x => !FormLetterTokens.Any(f => x.Key.StartsWith(f, true, System.Globalization.CultureInfo.CurrentCulture))).ToDictionary(x => x.Key, x => x.Value);
		}

		{
			foreach (var Entry in List)
			{
				// Each collected token carries a callback that writes its resolved value into the
				// document in place of the token text.
				Tokenizer.Collect(Entry.Key, Result => SearchReplaceHelper.ReplaceTextInDocument(Document, Entry.Key, Result));
			}

			// Resolves all collected tokens and runs their callbacks; the tokens actually replaced
			// are returned afterwards.
			await Tokenizer.ExecuteCollection();

			return Tokenizer.ReplacedTokens;
		}
	}

	public override Stream GetStream(bool UseSelectedSaveFormat = false)
	{
		var Stream = new MemoryStream();

		// Read before the Unknown check, so SelectedSaveFormat must be set even when the stored
		// save format is used.
		var TargetFormat = (SaveFormat)SelectedSaveFormat.Format;

		if (WordSaveFormat == SaveFormat.Unknown)
		{
			WordSaveFormat = SaveFormat.Docx;
		}

		// False writes the loaded or working format, true the format picked by the user, such as
		// Pdf.
		var ResultFormat = UseSelectedSaveFormat ? TargetFormat : WordSaveFormat;

		InternalDocument.Save(Stream, ResultFormat);

		// Rewound so callers can read the stream from the start without seeking.
		Stream.Position = 0;

		return Stream;
	}

	public override void Save(string Filename)
	{
		if (String.IsNullOrWhiteSpace(Filename))
		{
			throw new ArgumentNullException("Filename");
		}

		if (InternalDocument == null)
		{
			throw new ArgumentNullException("InternalDocument");
		}

		// FileMode.Create replaces an existing file of that name.
		using (FileStream Destination = new FileStream(Filename, FileMode.Create))
		{
			GetStream().CopyTo(Destination);
			Destination.Flush();
			Destination.Close();
		}
	}

	public override void Save(ref Stream Stream)
	{
		if (InternalDocument == null)
		{
			throw new ArgumentNullException("InternalDocument");
		}

		// Replaces the caller's reference with a new stream at position 0 in WordSaveFormat; the
		// passed stream is not written to.
		Stream = GetStream();
	}

	public override void Save(ref DirectoryEntryFile FileEntry)
	{
		if (FileEntry == null)
		{
			throw new ArgumentNullException("FileEntry");
		}

		if (InternalDocument == null)
		{
			throw new ArgumentNullException("InternalDocument");
		}

		FileEntry.FillWithStream(GetStream());
	}

	protected void Dispose(bool disposing)
	{
		// Closes the streams kept from MergeDocuments and drops the list, so a second call finds
		// it null and does nothing.
		if (disposing && StreamsToDispose != null)
		{
			foreach (Stream IOStream in StreamsToDispose)
			{
				if (IOStream != null)
				{
					IOStream.Close();
					IOStream.Dispose();
				}
			}
			StreamsToDispose = null;
		}
	}

	#region ISupportsDocumentPaginatorSource

	private readonly System.Uri PackageUri = new System.Uri("memorystream://printstream0815");


	private const string PackageUriString = "memorystream://printstream0815";


	public IDocumentPaginatorSource AsFixedDocumentSequence()
	{
		XpsDocumentStream = new MemoryStream();

		var SaveOptions = new XpsSaveOptions
		{
			SaveFormat = SaveFormat.Xps
		};

		// A clone is rendered so the XPS export works on a copy of the document; the stream is
		// kept in a field because the package reads from it after this method returns.
		InternalDocument.Clone().Save(XpsDocumentStream, SaveOptions);
		XpsDocumentStream.Position = 0;
		var PrintPackage = Package.Open(XpsDocumentStream);

		// Registration is skipped when a package is already stored under this URI, so a package
		// from an earlier call stays in the store until DisposeFixedDocumentSequence removes it.
		if (PackageStore.GetPackage(PackageUri) == null)
		{
			PackageStore.AddPackage(PackageUri, PrintPackage);
		}

		// The URI string matches the one registered in PackageStore, through which the sequence is
		// resolved.
		var XpsDoc = new XpsDocument(PrintPackage, CompressionOption.Fast, PackageUriString);

		var Retry = true;

		while (Retry)
		{
			try
			{
				InternalFixedDoumentSequence = XpsDoc.GetFixedDocumentSequence();

				Retry = false;
			}
			catch (Exception ex)
			{
				var choise = Raldero.Components.Dialogs.Msg.Show(
					WindowTitle: "Vorschau erstellen",
					Caption: "Fehler beim Erstellen der Vorschau",
					DetailText: "Es ist ein Fehler beim Erstellen der Vorschau aufgetreten. " +
						"Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:" +
						$"<br/>" +
						$"<br/>{ex.Message}",
					MsgButton: Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore,
					MsgIcon: Raldero.Components.Dialogs.MsgIcons.Error,
					DefaultButton: Raldero.Components.Dialogs.MsgResult.Abort,
					LastException: ex);

				// Abort rethrows the original exception; Retry, Ignore and any other result try
				// GetFixedDocumentSequence again.
				switch (choise)
				{
					case Raldero.Components.Dialogs.MsgResult.Abort:
						throw;
					case Raldero.Components.Dialogs.MsgResult.Retry:
					case Raldero.Components.Dialogs.MsgResult.Ignore:
					default:
						continue;
				}
			}
		}

		XpsDoc.Close();

		return InternalFixedDoumentSequence;
	}

	public void DisposeFixedDocumentSequence()
	{
		try
		{
			// Removal failures are ignored so the stream below is still released.
			PackageStore.RemovePackage(PackageUri);
		}
		catch (Exception)
		{
		}

		XpsDocumentStream?.Close();
		XpsDocumentStream?.Dispose();
		InternalFixedDoumentSequence = null;
	}

	MemoryStream XpsDocumentStream;
	IDocumentPaginatorSource InternalFixedDoumentSequence;
	#endregion ISupportsDocumentPaginatorSource

	public override void UpdateFields()
	{
		var MyDoc = InternalDocument;

		if (MyDoc == null)
		{
			throw new ArgumentNullException("Doc");
		}

		// Feeds the current name and user into field evaluation, so FILENAME and the user fields
		// show them; reading Filename also refreshes FileExtension.
		MyDoc.FieldOptions.FileName = Filename;
		MyDoc.FieldOptions.CurrentUser = new UserInformation()
		{
			Name = MainModule.ActUser.FullName ?? MainModule.ActUser.UserName,
			Initials = MainModule.ActUser.Acronym,
			Address = MainModule.ActUser.UserName
		};
		MyDoc.UpdateFields();
	}

	public override void Dispose()
	{
		// Releases the preview stream; repeated calls are harmless because disposing a
		// MemoryStream again does nothing.
		XpsDocumentStream?.Dispose();
	}
}
