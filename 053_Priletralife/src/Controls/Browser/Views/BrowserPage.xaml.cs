/*
 * Page that hosts a BrowserControl and drives it through a BrowserPageViewModel taken from its
 * XAML resources. Constructors set the home URL and the SSO and theming flags. NavigatedTo can
 * override the SSO flag and navigate to a passed URL. The initial load lands on the home URL once
 * the base class reports loading complete. It also supplies window titles for known URIs, the
 * action menu, cache-aware refresh, and control disposal on Clear.
 */
using Ql;
using Raldero.bamf.inge.Communication;
using Raldero.Types.Enums;

using Priletra.connect.core;
using Priletra.life.Controls.Browser.ViewModels;
using Priletra.life.Managers;
using Priletra.Navigator;

using System;
using System.Windows;
using System.Windows.Input;

using static Priletra.life.Controls.Browser.ViewModels.BrowserPageViewModel;
using static Priletra.life.MainModule;






namespace Priletra.life.Controls.Browser.Views;


public partial class BrowserPage : BasePage
{
	#region Felder

	readonly BrowserPageViewModel ViewModel;
	internal static Uri HelpURI = new("https://support.example/v18/");

	#endregion


	#region Methoder

	#region Attribute
	public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Systembetrieb;

	public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Systembetrieb;

	internal override bool IsDataContextExpected { get => false; }

	#endregion Attribute



	public BrowserPage(string Url)
	{
		InitializeComponent();

		// Must follow InitializeComponent, since both the resource and the BrowserControl field
		// exist only after the XAML is loaded.
		ViewModel = (BrowserPageViewModel)FindResource("ViewModel");
		DataContext = ViewModel;
		ViewModel.BrowserControl = BrowserControl;
		ViewModel.HomeUrl = Url;
		ViewModel.UseTheming = true; // default
	}

	/// <summary>
	/// Runs after the Url constructor, so the tuple assignment overrides its UseTheming default of
	/// true.
	/// </summary>
	public BrowserPage(string Url, bool ApplyPriletraIdSSO, bool UseTheming = true)
		: this(Url) => (ViewModel.ApplyPriletraIdSSO, ViewModel.UseTheming) = (ApplyPriletraIdSSO, UseTheming);

	public BrowserPage(Uri Home)
		: this(Home.ToString())
	{
	}

	#region Navigation


	/// <summary>
	/// Falls back to HomeUrl while CurrentUrl is null, empty or whitespace; assignments are
	/// ignored.
	/// </summary>
	public override string CreateLink { get => !string.IsNullOrWhiteSpace(ViewModel.CurrentUrl) ? ViewModel.CurrentUrl : ViewModel.HomeUrl; set { } }

	public override string CreateRelLink { get => null; set { } }

	/// <summary>
	/// Params[0] is the target URL and must be present. An optional Params[1] must be a bool and
	/// replaces the SSO flag before navigating.
	/// </summary>
	public override void NavigatedTo(object[] Params)
	{
		if (Params.Length > 1)
			ViewModel.ApplyPriletraIdSSO = (bool)Params[1];

		ViewModel.NavigateTo(Params[0].ToString());
	}

	/// <summary>
	/// Returns a specific title only for exactly one argument that is a Uri equal to one of the
	/// listed addresses. Anything else, including null or several arguments, yields "Browser".
	/// </summary>
	public static string getTitle(params object[] Params)
	{
		if (Params != null && Params.Length == 1)
		{
			switch (Params[0])
			{
				case Uri uri:
					if (uri == HelpURI) return "Priletra.life-Handbuch";
					else if (uri == ClientCreator.UriDeBeVSiteRegTest) return "Registrierung neuer Träger (Testumgebung)";
					else if (uri == ClientCreator.UriDeBeVSiteReg) return "Registrierung neuer Träger";
					else if (uri == ClientCreator.UriDeBeVSiteLoginTest) return "Delegierte Benutzerverwaltung (Testumgebung)";
					else if (uri == ClientCreator.UriDeBeVSiteLogin) return "Delegierte Benutzerverwaltung";
					else if (uri == ClientCreator.UriDeBeVTest) return "Delegierte Benutzerverwaltung (Testumgebung)";
					else if (uri == ClientCreator.UriDeBeV) return "Delegierte Benutzerverwaltung";
					break;
				default:
			break;
			}
		}

		return "Browser";
	}

	#endregion Navigation


	#region Action Menu

	protected override void ActivateActionMenu()
	{
		AddMenuItem(new RoutedEventHandler(CancelActionMenu), "Schließen", BasePage.Icons.X);

		AddMenuItem(GoHomeCommand, "Zur Startseite", BasePage.Icons.Home);
		AddMenuItem(ViewModel.NavBackwardCommand, "Zurück", BasePage.Icons.ArrowLeft);
		AddMenuItem(ViewModel.NavForewardCommand, "Vorwärts", BasePage.Icons.ArrowRight);
		AddMenuItem(ViewModel.OpenExternalCommand, "Im Browser öffnen", BasePage.Icons.Link);
	}

	public static RoutedCommand GoHomeCommand = new();
	/// <summary>
	/// Navigating home is possible only while CurrentUrl differs from HomeUrl as a string.
	/// </summary>
	void GoHomeCommandExecuted(object sender, ExecutedRoutedEventArgs e) => ViewModel.NavigateTo(ViewModel.HomeUrl);
	void GoHomeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel.CurrentUrl != ViewModel.HomeUrl;

	#endregion Action Menu


	#region Datenverarbeitung

	/// <summary>
	/// Holding the browser cache shortcut while refreshing makes the reload bypass the cache.
	/// </summary>
	public override void ExplicitRefreshData()
	{
		// Reload WebPage
		if (KeyboardManager.HoldsShortcutForBrowserIgnoresCache())
			ViewModel.Reload(true);
		else
			ViewModel.Reload(false);
	}

	/// <summary>
	/// Nothing is loaded in the background; the completion step below only navigates home.
	/// </summary>
	protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close) => null;

	protected override bool LoadDataAsyncBegin(object Argument) => true;

	protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
	{
		// The first navigation of the page happens here, so HomeUrl must be set before loading
		// completes.
		ViewModel.NavigateTo(ViewModel.HomeUrl);
		return true;
	}
	protected override bool SaveData(bool Cancel, bool Closing = false) => true;

	#endregion Datenverarbeitung

	protected override void Clear()
	{
		// Disposes the control before the base class clears the page.
		BrowserControl.Dispose();
		base.Clear();
	}

	#endregion Methoder
}
