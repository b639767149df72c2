using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.WindowsUI.Navigation;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using Raldero.Infrastructure.Logging;
using Raldero.Infrastructure.Messages;

namespace Raldero.Infrastructure.BaseClasses
{
    /// <summary>
    /// Views built on this class load data through messenger messages when they become active or
    /// are navigated to. They save through their DataContext when a save message passes SaveFilter.
    /// </summary>
    [ContentProperty("Content")]
    [Obsolete("NICHT VERWENDEN! Ist nicht fertig!")]
    public abstract class ViewBase : System.Windows.Controls.ContentControl,
        INavigationAware
    {
        // Felder
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility", typeof (ScrollBarVisibility), typeof (ViewBase), new PropertyMetadata((object) ScrollBarVisibility.Auto, new PropertyChangedCallback (OnVerticalScrollBarVisibilityChanged)));
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ViewBase), new PropertyMetadata((object)ScrollBarVisibility.Auto, new PropertyChangedCallback (OnHorizontalScrollBarVisibilityChanged)));
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof (string), typeof (ViewBase), new PropertyMetadata(null, new PropertyChangedCallback (OnCaptionChanged)));
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(ViewBase), new PropertyMetadata((object)false, new PropertyChangedCallback (OnIsActivChanged)));
        private static bool IsRedirecting;

        public readonly ILoggerFacade Logger;
        internal bool _KeepAlive;
        internal bool SuppressSaveData;
        public bool CreateNewDocumentGroup;


        /// <summary>
        /// This is set only after a view model has received LoadData. With AutoReload off, later
        /// loads must be self or initial requests.
        /// </summary>
        private bool InitialDataLoaded;

        protected IMessenger DefaultMessenger => Messenger.Default;





        public static bool PreventSaveData { get; set; } = false; //Wird für MessageBoxen benutzt, weil MessageBoxen ggf. auch in an anderer Stelle als ViewModelBase ausgeführt werden können (static keyword!)

        static ViewBase()
        {
            // Derived views use the ViewBase style unless they override the default style key
            // themselves.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (ViewBase), new FrameworkPropertyMetadata(typeof (ViewBase)));
            // Arrow and Tab focus navigation wraps around inside the view instead of leaving it.
            KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof (ViewBase), new FrameworkPropertyMetadata((object) KeyboardNavigationMode.Cycle));
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof (ViewBase), new FrameworkPropertyMetadata((object) KeyboardNavigationMode.Cycle));
        }

        public ViewBase()
        {
            // Registering on every DataContext change means a replaced view model also learns
            // about this view.
            DataContextChanged += ViewDataContextChanged;

            SetTheme(ViewNames.ActualThemeName);

            //Logger initialisieren
            if (!DesignerProperties.GetIsInDesignMode(this))
                Logger = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILoggerFacade>();

            //Message-Events registrieren
            DefaultMessenger.Register<LoadEventMessage>(this, LoadEventRequested);
            DefaultMessenger.Register<SaveEventMessage>(this, SaveEventRequested);
            // Every string sent on the default messenger is treated as a theme name.
            DefaultMessenger.Register<string>(this, SetTheme);

            // With no override, KeepAlive follows _KeepAlive.
            KeepAliveOverride = null;
        }

        private void ViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // ViewModel is null when DataContext is not a ViewModelBase, and then nothing is
            // registered.
            ViewModel?.RegisterView(this);
        }

        ~ViewBase()
        {
            //Message-Event freigeben
            DefaultMessenger.Unregister<LoadEventMessage>(this, LoadEventRequested);
            DefaultMessenger.Unregister<SaveEventMessage>(this, SaveEventRequested);
            DefaultMessenger.Unregister<string>(this, SetTheme);
        }

        private void SetTheme(string NewThemeName)
        {
            ThemeManager.SetThemeName(this, NewThemeName);
        }

        #region Properties

        /*
        Scrollleisten aus- oder einblenden
        */
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility) GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        private static void OnVerticalScrollBarVisibilityChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            //Do nothing
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return (ScrollBarVisibility) GetValue(HorizontalScrollBarVisibilityProperty); }
            set { SetValue(HorizontalScrollBarVisibilityProperty, value); }
        }

        private static void OnHorizontalScrollBarVisibilityChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            //Do nothing
        }



        /*
        Der Caption wird z.B. als Seitentitel oder Reiterbezeichnung angezeigt
        */
        public string Caption
        {
            get { return (string) GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /*
        Es gibt ein Event, das auftritt, sobald sich der Captiontext geändert hat
        */
        public event CaptionChangedEventHandler CaptionChanged;
        public delegate void CaptionChangedEventHandler(object sender, DependencyPropertyChangedEventArgs e);

        /// <summary>
        /// Raises the instance event and passes the view itself as sender.
        /// </summary>
        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((ViewBase) d).CaptionChanged?.Invoke(d, e);



        /*
        Die aktuell angezeigte Seite soll hier = true sein, alle übrigen false.
        (Sinn und Zweck im Moment noch unklar, abhängig vom Navigationsmodell)
        */
        public event EventHandler IsActiveChanged;

        private static void OnIsActivChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var Sender = (ViewBase) sender;

            // Only a change to true sends a load. Because the message is a self request,
            // LoadFilter lets only this view act on it.
            if (Sender.IsActive)
                Sender.DefaultMessenger.Send(new LoadEventMessage(Sender, LoadReasons.IsSelfRequest));
        }

        public bool IsActive
        {
            get => (bool) GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }



        /*
        Ist KeepAliveOverride gesetzt, überschreibt es _KeepAlive
        */
        public bool KeepAlive
        {
            // For example, an override of true with _KeepAlive false gives true. A null override
            // falls back to _KeepAlive.
            get => KeepAliveOverride == null ? _KeepAlive : KeepAliveOverride.Value;
        }


        public bool? KeepAliveOverride { get; set; }

        /*
        Wird bei NavigatedFrom ausgelöst
        */
        public event NavigatedFromEventHandler NavigatedFrom;
        public delegate void NavigatedFromEventHandler(object sender, EventArgs e);



        /*
        Das Neu laden der View ist per Default deaktiviert.
        Die View wird mit 'true' im XAML überschrieben, wenn die View nach jedem Öffnen neu geladen werden soll.
        */
        public bool AutoReload
        {
            get => (bool) GetValue(AutoReloadProperty);
            set => SetValue(AutoReloadProperty, value);
        }
        public static readonly DependencyProperty AutoReloadProperty = DependencyProperty.Register("AutoReload", typeof(bool), typeof(ViewBase), new PropertyMetadata(false));

        #endregion



        #region Events

        /*
        Filter für LoadData
        */
        private bool LoadFilter(LoadEventMessage Data)
        {
            //Wenn AutoReload == false ist, wird Data nach dem ersten Laden nicht neu geladen
            if (AutoReload == false && InitialDataLoaded
                                    && Data.PublishReason != LoadReasons.IsSelfRequest
                                    && Data.PublishReason != LoadReasons.IsInitialRequest
            ) {
                Logger.Log(ToString() + ": Load data aborted (Autoreload==false or InitialDataLoaded)", Categories.Debug, Priorities.Low);
                return false;
            }

            //Nur reagieren, wenn es eine Self-Request war oder die LoadReason es erfordert
            if ((Data.PublishReason == LoadReasons.IsSelfRequest && Data.Publisher == this) || 
                (Data.PublishReason == LoadReasons.IsInitialRequest))
            {
                // With a null DataContext, or one that is not a DataViewModelBase, nothing loads.
                bool retVal = (DataContext as DataViewModelBase)?.LoadDataRequested(Data) ?? false;

                Logger.Log(ToString() + ": LoadDataRequested returns " + retVal.ToString(), Categories.Debug, Priorities.Low);

                //Neu laden zulassen, wenn das ViewModel es erlaubt
                return retVal;
            }

            // This is reached by requests that are neither self nor initial, and by self requests
            // sent by another view.
            Logger.Log(ToString() + ": Load data aborted (LoadFilter returns false)", Categories.Debug, Priorities.Low);
            return false;
        }

        /// <summary>
        /// This sends the same message as activation. It passes LoadFilter for this view even after
        /// the first load, whatever AutoReload says.
        /// </summary>
        public void UpdateData()
        {
            DefaultMessenger.Send(new LoadEventMessage(this, LoadReasons.IsSelfRequest));
        }

        private void LoadEventRequested(LoadEventMessage Data)
        {
            //Wenn es ein 'Load-Kommando' gab...
            if (LoadFilter(Data))
            {
                //...gib das Kommando an das ViewModel weiter
                var viewModel = (DataViewModelBase) DataContext;
                // Without a view model, InitialDataLoaded stays false, so the next request still
                // counts as the first load.
                if (viewModel != null)
                {
                    viewModel.LoadData(Data);
                    InitialDataLoaded = true;
                }
            }
        }



        /*
        Filter für SaveData
        */
        private bool SaveFilter(SaveEventMessage Data)
        {
            //Wenn die SavedData-Methoden der Childs aus Sicherheitsgründen über die statische PreventSaveData geblockt sind, geht es hier direkt raus
            if (PreventSaveData)
            {
                // The flag is static, so it blocks saving in every view at once.
                Logger.Log("SaveFilter prevents save data, because global PreventSaveData == true", Categories.Info, Priorities.Medium);

                return false; 
            }

            // Requests that are not self requests reach every view, while self requests reach only
            // their publisher. In both cases only an active view without SuppressSaveData asks the
            // view model.
            if (Data.PublishReason != SaveReasons.IsSelfRequest || Data.Publisher == this)
                if (IsActive && !SuppressSaveData)
                    //Speichern zulassen, wenn das ViewModel es erlaubt
                    return (DataContext as DataViewModelBase)?.SaveDataRequested(Data) ?? false;

            // Only the suppression case is logged. Inactive views and self requests from other
            // views return false silently.
            if (SuppressSaveData)
            {
                string Reason = "SupressSaveData was true (e.g. closing page)";
                Logger.Log($"SaveFilter active because: {Reason}", Categories.Info, Priorities.Medium);
            }


            //ansonsten nirgens speichern
            return false;
        }

        private void SaveEventRequested(SaveEventMessage Data)
        {
            if (SaveFilter(Data))
            {
                //Edits, die noch im Editiermodus sind, übermitteln ihren Wert an die View, bevor sie abgespeichert wird
                Dispatcher.Invoke(() =>
                {
                    // Dispatcher.Invoke runs this on the UI thread and waits, so the focused
                    // editor's value is already in the source when SaveData is called below.
                    if (Keyboard.FocusedElement is DependencyObject)
                    {
                        // The focused element may be an inner part of an editor. GetOwnerEdit maps
                        // it to the owning BaseEdit.
                        BaseEdit ActualEdit = BaseEdit.GetOwnerEdit(Keyboard.FocusedElement as DependencyObject);
                        if (ActualEdit != null)
                            BindingOperations.GetBindingExpression(ActualEdit, BaseEdit.EditValueProperty)
                                ?.UpdateSource();
                    }
                });

                //...gib einen expliziten Save-Befehl an das ViewModel weiter
                ((DataViewModelBase) DataContext)?.SaveData(Data);
            }
        }



        /*
        Wird bei Tasks verwendet, die nach Ende der Bearbeitung die View schließen sollen.
        Im Parameter kann bestimmt werden, ob beim Close ein SaveDate-Event gefeuert werden soll.

        Gibt false zurück, wenn der SaveVorgang abgebrochen wurde.
        */
        public bool Close(bool SuppressSaveData = false)
        {
            // The parameter hides the field of the same name. Passing true skips the save but
            // leaves the field unchanged.
            if (SuppressSaveData == false)
            {
                //Erstelle eine explizite SaveRequest
                var SaveReq = new SaveEventMessage(this, SaveReasons.IsSelfRequest);
                // This is called directly instead of sent through the messenger, so no other view
                // receives this request. The view must still be active for the save to run.
                SaveEventRequested(SaveReq);

                // Failed is read after the synchronous handling above. A save that the filter
                // rejected leaves the message as it was created.
                if (SaveReq.Failed)
                    return false; //Die View wird nicht geschlossen, wenn der Save fehlgeschlagen ist
            }

            CloseView();
            return true;
        }

        private void CloseView()
        {
        }

        #endregion



        public override string ToString()
        {
            // For example, caption Orders on type App.OrdersView gives "Orders (App.OrdersView)".
            // Identifier and the log lines use this text.
            return Caption + " (" + GetType() + ")";
        }



        #region DevExpress.Xpf.WindowsUI.Navigation.INavigationAware

        void INavigationAware.NavigatedTo(NavigationEventArgs e)
        {
            Logger.Log("Navigiert zu " + ToString(), Categories.Info, Priorities.Low);

            // The navigation parameter travels with the load message. As a self request, it is
            // handled only by this view.
            DefaultMessenger.Send(new LoadEventMessage(this, LoadReasons.IsSelfRequest, e.Parameter));
        }

        void INavigationAware.NavigatingFrom(NavigatingEventArgs e)
        {
        }

        void INavigationAware.NavigatedFrom(NavigationEventArgs e)
        {
            // Leaving a view sends no save message. It only logs and raises NavigatedFrom.
            Logger.Log("Navigiert weg von " + ToString() + " | KeepAlive=" + KeepAlive, Categories.Info, Priorities.Low);

            NavigatedFrom?.Invoke(this, new EventArgs());
        }
        #endregion




        /// <summary>
        /// This changes whenever Caption changes.
        /// </summary>
        public string Identifier => ToString();

        public ViewModelBase ViewModel => this.DataContext as ViewModelBase;


    }
}
