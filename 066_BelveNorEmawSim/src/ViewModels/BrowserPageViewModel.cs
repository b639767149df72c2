/*
 * View model for a browser page with bindable current and home URLs; when a load starts, it sets
 * the current URL from the page's URL parameter.
 */
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.Views;
using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Tab;

namespace BelveNor.EmawSim.ViewModels;

public class BrowserPageViewModel : PageViewModelBase<BrowserPageView, UriParameter>
{
    public BrowserPageViewModel(IPageTab Tab) : base(Tab)
    {
    }

    public Uri CurrentUrl
    {
        get => GetValue<Uri>();
        set => SetValue(value);
    }

    public Uri HomeUrl
    {
        get => GetValue<Uri>();
        set => SetValue(value);
    }

    protected override void OnLoadStarting(UriParameter parameter, CancellationToken CancellationToken)
    {
        // The string must be an absolute URI; a relative or malformed value makes the Uri
        // constructor throw UriFormatException.
        CurrentUrl = new Uri(PageParameter.Url, UriKind.Absolute);
    }
}
