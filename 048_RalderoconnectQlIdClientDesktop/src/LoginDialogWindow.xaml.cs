/*
 * Runs the login dialog. On first load it either asks the parent for stored logins through
 * StartGetLogins or goes straight to the browser login. A non-empty result becomes a
 * LoginSelectView, whose view model calls back into ApplyLogin or ShowBrowserLogin. An empty
 * result, or an exception from StartGetLogins, falls back to an IdentityBrowserView that is handed
 * to IdentityManager. RefreshExternalLogins repeats the query later and either updates or swaps
 * the content, depending on which view is showing.
 */
using Raldero.connect.QlIdClient.Desktop.Managers;
using Raldero.connect.QlIdClient.Desktop.ViewModels;
using Raldero.connect.QlIdClient.Desktop.Views;
using Raldero.Components.Extensions;
using Raldero.Components.Windows;
using Priletra.Service.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Raldero.connect.QlIdClient.Desktop
{
    /// <summary>
    /// Interaction logic for LoginDialogWindow.xaml
    /// </summary>
    public partial class LoginDialogWindow : ThemedWindow, IComponentConnector
    {

        //Flags that determine the behaviour of this view
        bool ChangeClient;
        bool CheckAvailableLogins;
        bool AutoLogin;
        /// <summary>
        /// When true, ShowBrowserLogin builds a fresh IdentityBrowserView that is not registered as
        /// the shared Instance, and it passes false as the last argument of LoginAsync.
        /// </summary>
        bool CreateStandaloneBrowserView;

        //A action that starts the gathering of available logins. Goes to the parent.
        Action<Action<IEnumerable<TokenInfo>>> StartGetLogins;

        /// <summary>
        /// Direct cast of DataContext, so it throws if DataContext holds another type.
        /// </summary>
        LoginDialogViewModel ViewModel => (LoginDialogViewModel)DataContext;

        /// <summary>
        /// Guards the Loaded handler, since WPF can raise Loaded again when the window is
        /// re-attached; only the first call starts a login.
        /// </summary>
        bool LoginStarted = false;

        public LoginDialogWindow(string LoginWindowTitle,
                                 bool ChangeClient,
                                 Action<Action<IEnumerable<TokenInfo>>> StartGetLogins,
                                 bool CheckAvailableLogins = true,
                                 bool AutoLogin = false,
                                 bool createStandaloneBrowserView = false)
        {
            InitializeComponent();
            Loaded += LoginDialogWindow_Loaded;
            this.ChangeClient = ChangeClient;
            this.CheckAvailableLogins = CheckAvailableLogins;
            this.AutoLogin = AutoLogin;
            this.StartGetLogins = StartGetLogins;
            CreateStandaloneBrowserView = createStandaloneBrowserView;
            Title = LoginWindowTitle;
        }


        #region events

        public void LoginDialogWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoginStarted)
                return;
            LoginStarted = true;
            // ChangeClient, or a disabled CheckAvailableLogins, skips the stored-login query and
            // opens the browser login directly.
            if (!ChangeClient && CheckAvailableLogins)
            {
                try
                {
                    StartGetLogins(GetLoginsEnded); //Request the first login. If this fails take a look at the catch statement.
                }
                catch
                {
                    // Only exceptions thrown synchronously by StartGetLogins land here; a failure
                    // that surfaces later through the callback does not.
                    ShowBrowserLogin(); // Exception thrown, probably no one is online
                }
            }
            else
            {
                ShowBrowserLogin();
            }

        }

        #endregion

        private void GetLoginsEnded(IEnumerable<TokenInfo> result)
        {
            if (result.Any())
                ShowLoginSelectView(result, AutoLogin);
            else
                ShowBrowserLogin();
        }


        #region View Activation

        internal void ShowBrowserLogin()
        {
            IdentityBrowserView browserView = null;
            // Reuses the shared instance if one exists; otherwise the parameterless constructor
            // registers the new view as Instance, so building a second one would throw.
            if(!CreateStandaloneBrowserView)
                browserView = IdentityBrowserView.Instance ?? new IdentityBrowserView();
            else
                browserView = new IdentityBrowserView(createStandalone: true);

            Content = browserView;
            IdentityManager.Instance.LoginAsync(browserView, ChangeClient, !CreateStandaloneBrowserView);
        }

        internal void ApplyLogin(LoginEntryViewModel LoginEntryItem)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            // The browser view is passed only when it is the current content; when called from the
            // selection list, the cast yields null.
            IdentityManager.Instance.ApplyLoginAsync(LoginEntryItem.TokenInfo, Content as IdentityBrowserView);
            Mouse.OverrideCursor = null;
        }

        void ShowLoginSelectView(IEnumerable<TokenInfo> Logins, bool AutoLogin)
        {
            ShowLoginSelectView(new LoginSelectViewModel(Logins, this, AutoLogin));
        }

        void ShowLoginSelectView(LoginSelectViewModel data)
        {
            Content = new LoginSelectView()
            {
                DataContext = data
            };
        }

        internal void RefreshExternalLogins()
        {
            StartGetLogins(RefreshExternalLoginsEnded);
        }

        private void RefreshExternalLoginsEnded(IEnumerable<TokenInfo> result)
        {
            // With the list showing, a non-empty result refreshes the same view model in place,
            // and an empty one switches to the browser.
            if (Content is LoginSelectView loginSelectView)
            {
                if(result.Any())
                    ((LoginSelectViewModel)loginSelectView.DataContext).AssignLogins(result);
                else
                    ShowBrowserLogin();
            }
            else if (result.Any())
            {
                (Content as IdentityBrowserView)?.Close();
                // With the browser showing, its content is disposed first, and AutoLogin is off so
                // a refresh never applies a login on its own. An empty result leaves the browser
                // in place.
                ShowLoginSelectView(result, AutoLogin: false);
            }
            
        }

        #endregion

        private void LoginDialogWindow_Closed(object sender, EventArgs e)
        {
            IdentityManager.Instance.CancelLogin();
        }
    }
}
