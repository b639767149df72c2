/*
 * Wraps a browser view model, resolved from the Prism container, in a WPF user control and keeps
 * the two in step. The Url, Html, HomeUrl and AllowContextMenu dependency properties push changes
 * into the view model through their change callbacks. The view model's PropertyChanged events copy
 * Html and Url back. Commands, cookie and cache calls, and the navigation-start decision pass
 * between the two. The control ties its lifetime to a ViewModelBase data context and disposes
 * itself, unhooking events and disposing the view model, when that context raises Disposing.
 */
namespace BelveNor.Controls;

using Mvvm;
using Prism.Ioc;
using Prism.Mvvm;
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

public partial class BrowserControl : UserControl, IDisposable
{
    #region Properties/Fields
    /// <summary>
    /// Resolved once in the constructor and set to null by Dispose; the change callbacks check for
    /// null, so property changes after disposal are ignored.
    /// </summary>
    private IBrowserControlViewModel ViewModel;
    /// <summary>
    /// The ViewModelBase whose Disposing event this control currently listens to, kept so the
    /// handler can be removed before subscribing to another or on disposal.
    /// </summary>
    private ViewModelBase checkDisposedParent;
    /// <summary>
    /// Guards Dispose so its teardown runs once, even if Disposing is raised again or Dispose is
    /// also called directly.
    /// </summary>
    private bool disposed = false;
    #endregion

    public BrowserControl()
    {
        InitializeComponent();
        // The concrete browser view model is whatever the Prism container has registered for
        // IBrowserControlViewModel.
        ViewModel = ContainerLocator.Container.Resolve(typeof(IBrowserControlViewModel)) as IBrowserControlViewModel;
        PART_Browser.DataContext = ViewModel;
        ViewModel.PropertyChanged += BrowserPropChanged;
        // Forwards the view model's navigation-start question to the public handler; with no
        // handler set, the answer is Start, so navigation proceeds by default.
        ViewModel.NavigationStartHandler = (NavigationStartParameter parameter) => NavigationStartHandler?.Invoke(parameter) ?? NavigationStartResult.Start;
        // These properties hold the command references taken here at construction.
        ReloadCommand = ViewModel.ReloadCommand;
        GoHomeCommand = ViewModel.GoHomeCommand;
        GoBackCommand = ViewModel.GoBackCommand;
        GoForwardCommand = ViewModel.GoForwardCommand;
        // Lets the header collection react whenever this control's DataContext changes.
        this.DataContextChanged += ViewModel.RequestHeaders.DataContextChanged;
    }

    /// <summary>
    /// Picks the view model whose disposal should dispose this control: the control's own
    /// DataContext if it is a ViewModelBase, otherwise the first FrameworkElement with a
    /// ViewModelBase DataContext found by walking up from the old parent. Any previous subscription
    /// is removed first, so at most one Disposing handler stays attached.
    /// </summary>
    protected override void OnVisualParentChanged(DependencyObject oldParent)
    {
        base.OnVisualParentChanged(oldParent);
        if (DataContext is ViewModelBase Disposed)
        {
            if (checkDisposedParent != null) checkDisposedParent.Disposing -= DisposingParent;
            Disposed.Disposing += DisposingParent;
            checkDisposedParent = Disposed;
        }
        else 
        while (oldParent != null)
        {
            if (oldParent is FrameworkElement element)
            {
                if (element.DataContext is ViewModelBase viewModelParent)
                {
                    if (checkDisposedParent != null) checkDisposedParent.Disposing -= DisposingParent;
                    viewModelParent.Disposing += DisposingParent;
                    checkDisposedParent = viewModelParent;
                    break;
                }
            }
            // Steps one level up the visual tree; the loop ends at the root, where GetParent
            // returns null, or at the first match.
            oldParent = VisualTreeHelper.GetParent(oldParent);
        }
    }

    private void DisposingParent(object sender, EventArgs e)
    {
        Dispose();
    }

    public void Dispose()
    {
        if (!disposed)
        {
            // Set before the teardown, so a re-entrant Disposing callback returns at once.
            disposed = true;
            if(checkDisposedParent != null) checkDisposedParent.Disposing -= DisposingParent;
            GoForwardCommand = null;
            GoBackCommand = null;
            GoHomeCommand = null;
            ReloadCommand = null;
            ViewModel.NavigationStartHandler = null;
            ViewModel.PropertyChanged -= BrowserPropChanged;
            // When Dispose runs off the UI thread, the DataContext is cleared synchronously
            // through the control's dispatcher. This detaches the view model from the browser
            // element before it is disposed below.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                PART_Browser.DataContext = null;
            }
            else
            {
                Dispatcher.Invoke<object>(() =>
                {
                    PART_Browser.DataContext = null;
                    return null;
                });
            }
            // The view model is disposed only after every event link to it has been cut.
            if (ViewModel is IDisposable disposableViewModel) disposableViewModel.Dispose();
            ViewModel = null;
        }
    }

    #region Url property/Changed event
    public static readonly DependencyProperty UrlProperty = DependencyProperty.Register(nameof(Url), typeof(Uri), typeof(BrowserControl),
         new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(UrlChanged)));

    /// <summary>
    /// Copies view model changes back into the dependency properties. WPF runs a change callback
    /// only when the value differs, so a value that already matches does not trigger HtmlChanged or
    /// UrlChanged again.
    /// </summary>
    private void BrowserPropChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(IBrowserControlViewModel.Html))
        {
            Html = ViewModel.Html;
        }
        else if (e.PropertyName == nameof(IBrowserControlViewModel.Url))
        {
            Url = ViewModel.Url;
        }
    }

    public string Html
    {
        get => (string)GetValue(HtmlProperty);
        set => SetValue(HtmlProperty, value);
    }

    public static readonly DependencyProperty HtmlProperty = DependencyProperty.Register(nameof(Html), typeof(string), typeof(BrowserControl),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HtmlChanged)));
    /// <summary>
    /// Pushes a new Html value into the view model; skipped once Dispose has cleared ViewModel.
    /// </summary>
    private static void HtmlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is BrowserControl browser)
        {
            if (browser.ViewModel != null) browser.ViewModel.Html = (string)e.NewValue;
        }
    }

    public Uri Url
    {
        get => (Uri)GetValue(UrlProperty);
        set => SetValue(UrlProperty, value);
    }

    private static void UrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is BrowserControl browser)
        {
            if (browser.ViewModel != null) browser.ViewModel.Url = (Uri)e.NewValue;
        }
    }
    #endregion

    #region HomeUrl property/Changed event
    public static readonly DependencyProperty HomeUrlProperty = DependencyProperty.Register(nameof(HomeUrl), typeof(Uri), typeof(BrowserControl),
         new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(HomeUrlChanged)));

    public Uri HomeUrl
    {
        get => (Uri)GetValue(HomeUrlProperty);
        set => SetValue(HomeUrlProperty, value);
    }
    /// <summary>
    /// Same pattern as UrlChanged, for the home address.
    /// </summary>
    private static void HomeUrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is BrowserControl browser)
        {
            if (browser.ViewModel != null) browser.ViewModel.HomeUrl = (Uri)e.NewValue;
        }
    }
    #endregion

    #region AllowContextMenu property/Changed event
    /// <summary>
    /// Defaults to true. Because the callback fires only on a change, the view model receives a
    /// value only once the property is set to something other than its current value.
    /// </summary>
    public static readonly DependencyProperty AllowContextMenuProperty = DependencyProperty.Register(nameof(AllowContextMenu), typeof(bool), typeof(BrowserControl),
         new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(AllowContextMenuChanged)));

    public bool AllowContextMenu
    {
        get => (bool)GetValue(AllowContextMenuProperty);
        set => SetValue(AllowContextMenuProperty, value);
    }
    private static void AllowContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is BrowserControl browser)
        {
            if (browser.ViewModel != null) browser.ViewModel.AllowContextMenu = (bool)e.NewValue;
        }
    }
    #endregion

    #region RequestHeaders
    /// <summary>
    /// Exposes the view model's header collection itself, not a copy, so items added here land in
    /// the view model.
    /// </summary>
    public IList RequestHeaders => ViewModel.RequestHeaders;
    #endregion

    #region Navigate Events

    /// <summary>
    /// Optional callback consulted when navigation starts. The constructor's wrapper reads this
    /// field on every call, so it may be set or replaced at any time.
    /// </summary>
    public Func<NavigationStartParameter, NavigationStartResult> NavigationStartHandler;
    public ICommand GoForwardCommand { get; set; }
    public ICommand GoBackCommand { get; set; }
    public ICommand GoHomeCommand { get; set; }
    public ICommand ReloadCommand { get; set; }
    public class NavigationStartParameter
    {
        public string Url;
        public bool IsRedirect;
    }
    /// <summary>
    /// Cancel and Continue share the values of Ignore and Start, so a handler may return either
    /// name.
    /// </summary>
    public enum NavigationStartResult
    {
        Ignore = 0,
        Start = 1,
        Cancel = Ignore,
        Continue = Start
    }
    #endregion

    public interface ICookie
    {
        string Name { get; }
        DateTime CreationTime { get; }
    }

    /// <summary>
    /// Each cookie and cache method awaits the matching view model call and returns its result.
    /// </summary>
    public async Task<ICookie[]> GetAllCookiesAsync()
    {
        return await ViewModel?.GetAllCookiesAsync();
    }

    public async Task<bool> DeleteCookieAsync(ICookie Cookie)
    {
        return await ViewModel?.DeleteCookieAsync(Cookie);
    }

    public async Task<bool> AddCookieAsync(ICookie Cookie)
    {
        return await ViewModel?.AddCookieAsync(Cookie);
    }

    public async Task ClearCacheAsync()
    {
        await ViewModel?.ClearCacheAsync();
    }

    public Task<string> GetResponseDataFromFormPostPage()
    {
        return ViewModel?.GetResponseDataFromFormPostPage();
    }
}

/// <summary>
/// A single header entry. Deriving from FrameworkContentElement gives it DataContext and binding
/// support, so Key and Value can be bound in markup.
/// </summary>
public class RequestHeader : FrameworkContentElement
{
    public string Key
    {
        get { return (string)GetValue(KeyProperty); }
        set { SetValue(KeyProperty, value); }
    }

    // Using a DependencyProperty as the backing store for Key.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty KeyProperty =
        DependencyProperty.Register(nameof(Key), typeof(string), typeof(RequestHeader), new PropertyMetadata(null, null));

    public string Value
    {
        get { return (string)GetValue(ValueProperty); }
        set { SetValue(ValueProperty, value); }
    }

    // Using a DependencyProperty as the backing store for Value.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register(nameof(Value), typeof(string), typeof(RequestHeader), new PropertyMetadata(null, null));
}

/// <summary>
/// The contract the control drives: the settable properties mirror its dependency properties, and
/// the commands and async calls are exposed through it unchanged.
/// </summary>
public interface IBrowserControlViewModel : INotifyPropertyChanged
{
    Uri Url { get; set; }
    Uri HomeUrl { get; set; }
    string Html { get; set; }
    bool AllowContextMenu { get; set; }
    FrameworkElement BrowserView { get; }
    HelperClasses.FrameworkContentElementCollection<RequestHeader> RequestHeaders { get; }
    /// <summary>
    /// Set by BrowserControl to its forwarding wrapper and cleared to null in Dispose.
    /// </summary>
    Func<BrowserControl.NavigationStartParameter, BrowserControl.NavigationStartResult> NavigationStartHandler { get; set; }
    Task<bool> DeleteCookieAsync(BrowserControl.ICookie Cookie);
    Task<bool> AddCookieAsync(BrowserControl.ICookie Cookie);
    Task<BrowserControl.ICookie[]> GetAllCookiesAsync();
    Task<string> GetResponseDataFromFormPostPage();
    Task ClearCacheAsync();
    ICommand ReloadCommand { get; }
    ICommand GoHomeCommand { get; }
    ICommand GoBackCommand { get; }
    ICommand GoForwardCommand { get; }
}
