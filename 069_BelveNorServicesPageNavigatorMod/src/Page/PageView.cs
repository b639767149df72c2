/*
 * Pairs a WPF content control with a page view model. The generic base builds a DataTemplate that
 * creates the view with the view model as its DataContext. When that DataContext arrives, the view
 * gives the model an action menu, registers itself as the model's View and passes on its header
 * tooltip. OpenedWith stores the page parameter, runs the change hooks only when the parameter
 * differs and then reloads. Loading hooks arrive untyped from the loading base and are cast to the
 * page's parameter type before reaching the typed overrides. The non-generic base holds the tab,
 * tooltip, action menu, activation hooks and close checks shared by all pages.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using BelveNor.Mvvm;
using BelveNor.Services.PageNavigatorModule.ActionMenu;

namespace BelveNor.Services.PageNavigatorModule.Page
{
   public class PageView: ContentControl, IDisposable
   {
      /// <summary>
      /// Entries declared on the view; they are wrapped into the model's ActionMenu each time a
      /// page view model becomes the DataContext.
      /// </summary>
      public List<ActionMenuItemBase> ActionMenu { get; } = [];

      private bool IsDisposed = false;

      public PageView()
      {
         DataContextChanged += OnCheckDataContextChanged;
      }
      /// <summary>
      /// Idempotent thanks to IsDisposed; it only detaches the DataContext handler, so later
      /// DataContext changes no longer reach the model.
      /// </summary>
      public void Dispose()
      {
         if (!IsDisposed)
         {
            IsDisposed = true;

            DataContextChanged -= OnCheckDataContextChanged;
         }
      }

      /// <summary>
      /// Changing this property pushes the new tooltip to the current view model straight away
      /// through OnHeaderToolTipChanged.
      /// </summary>
      public static readonly DependencyProperty HeaderToolTipProperty = DependencyProperty.Register(nameof(HeaderToolTip), typeof(FrameworkElement), typeof(PageView), new FrameworkPropertyMetadata(OnHeaderToolTipChanged));
      public FrameworkElement HeaderToolTip
      {
         get => (FrameworkElement)GetValue(HeaderToolTipProperty);
         set => SetValue(HeaderToolTipProperty, value);
      }
      private static void OnHeaderToolTipChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         ((PageView)d).OnHeaderToolTipChanged(d, e);
      }
      protected virtual void OnHeaderToolTipChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         // Tracing uses the current DataContext's log; when the DataContext is not a page view
         // model, no tracer is created.
         using var _ = (DataContext as PageViewModelBase)?.Log.Tracer(sender, e);
         SetViewModelToolTip(DataContext as PageViewModelBase, (FrameworkElement)e.NewValue);
      }
      /// <summary>
      /// Gives the tooltip the view model as its DataContext so bindings inside it resolve against
      /// the page. A null tooltip still overwrites vm.ToolTip and so clears it. A null model leaves
      /// everything untouched.
      /// </summary>
      private void SetViewModelToolTip(PageViewModelBase? vm, FrameworkElement? toolTip)
      {
         using var _ = (DataContext as PageViewModelBase)?.Log.Tracer(vm, toolTip);
         if (vm != null)
         {
            if (toolTip != null)
            {
               toolTip.DataContext = vm;
            }
            vm.ToolTip          = toolTip;
         }
      }
      private void OnCheckDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         using var _ = (DataContext as PageViewModelBase)?.Log.Tracer(sender, e);
         // Only a page view model triggers the wiring. Changing the DataContext to null or to
         // another type skips it and also skips OnDataContextChanged.
         if (e.NewValue is PageViewModelBase vm)
         {
            // The menu is set before SetView, so OnActionMenuReady runs while the model's View
            // still holds its previous value, which is null on first use.
            vm.ActionMenu  = new BelveNor.Services.PageNavigatorModule.ActionMenu.ActionMenu(ActionMenu, vm);
            vm.SetView(this);
            OnDataContextChanged(sender, e);
         }
      }
      protected virtual void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         using var _ = (DataContext as PageViewModelBase)?.Log.Tracer(sender, e);
         // Covers a tooltip set before the DataContext arrived, complementing
         // OnHeaderToolTipChanged, which covers a tooltip set afterwards.
         SetViewModelToolTip(e.NewValue as PageViewModelBase, HeaderToolTip);
      }
   }

   public abstract class PageViewModelBase<T, TParam> : PageViewModelBase
      where T : PageView
      where TParam : IPageParameter
   {
      public TParam PageParameter { get; private set; }
      public T View { get; internal set; }

      public override IPageParameter GetParameter() => PageParameter;

      /// <summary>
      /// Reads PageParameter, so Title, and ToString through it, need OpenedWith to have stored a
      /// parameter first.
      /// </summary>
      public override string Title => PageParameter.Titel;

      protected PageViewModelBase(BelveNor.Services.PageNavigatorModule.Tab.IPageTab Tab): base(Tab)
      {
         using var _ = Log.Tracer(Tab);
         // The template's factory creates a new T each time WPF instantiates it, with this model
         // already as its DataContext. That triggers the view's DataContextChanged wiring, which
         // links the view back through SetView.
         PageTemplate                  = new DataTemplate();
         FrameworkElementFactory fwef  = new FrameworkElementFactory(typeof(T));
         fwef.SetValue(FrameworkElement.DataContextProperty, this);
         PageTemplate.VisualTree       = fwef;
      }
      /// <summary>
      /// Disposing the view detaches its DataContext handler before the reference is dropped.
      /// </summary>
      protected override void Dispose()
      {
         PageParameter  = default(TParam);
         PageTemplate   = null;
         (View as IDisposable)?.Dispose();
         View           = default(T);
      }
      internal override void SetView(PageView view)
      {
         // A view of a PageView type other than T yields null here.
         View = view as T; 
      }
      public override async Task OpenedWith(IPageParameter parameter)
      {
         using var _ = Log.Tracer(parameter);
         TParam old  = PageParameter;
         // A parameter of another type throws InvalidCastException before anything else changes.
         PageParameter  = (TParam)parameter;
         // Equality relies on the parameter's Equals. Unless a type overrides it, a cloned
         // parameter counts as changed and triggers a reload. On the first open old is null, so
         // both hooks always run.
         if (old is null || !old.Equals(parameter))
         {
            await OnParameterChangedAsync(old, PageParameter);
            // The synchronous hook is queued on the application's UI dispatcher after the async
            // hook finishes, and the await waits until the dispatcher has run it.
            await System.Windows.Application.Current.Dispatcher.BeginInvoke( () => OnParameterChanged(old, PageParameter));
         }

         // Raised even when the parameter is unchanged, so bindings re-read Title on every open.
         RaisePropertyChanged(nameof(Title));
      }
      protected virtual Task OnParameterChangedAsync(TParam OldParameter, TParam NewParameter)
      {
         using var _ = Log.Tracer(OldParameter, NewParameter);
         return Task.CompletedTask;
      }
      protected virtual void OnParameterChanged(TParam OldParameter, TParam NewParameter)
      {
         using var _ = Log.Tracer(OldParameter, NewParameter);
         // The default reaction to a new parameter is a full reload with it.
         ForceReload();
      }
      public override void ForceReload()
      {
         using var _ = Log.Tracer();
         StartLoading(PageParameter);
      }
      private void StartLoading(TParam parameter)
      {
         using var _ = Log.Tracer(parameter);
         // Hands the typed parameter to the loading base, which later calls the untyped hooks
         // below with it.
         base.StartLoading(parameter);
      }
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected void StartLoading(object parameter)
      {
         // Lets the untyped call reach the typed overload; an argument that is not a TParam throws
         // InvalidCastException.
         StartLoading((TParam)parameter);
      }
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override async Task OnLoadStartingAsync(object parameter, CancellationToken CancellationToken) {                     await OnLoadStartingAsync((TParam)parameter, CancellationToken); }
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override        void OnLoadStarting(object parameter, CancellationToken CancellationToken) {                                OnLoadStarting((TParam)parameter, CancellationToken); }
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override async Task OnLoadingAsync(object parameter, CancellationToken CancellationToken) {                         await OnLoadingAsync((TParam)parameter, CancellationToken); }
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override        void OnLoading(object parameter, CancellationToken CancellationToken) {                                    OnLoading((TParam)parameter, CancellationToken); }
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override async Task OnLoadCompletedAsync(object parameter, CancellationToken CancellationToken) {                   await OnLoadCompletedAsync((TParam)parameter, CancellationToken); }
      [EditorBrowsable(EditorBrowsableState.Never)]
      protected override        void OnLoadCompleted(object parameter, CancellationToken CancellationToken) {                              OnLoadCompleted((TParam)parameter, CancellationToken); }

      protected virtual Task OnLoadStartingAsync(TParam parameter, CancellationToken CancellationToken) 
      {
         using var _ = Log.Tracer(parameter, CancellationToken); 
         return Task.CompletedTask;
      }
      protected virtual void OnLoadStarting(TParam parameter, CancellationToken CancellationToken) 
      {
         using var _ = Log.Tracer(parameter, CancellationToken); 
         /*Nicht überschrieben*/
      }
      protected virtual Task OnLoadingAsync(TParam parameter, CancellationToken CancellationToken) 
      {
         using var _ = Log.Tracer(parameter, CancellationToken); 
         return Task.CompletedTask;
      }
      protected virtual void OnLoading(TParam parameter, CancellationToken CancellationToken) 
      {       
         using var _ = Log.Tracer(parameter, CancellationToken); 
         /*Nicht überschrieben*/
      }
      protected virtual Task OnLoadCompletedAsync(TParam parameter, CancellationToken CancellationToken)
      {
         using var _ = Log.Tracer(parameter, CancellationToken); 
         return Task.CompletedTask;
      }
      protected virtual void OnLoadCompleted(TParam parameter, CancellationToken CancellationToken) 
      {
         using var _ = Log.Tracer(parameter, CancellationToken); 
         /*Nicht überschrieben*/
      }
   }

   public abstract class PageViewModelBase : BelveNor.Mvvm.LoadingViewModelBase
   {
      public abstract string Title { get; }
      public abstract IPageParameter GetParameter();
      public abstract Task OpenedWith(IPageParameter Parameter);
      internal abstract void SetView(PageView Parameter);
      public abstract void ForceReload();
      /// <summary>
      /// The tab is fixed at construction and never reassigned.
      /// </summary>
      protected PageViewModelBase(BelveNor.Services.PageNavigatorModule.Tab.IPageTab Tab) : base(false)
      {
         using var _ = Log.Tracer(Tab);
         this.Tab                = Tab;
      }
      public virtual object ToolTip
      {
         get => GetValue<object>();
         set => SetValue(value);
      }
      public BelveNor.Services.PageNavigatorModule.ActionMenu.ActionMenu ActionMenu
      {
         get => GetValue<BelveNor.Services.PageNavigatorModule.ActionMenu.ActionMenu>();
         // Only this assembly sets the menu; every assignment also calls OnActionMenuReady.
         internal set 
         { 
            SetValue(value);
            OnActionMenuReady();
         }
      }
      protected virtual void OnActionMenuReady()
      {
         using var _ = Log.Tracer();
      }
      public async Task ActivePageChanged(bool Active)
      {
         using var _ = Log.Tracer(Active);
         // In both directions the async hook is awaited before its synchronous partner runs.
         if (Active)
         {
            await OnGotActivePageAsync();
            OnGotActivePage();
         }
         else
         {
            await OnLostActivePageAsync();
            OnLostActivePage();
         }
      }
      protected virtual Task OnGotActivePageAsync()   { using var _ = Log.Tracer(); return Task.CompletedTask;}
      protected virtual void OnGotActivePage()        { using var _ = Log.Tracer();}
      protected virtual Task OnLostActivePageAsync()  { using var _ = Log.Tracer(); return Task.CompletedTask;}
      protected virtual void OnLostActivePage()       { using var _ = Log.Tracer();}

      /// <summary>
      /// The default allows any new parameter; the value passes through the tracer so it appears in
      /// the trace.
      /// </summary>
      public virtual Task<bool> CanChangeParameterAsync(IPageParameter parameter)
      {
         using var tracer = Log.Tracer(parameter);
         return Task.FromResult(tracer.SetResult(true));
      }
      public virtual bool CanChangeParameter(IPageParameter parameter)
      {
         using var tracer = Log.Tracer(parameter);
         return tracer.SetResult(true);
      }
      /// <summary>
      /// By default the page reports that it can be reloaded with any parameter.
      /// </summary>
      public virtual Task<ReloadResult.ResultValue> CanReloadWithParameterAsync(IPageParameter parameter)
      {
         using var tracer = Log.Tracer(parameter);
         return Task.FromResult(tracer.SetResult(ReloadResult.ResultValue.Reloaded));
      }
      public virtual ReloadResult.ResultValue CanReloadWithParameter(IPageParameter parameter)
      {
         using var tracer = Log.Tracer(parameter);
         return tracer.SetResult(ReloadResult.ResultValue.Reloaded);
      }
      public virtual async Task<Result<object, string>> PrepareCloseAsync(BelveNor.Services.PageNavigatorModule.Enumerations.CloseReason Reason)
      {
         using var Tracer = Log.Tracer(Reason);
         Tracer.SetResult("running Task");
         // PrepareClose runs on a thread-pool thread here, so overrides of it must not touch UI
         // objects when reached through this path.
         return await Task.Run(() => PrepareClose(Reason));
      }
      public virtual Result<object, string> PrepareClose(BelveNor.Services.PageNavigatorModule.Enumerations.CloseReason Reason)
      {
         using var tracer = Log.Tracer(Reason);
         // The default converts true into a Result, so the page agrees to close.
         return (Result<object, string>)tracer.SetResult(true); ;
      }
      public virtual Task PageClosedAsync() { using var _ = Log.Tracer(); return Task.CompletedTask; }
      public virtual        void PageClosed() { using var _ = Log.Tracer(); }

      public BelveNor.Services.PageNavigatorModule.Tab.IPageTab Tab { get; }
      public System.Windows.DataTemplate? PageTemplate { get; protected set; }

      public override string ToString() => this.GetType().Name + "[" + Title + "]";

   }

}
