/*
 * Names the source behind an invoice; both members share the short name AGH and Order 1, so
 * sorting or labelling by those can't tell them apart.
 */
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums
{
	public enum RechnungQuellen
	{
		[Display(ShortName = "AGH", Name="AGH-Monatsabrechnung", GroupName = "AGH-Monatsabrechnung", Description = "Der Rechnung liegt eine AGH-Monatsabrechnung zugrunde.", Order = 1)]
		AGHMonatsabrechnung = 0,
		[Display(ShortName = "AGH", Name = "AGH-Monatsabrechnung Tn", GroupName = "AGH-Monatsabrechnung Tn", Description = "Der Rechnung liegt eine Teinahme einer AGH-Monatsabrechnung zugrunde.", Order = 1)]
		AGHMonatsabrechnungTnv = 1,
	}
}
