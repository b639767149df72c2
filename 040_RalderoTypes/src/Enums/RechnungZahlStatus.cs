/*
 * Payment state of an invoice, with Display2 names and icons on the first four members only.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum RechnungZahlStatus
	{
		[Display2(ShortName = "-", Name = "nicht bezahlt"), 
		 EnumIcon("button-help-small")]
		None = 0,
		[Display2(ShortName = "Z", Name = "bezahlt"), 
		 EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
		Paid = 1,
		/// <summary>
		/// PayInstallment is 3 and PayFault 2 despite the declared order, so comparing by value
		/// doesn't follow this sequence; None at 0 is the default.
		/// </summary>
		[Display2(ShortName = "R", Name = "teilweise bezahlt"), 
		 EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlYellowDark")]
		PayInstallment = 3,
		[Display2(ShortName = "X", Name = "Zahlungsausfall"), 
		 EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
		PayFault = 2,
		Bezahlt = 4,
		NichtBezahlt = 5,
		Offen = 6,
		TeilweiseBezahlt = 7,
		Überfällig = 8,
		Unbezahlt = 9,
		Vollständig = 10
	}
