/*
 * Six communication field kinds; Undefined is zero, so an unset value reads as Undefined.
 */
#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	public enum KommunikationFeldType
	{
		
		Undefined = 0,
		
		Telefon1 = 1,
		
		Telefon2 = 2,
		
		Mobil1 = 3,
		
		Mobil2 = 4,
		
		Fax = 5,
	}
}
#pragma warning restore 1591
