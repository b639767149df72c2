/*
 * Kinds of templates for billing documents, each with a Display short name, name, group,
 * description and Order.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
	public enum RechnungVorlageArten
	{
		/// <summary>
		/// Values and Order match the same-named members of RechnungArten, so Rechnung 0, Angebot
		/// 1, Gutschrift 2, Auftragsbestätigung 3 and Rechnungseingang 6 line up one to one by
		/// value; Gutschrift's short name here is G, not GU.
		/// </summary>
		[Display(ShortName = "AR", Name = "Ausgangsrechnung", GroupName = "Ausgangsrechnungen", Description = "Leistungen, die vom Mandanten in Rechnung gestellt werden.", Order = 4)]
		Rechnung = 0,
		[Display(ShortName = "ER", Name = "Eingangsrechnung", GroupName = "Eingangsrechnungen", Description = "Leistungen, die dem Mandanten in Rechnung gestellt werden.", Order = 5)]
		Rechnungseingang = 6,
		[Display(ShortName = "AN", Name = "Angebot", GroupName = "Angebote", Description = "Angebot für Leistungen des Mandanten.", Order = 1)]
		Angebot = 1,
		[Display(ShortName = "G", Name = "Gutschrift", GroupName = "Gutschriften", Description = "Eine Gutschrift wird verwendet, um zu viel berechnete Leistungen zurückzubuchen.", Order = 2)]
		Gutschrift = 2,
		[Display(ShortName = "AB", Name = "Auftragsbestätigung", GroupName = "Auftragsbestätigungen", Description = "Leistungen, die vom Mandanten in Rechnung gestellt werden.", Order = 3)]
		Auftragsbestätigung = 3,
	}
}
