/*
 * License state of one database: a status flag and message, the licensed modules, and a database
 * version range whose two ends both default to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Raldero.connect.core;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class LicenseInfo : ContractBase
	{
		[DataMember]
		public int DatabaseId { get; set; }
		[DataMember]
		public bool Status { get; set; }
		[DataMember]
		public string StatusMessage { get; set; }
		[DataMember]
		public List<LicenseInfoModule> Modules { get; set; } = new List<LicenseInfoModule>();
		[DataMember]
		public int MinDbVersion { get; set; } = 0;
		[DataMember]
		public int MaxDbVersion { get; set; } = 0;
		[DataMember]
		public string VersionViolationText { get; set; }

		/// <summary>
		/// Parses each module name into LicenseModule, ignoring case, one at a time as the caller
		/// enumerates. For example, "cash" yields Cash and the numeric string "2" yields Base,
		/// while an unknown name throws ArgumentException when that item is reached.
		/// </summary>
		public IEnumerable<LicenseModule> GetLicensedModules()
		{
			foreach (var s in Modules.Select(x => x.Modulename))
            {
				yield return (LicenseModule)Enum.Parse(typeof(LicenseModule), s, true);
            }
		}

		public LicenseInfo() { }

		public LicenseInfo(int DatabaseId)
        {
			this.DatabaseId = DatabaseId;
        }
	}
}
