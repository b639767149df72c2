/*
 * Lists two route optimization choices, 0 and 1, with missing-doc warning 1591 suppressed.
 */
#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	public enum BingRouteOptimization
	{
		
		MinimizeTime = 0,
		
		MinimizeDistance = 1,
	}
}
#pragma warning restore 1591
