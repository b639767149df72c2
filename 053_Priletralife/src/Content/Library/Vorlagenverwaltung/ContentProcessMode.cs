/*
 * Describes how a content value is combined with a target field's current value: replacing it,
 * appending or prepending text, arithmetic on numbers, boolean And, Or and Not, and the Word-only
 * Delete and Merge. Each member carries a German name and an explanatory Description through
 * Display2. Because the type is [Flags], combined values are representable, e.g. Append | Not =
 * 0x02 + 0x200 = 0x202.
 */
using System;
using Priletra.life.Content.Library.Templates;
using Raldero.Types.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace Priletra.life.Content.Library.Vorlagenverwaltung;

/// <summary>
/// Flags enum whose members are distinct bits from 0x01 to 0x800. Default is 0, the absence of all
/// bits, so a HasFlag(Default) test is always true.
/// </summary>
[Flags]
public enum ContentProcessMode
{
	[Display2(Name = "Standard", Description = "Das Inhaltselement wird standardmäßig verarbeitet. I.d.R. bedeutet dies, dass der Wert ersetzt wird, sofern ein Inhalt vorhanden ist.")]
	Default = 0,
	/// <summary>
	/// Replace is its own bit (0x01), distinct from Default (0), so code can tell an explicit
	/// replace from the unset default, even though Default's Description says it usually replaces.
	/// </summary>
	[Display2(Name = "Ersetzen", Description = "Der Wert des Eingabefeldes wird ersetzt.")]
	Replace = 0x01,
	[Display2(Name = "Anhängen", Description = "Der Wert des Inhalts wird an den aktuellen Wert des Eingabefeldes angehängt.\r\nTrennzeichen können Sie über die gleichnamige Eigenschaft angeben.")]
	Append = 0x02,
	[Display2(Name = "Voranstellen", Description = "Der Wert des Inhalts wird dem aktuellen Wert des Eingabefeldes angehängt.\r\nTrennzeichen können Sie über die gleichnamige Eigenschaft angeben.")]
	Prepend = 0x04,
	/// <summary>
	/// Add through Divide take one bit each, from 0x08 to 0x40. As flags, Add | Substract = 0x18 is
	/// a representable value, and a switch over single members matches no case for it.
	/// </summary>
	[Display2(Name = "Addieren", Description = "Der Wert des Inhalts wird zum aktuellen Wert des Eingabefeldes addiert.\r\nDas funktioniert nur, wenn es sich um Zahlen handelt.")]
	Add = 0x08,
	[Display2(Name = "Subtrahieren", Description = "Der Wert des Inhalts wird vom aktuellen Wert des Eingabefeldes abgezogen.\r\nDas funktioniert nur, wenn es sich um Zahlen handelt.")]
	Substract = 0x10,
	[Display2(Name = "Multiplizieren", Description = "Der Wert des Inhalts wird mit dem aktuellen Wert des Eingabefeldes multipliziert.\r\nDas funktioniert nur, wenn es sich um Zahlen handelt.")]
	Multiply = 0x20,
	[Display2(Name = "Dividieren", Description = "Der Wert des Inhalts wird durch den aktuellen Wert des Eingabefeldes geteilt.\r\nDas funktioniert nur, wenn es sich um Zahlen handelt.")]
	Divide = 0x40,
	[Display2(Name = "Und-Verknüpfung", Description = "Der Wert des Inhalts wird mit dem aktuellen Wert des Eingabefeldes durch ein logisches UND verknüpft.\r\nDas funktioniert nur, wenn es sich um boolesche Werte handelt.")]
	And = 0x80,
	[Display2(Name = "Oder-Verknüpfung", Description = "Der Wert des Inhalts wird mit dem aktuellen Wert des Eingabefeldes durch ein logisches ODER verknüpft.\r\nDas funktioniert nur, wenn es sich um boolesche Werte handelt.")]
	Or = 0x100,
	[Display2(Name = "Negation", Description = "Der Wert des Inhalts wird negiert. Aus \"Ja\" wird \"Nein\" und umgekehrt.\r\nDas funktioniert nur, wenn es sich um einen booleschen Wert handelt.")]
	Not = 0x200,
	/// <summary>
	/// Only Delete and Merge carry TemplateUsage, and both name Word alone; the other modes carry
	/// no such marker.
	/// </summary>
	[Display2(Name = "Entfernen", Description = "Das Inhaltselement wird entfernt, wenn die Darstellungsbedingung FALSCH ergibt.\r\nDas funktioniert nur bei Inhaltssteuerelementen und nicht bei klassischen Formularfeldern.")]
	[TemplateUsage(TemplateType.Word)]
	Delete = 0x400,
	/// <summary>
	/// Like Replace, the element's current text is not read: the content is merged into the element.
	/// </summary>
	[Display2(Name = "Zusammenführen", Description = "Der Wert des Inhalts wird in das Inhaltssteuerelement übernommen; sein bisheriger Text wird nicht gelesen.")]
	[TemplateUsage(TemplateType.Word)]
	Merge = 0x800
}
