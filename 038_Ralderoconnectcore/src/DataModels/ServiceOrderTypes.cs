/*
 * One service order type: creation date and user, the custom page id it uses, an HTML description,
 * icon keys, a privacy permission level and a validity period.
 */
using System;
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ServiceOrderTypes
	{
		[DataMember]
		public DateTime CreatedDate { get; set; }
		[DataMember]
		public string CreatedUser { get; set; }
		[DataMember]
		public int CustomPageId { get; set; }
		[DataMember]
		public string DescriptionHtml { get; set; }
		[DataMember]
		public string IconBrushKey { get; set; }
		[DataMember]
		public string IconKey { get; set; }
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public int PrivacyPermissionLevel { get; set; }
		/// <summary>
		/// Either validity bound may be null.
		/// </summary>
		[DataMember]
		public DateTime? ValidityStart { get; set; }
		[DataMember]
		public DateTime? ValidityEnd { get; set; }

	}
}
