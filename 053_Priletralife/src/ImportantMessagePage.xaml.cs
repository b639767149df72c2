/*
 * Shows a queue of message links one by one in an embedded browser page. The second constructor
 * creates the browser and its view, puts the view into RootGrid, and takes the view model declared
 * in the page's resources. It then gives that view model the page and the link dictionary and
 * loads the first message. Browser must exist before NextMessage runs, because NextMessage loads
 * the URL through Parent.Browser. The base page's load and save hooks are empty, and Clear
 * unregisters the browser view before the base cleanup runs.
 */
using Priletra.life.Controls.Browser;
using Priletra.life.data;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Components.Utils;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.XPath;
using DotNetBrowser.Browser;
using DotNetBrowser.Wpf;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für ImportantMessagePage.xaml
	/// </summary>
	public partial class ImportantMessagePage : BasePage
	{
		private readonly ImportantMessagePageViewModel ViewModel;

		internal BrowserView BrowserView;
		internal IBrowser Browser;

        #region Constructor
        /// <summary>
        /// Wenn die Page im Modus PageMode.Create geöffnet wurde
        /// </summary>
        public ImportantMessagePage()
        {
        }

        /// <summary>
        /// Each key of NewsLinkList is a message date and each value is the URL shown for that
        /// message.
        /// </summary>
        public ImportantMessagePage(Dictionary<DateTime, string> NewsLinkList)
        {
            this.InitializeComponent();

            this.Browser = BrowserProvider.GetNewBrowser(null);
            this.BrowserView = BrowserProvider.GetNewView(this.Browser);
            // The view is only visible once it is a child of RootGrid.
            this.RootGrid.Children.Add(this.BrowserView);

            // This is the same instance that the XAML bindings use, so state set here reaches the
            // bound controls.
            this.ViewModel = (ImportantMessagePageViewModel)this.FindResource("ViewModel");
            this.ViewModel.Parent = this;
            // Parent and MessageLinks are set first because NextMessage reads both.
            this.ViewModel.MessageLinks = NewsLinkList;
            this.ViewModel.NextMessage();
        }
		#endregion

        /// <summary>
        /// Hides the base static lookup; both overloads report NoConnectionRequired for this page.
        /// </summary>
        public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.NoConnectionRequired;
		}
		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.NoConnectionRequired;
		}

        protected override void Clear()
        {
            // The browser view is unregistered before base.Clear runs the shared cleanup.
            BrowserProvider.UnregisterView(this.BrowserView, false);
            base.Clear();
        }

        #region ActionMethode
        protected override void ActivateActionMenu()
		{
			// hier ist nichts zu tun
		}
		#endregion

		#region LoadPage
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			// hier wird nichts geladen
			return null;
		}

		/// <summary>
		/// Returns false, while MedikationPage in the same pattern sets its busy state and returns
		/// true.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			return false;
		}

		protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			// hier wird nichts geladen
			return true;
		}

		#endregion
		#region Save / Create / Delete
		/// <summary>
		/// There is nothing to store, so the save is always reported as successful.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// bier wird nichts gespeichert
			return true;
		}

		#endregion
	}
}
