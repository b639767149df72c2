/*
 * One history entry of a service order: who created it, when and with which type, a state change
 * with its reasons, and custom page values held as a string.
 */
using System;
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ServiceOrderHistory
	{
		[DataMember]
		public string ChangeReason { get; set; }
		[DataMember]
		public DateTime CreateDate { get; set; }
		[DataMember]
		public int CreateType { get; set; }
		[DataMember]
		public int CreateUserId { get; set; }
		[DataMember]
		public string CreateUsername { get; set; }
		[DataMember]
		public string CustomPageValues { get; set; }
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public int NewState { get; set; }
		/// <summary>
		/// OldState is nullable while NewState is not, so an entry can carry a new state without a
		/// previous one.
		/// </summary>
		[DataMember]
		public int? OldState { get; set; }
		[DataMember]
		public int ServiceOrderId { get; set; }
		[DataMember]
		public string StateChangeReason { get; set; }
	}
}
