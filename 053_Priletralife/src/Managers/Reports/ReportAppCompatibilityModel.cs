using System;

namespace Priletra.life.Managers.Reports
{
	/// <summary>
	/// Versionskompatibilitätsdaten einer Auswertung
	/// </summary>
	public class ReportAppCompatibilityModel
	{
		/// <summary>
		/// Version der ersten kompatiblen Priletra.life-Version
		/// </summary>
		public string start { get; set; }

		/// <summary>
		/// Version der letzten kompatiblen Priletra.life-Version
		/// </summary>
		public string end { get; set; }
	}
}
