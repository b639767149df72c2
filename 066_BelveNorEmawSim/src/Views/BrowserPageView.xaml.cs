/*
 * Page view that hosts a browser control and exposes it as BrowserControl.
 */
using BelveNor.Controls;
using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.EmawSim.Views;

public partial class BrowserPageView : PageView
{
    public BrowserPageView()
    {
        InitializeComponent();
    }

    public BrowserControl BrowserControl => Browser;
}
