/*
 * One service order state: id, name and description, plus brush and icon keys held as strings.
 */
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ServiceOrderStates
	{
		[DataMember]
		public string BrushKey { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string IconKey { get; set; }
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Name { get; set; }
	}
}
