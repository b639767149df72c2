/*
 * Hosts a sequence of wizard pages inside a ThemedWindow, tracks the active page and passes
 * page-change, cancel and finish notifications to both the pages and outside subscribers. The
 * constructor creates a NavigationController bound to this control. On the first Loaded event,
 * Initialize resolves the owner window and view model, initializes the controller, hands it to the
 * view model and copies wizard-level button defaults into pages that set none. The Can* and On*
 * members serve the routed commands, and the IsInteractionDisabled flag they share turns every
 * command off while OnFinish awaits its steps.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using DevExpress.Xpf.Core;

using Key = System.Windows.Input.Key;
using Keyboard = System.Windows.Input.Keyboard;
using ChildWindow = DevExpress.Xpf.Core.ThemedWindow;


namespace Raldero.Components.Wizard;

public class Wizard : ItemsControl
{
    #region Properties

    /// <summary>
    /// When true, Initialize accepts a DataContext that is not a WizardViewModelBase and creates a
    /// plain WizardViewModelBase instead of throwing.
    /// </summary>
    public static readonly DependencyProperty LegacyModeProperty = DependencyProperty
        .Register("LegacyMode", typeof(bool), typeof(Wizard), new PropertyMetadata(default(bool)));

    public bool LegacyMode { get => (bool)this.GetValue(LegacyModeProperty); set => this.SetValue(LegacyModeProperty, value); }

    #endregion Properties

    #region Events

    static Wizard()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(Wizard), new FrameworkPropertyMetadata(typeof(Wizard)));
    }

    /// <summary>
    /// The controller is created here rather than in Initialize, so the get-only
    /// NavigationController is set as soon as the control exists; Initialize later calls
    /// NavigationController.Initialize on this same instance.
    /// </summary>
    public Wizard()
    {
        Loaded += OnLoaded;
        this.NavigationController = new NavigationController(this);
    }

    public event SelectedPageChangingEventHandler SelectedPageChanging;

    /// <summary>
    /// The incoming page is notified first through RaiseSelecting, then the wizard's subscribers,
    /// both with the same args object; a null NewSelectedPage throws ArgumentNullException before
    /// anyone is notified.
    /// </summary>
    internal virtual void RaiseSelectedPageChanging(WizardSelectedPageChangeEventArgs e)
    {
        if (e.NewSelectedPage == null)
        {
            throw new ArgumentNullException("", "NextPage not found.");
        }

        e.NewSelectedPage.RaiseSelecting(e);

        this.SelectedPageChanging?.Invoke(this, e);
    }

    public event SelectedPageChangingEventHandler UnselectedPageChanging;

    /// <summary>
    /// A null OldSelectedPage skips only the page's own notification; the wizard-level subscribers
    /// are still raised.
    /// </summary>
    internal void RaiseUnselectedPageChanging(WizardSelectedPageChangeEventArgs e)
    {
        if (e.OldSelectedPage != null)
        {
            e.OldSelectedPage.RaiseUnselecting(e);
        }

        this.UnselectedPageChanging?.Invoke(this, e);
    }

    public event SelectedPageChangedEventHandler SelectedPageChanged;

    /// <summary>
    /// Expects a non-null NewSelectedPage, since it is dereferenced without a check; the page hears
    /// RaiseSelected before the wizard's subscribers.
    /// </summary>
    internal void RaiseSelectedPageChanged(WizardSelectedPageChangeEventArgs e)
    {
        e.NewSelectedPage.RaiseSelected(e);

        this.SelectedPageChanged?.Invoke(this, e);
    }

    public event UnselectedPageChangedEventHandler UnselectedPageChanged;

    internal void RaiseUnselectedPageChanged(WizardSelectedPageChangeEventArgs e)
    {
        if (e.OldSelectedPage != null)
        {
            e.OldSelectedPage.RaiseUnselected(e);
        }

        this.UnselectedPageChanged?.Invoke(this, e);
    }

    public event CancelEventHandler Cancel;

    /// <summary>
    /// Handlers get the same args that OnCancel inspects afterwards, so a handler that sets Cancel
    /// to true keeps the window open.
    /// </summary>
    protected void RaiseCancel(System.ComponentModel.CancelEventArgs e)
    {
        this.Cancel?.Invoke(this, e);
    }

    public event FinishEventHandler Finish;

    public event FinishAsyncEventHandler FinishAsync;

    /// <summary>
    /// All synchronous Finish handlers run before FinishAsync is awaited, and both see the same
    /// args, so either can stop the closing by setting Cancel.
    /// </summary>
    protected async Task RaiseFinish(System.ComponentModel.CancelEventArgs e)
    {
        this.Finish?.Invoke(this, e);

        if (FinishAsync != null)
        {
            await FinishAsync(this, e);
        }
    }

    public delegate void CancelEventHandler(object sender, System.ComponentModel.CancelEventArgs e);

    public delegate Task FinishAsyncEventHandler(object sender, System.ComponentModel.CancelEventArgs e);

    public delegate void FinishEventHandler(object sender, System.ComponentModel.CancelEventArgs e);

    public delegate void SelectedPageChangedEventHandler(object sender, WizardSelectedPageChangeEventArgs e);

    public delegate void SelectedPageChangingEventHandler(object sender, WizardSelectedPageChangeEventArgs e);

    public delegate void UnselectedPageChangedEventHandler(object sender, WizardSelectedPageChangeEventArgs e);

    public delegate void UnselectedPageChangingEventHandler(object sender, WizardSelectedPageChangeEventArgs e);

    #endregion Events

    #region ActivePage

    /// <summary>
    /// Outside code can only read this; ActivatePage is the one place that assigns it, after
    /// ensuring the page has a DataContext.
    /// </summary>
    public static readonly DependencyProperty ActivePageProperty = DependencyProperty.Register(nameof(ActivePage), typeof(WizardPageBase), typeof(Wizard), new PropertyMetadata(null));

    public WizardPageBase? ActivePage
    {
        get => (WizardPageBase)GetValue(ActivePageProperty);
        private set => SetValue(ActivePageProperty, value);
    }

    #endregion ActivePage

    #region OwnerWindow

    /// <summary>
    /// Initialize fills this automatically when the wizard's logical parent is a ThemedWindow;
    /// otherwise it must be assigned before the control loads, or Initialize throws.
    /// </summary>
    public static readonly DependencyProperty OwnerWindowProperty = DependencyProperty.Register(nameof(OwnerWindow), typeof(Object), typeof(Wizard), new PropertyMetadata(null));


    public ChildWindow OwnerWindow
    {
        get => (ChildWindow)GetValue(OwnerWindowProperty);
        set => SetValue(OwnerWindowProperty, value);
    }

    #endregion OwnerWindow

    #region PageTemplate

    public static readonly DependencyProperty PageTemplateProperty = DependencyProperty.Register(nameof(PageTemplate), typeof(DataTemplate), typeof(Wizard), new PropertyMetadata(null));

    public DataTemplate PageTemplate
    {
        get => (DataTemplate)GetValue(PageTemplateProperty);
        set => SetValue(PageTemplateProperty, value);
    }

    #endregion PageTemplate

    #region Pages

    /// <summary>
    /// Rebuilt from Items.SourceCollection on every read, keeping only WizardPageBase items in
    /// their order; items of other types are skipped, and editing the returned list does not change
    /// Items.
    /// </summary>
    public List<WizardPageBase> Pages => Items.SourceCollection.OfType<WizardPageBase>().ToList();

    #endregion Pages

    #region ViewModel

    /// <summary>
    /// Set by Initialize: either the DataContext when it derives from WizardViewModelBase or, in
    /// LegacyMode, a new WizardViewModelBase that is not put into DataContext; null until the
    /// control has loaded.
    /// </summary>
    public WizardViewModelBase? ViewModel
    {
        get; private set;
    }

    #endregion ViewModel

    #region NavigationController

    public NavigationController NavigationController { get; }

    #endregion NavigationController

    #region Commands

    /// <summary>
    /// Wizard-level fallbacks that ApplyDefaultValues copies into pages; by default Back, Cancel
    /// and Next are enabled and Finish is not.
    /// </summary>
    public static readonly DependencyProperty BackButtonEnabledProperty = DependencyProperty.Register(nameof(BackButtonEnabled), typeof(bool), typeof(Wizard), new PropertyMetadata(true));
    public static readonly DependencyProperty CancelButtonEnabledProperty = DependencyProperty.Register(nameof(CancelButtonEnabled), typeof(bool), typeof(Wizard), new PropertyMetadata(true));
    public static readonly DependencyProperty NextButtonEnabledProperty = DependencyProperty.Register(nameof(NextButtonEnabled), typeof(bool), typeof(Wizard), new PropertyMetadata(true));
    public static readonly DependencyProperty FinishButtonEnabledProperty = DependencyProperty.Register(nameof(FinishButtonEnabled), typeof(bool), typeof(Wizard), new PropertyMetadata(false));

    public static readonly DependencyProperty WindowTitleBaseTextProperty = DependencyProperty.Register(nameof(WindowTitleBaseText), typeof(string), typeof(Wizard), new PropertyMetadata("Assistent"));

    /// <summary>
    /// Default captions in German; in WPF content the underscore marks the access key, so _Weiter
    /// is reachable with Alt+W.
    /// </summary>
    public static readonly DependencyProperty BackButtonTextProperty = DependencyProperty.Register(nameof(BackButtonText), typeof(string), typeof(Wizard), new PropertyMetadata("_Zurück"));
    public static readonly DependencyProperty CancelButtonTextProperty = DependencyProperty.Register(nameof(CancelButtonText), typeof(string), typeof(Wizard), new PropertyMetadata("Abbre_chen"));
    public static readonly DependencyProperty NextButtonTextProperty = DependencyProperty.Register(nameof(NextButtonText), typeof(string), typeof(Wizard), new PropertyMetadata("_Weiter"));
    public static readonly DependencyProperty FinishButtonTextProperty = DependencyProperty.Register(nameof(FinishButtonText), typeof(string), typeof(Wizard), new PropertyMetadata("_Fertigstellen"));
    public static readonly DependencyProperty HelpButtonTextProperty = DependencyProperty.Register(nameof(HelpButtonText), typeof(string), typeof(Wizard), new PropertyMetadata("_Hilfe"));

    /// <summary>
    /// Help is hidden by default and, unlike the other buttons, has no enabled property here.
    /// </summary>
    public static readonly DependencyProperty BackButtonVisibleProperty = DependencyProperty.Register(nameof(BackButtonVisible), typeof(bool), typeof(Wizard), new PropertyMetadata(true));
    public static readonly DependencyProperty CancelButtonVisibleProperty = DependencyProperty.Register(nameof(CancelButtonVisible), typeof(bool), typeof(Wizard), new PropertyMetadata(true));
    public static readonly DependencyProperty NextButtonVisibleProperty = DependencyProperty.Register(nameof(NextButtonVisible), typeof(bool), typeof(Wizard), new PropertyMetadata(true));
    public static readonly DependencyProperty FinishButtonVisibleProperty = DependencyProperty.Register(nameof(FinishButtonVisible), typeof(bool), typeof(Wizard), new PropertyMetadata(true));
    public static readonly DependencyProperty HelpButtonVisibleProperty = DependencyProperty.Register(nameof(HelpButtonVisible), typeof(bool), typeof(Wizard), new PropertyMetadata(false));

    public bool BackButtonEnabled { get => (bool)GetValue(BackButtonEnabledProperty); set => SetValue(BackButtonEnabledProperty, value); }
    public bool CancelButtonEnabled { get => (bool)GetValue(CancelButtonEnabledProperty); set => SetValue(CancelButtonEnabledProperty, value); }
    public bool NextButtonEnabled { get => (bool)GetValue(NextButtonEnabledProperty); set => SetValue(NextButtonEnabledProperty, value); }
    public bool FinishButtonEnabled { get => (bool)GetValue(FinishButtonEnabledProperty); set => SetValue(FinishButtonEnabledProperty, value); }

    public string WindowTitleBaseText { get => (string)GetValue(WindowTitleBaseTextProperty); set => SetValue(WindowTitleBaseTextProperty, value); }

    public string BackButtonText { get => (string)GetValue(BackButtonTextProperty); set => SetValue(BackButtonTextProperty, value); }
    public string CancelButtonText { get => (string)GetValue(CancelButtonTextProperty); set => SetValue(CancelButtonTextProperty, value); }
    public string NextButtonText { get => (string)GetValue(NextButtonTextProperty); set => SetValue(NextButtonTextProperty, value); }
    public string FinishButtonText { get => (string)GetValue(FinishButtonTextProperty); set => SetValue(FinishButtonTextProperty, value); }
    public string HelpButtonText { get => (string)GetValue(HelpButtonTextProperty); set => SetValue(HelpButtonTextProperty, value); }

    public bool BackButtonVisible { get => (bool)GetValue(BackButtonVisibleProperty); set => SetValue(BackButtonVisibleProperty, value); }
    public bool CancelButtonVisible { get => (bool)GetValue(CancelButtonVisibleProperty); set => SetValue(CancelButtonVisibleProperty, value); }
    public bool NextButtonVisible { get => (bool)GetValue(NextButtonVisibleProperty); set => SetValue(NextButtonVisibleProperty, value); }
    public bool FinishButtonVisible { get => (bool)GetValue(FinishButtonVisibleProperty); set => SetValue(FinishButtonVisibleProperty, value); }
    public bool HelpButtonVisible { get => (bool)GetValue(HelpButtonVisibleProperty); set => SetValue(HelpButtonVisibleProperty, value); }

    #endregion Commands

    /// <summary>
    /// Unsubscribing first means Initialize runs only once, even though WPF raises Loaded again
    /// when the control is unloaded and attached again.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        Loaded -= OnLoaded;
        Initialize();
    }

    /// <summary>
    /// Set for the duration of OnFinish; while true, every Can* method reports false, which
    /// disables all wizard commands.
    /// </summary>
    private bool IsInteractionDisabled = false;

    #region Methods

    /// <summary>
    /// The order matters: the owner and view model are resolved and checked first, the controller
    /// is initialized before the view model receives it, and defaults are copied last. A missing
    /// owner window throws ArgumentNullException, and outside LegacyMode a DataContext of the wrong
    /// type throws InvalidOperationException.
    /// </summary>
    private void Initialize()
    {
        if (Parent is ChildWindow owner)
        {
            this.OwnerWindow = owner;
        }

        if (this.OwnerWindow == null)
        {
            throw new ArgumentNullException(nameof(OwnerWindow));
        }

        if (DataContext is not WizardViewModelBase vm)
        {
            if (LegacyMode)
            {
                vm = new WizardViewModelBase();
                this.ViewModel = vm;
            }
            else
            {
                throw new InvalidOperationException("Der Typ des ViewModels für den Wizard leitet nicht von WizardViewModelBase ab.");
            }
        }
        else
        {
            this.ViewModel = vm;
        }


        NavigationController.Initialize();
        this.ViewModel.NavigationController = NavigationController;

        ApplyDefaultValues();
    }

    private void ApplyDefaultValues()
    {
        // This runs only from Initialize, so pages added later and wizard properties changed
        // afterwards are not copied. Example: a page whose XAML sets NextButtonEnabled to false
        // keeps false, while a page that sets nothing gets the wizard's value, true by default.
        foreach (var page in this.Pages)
        {
            // For each page, check whether the control has a value set. If a value is unset (by user!), apply the Wizard-Element value.
            if (this.IsDpUnset(page, WizardPageBase.BackButtonVisibleProperty))
                page.BackButtonVisible = this.BackButtonVisible;
            if (this.IsDpUnset(page, WizardPageBase.BackButtonEnabledProperty))
                page.BackButtonEnabled = this.BackButtonEnabled;
            if (this.IsDpUnset(page, WizardPageBase.NextButtonVisibleProperty))
                page.NextButtonVisible = this.NextButtonVisible;
            if (this.IsDpUnset(page, WizardPageBase.NextButtonEnabledProperty))
                page.NextButtonEnabled = this.NextButtonEnabled;
            if (this.IsDpUnset(page, WizardPageBase.CancelButtonVisibleProperty))
                page.CancelButtonVisible = this.CancelButtonVisible;
            if (this.IsDpUnset(page, WizardPageBase.CancelButtonEnabledProperty))
                page.CancelButtonEnabled = this.CancelButtonEnabled;
            if (this.IsDpUnset(page, WizardPageBase.FinishButtonVisibleProperty))
                page.FinishButtonVisible = this.FinishButtonVisible;
            if (this.IsDpUnset(page, WizardPageBase.FinishButtonEnabledProperty))
                page.FinishButtonEnabled = this.FinishButtonEnabled;
            if (this.IsDpUnset(page, WizardPageBase.HelpButtonVisibleProperty))
                page.HelpButtonVisible = this.HelpButtonVisible;
        }
    }

    /// <summary>
    /// Returns true only when ReadLocalValue reports no local value and the value source is not a
    /// local expression. A property fed by a local expression such as a binding therefore counts as
    /// set and is not overwritten.
    /// </summary>
    public bool IsDpUnset(DependencyObject obj, DependencyProperty property)
    {
        var noLocalVal = (obj.ReadLocalValue(property) == DependencyProperty.UnsetValue);

        // In case of Bindings the Value is set via background thread and therefore, ReadLocalValue still returns UnsetValue.
        // See this discussion https://stackoverflow.com/questions/28664722/wpf-get-the-binding-target-value
        // Therefore, also check if a binding applies
        var valueSource = DependencyPropertyHelper.GetValueSource(obj, property);
        var noBinding = valueSource.BaseValueSource == BaseValueSource.Local
                         && valueSource.IsExpression;

        return noLocalVal && !noBinding;
    }

    /// <summary>
    /// The DataContext link is made before the assignment, so the page already has its data when
    /// anything reacting to ActivePage sees it.
    /// </summary>
    internal void ActivatePage(WizardPageBase page)
    {
        EnsurePageDataContext(page);
        ActivePage = page;
    }

    /// <summary>
    /// The page's DataContext is bound to the wizard's only when the page has neither a DataContext
    /// binding nor a value. Because it is a binding and not a copy, the page follows later changes
    /// of the wizard's DataContext; a page with its own context is left alone.
    /// </summary>
    private void EnsurePageDataContext(WizardPageBase page)
    {
        if (!BindingOperations.IsDataBound(page, WizardPageBase.DataContextProperty) &&
            (page.DataContext == null || page.DataContext == DependencyProperty.UnsetValue))
        {
            var binding = new System.Windows.Data.Binding(nameof(DataContext))
            {
                Source = this
            };

            BindingOperations.SetBinding(page, FrameworkElement.DataContextProperty, binding);
        }
    }

    /// <summary>
    /// Every Can* method returns false while IsInteractionDisabled is set. Back and Next defer to
    /// the controller, Cancel and Finish to the active page's enabled flags, and those two are
    /// false when there is no active page.
    /// </summary>
    public bool CanGoBack(object eParameter)
    {
        return IsInteractionDisabled ? false : this.NavigationController?.CanGoBack() ?? false;
    }

    public bool CanCancel(object eParameter)
    {
        return IsInteractionDisabled ? false : ActivePage?.CancelButtonEnabled ?? false;
    }

    public bool CanFinish(object eParameter)
    {
        return IsInteractionDisabled ? false : ActivePage?.FinishButtonEnabled ?? false;
    }

    /// <summary>
    /// True when any page's Name equals pageName exactly; Pages is rebuilt on each call.
    /// </summary>
    public bool CanGoToPage(string pageName)
    {
        return IsInteractionDisabled ? false : Pages.Any(x => x.Name == pageName);
    }

    public bool CanGoNext(object eParameter)
    {
        return IsInteractionDisabled ? false : this.NavigationController?.CanGoNext() ?? false;
    }

    /// <summary>
    /// Unless a handler cancelled, DialogResult becomes false, but only if nothing set it before,
    /// so an earlier result is never overwritten.
    /// </summary>
    internal void OnCancel(object parameter)
    {
        var cancelArgs = new System.ComponentModel.CancelEventArgs();
        RaiseCancel(cancelArgs);

        if (cancelArgs.Cancel == false)
        {
            if (OwnerWindow.DialogResult == null)
            {
                OwnerWindow.DialogResult = false;
            }
        }
    }

    /// <summary>
    /// As an async void method it cannot be awaited, so its caller returns at the first await. A
    /// false result from NavigationController.Finish re-enables interaction and stops before the
    /// Finish handlers run; an exception from it also re-enables interaction and is rethrown.
    /// DialogResult becomes true only when no handler cancelled and it is still unset.
    /// </summary>
    internal async void OnFinish(object parameter)
    {
        System.ComponentModel.CancelEventArgs cancelArgs = new();
        IsInteractionDisabled = true;

        try
        {
            if (this.NavigationController != null)
            {
                var result = await NavigationController.Finish();
                if (result == false)
                {
                    IsInteractionDisabled = false;
                    return;
                }
            }
        }
        catch
        {
            IsInteractionDisabled = false;
            throw;
        }

        await RaiseFinish(cancelArgs);

        IsInteractionDisabled = false;

        if (cancelArgs.Cancel == false)
        {
            if (OwnerWindow.DialogResult == null)
            {
                OwnerWindow.DialogResult = true;
            }
        }
    }

    #endregion Methods
}
