/*
 * Shows the news feed, taking its URL from the RSSFeedURL setting; FeedViewModelBase does all
 * loading, refreshing and sorting.
 */
using DevExpress.Mvvm;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Ql.StateManagement;
using System.Windows;
using System.Windows.Threading;
using Priletra.life;
using Priletra.life.Controls.Browser;
using Priletra.life.Content;
using Priletra.life.Content.Allgemein;
using Priletra.Navigator;
using Raldero.connect.core;

namespace Priletra.life.Content.Allgemein
{
    /// <summary>
    /// Instances of NewsViewModel provide the entries of the news feed.
    /// </summary>
    public class NewsViewModel : FeedViewModelBase
    {
        /// <summary>
        /// Unlike the base implementation, the setting passes through FixDynamicAnchorUrl, and the
        /// base compares this adjusted string with the provider's source.
        /// </summary>
        internal override string FeedUrl()
        { return ServiceUrlManager.FixDynamicAnchorUrl(App.Settings.RSSFeedURL); }
    }
}
