/*
 * Classifies billing documents such as invoices, offers, credit notes and cancellations. The first
 * seven members carry two parallel attribute sets, Display2 and the standard Display, with
 * matching short name, name and description; only Display adds a group name, a sort Order and a
 * Prompt string. The remaining members have no attributes.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum RechnungArten
{
	/// <summary>
	/// Rechnung is 0 and so the default; numeric values don't follow display sequence, since Order
	/// ranks Angebot 1, Gutschrift 2, Auftragsbestätigung 3, Rechnung 4, Rechnungseingang 5, Storno
	/// 6, Vorlage 7.
	/// </summary>
	[Display2(ShortName = "AR", Name = "Ausgangsrechnung", Description = "Leistungen, die vom Mandanten in Rechnung gestellt werden.")]
	[Display(ShortName = "AR", Name = "Ausgangsrechnung", Description = "Leistungen, die vom Mandanten in Rechnung gestellt werden.", GroupName = "Ausgangsrechnungen", Order = 4, Prompt = "QlGreenLight")]
	Rechnung = 0,
	/// <summary>
	/// Rechnungseingang takes 6 although declared second, so Storno 4 and Vorlage 5 keep their
	/// values and Abschlagsrechnung continues at 7.
	/// </summary>
	[Display2(ShortName = "ER", Name = "Eingangsrechnung", Description = "Leistungen, die dem Mandanten in Rechnung gestellt werden.")]
	[Display(ShortName = "ER", Name = "Eingangsrechnung", Description = "Leistungen, die dem Mandanten in Rechnung gestellt werden.", GroupName = "Eingangsrechnungen", Order = 5, Prompt = "QlRedLight")]
	Rechnungseingang = 6,
	[Display2(ShortName = "AN", Name = "Angebot", Description = "Angebot für Leistungen des Mandanten.")]
	[Display(ShortName = "AN", Name = "Angebot", Description = "Angebot für Leistungen des Mandanten.", GroupName = "Angebote", Order = 1, Prompt = "QlGreenLight")]
	Angebot = 1,
	[Display2(ShortName = "GU", Name = "Gutschrift", Description = "Eine Gutschrift wird verwendet, um zu viel berechnete Leistungen zurückzubuchen.")]
	[Display(ShortName = "GU", Name = "Gutschrift", Description = "Eine Gutschrift wird verwendet, um zu viel berechnete Leistungen zurückzubuchen.", GroupName = "Gutschriften", Order = 2, Prompt = "QlRedLight")]
	Gutschrift = 2,
	[Display2(ShortName = "AB", Name = "Auftragsbestätigung", Description = "Bestätigungen zu vereinbarten Aufträgen")]
	[Display(ShortName = "AB", Name = "Auftragsbestätigung", Description = "Bestätigungen zu vereinbarten Aufträgen", GroupName = "Auftragsbestätigungen", Order = 3, Prompt = "QlBlueLight")]
	Auftragsbestätigung = 3,
	[Display2(ShortName = "ST", Name = "Stornobeleg", Description = "Belege für stornierte Rechnungen")]
	[Display(ShortName = "ST", Name = "Stornobeleg", Description = "Belege für stornierte Rechnungen", GroupName = "Stornobelege", Order = 6, Prompt = "QlRedLight")]
	Storno = 4,
	[Display2(ShortName = "V", Name = "Belegvorlage", Description = "Vorlagen für alle Belegsarten")]
	[Display(ShortName = "V", Name = "Belegvorlage", Description = "Vorlagen für alle Belegsarten", GroupName = "Belegvorlagen", Order = 7, Prompt = "QlPurpleLight")]
	Vorlage = 5,
	/// <summary>
	/// From here values are numbered explicitly 7 to 28 without attributes, so a lookup of Display
	/// or Display2 finds none for them.
	/// </summary>
	Abschlagsrechnung = 7,
	AGH = 8,
	Auftrag = 9,
	Auftragsbestaetigung = 10,
	Beihilfe = 11,
	Eingangsrechnung = 12,
	Einnahme = 13,
	GuT = 14,
	Inkassorechnung = 15,
	InvoiceCancellation = 16,
	Lieferschein = 17,
	NebenverdienstOffen = 18,
	NebenverdienstPauschal = 19,
	Privatrechnung = 20,
	Proforma = 21,
	Re = 22,
	Ruecklastschrift = 23,
	RueckrechnungLeistung = 24,
	SammelAGH = 25,
	St = 26,
	Stornorechnung = 27,
	Vorgangsmappe = 28
}
