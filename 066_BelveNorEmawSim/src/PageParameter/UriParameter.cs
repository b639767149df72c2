/*
 * Navigation parameter for the browser page, holding a title and a URL as settable properties. Its
 * log text shows the URL.
 */
using BelveNor.EmawSim.ViewModels;
using BelveNor.Services.PageNavigatorModule.Page;
using Raldero.Infrastructure.UI;


namespace BelveNor.EmawSim.PageParameter;

/// <summary>
///     Page-Parameter für den Browser.
/// </summary>
public class UriParameter : ViewModelBase, IPageParameter<BrowserPageViewModel>
{
	public UriParameter(string Title, string StartUrl)
	{
		Titel = Title;
		Url = StartUrl;
	}

	#region public/internal Properties and Indexers

	public string Url
	{
		get => GetValue<string>();
		set => SetValue(value);
	}

	public string Titel
	{
		get => GetValue<string>();
		set => SetValue(value);
	}

	#endregion

	/// <summary>
	/// Copies the current Titel and Url, which may differ from the constructor values.
	/// </summary>
	IPageParameter IPageParameter.Clone() => new UriParameter(Titel, Url);

	public override string ToString() => $"Browser(Url: {Url})";
}
