/*
 * Four link states; None is zero, so an unset field reads as None.
 */
#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	public enum EntryLinkStatus
	{
		
		None = 0,
		
		Progress = 1,
		
		Success = 2,
		
		Failed = 3,
	}
}
#pragma warning restore 1591
