/*
 * A custom page with an id, a title and its versions; Versions has no initializer, so it is null
 * until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ServiceOrderCustomPage
	{
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public List<ServiceOrderCustomPageVersions> Versions { get; set; }
	}
}
