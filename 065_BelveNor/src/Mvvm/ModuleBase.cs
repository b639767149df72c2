/*
 * Acts as both a WPF content element and a Prism module. When Prism calls OnInitialized, it stores
 * the container and resolves the settings service once for all modules. The module with the
 * highest priority so far pushes its title, icons and window size limits to the main window
 * manager. Every module merges its XAML resources into the application and hands its ribbon,
 * quick-access, application-menu and status-bar items to the manager. It also subscribes once to
 * the manager's Loaded event, which runs OnModulesLoaded and then queues OnModulesLoadedAsync as a
 * startup task with retry, ignore or close handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DevExpress.Xpf.Bars;
using Prism.Ioc;
using BelveNor.Enumerations;
using BelveNor.Services;
using BelveNor.Services.RibbonManager;

namespace BelveNor.Mvvm
{
    /// <summary>
    /// Children written directly inside the module element in XAML are collected in ItemList, which
    /// OnInitialized passes item by item to AddItemIfKnownType.
    /// </summary>
    [System.Windows.Markup.ContentProperty(nameof(ItemList))]
    public class ModuleBase : System.Windows.FrameworkContentElement, Prism.Modularity.IModule, System.ComponentModel.INotifyPropertyChanged
    {
        #region Registrierung von Einstellungen und Fenstern
        /// <summary>
        /// Static, so it is shared by every module. It is set by the first module whose container
        /// has ISettingsService registered. Until then, the setting getters return default and the
        /// setters do nothing.
        /// </summary>
        private static ISettingsService _Settings = null;
        /// <summary>
        /// Assigned at the start of OnInitialized. GetElement and AsyncLoaded dereference it, so
        /// they only work after initialization.
        /// </summary>
        private Prism.Ioc.IContainerProvider Container;
        /// <summary>
        /// Static set of the Source strings of merged dictionaries already walked, across all
        /// modules. A dictionary that several modules merge has its ribbon items registered only
        /// the first time.
        /// </summary>
        private static readonly HashSet<string> Dictionaries = new();

        #region Width / Height
        /// <summary>
        /// NaN means "not set": OnInitialized copies Width and Height to the manager only when they
        /// are not NaN.
        /// </summary>
        public static readonly System.Windows.DependencyProperty WidthProperty = System.Windows.DependencyProperty.Register("Width", typeof(double), typeof(ModuleBase), new System.Windows.FrameworkPropertyMetadata(double.NaN, System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure), new System.Windows.ValidateValueCallback(IsWidthHeightValid));
        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        [System.Windows.Localizability(System.Windows.LocalizationCategory.None, Readability = System.Windows.Readability.Unreadable)]
        public double Width { get { return (double)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }

        /// <summary>
        /// The default 0 is not NaN, so the winning module always pushes a MinWidth to the manager,
        /// which is 0 unless set in XAML.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MinWidthProperty = System.Windows.DependencyProperty.Register("MinWidth", typeof(double), typeof(ModuleBase), new System.Windows.FrameworkPropertyMetadata((double)0, System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure), new System.Windows.ValidateValueCallback(IsMinWidthHeightValid));
        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        [System.Windows.Localizability(System.Windows.LocalizationCategory.None, Readability = System.Windows.Readability.Unreadable)]
        public double MinWidth { get { return (double)GetValue(MinWidthProperty); } set { SetValue(MinWidthProperty, value); } }

        /// <summary>
        /// The default PositiveInfinity is not NaN either, so it always overwrites the manager's
        /// MaxWidth for the winning module.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MaxWidthProperty = System.Windows.DependencyProperty.Register("MaxWidth", typeof(double), typeof(ModuleBase), new System.Windows.FrameworkPropertyMetadata(double.PositiveInfinity, System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure), new System.Windows.ValidateValueCallback(IsMaxWidthHeightValid));
        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        [System.Windows.Localizability(System.Windows.LocalizationCategory.None, Readability = System.Windows.Readability.Unreadable)]
        public double MaxWidth { get { return (double)GetValue(MaxWidthProperty); } set { SetValue(MaxWidthProperty, value); } }

        public static readonly System.Windows.DependencyProperty HeightProperty = System.Windows.DependencyProperty.Register("Height", typeof(double), typeof(ModuleBase), new System.Windows.FrameworkPropertyMetadata(double.NaN, System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure), new System.Windows.ValidateValueCallback(IsWidthHeightValid));
        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        [System.Windows.Localizability(System.Windows.LocalizationCategory.None, Readability = System.Windows.Readability.Unreadable)]
        public double Height { get { return (double)GetValue(HeightProperty); } set { SetValue(HeightProperty, value); } }

        public static readonly System.Windows.DependencyProperty MinHeightProperty = System.Windows.DependencyProperty.Register("MinHeight", typeof(double), typeof(ModuleBase), new System.Windows.FrameworkPropertyMetadata((double)0, System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure), new System.Windows.ValidateValueCallback(IsMinWidthHeightValid));
        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        [System.Windows.Localizability(System.Windows.LocalizationCategory.None, Readability = System.Windows.Readability.Unreadable)]
        public double MinHeight { get { return (double)GetValue(MinHeightProperty); } set { SetValue(MinHeightProperty, value); } }

        public static readonly System.Windows.DependencyProperty MaxHeightProperty = System.Windows.DependencyProperty.Register("MaxHeight", typeof(double), typeof(ModuleBase), new System.Windows.FrameworkPropertyMetadata(double.PositiveInfinity, System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure), new System.Windows.ValidateValueCallback(IsMaxWidthHeightValid));
        [System.ComponentModel.TypeConverter(typeof(System.Windows.LengthConverter))]
        [System.Windows.Localizability(System.Windows.LocalizationCategory.None, Readability = System.Windows.Readability.Unreadable)]
        public double MaxHeight { get { return (double)GetValue(MaxHeightProperty); } set { SetValue(MaxHeightProperty, value); } }

        /// <summary>
        /// Accepts NaN or any finite value of at least 0. For example, NaN gives true, 10 gives
        /// true, -1 gives false, PositiveInfinity gives false, and a non-double gives false.
        /// </summary>
        private static bool IsWidthHeightValid(object value)
        {
            if (value is double)
            {
                double num = (double)value;
                if (!(double.IsNaN(num) || num >= (double)0 && !double.IsPositiveInfinity(num)))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike Width and Height, NaN is rejected here: only finite values of at least 0 pass, so
        /// 0 passes while NaN and PositiveInfinity fail.
        /// </summary>
        private static bool IsMinWidthHeightValid(object value)
        {
            if (value is double)
            {
                double num = (double)value;
                if (!double.IsNaN(num) && num >= (double)0)
                {
                    return !double.IsPositiveInfinity(num);
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Rejects NaN and negatives but accepts PositiveInfinity, which is the registered default.
        /// </summary>
        private static bool IsMaxWidthHeightValid(object value)
        {
            if (value is double)
            {
                double num = (double)value;
                if (!double.IsNaN(num))
                {
                    return num >= (double)0;
                }
                return false;
            }
            return false;
        }
        #endregion

        #endregion
        #region globale Einstellungen
        /// <summary>
        /// Defaults to the runtime type name. It is shown in the startup load texts.
        /// </summary>
        public virtual string Bezeichnung
        {
            get { return this.GetType().Name; }
        }

        /// <summary>
        /// Only set in OnInitialized. Log, AddItemIfKnownType and the status-bar code all go
        /// through it.
        /// </summary>
        public IMainWindowManager MainWindowManager
        {
            get; private set;
        }

        /// <summary>
        /// Compared with the manager's MainModulePriority with &lt;=, so on equal priority the
        /// module initialized later wins the main-window settings.
        /// </summary>
        public int ModulePriority { get; set; }

        /// <summary>
        /// Forwards to the manager's log, so it can only be read after OnInitialized has assigned
        /// MainWindowManager. The ?. at call sites only covers a manager that has no log.
        /// </summary>
        public ILogService Log
        {
            get { return MainWindowManager.Log; }
        }

        #region Auflösen von Schnittstellen über den Container des Moduls
        /// <summary>
        /// Fragt den gemeinsamen DI-Container nach einer Schnittstelle (und deren Implementierungsklasse) vom Typ T
        /// </summary>
        /// <typeparam name="T">Typ der Schnittstelle</typeparam>
        /// <returns>gefundene Instanz</returns>
        public T GetElement<T>()
        {
            // Resolves from the container stored by OnInitialized, so it can only be called after
            // that.
            return Container.Resolve<T>();
        }

        /// <summary>
        /// Fragt die benannten Dienste nach dem unter dem angegebenen Namen registrierten Dienst vom Typ T
        /// </summary>
        /// <typeparam name="T">Typ des Dienstes</typeparam>
        /// <returns>gefundene Instanz</returns>
        public T GetElement<T>(string Named)
        {
            // INamedServices is resolved from the container on every call, and the name is looked
            // up in that store, not in the container's own registrations.
            var Store = Container.Resolve<INamedServices>();
            return Store.GetService<T>(Named);
        }
        #endregion

        #region Einstellungsspeicher
        /// <summary>
        /// The scope is the runtime type name, so each derived module type gets its own keys.
        /// Without a settings service the result is default(T).
        /// </summary>
        public T GetModuleSetting<T>(string name)
        {
            if (_Settings == null)
                return default;
            return _Settings.GetSetting<T>(GetType().Name, name);
        }
        /// <summary>
        /// Does nothing when no module has found a settings service.
        /// </summary>
        public void SetModuleSetting<T>(string name, T Wert)
        {
            _Settings?.SetSetting(GetType().Name, name, Wert);
        }

        /// <summary>
        /// All modules share the "Common" scope, so a key written here is visible to every module.
        /// </summary>
        public static T GetGlobalSetting<T>(string Name)
        {
            if (_Settings == null)
                return default;
            return _Settings.GetSetting<T>("Common", Name);
        }
        /// <summary>
        /// Returns true whenever a settings service exists, whether or not the key is stored. False
        /// only means there is no service, and Value is then default.
        /// </summary>
        public static bool TryGetGlobalSetting<T>(string Name, out T Value)
        {
            if (_Settings != null)
            {
                Value = _Settings.GetSetting<T>("Common", Name);
                return true;
            }
            Value = default;
            return false;
        }
        public static void SetGlobalSetting<T>(string Name, T Wert)
        {
            _Settings?.SetSetting("Common", Name, Wert);
        }
        #endregion

        /// <summary>
        /// Wird aufgerufen nachdem die Mehrheit der Anwendung initialisiert wurde und wichtige Dienste registriert wurden
        /// Innerhalb dieser Methode initialisierte Dienste können überschrieben werden
        /// </summary>
        /// <param name="containerProvider">Zugriff auf den DI-Container</param>
        public virtual void OnInitialized(Prism.Ioc.IContainerProvider containerProvider)
        {
            // Stored first so that everything below, and overrides that call GetElement, can
            // resolve services.
            Container = containerProvider;
            // Only the first module that finds a registered ISettingsService fills the shared
            // field. Later modules keep that instance.
            if (_Settings == null && containerProvider.IsRegistered<ISettingsService>())
                _Settings = containerProvider.Resolve<ISettingsService>();
            MainWindowManager = containerProvider.Resolve<IMainWindowManager>();
            var isdark = MainWindowManager.IsDarkModeCalculated;
            // Raises PropertyChanged so bindings on MainWindowManager pick up the newly resolved
            // manager.
            Changed(nameof(MainWindowManager));
            MainWindowManager.ChangeLoadText("Modul " + Bezeichnung + " wird initialisiert...");
            // nur das am höchsten priorisierte Modul kann die Kopfdaten des Hauptfensters angeben
            if (MainWindowManager.MainModulePriority <= ModulePriority)
            {
                // Example: the manager holds 0 and this module has 5, so it takes over and stores
                // 5. A later module with 3 is skipped, and one with 5 takes over again.
                MainWindowManager.MainModulePriority = ModulePriority;
                // Name and title fall back to each other, and whitespace counts as unset. If only
                // ApplicationTitle is "X", both the name and the title become "X".
                if (!string.IsNullOrWhiteSpace(ApplicationName))
                    MainWindowManager.ApplicationName = ApplicationName;
                else if (!string.IsNullOrWhiteSpace(ApplicationTitle))
                    MainWindowManager.ApplicationName = ApplicationTitle;
                if (!string.IsNullOrWhiteSpace(ApplicationTitle))
                    MainWindowManager.ApplicationTitle = ApplicationTitle;
                else if (!string.IsNullOrWhiteSpace(ApplicationName))
                    MainWindowManager.ApplicationTitle = ApplicationName;
                // Icons are applied only when set, so a null leaves the manager's current icon in
                // place.
                if (ApplicationButtonLargeIcon is System.Windows.Media.ImageSource largeicon)
                    MainWindowManager.ApplicationButtonLargeIcon = largeicon;
                if (ApplicationButtonSmallIcon is System.Windows.Media.ImageSource smallicon)
                    MainWindowManager.ApplicationButtonSmallIcon = smallicon;
                // Always copied, even when left at its default true.
                MainWindowManager.UseLastSize = UseLastSize;
                // The NaN guards only skip Width and Height by default. The Min defaults (0) and
                // Max defaults (PositiveInfinity) always pass.
                if (!(double.IsNaN(Height)))
                    MainWindowManager.StdHeight = Height;
                if (!(double.IsNaN(Width)))
                    MainWindowManager.StdWidth = Width;
                if (!(double.IsNaN(MinHeight)))
                    MainWindowManager.MinHeight = MinHeight;
                if (!(double.IsNaN(MaxHeight)))
                    MainWindowManager.MaxHeight = MaxHeight;
                if (!(double.IsNaN(MinWidth)))
                    MainWindowManager.MinWidth = MinWidth;
                if (!(double.IsNaN(MaxWidth)))
                    MainWindowManager.MaxWidth = MaxWidth;
                // A template takes precedence: ApplicationButtonText is used only when no Office
                // 2007 template is given, and the tooltip only together with a template.
                if (ApplicationButtonOffice2007Icon is System.Windows.DataTemplate dataTemplate)
                {
                    MainWindowManager.ApplicationButtonOffice2007 = dataTemplate;
                    if (!string.IsNullOrWhiteSpace(ApplicationButtonOffice2007ToolTip))
                        MainWindowManager.ApplicationButtonOffice2007ToolTip = ApplicationButtonOffice2007ToolTip;
                }
                else if (!string.IsNullOrWhiteSpace(ApplicationButtonText))
                    MainWindowManager.ApplicationButtonText = ApplicationButtonText;
            }

            // verarbeitet die XAML-Resourcen des Moduls und übernimmt sie in die Hauptanwendung
            WalkThroughResources(Resources);
            // The module's own dictionary becomes part of the application's resources, so its
            // styles and templates resolve app-wide. Its ribbon entries were already registered by
            // the walk above.
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(Resources);

            // registriert evtl. vorhandene Views
            foreach (var Panel in Assembly.GetAssembly(GetType()).GetTypes()
                .Where(t => typeof(IPanelViewModel).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
                MainWindowManager.AttachPanel((IPanelViewModel)System.Activator.CreateInstance(Panel));

            // verarbeitet die evtl. angegebenen Ribbonstrukturen etc.
            foreach (var Res in RibbonResourceDictionaryAttribute.GetResourceDictionaries(this.GetType()))
            {
                // Each resource dictionary named by the module type's
                // RibbonResourceDictionaryAttribute is handed to the manager as a ribbon
                // definition, with this module as owner.
                MainWindowManager.AddRibbonItemsFromDefinition(Res, this);
            }
            // alles explizit in XAML angegebenen Ribbon-Elemente verarbeiten
            foreach (var item in ItemList)
                AddItemIfKnownType(item);

            // alle angegebenen Elemente der Statusbar hinzufügen
            foreach (var item in StatusBarLeftItems)
                MainWindowManager.AddStatusBarItem(item, StatusBarPosition.LeftSide, this);
            // Same as the left side, but docked right. Items keep their list order within each
            // side.
            foreach (var item in StatusBarRightItems)
                MainWindowManager.AddStatusBarItem(item, StatusBarPosition.RightSide, this);
            // The handler removes itself on first call, so each module runs its post-load step
            // once even if Loaded is raised again.
            MainWindowManager.Loaded += AsyncLoaded;
        }

        /// <summary>
        /// Runs after all modules are initialized. OnModulesLoaded runs synchronously on the
        /// raising thread. OnModulesLoadedAsync runs on the thread pool, and its task is added to
        /// e.AsyncLoadingTasks so the manager can wait for it.
        /// </summary>
        private void AsyncLoaded(object sender, BelveNor.Services.EventArgs.LoadedEventArgs e)
        {
            ((IMainWindowManager)sender).Loaded -= AsyncLoaded;
            // Resolved once, before the background task starts. If no IMsgService is registered,
            // Msg stays null and any failure is treated like Cancel further down.
            var Msg = Container.IsRegistered<IMsgService>() ? Container.Resolve<IMsgService>() : null;
            OnModulesLoaded();
            e.AsyncLoadingTasks.Add(Task.Run(
                async () =>
                {
                    bool run = true;
                    while (run)
                    {
                        // Set again on every attempt, so a retry shows the loading text again.
                        MainWindowManager.ChangeLoadText($"Modul { Bezeichnung } wird geladen...");
                        try
                        {
                            await OnModulesLoadedAsync();
                            // Only reached when OnModulesLoadedAsync completes without throwing.
                            // That is the only path that ends the loop without a dialog decision.
                            run = false;
                        }
                        catch (Exception ex)
                        {
                            // The manager's log may be null, in which case the error is only
                            // shown, not logged.
                            if (Log != null)
                                await Log.ErrorAsync($"Fehler beim Initiieren des Moduls (nachdem alle Module geladen wurden): {this.GetType().Name}", ex);
                            try
                            {
                                // The dialog defaults to Cancel. With no message service the ??
                                // also yields Cancel, so an unattended failure closes the
                                // application instead of retrying forever.
                                switch (Msg?.Show("Fehlermeldung", "Fehler beim Initiieren eines Moduls", $"Fehler im Modul: {this.GetType().Name}", MsgService.MsgButtons.RetryIgnoreCancel, MsgService.MsgIcon.ErrorMsg, MsgService.MsgResult.Cancel, ex) ?? MsgService.MsgResult.Cancel)
                                {
                                    // The loop runs on a thread-pool thread, so closing the main
                                    // window is marshalled to the dispatcher and awaited before
                                    // the loop ends.
                                    case MsgService.MsgResult.Cancel:
                                        run = false;
                                        await System.Windows.Application.Current.Dispatcher.BeginInvoke(() =>
                                        {
                                            System.Windows.Application.Current.MainWindow?.Close();
                                        });
                                        break;
                                    // Ignore stops retrying and leaves the application running
                                    // without this module's async initialization.
                                    case MsgService.MsgResult.Ignore:
                                        run = false;
                                        break;
                                    // Retry, or any other result, leaves run true, so the while
                                    // loop calls OnModulesLoadedAsync again.
                                    default:
                                        break;
                                }
                            }
                            catch (Exception sex)
                            {
                                // If even the error dialog throws, the failure is logged as fatal
                                // and the main window is closed without asking.
                                if (Log != null)
                                    await Log.FatalErrorAsync("Fehler beim Anzeigen der Fehlermeldung", sex);
                                run = false;
                                await System.Windows.Application.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    System.Windows.Application.Current.MainWindow?.Close();
                                });
                            }
                        }
                    }
                }
                ));
        }

        /// <summary>
        /// verarbeitet die evtl. angegebenen Ribbonstrukturen etc.
        /// </summary>
        /// <param name="dict">zu durchsuchendes ResourceDictionary</param>
        private void WalkThroughResources(System.Windows.ResourceDictionary dict)
        {

            // Inline dictionaries without a Source are always walked. A sourced one is walked only
            // the first time its OriginalString appears in any module. Example: modules A and B
            // both merge the same Source, so only A registers its items.
            foreach (System.Windows.ResourceDictionary dictionary in dict.MergedDictionaries)
            {
                if (dictionary.Source == null)
                    WalkThroughResources(dictionary);
                else if (!Dictionaries.Contains(dictionary.Source.OriginalString))
                {
                    Dictionaries.Add(dictionary.Source.OriginalString);
                    WalkThroughResources(dictionary);
                }
            }
            // Entries of this dictionary are handled after its merged dictionaries. Values of any
            // other type fall through AddItemIfKnownType unchanged.
            foreach (System.Collections.DictionaryEntry item in dict)
                AddItemIfKnownType(item.Value);
        }

        /// <summary>
        /// Handles ribbon categories, ribbon pages, bar items, application menu, quick access and
        /// toolbar entries. Any other type is silently ignored.
        /// </summary>
        private void AddItemIfKnownType(object entry)
        {
            // Goes through MainWindowManager directly, so this needs OnInitialized to have run.
            using var span = MainWindowManager.Log?.Tracer();
            // Pages are added to the ribbon category found by the category's name. The typed
            // foreach casts every entry of category.ItemList, so each one must be a RibbonPage.
            if (entry is RibbonCategory category)
            {
                var oc = MainWindowManager.Ribbon[category.Name];
                foreach (RibbonPage RP in category.ItemList)
                    MainWindowManager.AddRibbonPage(RP, this, oc);
            }
            else if (entry is BarItem barItem)
                MainWindowManager.RegisterBarItem(barItem, this);
            else if (entry is RibbonPage RibbonPage)
                MainWindowManager.AddRibbonPage(RibbonPage, this, MainWindowManager.Ribbon[RibbonCategory.DefaultCategory]);
            else if (entry is AppBackend AB)
            {
                // FrameworkElements get the module as DataContext so their bindings resolve
                // against its properties. Every item, element or not, is appended to the
                // application menu.
                foreach (var item in AB)
                {
                    if (item is System.Windows.FrameworkElement Element)
                        Element.DataContext = this;
                    MainWindowManager.ApplicationMenuItems.Add(item);
                }
            }
            else if (entry is QuickAccessBar QAB)
            {
                // Each quick-access item is registered with this module as its owner.
                foreach (var item in QAB)
                    MainWindowManager.AddQuickAccessItem(item, this);
            }
            else if (entry is ToolBarControl toolBar)
            {
                // a module's toolbar (EmawSimModule.xaml) joins the quick-access bar, its items bound to the module
                foreach (var item in toolBar.Items.OfType<IBarItem>())
                    MainWindowManager.AddQuickAccessItem(item, this);
            }
        }


        #region Modulinitialisierungsfunktionen
        /// <summary>
        /// Wird aufgerufen nachdem alle Module in die Anwendung geladen und mit <see cref="OnInitialized(IContainerProvider)"/> initialisiert wurden
        /// Hier können event. Abhängigkeiten zu anderen Modulen verarbeitet werden ( bsp. Erscheinungsbildmanagement )
        /// </summary>
        public virtual void OnModulesLoaded()
        {
        }
        /// <summary>
        /// Wird asynchron aufgerufen nachdem alle Module in die Anwendung geladen und mit <see cref="OnInitialized(IContainerProvider)"/> initialisiert wurden
        /// Hier können event. Abhängigkeiten zu anderen Modulen verarbeitet werden ( bsp. Erscheinungsbildmanagement )
        /// </summary>
        public virtual Task OnModulesLoadedAsync()
        {
            // The default only traces and completes at once. Overrides that throw trigger the
            // retry dialog in AsyncLoaded.
            using var span = Log?.Tracer();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Wird verwendet um typsichere Abhängigkeiten zwischen Modulen und den "Hostapplikation" zu registrieren.
        /// </summary>
        /// <param name="containerRegistry">Registrierung des DI-Containers</param>
        public virtual void RegisterTypes(Prism.Ioc.IContainerRegistry containerRegistry)
        {
        }
        #endregion

        #endregion

        #region Eigenschaftsklassen
        /// <summary>
        /// Enthält am Ende alle expliziten in XAML angegebenen Ribbon-Elemente
        /// </summary>
        public IList ItemList { get; } = new List<object>();

        /// <summary>
        /// enthält die BarItems für die linke Statusbar
        /// </summary>
        public List<IBarItem> StatusBarLeftItems { get; } = new List<IBarItem>();

        /// <summary>
        /// enthält die BarItems für die rechte Statusbar
        /// </summary>
        public List<IBarItem> StatusBarRightItems { get; } = new List<IBarItem>();

        /// <summary>
        /// Merkt sich Position und Größe des Fensters der letzten Anwendung (wird an den MainWindowManager übergeben)
        /// </summary>
        public bool UseLastSize { get; set; } = true;

        #region Titel und Icons im Hauptfenster: diese Properties werden beim Initialisieren vom Modul mit der höchsten Modulpriorität verwendet
        /// <summary>
        /// This property and those below it are read only in OnInitialized, and only when this
        /// module wins the priority comparison.
        /// </summary>
        public System.Windows.Media.ImageSource ApplicationButtonLargeIcon { get; set; }
        public System.Windows.Media.ImageSource ApplicationButtonSmallIcon { get; set; }
        public System.Windows.DataTemplate ApplicationButtonOffice2007Icon { get; set; }
        public string ApplicationButtonOffice2007ToolTip { get; set; }
        public string ApplicationButtonText { get; set; }
        public string ApplicationTitle { get; set; }
        public string ApplicationName { get; set; }
        public DevExpress.Xpf.Ribbon.RibbonStyle? RibbonStyle { get; set; }
        #endregion
        #endregion

        #region Event-Handler
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so a setter can call Changed()
        /// without arguments.
        /// </summary>
        protected void Changed([CallerMemberName] string propertyName = null)
        {
            using var span = Log?.Tracer(propertyName);
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
