/*
 * Shows the help feed, taking its URL from the RSSHelpFeedURL setting; FeedViewModelBase does all
 * loading, refreshing and sorting.
 */
using DevExpress.Mvvm;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Ql.StateManagement;
using Priletra.life;
using Priletra.life.Controls.Browser;
using Priletra.life.Content;
using Priletra.life.Content.Allgemein;
using Priletra.Navigator;
using System.Windows;
using System.Windows.Threading;
using Raldero.connect.core;

namespace Priletra.life.Content.Allgemein
{
    /// <summary>
    /// Instances of HelpViewModel provide the entries of the help feed.
    /// </summary>
    public class HelpViewModel : FeedViewModelBase
    {
        /// <summary>
        /// The URL is adjusted on every call, and the base class compares this adjusted string with
        /// the provider's current source.
        /// </summary>
        internal override string FeedUrl()
        { return ServiceUrlManager.FixDynamicAnchorUrl(App.Settings.RSSHelpFeedURL); }
    }
}
