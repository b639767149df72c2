#pragma warning disable 1591

namespace Raldero.connect.core.Clients
{
	using System.ComponentModel.DataAnnotations;
	using Microsoft.OData.Client;
	
	
	public enum ContingentState
	{
		
		Pending = 0,
		
		LocalAccepted = 1,
		
		LocalDeclined = 2,
		
		/// <summary>
		/// Values 0 to 4 are local decisions, 11 to 13 are remote ones and 30 and up are ending
		/// states; a new member should keep to its band.
		/// </summary>
		LocalDeclinedProsposal = 3,
		
		LocalDeclinedProsposalPending = 4,
		
		RemoteAccepted = 11,
		
		RemoteDeclined = 12,
		
		RemoteAcceptedLocalPending = 13,
		
		Cancelled = 30,
		
		/// <summary>
		/// The reservation was released in order to reserve a new slot with a incremented version number. 
		/// </summary>
		Replaced = 31,
	}
}
#pragma warning restore 1591
