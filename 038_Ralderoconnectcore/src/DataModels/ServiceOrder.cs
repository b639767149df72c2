/*
 * One service order with its ids, name, texts, order type, permission level and history entries;
 * unlike the ContractBase types, it has no base class.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ServiceOrder
	{
		[DataMember]
		public int CustomerClientId { get; set; }
		/// <summary>
		/// CustomerDbId and TicketNo may be null.
		/// </summary>
		[DataMember]
		public int? CustomerDbId { get; set; }
		[DataMember]
		public int CustomPageVersionId { get; set; }
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string PageDescription { get; set; }
		[DataMember]
		public string ChangeReason { get; set; }
		[DataMember]
		public int OrderType { get; set; }
		[DataMember]
		public int PermissionLevel { get; set; }
		[DataMember]
		public int? TicketNo { get; set; }
		/// <summary>
		/// History has no initializer, so it is null until assigned.
		/// </summary>
		[DataMember]
		public List<ServiceOrderHistory> History { get; set; }
        
	}
}
