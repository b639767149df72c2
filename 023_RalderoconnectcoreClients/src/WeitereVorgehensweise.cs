/*
 * Three follow-up choices numbered 0 to 2; Verbleib is zero and so the default.
 */
#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	public enum WeitereVorgehensweise
	{
		
		Verbleib = 0,
		
		VorzeitigesEnde = 1,
		
		ReguläresEnde = 2,
	}
}
#pragma warning restore 1591
