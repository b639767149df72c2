/*
 * Keeps a help pane showing a help URL that matches the current page. The target keyword and
 * subkeyword are set either by Navigate, from a page's class name and HelpUrl, or by a
 * HelpNavigationMessage on the default DevExpress messenger. LoadData turns the target into
 * CurrentUrl, or, while the pane is hidden or inactive, sets LoadDataOnActivate so activation or
 * expansion loads it later. NavigateToPage holds the pending target, and CurrentPage holds the
 * last one loaded.
 */
using System;
using System.Linq;

namespace Priletra.life
{
    public class DynamicHelpPaneContentViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// The placeholders are filled in order with the keyword, the subkeyword and a three-part
        /// application version.
        /// </summary>
        private const string UrlPart = @"GetHelp?Keyword={0}&SubKeyword={1}&Version={2}";

        public DynamicHelpPaneContent Parent;
        private string NavigateToPage;
        private string NavigateToPageExtension;
        private string _CurrentUrl;
        private bool _IsActive;
        private bool _LoadDataOnActivate;

        public string CurrentPage
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string CurrentPageExtension
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        // Fester Startpunkt für Hilfe --------------------------------------

        public const string HelpHome = @"https://help.example/dh17";

        // Konstruktor ------------------------------------------------------

        public DynamicHelpPaneContentViewModel()
        {
            DevExpress.Mvvm.MessengerExtensions.Register<HelpNavigationMessage>(
                DevExpress.Mvvm.Messenger.Default,
                this,
                HelpNavigationMessageReceived);
        }

        private void HelpNavigationMessageReceived(HelpNavigationMessage Msg)
        {
            // An empty or unchanged keyword leaves the previous target in place. LoadData runs
            // even if neither value changed.
            if(!string.IsNullOrEmpty(Msg.Keyword) && string.Compare(Msg.Keyword, CurrentPage) != 0)
            {
                NavigateToPage = Msg.Keyword;
            }

            if(!string.IsNullOrEmpty(Msg.SubKeyword) && string.Compare(Msg.SubKeyword, CurrentPageExtension) != 0)
            {
                NavigateToPageExtension = Msg.SubKeyword;
            }

            LoadData();
        }

        // CurrentUrl -------------------------------------------------------

        public string CurrentUrl
        {
            get => _CurrentUrl;
            set { _CurrentUrl = value; Changed(nameof(CurrentUrl)); }
        }

        public bool IsActiveInUI
        {
            // True only if a pane exists, it is not an auto-hidden pane that is minimized, and,
            // when it is a tab page, its tab is selected.
            get 
            { return Parent?.Pane != null
                && (!Parent.Pane.AutoHidden || Parent.Pane.AutoHideExpandState != DevExpress.Xpf.Docking.Base.AutoHideExpandState.Minimized)
                && (!Parent.Pane.IsTabPage || Parent.Pane.IsSelectedItem); 
            }
        }

        public bool IsActive
        {
            // Both the UI state and the flag must hold, so setting true while hidden still reads
            // false.
            get => IsActiveInUI && _IsActive;
            set 
            { 
                _IsActive = value; 
                Changed(nameof(IsActive));

                // A load deferred while the pane was inactive runs here once it becomes visible
                // and active.
                if(value && IsActiveInUI && LoadDataOnActivate)
                {
                    LoadData();
                }
            }
        }

        internal void PaneExpanded()
        {
            // The setter may already run a pending load. LoadData is called again anyway, so the
            // URL is rebuilt on every expansion.
            if(!IsActive)
            {
                IsActive = true;
            }
            LoadData();
        }

        public bool LoadDataOnActivate
        {
            get => _LoadDataOnActivate;
            set { _LoadDataOnActivate = value; Changed(nameof(LoadDataOnActivate)); }
        }

        /// <summary>
        /// The pending flag is cleared only on a real load, so a load requested while inactive is
        /// kept until one succeeds.
        /// </summary>
        private void LoadData()
        {
            if (IsActive)
            {
                LoadDataOnActivate = false;

                var Url = App.DbSettings.AkaAddress;
                if (Url.Last() != '/')
                {
                    Url += "/";
                }
                // For example, a base of "base" becomes
                // "base/GetHelp?Keyword=X&SubKeyword=Y&Version=1.2.3". ToString(3) keeps major,
                // minor and build.
                Url = string.Format(Url + UrlPart, NavigateToPage, NavigateToPageExtension, App.Info.Version.ToString(3));
                CurrentUrl = Url;

                CurrentPage = NavigateToPage;
                CurrentPageExtension = NavigateToPageExtension;
            }
            else
            {
                LoadDataOnActivate = true;
            }
        }

        public void Navigate(Priletra.Navigator.BasePageCore Page, bool ForceRefresh = false)
        {
            // Browser pages never change the help target.
            if(Page != null && !(Page is Priletra.life.Controls.Browser.Views.BrowserPage))
            {
                var NewPage = Page.GetType().Name;
                var NewPageExtension = Page.HelpUrl;

                // With ForceRefresh false, the same page class and HelpUrl as already loaded cause
                // no reload.
                if(ForceRefresh || NewPage != CurrentPage || CurrentPageExtension != NewPageExtension)
                {
                    NavigateToPage = NewPage;
                    NavigateToPageExtension = NewPageExtension;

                    LoadData();
                }
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// Sent through the default messenger to point the help pane at a keyword without passing a
    /// page.
    /// </summary>
    public class HelpNavigationMessage
    {
        public string Keyword { get; set; }
        public string SubKeyword { get; set; }

        public HelpNavigationMessage(string Keyword, string SubKeyword)
        {
            this.Keyword = Keyword;
            this.SubKeyword = SubKeyword;
        }
    }
}
