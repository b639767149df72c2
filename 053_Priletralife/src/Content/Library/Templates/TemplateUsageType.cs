/*
 * Flags enum of the scenarios a template may be used in, plus two status bits, each with German
 * display text, a sort order, an icon key and the template types it is marked for. Scenario bits
 * run from 1 to 256, one bit each, while Gesperrt and Obsolet sit at bits 20 and 21, leaving a
 * wide gap between the two groups. A template's usage is a bitwise OR of members, e.g. AwListe |
 * AwListeGefiltert = 2 + 32 = 34.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Priletra.life.Content.Library.Templates;

[Flags]
public enum TemplateUsageType
{
	/// <summary>
	/// No scenario: the empty combination the usage filters start from.
	/// </summary>
	Ungenutzt = 0,
	[Display(Name = "Tn-Liste (Auftrag)", ShortName = "Tn-Listen", Description = "Die Vorlage wird aus dem Programmbereich AUFTRAG→Tn-Liste heraus verwendet.", Order = 0)]
	[Raldero.Types.Attributes.EnumIcon("contract-user-group-small")]
	[TemplateUsage(TemplateType.Excel)]
	AuftragTnListe = 1,
	/// <summary>
	/// AwListe (2) and AwListeGefiltert (32) share the ShortName Aw-Listen, and Orders 1 and 2 list
	/// them next to each other even though their bits are not adjacent.
	/// </summary>
	[Display(Name = "Anwesenheitsliste (vollständig)", ShortName = "Aw-Listen", Description = "Die Vorlage wird aus dem Programmbereich DATEN und LISTEN→Anwesenheitsliste heraus verwendet.\nDiese Liste muss alle Kalendertage eines Monats beinhalten.", Order = 1)]
	[Raldero.Types.Attributes.EnumIcon("table-cell-user-small")]
	[TemplateUsage(TemplateType.Excel)]
	AwListe = 2,
	/// <summary>
	/// TnFormulare is the only scenario bit marked for Excel, Word and PDF; it shares the ShortName
	/// Formulare with AuftragFormulare (8).
	/// </summary>
	[Display(Name = "Formulare und Berichte (Person)", ShortName = "Formulare", Description = "Diese Vorlage wird aus dem Programmbereich PERSON (Teilnehmer/Mitarbeiter/etc.)→Formulare und QUALIFIZIERUNG→Berichte heraus verwendet.", Order = 3)]
	[Raldero.Types.Attributes.EnumIcon("library-db")]
	[TemplateUsage(TemplateType.Excel, TemplateType.Word, TemplateType.Pdf)]
	TnFormulare = 4,
	[Display(Name = "Formulare (Auftrag)", ShortName = "Formulare", Description = "Diese Vorlage wird aus dem Programmbereich AUFTRAG→Formulare heraus verwendet.", Order = 4)]
	[Raldero.Types.Attributes.EnumIcon("library-db")]
	[TemplateUsage(TemplateType.Excel)]
	AuftragFormulare = 8,
	[Display(Name = "Personenliste (Filter)", ShortName = "Personenfilter", Description = "Dieses Einsatzszenario ermöglicht es, aus dem Personenfilter heraus eine Vorlage zu füllen.", Order = 5)]
	[Raldero.Types.Attributes.EnumIcon("user-group-filter-small")]
	[TemplateUsage(TemplateType.Excel)]
	Personenfilter = 16,
	[Display(Name = "Anwesenheitsliste (gefiltert)", ShortName = "Aw-Listen", Description = "Die Vorlage wird aus dem Programmbereich DATEN und LISTEN→Anwesenheitsliste heraus verwendet.\nDiese Liste muss nicht alle Kalendertage eines Monats beinhalten (z.B. Filter \"nur Kurstage\").", Order = 2)]
	[Raldero.Types.Attributes.EnumIcon("table-cell-user-small")]
	[TemplateUsage(TemplateType.Excel)]
	AwListeGefiltert = 32,
	[Display(Name = "AGH-Abrechnungen", ShortName = "AGH-Abrechnungen", Description = "Die Vorlage wird aus dem Programmbereich AUFTRAG→AGH-Abrechnung heraus verwendet.", Order = 6)]
	[Raldero.Types.Attributes.EnumIcon("order-calculator-small")]
	[TemplateUsage(TemplateType.Excel)]
	AghAbrechnung = 64,
	/// <summary>
	/// SgA and PageConfig are the only scenarios marked for Word and PDF but not for Excel.
	/// </summary>
	[Display(Name = "Schriftgut-Assistent", ShortName = "SgA", Description = "Die Vorlage wird im Schriftgut-Assistenten (SgA) eingesetzt.", Order = 7)]
	[Raldero.Types.Attributes.EnumIcon("document-text-gear-small")]
	[TemplateUsage(TemplateType.Pdf, TemplateType.Word)]
	SgA = 128,
	[Display(Name = "Eigene Seite", ShortName = "SK", Description = "Die Vorlage wird über den Seitenkonfigurator in eigenen Programmbereichen bzw. Seiten eingesetzt.", Order = 8)]
	[Raldero.Types.Attributes.EnumIcon("form-config-small")]
	[TemplateUsage(TemplateType.Pdf, TemplateType.Word)]
	PageConfig = 256,
	/// <summary>
	/// Bit 20 (1048576). Orders 20 and 21 keep Gesperrt and Obsolet after every scenario, whose
	/// orders stop at 8, and HasFlag(Gesperrt) tests this bit whatever scenario bits are set.
	/// </summary>
	[Display(Name = "für Benutzer gesperrt", ShortName = "gesperrt", Description = "Diese Vorlage darf nur von Administratoren verwendet werden.\nVerwenden Sie diese Einstellung, während Sie die Vorlage bearbeiten.", Order = 20)]
	[Raldero.Types.Attributes.EnumIcon("symbol-forbidden-small")]
	[TemplateUsage(TemplateType.Excel, TemplateType.Word, TemplateType.Pdf)]
	Gesperrt = 1048576,
	[Display(Name = "veraltete Vorlage", ShortName = "veraltet", Description = "Diese Vorlage darf nicht mehr verwendet werden, weil sie veraltet ist.", Order = 21)]
	[Raldero.Types.Attributes.EnumIcon("symbol-cancel-small")]
  [TemplateUsage(TemplateType.Excel, TemplateType.Word, TemplateType.Pdf)]
  Obsolet = 2097152
}
