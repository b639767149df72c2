/*
 * View model for the browser page that turns BrowserControl actions into commands. Navigation
 * requests go through NavigateTo, which updates CurrentUrl, while back, forward and reload call
 * the control directly.
 */
using Microsoft.Web.WebView2.Wpf;

using Raldero.Components.Commands;

using Priletra.life.Controls.Browser;

namespace Priletra.life.Controls.Browser.ViewModels;

public class BrowserPageViewModel : Raldero.Components.UI.ViewModelBase
{
	public BrowserPageViewModel()
	{
		ReloadCommand = new(IgnoreCache => BrowserControl.Reload(IgnoreCache));
		// The CanExecute checks use null-conditional access, so the commands stay disabled until
		// BrowserControl is assigned by the page.
		NavBackwardCommand = new(() => BrowserControl.GoBack(), () => BrowserControl?.CanGoBack == true);
		NavForewardCommand = new(() => BrowserControl.GoForward(), () => BrowserControl?.CanGoForward == true);
		// Removes the theme query suffix before opening the URL externally, so the outside browser
		// gets the unthemed page.
		OpenExternalCommand = new(() => MainModule.NavigateExternLinkCommand.Execute(BrowserControl.Url.Replace("?theme=ql12", "")), () => !string.IsNullOrEmpty(BrowserControl?.Url));
	}


	public bool ApplyPriletraIdSSO;
	public string HomeUrl { get; set; }

	public BrowserControl BrowserControl { get; set; }


	public bool UseTheming
	{
		get => GetValue<bool>();
		set => SetValue(value);
	}


	public string CurrentUrl
	{
		get => GetValue<string>();
		set => SetValue(value);
	}

	/// <summary>
	/// Does not call the control itself; it ensures the cookie first when ApplyPriletraIdSSO is
	/// set, then only updates CurrentUrl.
	/// </summary>
	public void NavigateTo(string Url)
	{
		if (ApplyPriletraIdSSO) BrowserControl.EnsurePriletraIdCookie();
		CurrentUrl = Url;
	}

	public void Reload(bool IgnoreCache) => ReloadCommand.Execute(IgnoreCache);



	#region Commands
	public RelayCommand<bool> ReloadCommand { get; set; }
	public RelayCommand<bool> NavBackwardCommand { get; set; }
	public RelayCommand<bool> NavForewardCommand { get; set; }
	public RelayCommand<bool> OpenExternalCommand { get; set; }
	#endregion Commands

	protected override bool ChangeTrackingEnabled { get => false; }
}
