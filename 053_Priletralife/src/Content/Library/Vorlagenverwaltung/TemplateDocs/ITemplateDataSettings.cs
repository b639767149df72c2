/*
 * Bundles the settings passed to ITemplateDocument.UpdateDataPreview: export models for the Aw and
 * Tn lists and for order forms, a dialog service for sheet selection, a predefined Tokenizer and
 * the AutoDetectActiveSheet flag.
 */
using Priletra.life.Content.Library.Templates;
using Priletra.life.Formulare;
using Raldero.Tokens;
using DevExpress.Mvvm;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;

public interface ITemplateDataSettings
{
	bool AutoDetectActiveSheet { get; set; }
	AwListeExportModel AwListeSettings { get; set; }
	TnListeExportModel TnListeSettings { get; set; }
	IDialogService SheetSelectionDialogService { get; set; }
	AuftragFormularExportModel AuftragFormularSettings { get; set; }
	Tokenizer PredefinedTokenizer { get; set; }
}
