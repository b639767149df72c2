/*
 * An empty ValidationInfo contract and a collection of it built on ContractCollectionBase.
 */
using System.Runtime.Serialization;
using Raldero.connect.core;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class ValidationInfo : ContractBase
	{
		public ValidationInfo() {}
	}

	[DataContract]
	public class ValidationInfoCollection : ContractCollectionBase<ValidationInfo>
	{
		public ValidationInfoCollection() { }

		/// <summary>
		/// Hands the array to the base class's Datalist.
		/// </summary>
		public ValidationInfoCollection(ValidationInfo[] clientInfo)
		{
			base.Datalist = clientInfo;
		}
	}
}
