/*
 * Hosts the browser used for interactive sign-in and, between steps, a status text with an
 * optional animation from IdentityBrowserViewModel. Content switches between that view model and a
 * BrowserControl. ShowBrowserView swaps the browser in and focuses it, Close disposes it and
 * invokes ReleaseInvocationAction, and Hide returns to the status text. Non-standalone instances
 * form a singleton published through the static Instance field.
 */
using Raldero.connect.QlIdClient.Desktop.Managers;
using Raldero.connect.QlIdClient.Desktop.ViewModels;
using Raldero.Components.Browser;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Raldero.connect.QlIdClient.Desktop.Views
{
    /// <summary>
    /// Interaction logic for IdentityBrowserView.xaml
    /// </summary>
    public partial class IdentityBrowserView : UserControl, IComponentConnector
    {
        /// <summary>
        /// Set by the first non-standalone constructor and not cleared in this class, so any later
        /// non-standalone construction throws.
        /// </summary>
        public static IdentityBrowserView Instance;

        /// <summary>
        /// Invoked at the end of every Close call, including the one inside Hide, even when there
        /// was no content to dispose.
        /// </summary>
        public Action ReleaseInvocationAction;

        private BrowserControl browserView;

        public IdentityBrowserView()
            : this(createStandalone: false)
        { }

        public IdentityBrowserView(bool createStandalone)
        {
            InitializeComponent();
            if (!createStandalone)
            {
                if (Instance != null)
                    throw new InvalidOperationException("This class is singleton.");
                Instance = this;
            }
            ViewModel = new IdentityBrowserViewModel();
            DataContext = ViewModel;
            // The view model doubles as the initial Content, which Hide later restores through
            // DataContext.
            Content = ViewModel;
        }


        public IdentityBrowserViewModel ViewModel { get; set; }

        /// <summary>
        /// Identity browser view that can be shown in case of a required refresh token update.
        /// </summary>
        public BrowserControl BrowserView
        {
            get => browserView;
            set
            {
                browserView = value;
                // Every assignment, including null, resets the information text to the contacting
                // message.
                OnBrowserViewChanged(this, EventArgs.Empty);
            }
        }

        private void OnBrowserViewChanged(object sender, EventArgs e)
        {
            ViewModel.InformationText = "Einen Augenblick bitte..." + Environment.NewLine + "Der Authentifizierungsdienst wird kontaktiert.";
        }

        /// <summary>
        /// Switches the content of this view to the browser view.
        /// </summary>
        public void ShowBrowserView()
        {
            Content = BrowserView;
            ActivateFocusOnContent();
        }

        /// <summary>
        /// Sets the browser view and switches the content of this view to it.
        /// </summary>
        public void ShowBrowserView(BrowserControl browserControl)
        {
            BrowserView = browserControl;
            ShowBrowserView();
        }

        private void ActivateFocusOnContent()
        {
            // Deferred to Input priority so it runs after pending layout and render work for the
            // newly swapped-in content.
            Dispatcher.BeginInvoke(
                new Action(() => System.Windows.Input.FocusManager.SetFocusedElement(this, BrowserView)),
                DispatcherPriority.Input);
        }

        /// <summary>
        /// Disposes and clears the browser view.
        /// </summary>
        public void Close()
        {
            if (Content != null)
            {
                (Content as IDisposable)?.Dispose();
                Content = null;
            }

            ReleaseInvocationAction?.Invoke();
        }

        public void Hide(string InfoText)
        {
            Close();
            ViewModel.InformationText = InfoText;
            ViewModel.AnimationVisibility = System.Windows.Visibility.Collapsed;
            // Restores the view model as Content after Close removed the browser.
            Content = DataContext;

        }

        public void UpdateInfoText(string InfoText, bool showAnimation = false)
        {
            ViewModel.InformationText = InfoText;
            ViewModel.AnimationVisibility = showAnimation.ToVisibility();
        }

    }
}
