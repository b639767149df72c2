/*
 * Five trip states from Created (0) to Accounted (4); Created is the default zero value.
 */
#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	public enum Reisestatus
	{
		
		Created = 0,
		
		Progress = 1,
		
		Finished = 2,
		
		Canceled = 3,
		
		Accounted = 4,
	}
}
#pragma warning restore 1591
