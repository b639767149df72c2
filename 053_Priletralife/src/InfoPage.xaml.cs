/*
 * Loads one report's data for the open person, chosen by the page title, and prints it.
 * RefreshData passes the title as the load argument, and LoadDataAsync queries the database while
 * holding dbLock. LoadDataAsyncComplete stores the result in InfoDaten and calls PrintPage. Print
 * then reads the title again and builds the navigation-property tree for the matching document.
 * The "Speichern & schließen" menu item goes through SaveData, which here stores nothing and
 * reports success.
 */
using Raldero.Components.Dialogs;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Personen.Elemente;
using Priletra.life.Content.Personen.Medikation.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
namespace Priletra.life
{
    public partial class InfoPage : BasePage
    {
        public InfoPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns Alle whatever page name or flag is passed, so this page does not limit which
        /// responsibilities apply.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Alle;
        }
        /// <summary>
        /// Passes the fixed name "PersonenReha" to the static overload, which ignores it and
        /// returns Alle.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return get_Zuständigkeitart("PersonenReha", ChangeRights);
        }
        /// <summary>
        /// Static, so every InfoPage instance shares the same command object;
        /// PrintCommandCanExecute and PrintCommandExecuted decide its state and action.
        /// </summary>
        public static RoutedCommand PrintCommand = new RoutedCommand();
        /// <summary>
        /// Holds the loaded result until Print reads it: a MedDatMedikation array for
        /// "Medikationsblatt", otherwise whatever PersonViewModel.LoadInfoSheet returned. It stays
        /// null until a load completes without error or cancellation.
        /// </summary>
        object InfoDaten;
        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Speichern & schließen", Priletra.Navigator.BasePageCore.Icons.Save, false);
            AddMenuItem(new RoutedEventHandler(CancelActionMenu), "Abbrechen", Priletra.Navigator.BasePageCore.Icons.Cancel, false);
        }
        private void PrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Printing is always enabled, even before data has loaded, in which case InfoDaten is
            // still null.
            e.CanExecute = true;
        }
        private void PrintCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Makes the same call that LoadDataAsyncComplete makes after a successful load.
            PrintPage(false, false);
        }
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "Notfallinformationen werden abgerufen...";
            BusyIndicator.IsBusy = true;
            return true;
        }
        /// <summary>
        /// The data of the report the title names, for the open person: the medication sheet takes
        /// the person's medications that are not deleted, the emergency information and the
        /// personnel sheet the person with the data they print (PersonViewModel.LoadInfoSheet).
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            // Copies the id into a local so the query lambda uses a plain int value rather than
            // reading TnData.
            int PersonID = TnData.ID;
            // The lock is released when the using block ends, which also happens when a case
            // returns or the default case throws.
            using (dbLock.EnterScope())
            {
                switch ((string)Argument)
                {
                    case "Medikationsblatt":
                        // AsNoTracking keeps the rows out of the context's change tracking, and
                        // ToArray runs the query while the lock is still held. Rows come back
                        // ordered by VerordnetAm, oldest first.
                        return db.MedDatMedikation.AsNoTracking().Where(m => m.MedDatTeilnehmerID == PersonID && m.TechDaten.Geloescht == false)
                                 .OrderBy(m => m.VerordnetAm).ToArray();
                    case "Notfallinformationen":
                    // Both titles load the same data; only the navigation tree built in Print
                    // differs.
                    case "Personalbogen":
                        return PersonViewModel.LoadInfoSheet(db, PersonID);
                    default:
                        // RefreshData always passes the page title, so a title other than these
                        // three ends up here.
                        throw new ArgumentException("The mode " + Argument + " is not supported by the InfoPage-Class");
                }
            }
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Any choice other than Retry hides the indicator and the method returns true.
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.Abort | MsgButtons.Retry | MsgButtons.Ignore, MsgIcons.Exclamation, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                    default:
                        BusyIndicator.IsBusy = false;
                        return true;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else
            {
                // A cancelled load leaves the busy indicator showing and InfoDaten unchanged.
                if (!Canceled)
                {
                    BusyIndicator.IsBusy = false;
                    // InfoDaten must be set before PrintPage is called, because Print reads it.
                    InfoDaten = LoadedData;
                    IsLoading = false;
                    IsLoadedComplete = true;
                    PrintPage(false, false);
                }
            }
            return true;
        }
        /// <summary>
        /// The try block only shows and then hides the busy indicator and returns true, so the loop
        /// runs once.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                BusyIndicator.BusyContent = (object)Priletra.life.Resources.Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;
                    // Ignore returns true and Cancel returns false; Retry or any other result
                    // loops back and tries again.
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Exclamation, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        case MsgResult.Retry:
                        default:
                            continue;
                    }
                }
            }
        }
        public override void Print(bool Preview, bool Design)
        {
            Dictionary<string, object> Variables = new Dictionary<string, object>();
            // A title with no matching case prints nothing.
            switch (this.Title)
            {
                case "Notfallinformationen":
                    // Builds a tree of navigation properties rooted at "Notfallinformationen".
                    // Each Add returns the child node, so later Adds on that variable nest beneath
                    // it: Betreuer, BezugsPerson and BehandelndeÄrzte each get Name and Adresse.
                    EntityDataProvider.NavigationProperties SourceInfoData = new EntityDataProvider.NavigationProperties("Notfallinformationen");
                    EntityDataProvider.NavigationProperties BetreuerData = SourceInfoData.Add("Betreuer");
                    BetreuerData.Add("Name");
                    BetreuerData.Add("Adresse");
                    EntityDataProvider.NavigationProperties BezugspersonData = SourceInfoData.Add("BezugsPerson");
                    BezugspersonData.Add("Name");
                    BezugspersonData.Add("Adresse");
                    EntityDataProvider.NavigationProperties DoctorData = SourceInfoData.Add("BehandelndeÄrzte");
                    DoctorData.Add("Name");
                    DoctorData.Add("Adresse");
                    SourceInfoData.Add("Name");
                    Print(PrintDocument.Notfallinformationen01, InfoDaten, SourceInfoData, Variables, Preview, Design, false);
                    break;
                case "Personalbogen":
                    EntityDataProvider.NavigationProperties SourcePersonData = new EntityDataProvider.NavigationProperties("Personalbogen");
                    // The three branches under WirkungskreisZuständigkeit (Kontakt, Mitarbeiter
                    // and Institut) each add Name and Adresse. Each branch passes its own string
                    // argument ("Kontakt_", "Person_", "Institut_") so the branches are kept
                    // apart.
                    EntityDataProvider.NavigationProperties WZZData = SourcePersonData.Add("WirkungskreisZuständigkeit");
                    EntityDataProvider.NavigationProperties KontakteData = WZZData.Add("Kontakt");
                    KontakteData.Add("Firmenname", "", "Kontakt_", false);
                    KontakteData.Add("Adresse", "", "Kontakt_", false);
                    KontakteData.Add("Name", "", "Kontakt_", false);
                    // Unlike the other Adds, this call passes a second string, "Person", next to
                    // the property name "Mitarbeiter".
                    EntityDataProvider.NavigationProperties WZZPersonData = WZZData.Add("Mitarbeiter", "Person");
                    WZZPersonData.Add("Adresse", "", "Person_", false);
                    WZZPersonData.Add("Name", "", "Person_", false);
                    EntityDataProvider.NavigationProperties WZZInstitutsData = WZZData.Add("Institut");
                    WZZInstitutsData.Add("Adresse", "", "Institut_", false);
                    WZZInstitutsData.Add("Name", "", "Institut_", false);
                    EntityDataProvider.NavigationProperties AmtsgerichtData = SourcePersonData.Add("Amtsgericht");
                    AmtsgerichtData.Add("Adresse");
                    AmtsgerichtData.Add("Name");
                    AmtsgerichtData.Add("Firmenname");
                    EntityDataProvider.NavigationProperties WBData = SourcePersonData.Add("Wohnbereich");
                    EntityDataProvider.NavigationProperties EinrichtungData = WBData.Add("Einrichtung");
                    EinrichtungData.Add("Name");
                    EinrichtungData.Add("Firmenname");
                    SourcePersonData.Add("Anschrift");
                    SourcePersonData.Add("Kommunikation");
                    EntityDataProvider.NavigationProperties SorgerechtData = SourcePersonData.Add("Sorgerecht");
                    SorgerechtData.Add("Name");
                    SorgerechtData.Add("Adresse");
                    EntityDataProvider.NavigationProperties PersonBetreuerData = SourcePersonData.Add("Betreuer");
                    PersonBetreuerData.Add("Name");
                    PersonBetreuerData.Add("Adresse");
                    EntityDataProvider.NavigationProperties PersonBezugspersonData = SourcePersonData.Add("BezugsPerson");
                    PersonBezugspersonData.Add("Name");
                    PersonBezugspersonData.Add("Adresse");
                    EntityDataProvider.NavigationProperties KostenträgerData = SourcePersonData.Add("Kostenträger");
                    KostenträgerData.Add("Krankenkasse");
                    // The Add chains here nest Adresse under each cost bearer entry; Krankenkasse
                    // is added without children.
                    KostenträgerData.Add("Rentenanstalt").Add("Adresse");
                    KostenträgerData.Add("Werkstatt").Add("Adresse");
                    KostenträgerData.Add("Wohnheim").Add("Adresse");
                    SourcePersonData.Add("Behinderungen");
                    SourcePersonData.Add("Versorgungsamt").Add("Adresse");
                    SourcePersonData.Add("Name");
                    SourcePersonData.Add("Staatsangehörigkeiten").Add("Land");
                    Print(PrintDocument.Stammdaten03, InfoDaten, SourcePersonData, Variables, Preview, Design, false);
                    break;
                case "Medikationsblatt":
                    // The cast only works because LoadDataAsync returned a MedDatMedikation array
                    // for this same title. If the page is printed before any load, InfoDaten is
                    // null.
                    List<Priletra.life.Content.Personen.Medikation.Models.MedikamentPrintModel> Medis = Priletra.life.Content.Personen.Medikation.ViewModels.MedikationenViewModel.GetMedikationPrintModelsFromDbItems((IEnumerable<MedDatMedikation>)InfoDaten);
                    EntityDataProvider.NavigationProperties PrintProperties = Priletra.life.Content.Personen.Medikation.ViewModels.MedikationenViewModel.GetMedikationPrintNavigationParameter();
                    // This replaces the empty dictionary created above with the variables for the
                    // current person.
                    Variables = Priletra.life.Content.Personen.Medikation.ViewModels.MedikationenViewModel.GetMedikationPrintVariables(TnData.ID);
                    Print(PrintDocument.Medikation, Medis, PrintProperties, Variables, Preview, Design, false);
                    break;
            }
        }
        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            // Any argument passed in is discarded, so LoadDataAsync always receives the page title
            // and picks the report from it.
            Argument = this.Title;
            return base.RefreshData(Argument, ForceRefresh);
        }
    }
}
