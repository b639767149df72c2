/*
 * Outcome of a login: a success flag and an error message, together with the user and database
 * involved.
 */
using System.Runtime.Serialization; 

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class LoginInfo : ContractBase
	{
		[DataMember]
		public UserInfo User { get; set; }
		[DataMember]
		public DatabaseInfo Database { get; set; }
		[DataMember]
		public bool LoginSuccess { get; set; }
		[DataMember]
		public string LoginErrorMessage { get; set; }

		public LoginInfo() {}		
	}
}
