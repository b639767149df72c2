/*
 * Holds the update client's settings and derives the addresses it calls. When UseQus is true, both
 * URL getters keep only the path and query of their configured URL and resolve them against
 * QusUrl, so requests go to that host instead.
 */
using System;
using System.Reflection;
using Priletra.Setup.Helper.Update.Enums;
using Priletra.Setup.Helper;

namespace Raldero.Update.Client;

public class AppProperties
{
	public string UpdateServiceUrl { get; set; }
	public string AllowedWorkstationPropsUrl { get; set; }
	public bool UseQus { get; set; }
	public string QusUrl { get; set; }
	public string GetUpdatesUrl
	{
		get
		{
			if (UseQus == false)
				return UpdateServiceUrl;
			var updateServiceURi = new Uri(UpdateServiceUrl);

			var qusUrl = new Uri(QusUrl);
			var getUpdatesUrl = new Uri(qusUrl, updateServiceURi.PathAndQuery);

			return getUpdatesUrl.ToString();
		}
	}

	public string GetAllowedWorkstationPropsUrl
	{
		get
		{
			if (UseQus == false)
				return AllowedWorkstationPropsUrl;
			var updateServiceURi = new Uri(AllowedWorkstationPropsUrl);

			var qusUrl = new Uri(QusUrl);
			var getUpdatesUrl = new Uri(qusUrl, updateServiceURi.PathAndQuery);

			return getUpdatesUrl.ToString();
		}
	}

	public string Path => System.AppDomain.CurrentDomain.BaseDirectory;
	public string Name => System.AppDomain.CurrentDomain.FriendlyName + ".exe";

	internal readonly string[] ExceptedPrograms = { "Priletra.life 11", "Priletra.life 12" };

	public string StandAloneUpdateClient { get; set; }


	/// <summary>
	/// Read once when the instance is created; a missing assembly version throws instead of leaving
	/// Version null.
	/// </summary>
	public Version Version = Assembly.GetExecutingAssembly().GetName().Version ?? throw new Exception("Cannot determine app version. Why auch ever...");

	public string[] ValidThumbPrints { get; set; } = Array.Empty<string>();
	
	public string[] UpdatesToStart { get; set; } = Array.Empty<string>();




	public const string CoreApiAddress = "https://core.seltania.example/";
	internal const string RegRootKey = @"SOFTWARE\Seltania GmbH";

	internal System.Threading.Mutex Mutex;

	public AutoUpdateMode UpdateMode;

	public string Backup;
}
