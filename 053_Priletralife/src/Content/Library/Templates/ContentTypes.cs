/*
 * Enumerates the kinds of content element a template can hold, each with a German display name, a
 * sort order, an icon key and the template types named by TemplateUsage. The Excel-only kinds
 * cover cell values, formulas, comments, colours and the table start and end markers. The field
 * kinds are shared by Word and PDF, while MergeField and DocVariable are Word-only, and
 * TnTablePause and Table span Excel and Word. The numeric values are explicit and do not follow
 * Display Order, so a list sorted by Order differs from numeric order.
 */
using Priletra.life.Content.Library.Templates.Entities;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Library.Templates;

public enum ContentTypes
{
	[Display(Name="Automatisch", Order = 10)]
	[Raldero.Types.Attributes.EnumIcon("star-filled-small")]
	[TemplateUsage(TemplateType.Excel)]
	Default = 0,
	[Display(Name="Text", Order = 20)]
	[Raldero.Types.Attributes.EnumIcon("format-text-small")]
	[TemplateUsage(TemplateType.Excel)]
	Text = 1,
	[Display(Name="Formel", Order = 30)]
	[Raldero.Types.Attributes.EnumIcon("functions-small")]
	[TemplateUsage(TemplateType.Excel)]
	Formula = 2,
	[Display(Name="Formelergebnis", Order = 40)]
	[Raldero.Types.Attributes.EnumIcon("functions-ok-small")]
	[TemplateUsage(TemplateType.Excel)]
	FormulaResult = 4,
	/// <summary>
	/// Comment's value 3 is lower than FormulaResult's 4, yet Order 50 lists it after
	/// FormulaResult; no member uses the values 7, 8 or 9.
	/// </summary>
	[Display(Name="Kommentar", Order = 50)]
	[Raldero.Types.Attributes.EnumIcon("comment-small")]
	[TemplateUsage(TemplateType.Excel)]
	Comment = 3,
	[Display(Name="Schriftfarbe", Order = 60)]
	[Raldero.Types.Attributes.EnumIcon("character-color-small")]
	[TemplateUsage(TemplateType.Excel)]
	Foreground = 5,
	[Display(Name="Hintergrundfarbe", Order = 70)]
	[Raldero.Types.Attributes.EnumIcon("tool-color-fill-small")]
	[TemplateUsage(TemplateType.Excel)]
	Background = 6,
	/// <summary>
	/// XmlSerializer writes this member as TableStart, not TnTableStart. The three Tn table markers
	/// and Table carry XmlEnum names, so their C# names can change without altering XML output, but
	/// changing an XmlEnum name changes what is written and read.
	/// </summary>
	[Display(Name="Tn-Tabellenanfang", Order = 80)]
	[Raldero.Types.Attributes.EnumIcon("table-row-down-small")]
	[TemplateUsage(TemplateType.Excel)]
	[XmlEnum(Name="TableStart")]
	TnTableStart = 10,
	[Display(Name="Tn-Tabellenunterbrechung", Order = 90)]
	[Raldero.Types.Attributes.EnumIcon("table-row-delete-small")]
	[TemplateUsage(TemplateType.Excel, TemplateType.Word)]
	[XmlEnum(Name="TablePause")]
	TnTablePause = 11,
	[Display(Name="Tn-Tabellenende", Order = 100)]
	[Raldero.Types.Attributes.EnumIcon("table-row-up-small")]
	[TemplateUsage (TemplateType.Excel)]
	[XmlEnum (Name = "TableEnd")]
	TnTableEnd = 12,
	[Display(Name = "Textfeld", Order = 110)]
	[Raldero.Types.Attributes.EnumIcon("TextTool-small")]
	[TemplateUsage(TemplateType.Word, TemplateType.Pdf)]
	TextField = 14,
	[Display(Name = "Kontrollkästchen", Order = 120)]
	[Raldero.Types.Attributes.EnumIcon("BoolTool-small")]
	[TemplateUsage(TemplateType.Word, TemplateType.Pdf)]
	CheckField = 15,
	[Display(Name = "Datumsfeld", Order = 130)]
	[Raldero.Types.Attributes.EnumIcon("DateTool-small")]
	[TemplateUsage(TemplateType.Word, TemplateType.Pdf)]
	DateField = 16,
	[Display(Name = "Optionsfeld", Order = 140)]
	[Raldero.Types.Attributes.EnumIcon("OptionsTool-small")]
	[TemplateUsage(TemplateType.Word, TemplateType.Pdf)]
	OptionsField = 17,
	[Display(Name = "Barcode", Order = 150)]
	[Raldero.Types.Attributes.EnumIcon("label-barcode-small")]
	[TemplateUsage(TemplateType.Word, TemplateType.Pdf)]
	BarcodeField = 18,
	[Display(Name = "Bildfeld", Order = 160)]
	[Raldero.Types.Attributes.EnumIcon("ImageTool-small")]
	[TemplateUsage(TemplateType.Word, TemplateType.Pdf)]
	ImageField = 19,
	[Display(Name = "Auswahlfeld", Order = 170)]
	[Raldero.Types.Attributes.EnumIcon("ComboBoxTool")]
	[TemplateUsage(TemplateType.Word, TemplateType.Pdf)]
	DropdownField = 20,
	[Display(Name = "Listenfeld", Order = 170)]
	[Raldero.Types.Attributes.EnumIcon("PersonTableTool-small")]
	[TemplateUsage(TemplateType.Word, TemplateType.Pdf)]
	ListField = 21,
	[Display(Name = "Datenfeld", Order = 180)]
	[Raldero.Types.Attributes.EnumIcon("mailing-fields-small")]
	[TemplateUsage(TemplateType.Word)]
	MergeField = 22,
	[Display(Name = "Variable", Order = 190)]
	[Raldero.Types.Attributes.EnumIcon("functions-small")]
	[TemplateUsage(TemplateType.Word)]
	DocVariable = 23,
	/// <summary>
	/// Value 13 lies numerically between the table markers and TextField, while Order 9999 pushes
	/// it to the end of any Order-sorted list; it is the only kind marked for all three template
	/// types.
	/// </summary>
	[Display(Name = "Nicht-unterstütztes Element", Order = 9999)]
	[Raldero.Types.Attributes.EnumIcon("control-dropdown-listbox-small")]
	[TemplateUsage(TemplateType.Excel, TemplateType.Word, TemplateType.Pdf)]
	UnsupportedElement = 13,
	/// <summary>
	/// Order 75 slots Table between Background (70) and TnTableStart (80), although its value 24 is
	/// the highest of all members.
	/// </summary>
	[Display(Name = "Tabelle / Wiederholer", Order = 75)]
	[Raldero.Types.Attributes.EnumIcon("table-small")]
	[TemplateUsage(TemplateType.Excel, TemplateType.Word)]
	[XmlEnum(Name="Table")]
	Table = 24
}
