/*
 * Chooses how an invoice due date is set; the first three members carry a German Description.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum RechnungFälligkeitsarten
	{
		[Description("Am 1. des Monats")]
		FirstInMonth = 0,
		[Description("Letzten Tag des Monats")]
		LastInMonth = 1,
		[Description("Manuell")]
		Manuell = 2,
		OffeneTage = 3
	}
