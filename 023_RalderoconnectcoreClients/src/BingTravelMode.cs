/*
 * Two travel modes, Driving as default zero and Walking as one.
 */
#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	public enum BingTravelMode
	{
		
		Driving = 0,
		
		Walking = 1,
	}
}
#pragma warning restore 1591
