using Priletra.life.data.EnhancedProperties;
using System.IO;

namespace Priletra.life.Managers.Reports
{
	/// <summary>
	/// Stellt allgemeine Daten einer Auswertung zur Verfügung
	/// </summary>
	public class ReportModel
	{
		/// <summary>
		/// Eindeutige Id der Auswertung
		/// </summary>
		public int id { get; set; }

		/// <summary>
		/// Name der Auswertung
		/// </summary>
		public string name { get; set; }

		/// <summary>
		/// Beschreibung der Auswertung
		/// </summary>
		public string description { get; set; }

		/// <summary>
		/// Der Typ des Dokuments aus dem Katalog von Quallilife (QL, QLX, QL2, DOC, QLT, DOT, XLT, XLS, RTF, TXT, CSV)
		/// </summary>
		public string qlNavPath { get; set; }

		/// <summary>
		/// Fachspezfischer Bezeichner für die Auswertungen
		/// </summary>
		public string reportType { get; set; }

		/// <summary>
		/// True wenn die Auswertung die Standardauswertung für den jeweiligen Berichtstyp ist
		/// </summary>
		public bool isDefault { get; set; }

		/// <summary>
		/// Properties der Auswertung im JSON-Format
		/// </summary>
		public string properties { get; set; }

		/// <summary>
		/// Gibt die in <see cref="properties"/> enthaltenen Eigenschaften zurück.
		/// </summary>
		public ReportEnhancedProperties GetAdditionalProperties()
		{
			// Parses the properties JSON on every call; changes to the returned object are not
			// written back to properties.
			return PropertyManager.Instance.Deserialize<ReportEnhancedProperties>(this.properties);
		}

		/// <summary>
		/// Versionskompatibilitätsdaten der Auswertung
		/// </summary>
		public ReportAppCompatibilityModel appCompatibility { get; set; }

		/// <summary>
		/// Absolute Url zum Download der angeforderten Auswertung
		/// </summary>
		public string downloadUrl { get; set; }

		/// <summary>
		/// Auswertung als Stream
		/// </summary>
		public MemoryStream Stream { get; set; }
	}
}
