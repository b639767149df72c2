namespace Priletra.life.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Priletra.life.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Application_SetStandardWorkspace_Arbeitsbereich {
            get {
                return ResourceManager.GetString("Application_SetStandardWorkspace_Arbeitsbereich", resourceCulture);
            }
        }
        
        public static string Application_SetStandardWorkspace_Fehler_beim_Erstellen_des_Arbeitsbereiches {
            get {
                return ResourceManager.GetString("Application_SetStandardWorkspace_Fehler_beim_Erstellen_des_Arbeitsbereiches", resourceCulture);
            }
        }
        
        public static string Application_SetStandardWorkspace_Text_Arbeitsbereich_konnte_nicht_erstellt_werden {
            get {
                return ResourceManager.GetString("Application_SetStandardWorkspace_Text_Arbeitsbereich_konnte_nicht_erstellt_werden", resourceCulture);
            }
        }
        
        public static string BusySaveData {
            get {
                return ResourceManager.GetString("BusySaveData", resourceCulture);
            }
        }
        
        public static string ButtonTextCancelAndDiscard {
            get {
                return ResourceManager.GetString("ButtonTextCancelAndDiscard", resourceCulture);
            }
        }
        
        public static string ButtonTextSaveAndClose {
            get {
                return ResourceManager.GetString("ButtonTextSaveAndClose", resourceCulture);
            }
        }
        
        public static string DieserAuftragWurdeArchiviert {
            get {
                return ResourceManager.GetString("DieserAuftragWurdeArchiviert", resourceCulture);
            }
        }
        
        public static string EmawSchnittstelle {
            get {
                return ResourceManager.GetString("EmawSchnittstelle", resourceCulture);
            }
        }
        
        public static string MainWindow_AfterLoadInitialization_Ersteinrichtung {
            get {
                return ResourceManager.GetString("MainWindow_AfterLoadInitialization_Ersteinrichtung", resourceCulture);
            }
        }
        
        public static string MainWindow_OnlineFileUndoCommandExecuted_Dokumentverwaltung {
            get {
                return ResourceManager.GetString("MainWindow_OnlineFileUndoCommandExecuted_Dokumentverwaltung", resourceCulture);
            }
        }
        
        public static string NachrichtErfolgreichErstellt {
            get {
                return ResourceManager.GetString("NachrichtErfolgreichErstellt", resourceCulture);
            }
        }
        
        public static string NachrichtErfolgreichErstelltDetails {
            get {
                return ResourceManager.GetString("NachrichtErfolgreichErstelltDetails", resourceCulture);
            }
        }
        
        public static string Names_SeitenKonfigurator {
            get {
                return ResourceManager.GetString("Names_SeitenKonfigurator", resourceCulture);
            }
        }
        
        public static string SaveErrorMessageDialogTilte {
            get {
                return ResourceManager.GetString("SaveErrorMessageDialogTilte", resourceCulture);
            }
        }
        
        public static string SaveErrorMessageIgnoreCancel {
            get {
                return ResourceManager.GetString("SaveErrorMessageIgnoreCancel", resourceCulture);
            }
        }
        
        public static string SaveErrorMessageIgnoreCancelRetry {
            get {
                return ResourceManager.GetString("SaveErrorMessageIgnoreCancelRetry", resourceCulture);
            }
        }
        
        public static string SaveErrorMessageTitle {
            get {
                return ResourceManager.GetString("SaveErrorMessageTitle", resourceCulture);
            }
        }
        
        public static string TextFehlerLaden {
            get {
                return ResourceManager.GetString("TextFehlerLaden", resourceCulture);
            }
        }
        
        public static string TitleAnwesenheitslistPage {
            get {
                return ResourceManager.GetString("TitleAnwesenheitslistPage", resourceCulture);
            }
        }
        
        public static string TitleKurseUnterrichteÜbersichtPage {
            get {
                return ResourceManager.GetString("TitleKurseUnterrichteÜbersichtPage", resourceCulture);
            }
        }
        
        public static string TitleLehrplänePage {
            get {
                return ResourceManager.GetString("TitleLehrplänePage", resourceCulture);
            }
        }
        
        public static string TitleZeiterfassungPage {
            get {
                return ResourceManager.GetString("TitleZeiterfassungPage", resourceCulture);
            }
        }
        
        public static string TopDruckenNichtMöglich {
            get {
                return ResourceManager.GetString("TopDruckenNichtMöglich", resourceCulture);
            }
        }
        
        public static string TopError {
            get {
                return ResourceManager.GetString("TopError", resourceCulture);
            }
        }
        
        public static string TopFehlerLaden {
            get {
                return ResourceManager.GetString("TopFehlerLaden", resourceCulture);
            }
        }
        
        public static string TopNavigation {
            get {
                return ResourceManager.GetString("TopNavigation", resourceCulture);
            }
        }
        
        public static string TopNavigationAbbruch {
            get {
                return ResourceManager.GetString("TopNavigationAbbruch", resourceCulture);
            }
        }
        
        
        public static string FehlerbeiSpeichernTopic {
            get {
                return ResourceManager.GetString("FehlerbeiSpeichernTopic", resourceCulture);
            }
        }
        
        
        
        
        
        
        
        
    }
}
