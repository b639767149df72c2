/*
 * Describes one customer database as a data contract: customer name and number, database id and
 * names, an optional activation window, a connection string and support account fields.
 */
using System;
using System.Runtime.Serialization;
using Raldero.connect.core;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class DatabaseInfo : ContractBase
	{
		/// <summary>
		/// Both activation bounds are nullable, so either one may be absent.
		/// </summary>
		[DataMember]
		public DateTime? ActivationFrom { get; set; }
		[DataMember]
		public DateTime? ActivationTo { get; set; }
		[DataMember]
		public string CustomerName { get; set; }
		[DataMember]
		public int CustomerNo { get; set; }
		[DataMember]
		public int DatabaseId { get; set; }
		[DataMember]
		public string Databasename { get; set; }
		[DataMember]
		public string Longname { get; set; }
		[DataMember]
		public string Shortname { get; set; }
		[DataMember]
		public string ConnectionString { get; set; }
		[DataMember]
		public string SupportUsername { get; set; }
		[DataMember] 
		public string SupportSec { get; set; }


		public DatabaseInfo() {}

	}
}
