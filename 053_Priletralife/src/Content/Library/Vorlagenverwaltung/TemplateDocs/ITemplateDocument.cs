/*
 * Contract for a template document that loads from and saves to either a stream or a file, where
 * only the stream save takes a format string. It can be bound to a WPF UIElement, and it can
 * select, scroll to and fix up its content elements. UpdateDataPreview and
 * ProcessUnsupportedElements return a Task, while every other member is synchronous. HasDocumentUi
 * is read-only, whereas LastReferenceDate can be set by callers.
 */
using Priletra.life.Content.Library.Templates;
using Raldero.Tokens;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;

public interface ITemplateDocument
{
	void Initialize();
	void LoadDocument(System.IO.Stream DataStream);
	void LoadDocument(string fileName);
	void SaveDocument(System.IO.Stream DataStream, string SaveFormat);
	void SaveDocument(string fileName);
	void UnloadDocument();
	void SetUiControl(UIElement element);
	void TrySelectContentElement(UIElement element, bool isDelegated);
	void ResetDocumentSource();
	Task UpdateDataPreview(ITemplateDataSettings settings);
	Task ProcessUnsupportedElements(Tokenizer Tokenizer, Priletra.life.Content.Library.Templates.TemplateContentViewModel[] Elements);
	void ProcessDocumentProperties(Priletra.life.Content.Library.Templates.PriletraLifeConfiguration Config);
	bool CheckForUnsupportedControls();
	void FixContentTypes();
	void ScrollFieldIntoView(Priletra.life.Content.Library.Templates.TemplateContentViewModel reference);
	System.DateTime LastReferenceDate { get; set; }
	bool HasDocumentUi { get; }
	void SelectSheetOrPage(string reference);
	string GetFileFormatExtension();
}
