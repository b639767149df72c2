/*
 * One license module entry whose Modulename LicenseInfo.GetLicensedModules parses as a
 * LicenseModule name.
 */
using System.Runtime.Serialization;


namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class LicenseInfoModule : ContractBase
	{
		[DataMember]
		public string Modulename { get; set; }
		[DataMember]
		public int Berechnungsgrundlage { get; set; }
		[DataMember]
		public double MinBerechnungsgrundlage { get; set; }
		[DataMember]
		public int SpeicherplatzMB { get; set; }

		public LicenseInfoModule() {}

		/// <summary>
		/// MinBerechnungsgrundlage arrives as an int but is stored in a double, so this constructor
		/// can set only whole values; SpeicherplatzMB is 0 when omitted.
		/// </summary>
		public LicenseInfoModule(string Modulename, int Berechnungsgrundlage, int  MinBerechnungsgrundlage, int SpeicherplatzMB = 0)
		{
			this.Modulename = Modulename;
			this.Berechnungsgrundlage = Berechnungsgrundlage;
			this.MinBerechnungsgrundlage = MinBerechnungsgrundlage;
			this.SpeicherplatzMB = SpeicherplatzMB;
		}
	}

}
