using DevExpress.Xpf.RichEdit;
using Raldero.Components.UI;
using Ql.Logging;
using Ql.Reflection;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Priletra.life.Content.Allgemein.TokenizerControls;
using Priletra.life.Logging;
using Priletra.life.Model;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Windows;
using System;
using System.Collections.Generic;

namespace Priletra.life.Documents
{
    /// <summary>
    /// Implements base methods for all external documents, including loading templates, 
    /// checking the date, and retrieving values from tokens with the TokenProcessor.<br/>
    /// Do not inherit from this class! Use ExternalDocument instead.
    /// </summary>
    public abstract class ExternalDocumentBase : ViewModelBase, IDisposable
    {
        private string _Bezeichnung;

        #region Form letter

        /// <summary>
        /// This reference can be used to determine which tokens should be considered for replacement for
        /// batch letters.
        /// 
        /// Please use the batch keys of the DocumentReplaceHandler instead of testing for an array of tokens.
        /// </summary>
        internal static readonly string[] FormLetterTokens = new string[] { "#Adresse.", "#A.", "#Adresse.SD.", "#A.SD." };
        
        /// <summary>
        /// These entries have no trailing dot, so a prefix match on them also covers the dotted
        /// forms listed in FormLetterTokens.
        /// </summary>
        internal static readonly string[] ParentCompanyTokens = new string[] { "#Adresse.SD", "#A.SD" };

        #endregion

        /// <summary>
        /// Indicates if the FormLetter functionality is available.
        /// Do not change this unless you are absolutely sure what you are doing!
        /// </summary>
        public virtual bool SupportsFormLetter => this is ISupportsFormLetter;

        /// <summary>
        /// Indicates if this instance represents a non-permanent form letter.
        /// </summary>
        public virtual bool IsFormLetter
        {
            // The getter checks SupportsFormLetter before casting, so it is safe on any subclass;
            // the setter casts without that check and throws InvalidCastException when the
            // instance does not implement ISupportsFormLetter.
            get { return SupportsFormLetter && ((ISupportsFormLetter)this).IsFormLetter; }
            set { ((ISupportsFormLetter)this).IsFormLetter = value; }
        }

        /// <summary>
        /// Controls the visibility of related controls
        /// </summary>
        public Visibility FormLetterVisibility
        {
            // Both visibilities are Collapsed when form letters are unsupported; otherwise exactly
            // one of the two is Visible.
            get { return (IsFormLetter && SupportsFormLetter) ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Controls the visibility of related controls
        /// </summary>
        public Visibility NotFormLetterVisibility
        {
            // Equivalent to the inverse of FormLetterVisibility only when SupportsFormLetter is
            // true.
            get { return (IsFormLetter || !SupportsFormLetter) ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// Controls the visibility of related controls
        /// </summary>
        public Visibility RecipientsAddVisibility
        {
            // Depends on support alone, so recipients can be added even while IsFormLetter is
            // false.
            get { return SupportsFormLetter ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Returns the value required for opening a file, or null if not supported.
        /// </summary>
        public object DocumentFormat
        {
            get
            {
                // The type checks run in order Word, Excel, PDF; a subclass of none of these
                // throws instead of returning null.
                if (this is WordDocument) 
                    return ((WordDocument)this).WordLoadFormat;
                if (this is ExcelDocument) 
                    return ((ExcelDocument)this).ExcelLoadFormat;
                if (this is PdfDocument) 
                    return ((PdfDocument)this).PdfLoadFormat;
                else throw new NotImplementedException("DocumentFormat is not specified");
            }
        }

        /// <summary>
        /// Indicates whether the document format matches one of the supported Word formats.
        /// </summary>
        public bool IsWordFormat
        {
            // A WordDocument with an Undefined load format is not reported as Word, unlike
            // IsPdfFormat, which needs only the type.
            get { return this is WordDocument && ((WordDocument)this).WordLoadFormat != Aspose.Words.LoadFormat.Unknown; }
        }

        /// <summary>
        /// Indicates whether the document format matches the supported Excel Format
        /// </summary>
        public bool IsExcelFormat
        {
            // Same rule as IsWordFormat: an ExcelDocument whose load format is Undefined yields
            // false.
            get { return this is ExcelDocument && ((ExcelDocument)this).ExcelLoadFormat != Aspose.Cells.LoadFormat.Unknown; }
        }

        /// <summary>
        /// Indicates whether the document format matches PDF
        /// </summary>
        public bool IsPdfFormat
        {
            // No format check here, so any PdfDocument counts as PDF regardless of PdfLoadFormat.
            get { return this is PdfDocument; }
        }

        /// <summary>
        /// Gets or sets the description of the document, which will be used to generate the filename.
        /// </summary>
        public string Bezeichnung
        {
            get { return _Bezeichnung; }
            set
            {
                _Bezeichnung = value;
                // Filename is derived from Bezeichnung, so bindings on Filename must be notified
                // along with it.
                Changed("Bezeichnung");
                Changed("Filename");
            }
        }

        /// <summary>
        /// Gets the filename of the template without directory information.
        /// </summary>
        public abstract string Filename { get; set; }

        /// <summary>
        /// Gets or sets the filename extension.
        /// </summary>
        public string FileExtension { get; set; }

        /// <summary>
        /// Gets or sets the ID of the template document if this document represents a 
        /// template based document.
        /// </summary>
        public int? TemplateDocId { get; set; }

        /// <summary>
        /// Disables Windsor Castle interceptors that lead to stackoverflow exceptions 
        /// in generated expressions used in the QlModellManager.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        #region Factory methods

        /// <summary>
        /// Applies a reference, which is used for querying tokens from the ResourceTokenizer.
        /// </summary>
        protected void ApplyReferences(Tokenizer tokenizer, ISupportsTokenizerReference reference)
        {
            // Dates and period are applied unconditionally before the id is examined, even when
            // the reference type ends up as None.
            tokenizer.SetReferenceDate(reference.ReferenceDate);
            tokenizer.SetReferenceBirthday(reference.ReferenceBirthday);
            tokenizer.SetReferencePeriod(reference.ReferencePeriodBegin, reference.ReferencePeriodEnd);

            object Id = reference.ReferenceId;

            // A nonzero int id is registered; an int of 0 or a blank string id falls through to the
            // final branch and resets the type.
            if (Id is int id && id != 0)
            {
                tokenizer.ContextIds.AddOrUpdate(reference.ReferenceType, id);
            }
            else if (Id is string GuidId && !string.IsNullOrWhiteSpace(GuidId))
            {
                tokenizer.ContextIds.AddOrUpdate(reference.ReferenceType, GuidId);
            }
            else if (reference.ReferenceId != null && !(Id is int) && !(Id is string))
            {
                // Any other non-null id type is passed to the tokenizer as the boxed object, so
                // ContextIds must accept arbitrary reference id types.
                tokenizer.ContextIds.AddOrUpdate(reference.ReferenceType, reference.ReferenceId);
            }
            else
            {
                // With no id at all the reference is rewritten to ReferenceType.None, so this call
                // mutates the caller's reference object, not only the tokenizer.
                reference.ReferenceType = ReferenceType.None;
            }
        }

        /// <summary>
        /// Instantiates and prepares a new ExternalDocument instance of type T.
        /// </summary>
        public static T Create<T>() where T : ExternalDocumentBase, new() => new T();

        /// <summary>
        /// Instantiates a new ExternalDocument of type T from a template file stream.
        /// </summary>
        public static T1 CreateFromTemplate<T1, T2>(T2 Format, Stream TemplateStream)
            where T1 : ExternalDocumentBase, new()
            where T2 : struct
        {
            var doc = new T1();

            try
            {
                // Format is passed through as the struct T2, so the subclass decides which enum
                // values it accepts.
                doc.LoadDocumentTemplate(TemplateStream, Format);
            }
            catch (Exception ex)
            {
                // Every load failure is wrapped in one generic exception with the original kept as
                // InnerException; the half-initialized document is discarded.
                throw new Exception("Die Vorlage konnte nicht geladen werden.", ex);
            }

            return doc;
        }

        /// <summary>
        /// Instantiates a new ExternalDocument of type T from a template file with dialog selection.
        /// </summary>
        public static T CreateFromTemplateFile<T>(string DialogTitle) where T : ExternalDocumentBase, new()
        {
            var doc = new T();

            try
            {
                // The concrete type T is forwarded so the dialog can be set up for that document
                // kind.
                doc.LoadDocumentTemplateFileWithDialog<T>(DialogTitle);
            }
            catch (Exception ex)
            {
                // Dialog or load errors, including any the subclass raises on cancel, surface as
                // this wrapped exception.
                throw new Exception("Die Vorlage konnte nicht geladen werden.", ex);
            }

            return doc;
        }

        #endregion

        #region Internal protected

        /// <summary>
        /// Starts as an empty array, never null, so callers can enumerate it without a check.
        /// </summary>
        public IEnumerable<ReferenceType> UsedTokenTypes { get; set; } = Array.Empty<ReferenceType>();

        /// <summary>
        /// Notes which kinds of record the collected tokens read (their primary key types), so the
        /// document creator knows which references a template needs.
        /// </summary>
        protected void DetermineUsedTokenTypes(Tokenizer Tokenizer, TokenBase[] Tokens)
        {
            UsedTokenTypes = Tokens.Where(x => x != null).Select(x => x.PrimaryKeyType).Distinct().ToArray();
        }

        #endregion

        #region Abstract

        /// <summary>
        /// Returns a list of supported save formats
        /// </summary>
        public abstract IEnumerable<DocumentSaveFormat> AvailableSaveFormats { get; }

        /// <summary>
        /// Gets or sets the selected save format.
        /// </summary>
        public abstract DocumentSaveFormat SelectedSaveFormat { get; set; }

        /// <summary>
        /// Requests a save of the current document.
        /// </summary>
        public abstract void Save(string Filename);

        /// <summary>
        /// Saves the template into a stream.
        /// </summary>
        public abstract void Save(ref Stream Stream);

        /// <summary>
        /// Saves the document into a DirectoryEntryFile.
        /// </summary>
        public abstract void Save(ref DirectoryEntryFile FileEntry);

        /// <summary>
        /// Loads a new template and replaces the current one.
        /// </summary>
        /// <typeparam name="T">T is determined by arbitrary supported programm types.</typeparam>
        public abstract void LoadDocumentTemplate<T>(Stream Stream, T Format) where T : struct;

        /// <summary>
        /// Loads a template via an open file dialog.
        /// </summary>
        public abstract void LoadDocumentTemplateFileWithDialog<T>(string DialogTitle) where T : ExternalDocumentBase;

        /// <summary>
        /// Gets all document tokens for a given reference type and id.
        /// </summary>
        public abstract IEnumerable<TokenBase> GetTokens(
            int? ID,
            ReferenceType ReferenceType,
            long? TätigkeitID = null,
            int? AdressId = null,
            int? AdressInhaberId = null,
            bool IgnoreFormLetterTokens = false,
            int? ResourcenzuweisungID = null,
            int? TnvAuftragId = null,
            int? MitgliedschaftId = null,
            ISupportsTokenizerReference tokenizerReference = null);

        /// <summary>
        /// Replaces all client tokens in the document with their appropriate values
        /// </summary>
        public abstract Task<IEnumerable<TokenBase>> ReplaceTokens(
             int? ID,
             ReferenceType ReferenceType,
             long? TätigkeitID = null,
             int? AdressId = null,
             int? AdressInhaberId = null,
             bool IgnoreFormLetterTokens = false,
             int? ResourcenzuweisungID = null,
             int? TnvAuftragId = null,
             int? MitgliedschaftId = null,
             ISupportsTokenizerReference tokenizerReference = null);

        /// <summary>
        /// Optional implementation to update document internal fields. Will be called withing the document save workflow.
        /// </summary>
        public abstract void UpdateFields();

        /// <summary>
        /// Gets the active document as a stream.
        /// </summary>
        public abstract Stream GetStream(bool UseSelectedSaveFormat = false);

        /// <summary>
        /// Subclasses own the loaded template and release it here.
        /// </summary>
        public abstract void Dispose();
        #endregion
    } 
}
