/*
 * Records whether a document has been printed; Ausstehend and Gedruckt carry icon and Display
 * names, NochNichtGedruckt neither.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
	public enum RechnungDruckStatus
    {
		[EnumIcon("")]
		[Display(ShortName = "A", Name = "Ausstehend")]
		Ausstehend = 0,
		[EnumIcon("printer-ok-small", IconBrushRessourceKey = "QlGrayMedium")]
		[Display(ShortName = "D", Name = "Gedruckt")]
		Gedruckt = 1,
		NochNichtGedruckt = 2
	}
}
