/*
 * Hosts one browser view for identity sign-in. The constructor registers the only allowed instance
 * and shows its view model. The static BrowserView setter stores a browser and updates the waiting
 * text. ShowBrowserView swaps the browser in as content and focuses it. Hide disposes disposable
 * content and returns to the view model with a message. The whole control is scaled by a zoom
 * binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DotNetBrowser.Wpf;
using Raldero.Components.Extensions;

namespace Priletra.life;

public partial class IdentityBrowserView : UserControl
{
    private static BrowserView? _BrowserView;
    public static IdentityBrowserView? Instance;

    public IdentityBrowserView()
    {
        InitializeComponent();

        // A second construction throws, because Instance and the static BrowserView are shared by
        // every caller. Instance is only set after InitializeComponent has run.
        if (Instance != null)
            throw new InvalidOperationException("This class is singleton.");

        Instance = this;
        ViewModel = new IdentityBrowserViewModel();
        DataContext = ViewModel;
        Content = ViewModel;
        CreateZoomScaleTransform();
    }

    public IdentityBrowserViewModel ViewModel { get; set; }

    public static BrowserView? BrowserView
    {
        get => _BrowserView;
        set
        {
            _BrowserView = value;
            // An instance must already exist here. Setting a browser only changes the waiting
            // text; it does not show the browser.
            Instance!.OnBrowserViewChanged(Instance, EventArgs.Empty);
        }
    }

    private void OnBrowserViewChanged(object sender, EventArgs e)
    {
        ViewModel.InformationText = "Einen Augenblick bitte..." + Environment.NewLine + "Der Authentifizierungsdienst wird kontaktiert.";
    }

    public static void ShowBrowserView()
    {
        Instance!.Content = BrowserView;
        ActivateFocusOnContent();
    }

    private static void ActivateFocusOnContent()
    {
        // Focus is queued at Input priority so that it is set after the dispatcher has handled the
        // content change.
        App.Dispatcher.BeginInvoke(new Action(() => { FocusManager.SetFocusedElement(Instance!, BrowserView); }), DispatcherPriority.Input);
    }

    public void Close()
    {
        if (Content != null)
        {
            (Content as IDisposable)?.Dispose();
            Content = null;
        }
    }

    public void Hide(string InfoText)
    {
        Close();
        ViewModel.InformationText = InfoText;
        ViewModel.AnimationVisibility = Visibility.Collapsed;
        // DataContext still holds the view model, so this brings back the status display.
        Content = DataContext;
    }

    public void UpdateInfoText(string InfoText, bool showAnimation = false)
    {
        ViewModel.InformationText = InfoText;
        ViewModel.AnimationVisibility = showAnimation.ToVisibility();
    }

    private void CreateZoomScaleTransform()
    {
        var scaleTransform = new ScaleTransform();
        var zoomBinding = new Binding
        {
            Path = new PropertyPath("AppZoomValueReversed"),
            Source = MainModule.DynamicProperties,
            Mode = BindingMode.OneWay
        };
        BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleXProperty, zoomBinding);
        BindingOperations.SetBinding(scaleTransform, ScaleTransform.ScaleYProperty, zoomBinding);
        LayoutTransform = scaleTransform;
    }
}
