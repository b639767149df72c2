using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Identity;
using Raldero.connect.core.Clients;
using Raldero.Infrastructure;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Reports
{
	/// <summary>
	/// Stellt Methoden zur Verwaltung von Auswertungen bereit
	/// </summary>
	public class ReportManager
	{
		/// <summary>
		/// Holds the one instance created lazily by Instance; the public constructor throws once it
		/// is set, so any second construction fails.
		/// </summary>
		static ReportManager _Instance;

		/// <summary>
		/// Singleton
		/// </summary>
		public ReportManager()
		{
			// Only guards after Instance has been read once; direct construction before that
			// succeeds and is later replaced by the lazy getter.
			if (_Instance != null)
				throw new InvalidOperationException("This class is singleton.");
		}

		/// <summary>
		/// Zugriff auf die Singletoninstanz von <see cref="ReportManager"/>
		/// </summary>
		internal static ReportManager Instance => _Instance ?? (_Instance = new ReportManager());

		/// <summary>
		/// Überträgt die Standardauswertungsdefinitionen aus den lokalen Bibliotheken auf den Zentralserver
		/// </summary>
		internal async void TransferDefaultReportsToCentralServer()
		{
			// Reads the built-in layouts from the local library and uploads each one; declared
			// async void, so callers cannot await it and exceptions escape to the synchronization
			// context.
			OnlineDokumentenBibliothek Library = new OnlineDokumentenBibliothek("DefaultReports", MainModule.DbConnectionString, "[intern] StandardAuswertungsdefinitionen_(Standardauswertungsdefinitionen)", InterneBibliotheksarten.Auswertungsdefinitionen);

			// Walks every PrintDocument value, so every report type's storage folder is queried,
			// including types with no files.
			foreach (PrintDocument PrintDocumentEnum in Enum.GetValues(typeof(PrintDocument)))
			{
				// The storage key combines the numeric enum value and its name, e.g. value 3 named
				// Brief gives "[intern] StandardAuswertungsdefinitionen_3(Brief)".
				string StorageGuid = "[intern] StandardAuswertungsdefinitionen_" + (int)PrintDocumentEnum + "(" + PrintDocumentEnum.ToString() + ")";

				List<DirectoryEntry> Dateien = Library.GetFileList(StorageGuid, true, (int)PrintDocumentEnum);
				string PrintDocumentDescription = EnumHelper.GetAttribute<DescriptionAttribute>(PrintDocumentEnum)?.Description;

				// Check Documents
				int countDocuments = Dateien.Count;
				foreach (OnlineDirectoryEntryFile Document in Dateien)
				{
					// A layout counts as the default for its type when its type label contains
					// "ST".
					bool IsDefault = Document.TypBezeichnung.Contains("ST");

					MemoryStream Data = Document.ToStream(true, true, false);
					// Strips the file extension and the product prefixes so the server shows the
					// bare report name.
					string Name = Document.Bezeichnung.Replace(".lst", "").Replace("QL - ", "").Replace("Quallilife - ", "");

					ReportEnhancedProperties AdditionalProperties = new ReportEnhancedProperties()
					{
						SourceDocumentId = (int)Document.ID,
					};
					// Stores the local document id in the properties JSON so the server entry can
					// be traced to its source.
					string PropertiesJson = PropertyManager.Instance.Serialize(AdditionalProperties);

					// Built-in layouts are registered as compatible from 16.0 with no end version.
					string StartVersion = "16.0";
					PrintDocument PrintDocument = PrintDocumentEnum;
					int? DocumentId = Document.LinkId != null ? (int?)Document.LinkId : null;
					// Stops the whole transfer at the first failed upload; reports already sent
					// stay on the server.
					if (await AddPrintFileAsync(StartVersion, PrintDocument, DocumentId, Name, null, IsDefault, PropertiesJson, Data) == false) // Fehler?
						return; // Operation abbrechen
				}
			}
		}

		/// <summary>
		/// Fügt eine lokale Auswertung direkt auf dem Zentralserver hinzu
		/// </summary>
		/// <param name="StartVersion">Version der ersten kompatiblen Priletra.life-Version</param>
		/// <param name="PrintDocumentEnum">Typ der zu unterstützenden Auswertung</param>
		/// <param name="DocumentId">Auswertungsschablonendokument Id</param>
		/// <param name="Name">Name der Auswertung</param>
		/// <param name="Description">Beschreibung der Auswertung</param>
		/// <param name="IsDefault">True wenn die hochzuladene Auswertung die Standardauswertung für die jeweilige <see cref="PrintDocument"/> ist</param>
		/// <param name="PropertiesJson">Erweiterte Eigenschaften für die Auswertung als Json</param>
		/// <param name="DataStream">Stream kann null sein, wenn eine Auswertung mit fixem HTTPS-Link angelegt werden soll, die dann von einem fremden Server geholt wird</param>
		internal Task<bool> AddPrintFileAsync(string StartVersion, PrintDocument PrintDocumentEnum, int? DocumentId, string Name, string Description, bool IsDefault, string PropertiesJson, MemoryStream DataStream)
		{
			// DataStream must not be null here even though the parameter description allows it;
			// ToArray would throw.
			string DataBase64 = Convert.ToBase64String(DataStream.ToArray());

			// All of the following parameters are topic specific
			string PrintDocumentDescription = EnumHelper.GetAttribute<DescriptionAttribute>(PrintDocumentEnum)?.Description;
			// The PrintDocument Description attribute must have the form "NavPath|ReportType"; a
			// missing attribute or missing '|' throws here.
			string[] SplittedDescription = PrintDocumentDescription.Split('|');
			string QlNavPath = SplittedDescription[0];
			string ReportType = SplittedDescription[1];

			// Uploads from this path are always published immediately and carry no end version.
			return AddReportAsync(StartVersion, null, PrintDocumentEnum, DocumentId, Name, Description, QlNavPath, ReportType, IsDefault, true, PropertiesJson, DataBase64);
		}

		/// <summary>
		/// Meldet eine neue Auswertung bzw. eine neue Version einer bestehenden Auswertung am zentralen Server
		/// </summary>
		/// <param name="StartVersion">Version der ersten kompatiblen Priletra.life-Version</param>
		/// <param name="EndVersion">Version der letzten kompatiblen Priletra.life-Version</param>
		/// <param name="PrintDocumentEnum">Typ der zu unterstützenden Auswertung, z.B.: Bericht, Brief etc.</param>
		/// <param name="PrintDocumentId">Id der zu unterstützenden Auswertung, z.B.: VDS2007 oder GuV</param>
		/// <param name="Name">Name der Auswertung</param>
		/// <param name="Description">Beschreibung der Auswertung</param>
		/// <param name="QlNavPath">Der Typ des Dokuments aus dem Katalog von Quallilife (QL, QLX, QL2, DOC, QLT, DOT, XLT, XLS, RTF, TXT, CSV)</param>
		/// <param name="ReportType">Fachspezfischer Bezeichner für die Auswertungen</param>
		/// <param name="IsDefault">True wenn die hochzuladene Auswertung die Standardauswertung für die jeweilige <paramref name="PrintDocumentEnum"/> ist</param>
		/// <param name="PropertiesJson">Erweiterte Eigenschaften für die Auswertung als Json</param>
		/// <param name="Data">Auswertung als Base64</param>
		internal Task<bool> AddReportAsync(string StartVersion, string EndVersion, PrintDocument PrintDocumentEnum, int? PrintDocumentId, string Name, string Description, string QlNavPath, string ReportType, bool IsDefault, bool PublishImmediately, string PropertiesJson, string Data)
		{
			// Takes a fresh client per call and does not dispose it.
			QlCentralDataClient client = IdentityManager.GetCentralDataClient();
			return client.AddReportAsync(StartVersion, EndVersion, (int)PrintDocumentEnum, PrintDocumentId, Name, Description, QlNavPath, ReportType, IsDefault, PublishImmediately, PropertiesJson, Data);
		}

		/// <summary>
		/// Aktualisiert die angegebene Auswertung bzw. eine neue Version einer bestehenden Auswertung am zentralen Server
		/// </summary>
		/// <param name="Id">Id der zu aktualisierenden Auswertung</param>
		/// <param name="StartVersion">Version der ersten kompatiblen Priletra.life-Version</param>
		/// <param name="EndVersion">Version der letzten kompatiblen Priletra.life-Version</param>
		/// <param name="PrintDocumentEnum">Typ der zu unterstützenden Auswertung, z.B.: Bericht, Brief etc.</param>
		/// <param name="Name">Name der Auswertung</param>
		/// <param name="Description">Beschreibung der Auswertung</param>
		/// <param name="IsDefault">True wenn die hochzuladene Auswertung die Standardauswertung für die jeweilige <paramref name="PrintDocumentEnum"/> ist</param>
		/// <param name="PropertiesJson">Erweiterte Eigenschaften für die Auswertung als Json</param>
		/// <param name="DataStream">Auswertung als Stream</param>
		internal Task<bool> UpdateReportAsync(int Id, string StartVersion, string EndVersion, PrintDocument PrintDocumentEnum, string Name, string Description, bool IsDefault, bool PublishImmediately, string PropertiesJson, MemoryStream DataStream)
		{
			// Unlike AddPrintFileAsync, a null stream is allowed and sends null data to the
			// server.
			QlCentralDataClient client = IdentityManager.GetCentralDataClient();

			// All of the following parameters are topic specific
			string DataBase64 = DataStream != null ? Convert.ToBase64String(DataStream.ToArray()) : null;
			string PrintDocumentDescription = EnumHelper.GetAttribute<DescriptionAttribute>(PrintDocumentEnum)?.Description;
			// Same "NavPath|ReportType" format rule as in AddPrintFileAsync.
			string[] SplittedDescription = PrintDocumentDescription.Split('|');
			string QlNavPath = SplittedDescription[0];
			string ReportType = SplittedDescription[1];

			return client.UpdateReportAsync(Id, StartVersion, EndVersion, Name, Description, QlNavPath, ReportType, IsDefault, PublishImmediately, PropertiesJson, DataBase64);
		}

		/// <summary>
		/// Ruft die Definition aller unterstütztzen Versionen von Auswertungen vom zentralen Server ab
		/// </summary>
		/// <param name="Version">Versionsnummer von Quallilife</param>
		/// <param name="CachedId">Der Cachestatus vor einem etwaigen Update</param>
		internal async Task<ReportDefinitionModel> GetReportDefinitionAsync(PrintDocument PrintDocumentEnum, int? PrintDocumentId = null, string Version = null, int CachedId = 0)
		{
			QlCentralDataClient client = IdentityManager.GetCentralDataClient();
			// An empty or missing version means the running application's version.
			if (string.IsNullOrEmpty(Version))
				Version = App.Info.Version.ToString();
			ReportDefinitionModel Definition = await client.GetReportDefinitionAsync<ReportDefinitionModel>(Version, (int)PrintDocumentEnum, PrintDocumentId, CachedId);

			if (Definition != null)
			{
				// The file is downloaded only when exactly one report matches; with several,
				// callers must pick one and use DownloadReportDefinitionAsync.
				if (Definition.reports.Count == 1)
				{
					ReportModel Report = Definition.reports.Single();
					// Single throws unless the client returns exactly one stream for the one URL.
					Report.Stream = (await client.DownloadReportDefinitionAsync(new string[] { Report.downloadUrl })).Single();
				}
			}

			return Definition;
		}

		/// <summary>
		/// Downloads one report file by its absolute URL.
		/// </summary>
		internal async Task<MemoryStream> DownloadReportDefinitionAsync(string Url)
		{
			QlCentralDataClient client = IdentityManager.GetCentralDataClient();
			// Single throws unless exactly one stream comes back.
			return (await client.DownloadReportDefinitionAsync(new string[] { Url })).Single();
		}
	}
}
