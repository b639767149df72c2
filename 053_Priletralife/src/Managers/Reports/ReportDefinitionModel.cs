using System;
using System.Collections.Generic;

namespace Priletra.life.Managers.Reports
{
	/// <summary>
	/// Speichert die Definitionen von Auswertungen
	/// </summary>
	public class ReportDefinitionModel
	{
		/// <summary>
		/// Der Cachestatus vor einem etwaigen Update
		/// </summary>
		public bool cacheFileIdCorrect { get; set; }

		/// <summary>
		/// Das Array mit den <see cref="ReportModel"/>s
		/// </summary>
		public List<ReportModel> reports { get; set; }
	}
}
