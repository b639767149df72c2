/*
 * A customer message that adds an exception, stored as serialized text, to the inherited
 * CustomerMessageBase members.
 */
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ErrorMessage : CustomerMessageBase
	{
		public ErrorMessage() {}

		#region properties
		[DataMember]
		public string SerializedException { get; set; }    
		#endregion properties
	}

}
