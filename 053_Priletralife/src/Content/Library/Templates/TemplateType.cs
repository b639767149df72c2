/*
 * Lists the three template formats Excel, Word and PDF with German display names; since no member
 * is 0, default(TemplateType) names none of them.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Library.Templates;

public enum TemplateType
{
	[Display(Name = "Tabelle (Excel)")]
	Excel = 1,
	[Display(Name = "Text (Word)")]
	Word = 2,
	[Display(Name = "Text (PDF)")]
	Pdf = 3
}
