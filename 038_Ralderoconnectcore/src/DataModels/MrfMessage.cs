/*
 * A customer message type that adds no members to CustomerMessageBase.
 */
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class MrfMessage : CustomerMessageBase
	{
		public MrfMessage() { }	
	}

}
