/*
 * Fetches template records from the central data service for the running application version,
 * wraps each in a view model and returns the one with the highest version. Custom-page templates
 * are then turned into a local page by PrepareLocalCustomPage, which creates the page's tables
 * only when the template changed after the last install. The install day is kept in the Config
 * table under a key derived from the page's table id.
 */
using Raldero.connect.core.Clients;
using Raldero.connect.core.DataModels;
using Raldero.Types.Enums;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Net.Http;
using Priletra.life.Managers.RemoteTemplates.ViewModels;
using Priletra.life.Configurator;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using System.Text.Json;
using Priletra.life.Identity;
using System.Windows;
using System.Windows.Controls;
using Priletra.emaw.Core.emaw218;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Managers.RemoteTemplates
{
	public class RemoteTemplateManager
	{
		static RemoteTemplateManager _Instance;
		/// <summary>
		/// Created lazily on first access; the constructor throws once an instance exists.
		/// </summary>
		internal static RemoteTemplateManager Instance
		{ get { return _Instance ?? (_Instance = new RemoteTemplateManager()); } }

		public RemoteTemplateManager()
		{
			if (_Instance != null)
				throw new InvalidOperationException("This class is singleton.");
		}

		public async Task<RemoteTemplateViewModel> GetEigeneSeiteVorlageAsync(TemplateInternalUsageType internalTemplateType, Auftragstyp? auftragstyp = null, AGHBerichtTyp? aghBerichtTyp = null)
		{
			using QlCentralDataClient client = IdentityManager.GetCentralDataClient();
			// Awaited inside the using scope, so the client is disposed only after the response
			// arrives.
			return  (await client.GetEigeneSeiteTemplatesAsync<RemoteTemplateModel>(App.Info.Version.ToString(), (int)internalTemplateType, (int?)auftragstyp, (int?)aghBerichtTyp))
				.Select(x => new RemoteTemplateViewModel(x))
				.OrderByDescending(x => ParseQlVersion(x.QlVersion))
				.ThenByDescending(x => x.QlVersion)
				.FirstOrDefault();
		}

		/// <summary>
		/// Returns null for text that Version cannot parse, and null sorts lowest. For example,
		/// "16.10" ranks above "16.2", whereas a plain string comparison would put "16.2" first.
		/// </summary>
		private static Version ParseQlVersion(object qlVersion)
		{
			return Version.TryParse(qlVersion?.ToString(), out Version version) ? version : null;
		}

		public Task<RemoteTemplateViewModel> GetEigeneSeiteAghBerichtVorlageAsync(AGHBerichtTyp aghBerichtTyp)
		{
			return GetEigeneSeiteVorlageAsync(TemplateInternalUsageType.AghBericht, Auftragstyp.Agh, aghBerichtTyp);
		}

		public async Task<CustomPageModel> PrepareLocalCustomPage(RemoteTemplateViewModel template)
		{
			// Load downloaded file and its data
			var pageConfiguration = RemoteTemplates.ViewModels.UploadEigeneSeitenTemplateViewModel.FromJson(template.Data);
			// Only the day part is compared with the stored install day, so several changes on one
			// day count as one.
			DateTime? templateDate = pageConfiguration.TechDaten.GeaendertDatum;
			DateTime templateDateDate = templateDate.Value.Date;
			pageConfiguration.State = Raldero.Types.Enums.CustomPageStates.Development;
			var cp = CustomPageModel.Load(pageConfiguration, null, false);

			// Check if creating tables is necessary
			await using var qlContext = ConnectionManager.NewDataContext();
			// For example, a table id of 42 gives the key "CpD42". The key is stored with a null
			// MandantID, so it holds one value for every client.
			string dbSettingId = "CpD" + cp.TableID;
			var templateInstalledDateDb = await qlContext.Config.FirstOrDefaultAsync(x => x.MandantID == null && x.Name == dbSettingId);

			// Tables are created when no day is stored, when the stored text does not parse, or
			// when the stored day is before the template's change day.
			if (string.IsNullOrEmpty(templateInstalledDateDb?.Value)
				|| !DateTime.TryParse(templateInstalledDateDb.Value, out DateTime templateInstalledDate)
				|| (templateInstalledDate.Date < templateDateDate))
			{
				// Create tables
				if(cp.CreateTables())
				{
					// The day is recorded only when CreateTables succeeds, so a failed creation is
					// retried on the next call.
					if (templateInstalledDateDb == null)
						qlContext.Config.Add(new Priletra.life.data.EntityClasses.Config() { Name = dbSettingId, Value = templateDateDate.ToString() });
					else
						templateInstalledDateDb.Value = templateDateDate.ToString();
					await qlContext.SaveChangesAsync();
				}
			}
			return cp;
		}

		public async Task<RemoteTemplateViewModel> GetVorlagenManagerVorlageAsync(TemplateInternalUsageType internalTemplateType, Auftragstyp? auftragstyp = null, LuvTypen? luvTyp = null, AGHBerichtTyp? aghBerichtTyp = null, string subIdentifier = null)
		{
			using QlCentralDataClient client = IdentityManager.GetCentralDataClient();
			return (await client.GetVorlagenManagerVorlagenAsync<RemoteTemplateModel>(App.Info.Version.ToString(), (int)internalTemplateType, (int?)auftragstyp, (int?)luvTyp, (int?)aghBerichtTyp, subIdentifier))
				.Select(x => new RemoteTemplateViewModel(x))
				.OrderByDescending(x => ParseQlVersion(x.QlVersion))
				.ThenByDescending(x => x.QlVersion)
				.FirstOrDefault();
		}

		public Task<RemoteTemplateViewModel> GetLuvVorlageAsync(Auftragstyp auftragstyp, LuvTypen luvTyp, string subIdentifier)
		{
			return GetVorlagenManagerVorlageAsync(TemplateInternalUsageType.LuvIntern, auftragstyp, luvTyp, subIdentifier: subIdentifier);
		}

		public Task<RemoteTemplateViewModel> GetAghBerichtVorlageAsync(AGHBerichtTyp aghBerichtTyp)
		{
			return GetVorlagenManagerVorlageAsync(TemplateInternalUsageType.AghBericht, aghBerichtTyp: aghBerichtTyp);
		}

		internal async Task<MemoryStream> GetTemplateFileStreamAsync(string downloadUrl)
		{
			using QlCentralDataClient client = IdentityManager.GetCentralDataClient();
			// Awaited before the using scope ends, so the client stays open for the whole
			// download.
			return await client.DownloadTemplateDocumentAsync(downloadUrl);
		}
	}
}
