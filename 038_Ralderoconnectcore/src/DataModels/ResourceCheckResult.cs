/*
 * Result of a resource check, given as an integer state and a ServerNote text.
 */
using System.Runtime.Serialization;
using Raldero.connect.core;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ResourceCheckResult : ContractBase
	{
		[DataMember]
		public int ResultState { get; set; }
		[DataMember]
		public string ServerNote { get; set; }

		public ResourceCheckResult() {}
	}
}
