/*
 * Loads an RSS feed into a sorted list of news item view models and opens the selected entry in a
 * browser page. LoadData calls CreateOrUpdateRssFeed, which creates an asynchronous
 * XmlDataProvider on first use and afterwards either swaps its source or refreshes it. The
 * provider's DataChanged event then either records the error in FeedException or rebuilds Items.
 * An hourly DispatcherTimer, started in the constructor, refreshes the provider once it exists.
 * Subclasses choose the feed by overriding FeedUrl.
 */
using DevExpress.Mvvm;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Ql.StateManagement;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using System.Xml;
using Priletra.life;
using Priletra.life.Controls.Browser;
using Priletra.life.Content;
using Priletra.life.Content.Allgemein;
using Priletra.Navigator;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Controls.Browser.Views;

namespace Priletra.life.Content.Allgemein
{
    public class FeedViewModelBase : Raldero.Infrastructure.BaseClasses.ListDataItemsViewModel<NewsItemViewModel>
	{
		/// <summary>
		/// Null until the first CreateOrUpdateRssFeed call with a non-blank URL; both the timer
		/// handler and the update logic test for this.
		/// </summary>
		private XmlDataProvider RssFeedProvider;
		private DispatcherTimer FeedRefreshtimer;

		public FeedViewModelBase()
		{
			OpenFeedCommand = new RelayCommand(OpenFeedCommandExecuted, OpenFeedCommandCanExecute);
			InitializeRefreshTimer();
		}

		private void InitializeRefreshTimer()
		{
			FeedRefreshtimer = new DispatcherTimer();
			// One hour; the Tick handler runs on the dispatcher thread that created the timer.
			FeedRefreshtimer.Interval = new TimeSpan(1, 0, 0);
			FeedRefreshtimer.Tick += new EventHandler(FeedtimerRefreshElapsed);
			FeedRefreshtimer.Start();
		}

		internal virtual string FeedUrl()
        { return App.Settings.RSSFeedURL; }

		private void FeedtimerRefreshElapsed(object sender, EventArgs e)
		{
			if (RssFeedProvider != null) { RssFeedProvider.Refresh(); }
		}
		public Exception FeedException
		{ get { return GetValue<Exception>(); } set { SetValue(value, OnFeedExceptionChanged); } }

		/// <summary>
		/// The two visibility properties are computed from FeedException, so they must be raised
		/// again whenever it changes.
		/// </summary>
		public void OnFeedExceptionChanged() { RaisePropertiesChanged(nameof(HasExceptionVisibility), nameof(HasNotExceptionVisibility)); }
		public Visibility HasExceptionVisibility { get { return (FeedException != null).ToVisibility(); } }
		public Visibility HasNotExceptionVisibility { get { return (FeedException == null).ToVisibility(); } }

		public void CreateOrUpdateRssFeed()
		{
            if (!String.IsNullOrWhiteSpace(FeedUrl()))
            {
                if (RssFeedProvider == null)
                {
                    // Loading is asynchronous, so results arrive later through DataChanged; the
                    // method returns after setup without an explicit Refresh.
                    RssFeedProvider = new XmlDataProvider() { IsAsynchronous = true };
                    RssFeedProvider.IsInitialLoadEnabled = true;
                    RssFeedProvider.Source = new Uri(FeedUrl());
                    RssFeedProvider.DataChanged += RSSFeedDataChanged;
                    return;
                }

                // A changed URL is applied by replacing Source, which reloads the feed; an
                // unchanged URL falls through to an explicit Refresh.
                if (FeedUrl() == null || RssFeedProvider.Source.OriginalString != FeedUrl())
                {
                    if ((FeedUrl() == null))
                    {
                        RssFeedProvider.DataChanged -= RSSFeedDataChanged;
                        RssFeedProvider = null;
                        return;
                    }
                    RssFeedProvider.Source = new Uri(FeedUrl());
                    return;
                }

                RssFeedProvider.Refresh();
            }
			
		}

		private void RSSFeedDataChanged(object sender, EventArgs e)
		{
			var provider = (XmlDataProvider)sender;

			// Cleared first so that a successful load after an earlier failure hides the error
			// again.
			FeedException = null;

			if (provider.Error != null) { FeedException = provider.Error; return; }

			ApplyRssFeedData(provider.Document);
		}

		private void ApplyRssFeedData(XmlDocument Data)
		{
			Items.Clear();

			// Important items come first, and within each group the newest come first; if
			// SelectNodes yields null, the fallback below leaves Items empty.
			var items = Data.SelectNodes("//rss/channel/item")?.OfType<XmlElement>().
				Select(x => new NewsItemViewModel(x)).
				OrderByDescending(x => x.IsImportant).
				ThenByDescending(x => x.PublicationDate);

			foreach (var item in items?.ToArray() ?? Array.Empty<NewsItemViewModel>()) { Items.Add(item); }
		}

		public RelayCommand OpenFeedCommand { get; private set; }

		private bool OpenFeedCommandCanExecute(object Arg) { return true; }
		internal virtual void OpenFeedCommandExecuted(object Arg)
		{
			string url = SelectedItem.GetNavigationLink();
			if (url != null)
			{
				// The query string is appended only when the link contains the host text checked
				// here.
				url = url + (url.Contains("priletra.life") ? "?theme=ql12" : "");
				
				MainWindow.PageManager.OpenPage(typeof(BrowserPage), new object[] { new Uri(url) }, "Aktuelle Nachrichten");
			}
		}

		public override void LoadData(LoadEventMessage data) 
		{ 
			Log.Debug("FeedViewModel " + GetType().Name + " LoadData");
			CreateOrUpdateRssFeed(); 
		}
		public override bool LoadDataRequested(LoadEventMessage data) { return true; }

		public override bool SaveDataRequested(SaveEventMessage data)
		{ return false; }

		public override bool SaveData(SaveEventMessage data)
		{ return false; }
	}
}
