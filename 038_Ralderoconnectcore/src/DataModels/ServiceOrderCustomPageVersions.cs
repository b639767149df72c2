/*
 * One custom page version: its id, a version number, a CustomPageId, and configuration kept as an
 * XML string.
 */
using System;
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ServiceOrderCustomPageVersions
	{
		[DataMember]
		public string ConfigXml { get; set; }
		[DataMember]
		public int CustomPageId { get; set; }
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public int Version { get; set; }
	}
}
