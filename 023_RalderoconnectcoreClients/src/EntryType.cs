/*
 * Three entry kinds numbered 0 to 2; zero, EntryBaseDerived, is the default value.
 */
#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	public enum EntryType
	{
		
		EntryBaseDerived = 0,
		
		EintraegeBaseDerived = 1,
		
		ZieleKompetenzen = 2,
	}
}
#pragma warning restore 1591
