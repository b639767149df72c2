/*
 * Drives the school-and-career page for the active participant: a hamburger menu with three views,
 * commands that add school or job entries, the EMAW send flow, print data and per-view
 * permissions. Initialize must be called with the participation record before the page is used; it
 * creates missing Schuldaten and Berufsdaten rows, builds the menu once, and then selects or
 * reloads a view. The add and send commands act only on the current view model, which they fetch
 * with GetCurrentViewModel. SendEmaw checks rights and the order type before it switches to the
 * career view that does the sending. The printing members build an object graph and a variable
 * dictionary for report templates, each on its own short-lived data context.
 */
using DevExpress.Xpf.Scheduling.Common;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Collections;
using Raldero.Types.Enums;
using Priletra.life.Content.Personen.SchuleBeruf.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.Security;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    /// <summary>
    /// Besides the menu base class, the PRINTING region supplies the ISupportPrinting members, so
    /// the print pipeline reads its document, data and variables from this view model.
    /// </summary>
    public class SchuleBerufPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportPrinting
    {
        #region Properties

        /// <summary>
        /// Set by Initialize. The send command reads it both to decide whether it can run and as
        /// the record it passes on to SendEmaw.
        /// </summary>
        public Teilnahmeverlauf TnVerlauf { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Both commands get CanExecute predicates, so the UI enables adding only when the matching
        /// view is shown, and sending only when EMAW is active for the current record.
        /// </summary>
        public SchuleBerufPageViewModel() : base()
        {
            // The string parameter selects the action; ActionCommandExecuted handles "Schule_ADD"
            // and "Beruf_ADD" and ignores any other value.
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            // The parameter names the EMAW message type and is passed unchanged to SendEmaw.
            SendCommand = new RelayCommand<emawUi.EmawSendTypes>(SendCommandExecuted, SendCommandCanExecute);
        }

        #endregion Constructors

        #region ActionCommand

        public RelayCommand<string> ActionCommand { get; set; }

        #endregion ActionCommand

        #region SendCommand

        public RelayCommand<emawUi.EmawSendTypes> SendCommand { get; set; }

        #endregion SendCommand

        /// <summary>
        /// Entry point the page calls each time it shows a participation record. The data rows are
        /// ensured before any view loads, so the views always find one Schuldaten and one
        /// Berufsdaten row for the active participant.
        /// </summary>
        internal void Initialize(Teilnahmeverlauf TnVerlauf)
        {
            this.TnVerlauf = TnVerlauf;

            EnsureRequiredDataExists();

            // The menu is built only on the first call; later calls keep the existing items and
            // their selection.
            if (HamburgerMenuItems is null)
                HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());

            // With no selection yet, the first visible view is opened. Otherwise the current view
            // is reloaded with a user-request reason, so a repeated Initialize shows fresh data
            // without changing the view.
            if (this.HamburgerMenuSelectedItem is null)
            {
                ActivateFirstVisibleView();
            }
            else
            {
                RefreshCurrentView(new LoadEventMessage(this, LoadReasons.UserRequest));
                return;
            }
        }

        /// <summary>
        /// Creates the parent rows the school and career views hang their entries on, one of each
        /// per active participant, and saves only when at least one was missing. Example: a
        /// participant with a Schuldaten row but no Berufsdaten row gets one new Berufsdaten row
        /// and a single SaveChanges.
        /// </summary>
        private static void EnsureRequiredDataExists()
        {
            using (var db = ConnectionManager.NewDataContext(nameof(EnsureRequiredDataExists)))
            {
                int tnId = MainModule.TeilnehmerOperations.GetActive().ID;

                bool schulAddRequired = !db.Schuldaten.Any(x => x.TeilnehmerID == tnId);
                bool beruflAddRequired = !db.Berufsdaten.Any(x => x.TeilnehmerID == tnId);

                if (schulAddRequired)
                    db.Schuldaten.Add(new Schuldaten { TeilnehmerID = tnId });

                if (beruflAddRequired)
                    db.Berufsdaten.Add(new Berufsdaten() { TeilnehmerID = tnId });

                // Both rows already exist, so there is nothing to save and the database is not
                // touched.
                if (!beruflAddRequired && !schulAddRequired)
                    return;

                try
                {
                    db.SaveChanges();
                }
                catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException xe)
                {
                    // When the retry strategy gives up, the underlying cause is rethrown if there
                    // is one. Without an inner exception the error is dropped and the method
                    // returns as if it had saved.
                    if (xe.InnerException != null)
                        throw xe.InnerException;

                    return;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Each case builds a new, empty entry model and hands it to the matching view model for
        /// editing. The CanExecute check below makes sure that view model is the one currently
        /// shown.
        /// </summary>
        private void ActionCommandExecuted(string param)
        {
            switch (param)
            {
                case "Schule_ADD":
                    AddSchule(new Personen.SchuleBeruf.ViewModels.SchuldatenAllgemeinViewModel());
                    break;

                case "Beruf_ADD":
                    AddBeruf(new Personen.SchuleBeruf.ViewModels.BerufsdatenAusbildungViewModel());
                    break;
            }
        }

        /// <summary>
        /// Without a selected menu item there is no current view, so every action is disabled. Each
        /// add action is enabled only while its own view is active, because AddSchule and AddBeruf
        /// call EditItem on that view model without a null check.
        /// </summary>
        private bool ActionCommandCanExecute(string param)
        {
            if (HamburgerMenuSelectedItem is null)
                return false;

            return param switch
            {
                "Beruf_ADD" => GetCurrentViewModel<BeruflicherWerdegangViewModel>() is not null,
                "Schule_ADD" => GetCurrentViewModel<AkademischerWerdegangViewModel>() is not null,
                _ => false,
            };
        }

        /// <summary>
        /// The message-type parameter is ignored; sending depends only on the stored record having
        /// EMAW data and EmawAktiv set. A null TnVerlauf, before Initialize runs, disables the
        /// command.
        /// </summary>
        private bool SendCommandCanExecute(emawUi.EmawSendTypes param)
        {
            var teilnahmeverlauf = this.TnVerlauf;
            var menü = teilnahmeverlauf is not null && teilnahmeverlauf.EmawDaten is not null;
            menü = menü && teilnahmeverlauf.EmawAktiv;

            return menü;
        }

        private void SendCommandExecuted(emawUi.EmawSendTypes param)
        {
            SendEmaw(TnVerlauf, param);
        }

        #region DEFAULTS

        /// <summary>
        /// Opens the first NavigationItem whose Visibility is Visible, in the order
        /// InitializeMenuItems gives. First throws InvalidOperationException if permissions have
        /// hidden every item.
        /// </summary>
        internal void ActivateFirstVisibleView()
        {
            HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>().First(x => x.Visibility == System.Windows.Visibility.Visible);
        }

        /// <summary>
        /// The page has no bottom-bar entries, so an empty list is returned.
        /// </summary>
        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            var items = new List<IHamburgerMenuBottomBarItem>
            {
            };

            return items;
        }

        /// <summary>
        /// Three views in fixed order; this order decides which view ActivateFirstVisibleView
        /// opens. Each NavigationTarget is the view type that ChangeView and GetViewPermissions
        /// also refer to.
        /// </summary>
        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            var items = new List<IHamburgerMenuItem>
            {
                new NavigationItem("Allgemeine Angaben")
                {
                    Glyph = "blackboard-abc",
                    NavigationTarget = typeof(Personen.SchuleBeruf.AllgemeineInfosView)
                },
                new NavigationItem("Akademischer Werdegang")
                {
                    Glyph = "education-filled",
                    NavigationTarget = typeof(Personen.SchuleBeruf.AkademischerWerdegangView)
                },
                new NavigationItem("Beruflicher Werdegang")
                {
                    Glyph = "tool-hammer",
                    NavigationTarget = typeof(Personen.SchuleBeruf.BeruflicherWerdegangView)
                }
            };

            return items;
        }
        #endregion DEFAULTS

        #region METHODS

        /// <summary>
        /// Requires AkademischerWerdegangViewModel to be the current view model; any other view
        /// gives null here and EditItem then fails.
        /// </summary>
        internal void AddSchule(Models.ISchuldaten schuldaten)
        {
            var myDataContext = GetCurrentViewModel<AkademischerWerdegangViewModel>();

            myDataContext.EditItem(schuldaten);
        }

        /// <summary>
        /// Same rule as AddSchule, but the current view model must be
        /// BeruflicherWerdegangViewModel.
        /// </summary>
        internal void AddBeruf(Models.IBerufsdaten berufsdaten)
        {
            var myDataContext = GetCurrentViewModel<BeruflicherWerdegangViewModel>();

            myDataContext.EditItem(berufsdaten);
        }

        /// <summary>
        /// Passes the save to whatever data view is active. When no current view model is a
        /// NavigationAwareDataViewModelBase, the null result turns into false, so callers see "not
        /// saved".
        /// </summary>
        internal bool Save(SaveEventMessage data)
        {
            return (GetCurrentViewModel<NavigationAwareDataViewModelBase>()?.SaveData(data)).GetValueOrDefault();
        }

        /// <summary>
        /// Runs three stages in order: a rights check, an order-type plausibility check that the
        /// user may override, and then a switch to the career view, whose view model sends the
        /// message.
        /// </summary>
        internal void SendEmaw(Teilnahmeverlauf teilnahmeverlauf, emawUi.EmawSendTypes sendungsArt)
        {
            #region PRECHECK

            // Asks the rights manager whether the Postfach page allows the "Emaw_NEW" command for
            // the current responsibility type. A missing right ends here with an information box,
            // before any other check.
            bool zugriff = MainModule.GetRightsManager().AllowCommand(PostfachPageBase.GetPageName(), "Emaw_NEW", PostfachPageBase.get_Zuständigkeitart(PostfachPageBase.GetPageName(), false));
            if (!zugriff)
            {
                Raldero.Components.Dialogs.Msg.Show(
                    Strings.EmawSchnittstelle,
                    "Zugriffsrecht fehlt",
                    "Ihre Berechtigungen reichen nicht aus, um EMAW-Nachrichten zu versenden.",
                    Raldero.Components.Dialogs.MsgButtons.Ok,
                    Raldero.Components.Dialogs.MsgIcons.Question);
                return;
            }

            #endregion PRECHECK

            #region TEST

            // BASICS ...

            var auftragstyp = AufträgeManager.GetAuftragstyp(MainModule.TeilnehmerOperations.GetActive().ActiveRegistration.Auftrag.Typ);

            // In these expressions "is A or B" is one pattern, so each reads as date condition AND
            // type in the list. erlaubtWechsel is true only on or after the cutoff
            // Info.Day18112023 and only for integrativ or kooperativ.
            var erlaubtWechsel = DateTime.Now.Date >= emaw.Core.emaw218.Info.Day18112023 && auftragstyp is Raldero.Types.Enums.Auftragstyp.BaE_integrativ or Raldero.Types.Enums.Auftragstyp.BaE_kooperativ;
            // Before the cutoff a wider list of types is accepted. Example: type BaE_P3 before the
            // cutoff is accepted; the same type on or after the cutoff is not, because
            // erlaubtWechsel covers only integrativ and kooperativ.
            var wechselausbildungszulässig = erlaubtWechsel || (DateTime.Now.Date < emaw.Core.emaw218.Info.Day18112023 && auftragstyp is Raldero.Types.Enums.Auftragstyp.BaE_P1 or Raldero.Types.Enums.Auftragstyp.BaE_P3 or Raldero.Types.Enums.Auftragstyp.BaE_integrativ or Raldero.Types.Enums.Auftragstyp.BaE_kooperativ or Raldero.Types.Enums.Auftragstyp.BaE_kombiniert);

            // No before-cutoff clause exists here, so WechselAusbildungsformV2 always fails this
            // check before the cutoff, whatever the order type.
            var erlaubtKombiniert = DateTime.Now.Date >= emaw.Core.emaw218.Info.Day18112023 && auftragstyp is Raldero.Types.Enums.Auftragstyp.BaE_P3 or Raldero.Types.Enums.Auftragstyp.BaE_kombiniert;

            var erlaubtKoopBetrieb = DateTime.Now.Date >= emaw.Core.emaw218.Info.Day18112023 && auftragstyp is Raldero.Types.Enums.Auftragstyp.BaE_integrativ;
            // Same shape as the Wechsel check: on or after the cutoff only integrativ passes;
            // before it, P1, P2, P3, integrativ, kooperativ and kombiniert all pass.
            var koopbetriebZulässig = erlaubtKoopBetrieb || (DateTime.Now.Date < emaw.Core.emaw218.Info.Day18112023 && auftragstyp is Raldero.Types.Enums.Auftragstyp.BaE_P1 or Raldero.Types.Enums.Auftragstyp.BaE_P3 or Raldero.Types.Enums.Auftragstyp.BaE_P2 or Raldero.Types.Enums.Auftragstyp.BaE_integrativ or Raldero.Types.Enums.Auftragstyp.BaE_kooperativ or Raldero.Types.Enums.Auftragstyp.BaE_kombiniert);
            // Also lacks a before-cutoff clause, so KooperationBetriebV2 is flagged for every type
            // before the cutoff.
            var erlaubtKoopBetriebV2 = DateTime.Now.Date >= emaw.Core.emaw218.Info.Day18112023 && auftragstyp is Raldero.Types.Enums.Auftragstyp.BaE_P3 or Raldero.Types.Enums.Auftragstyp.BaE_P2 or Raldero.Types.Enums.Auftragstyp.BaE_kooperativ or Raldero.Types.Enums.Auftragstyp.BaE_kombiniert;

            // ... AND THE TEST

            var titel = string.Empty;
            // test is set when the order type fails the rule for the chosen message type; titel
            // and buttons are filled only then.
            var test = false;
            Raldero.Components.Dialogs.MsgCustomButtons buttons = null;
            switch (sendungsArt)
            {
                case emawUi.EmawSendTypes.KooperationBetrieb:
                    test = !koopbetriebZulässig;
                    if (test)
                    {
                        titel = $"Der Nachrichtentyp \"Kooperation mit einem Betrieb ohne Wechsel der Ausbildungsform\" ist normalerweise nur für Maßnahmen vom Typ \"BaE integrativ\" (BaE 1) gedacht.<br/><br/>Wenn Sie eine BaE kooperativ oder kombiniert durchführen, müssen Sie im Programmbereich QUALIFIZIERUNG{'→'}Berichte den Kooperationsvertrag oder die Bescheinigung der Ausbildungseignung hinterlegen und damit die Nachricht zur Kooperation senden.";
                        // Three buttons: OK leads away to the reports page, Yes ignores the
                        // warning and sends, No cancels.
                        buttons = new Raldero.Components.Dialogs.MsgCustomButtons(Raldero.Components.Dialogs.MsgButtons.OK_YesNo, "Zu den Berichten", "Ignorieren", "Abbrechen");
                    }
                    break;

                case emawUi.EmawSendTypes.KooperationBetriebV2:
                    test = !erlaubtKoopBetriebV2;
                    if (test)
                    {
                        titel = $"Der Nachrichtentyp \"Kooperation mit einem Betrieb\" ist normalerweise nur für Maßnahmen vom Typ \"BaE kooperativ\" (BaE 2), \"BaE kombiniert\" (BaE 3), \"Reha AuW\" und \"WmA\" gedacht.<br/><br/>Wenn Sie eine BaE integrativ durchführen, müssen Sie dies aus dem Programmbereich TEILNEHMER{'→'}Schule & Beruf tun. Ein Vertragsdokument kann damit nicht übermittelt werden. Nutzen Sie hierfür den Nachrichtentypen \"Teilnehmerdokument\".";
                        buttons = new Raldero.Components.Dialogs.MsgCustomButtons(Raldero.Components.Dialogs.MsgButtons.OK_YesNo, "Zu Schule & Beruf", "Ignorieren", "Abbrechen");
                    }
                    break;

                case emawUi.EmawSendTypes.WechselAusbildungsform:
                    test = !wechselausbildungszulässig;
                    if (test)
                    {
                        titel = "Der Nachrichtentyp \"Wechsel der Ausbildungsform\" ist normalerweise nur für Maßnahmen vom Typ \"BaE integrativ\" (BaE 1) und \"BaE kooperativ\" (BaE 2) gedacht.<br/><br/>Sie können den Auftragstypen in der Auftragskonfiguration dementsprechend einstellen. Konsultieren Sie ggfs. Ihren Administrator.";
                        // Only two buttons here, ignore (Yes) or cancel (No), so this warning
                        // cannot lead to another page.
                        buttons = new Raldero.Components.Dialogs.MsgCustomButtons(Raldero.Components.Dialogs.MsgButtons.YesNo, "Ignorieren", "Abbrechen");
                    }
                    break;

                case emawUi.EmawSendTypes.WechselAusbildungsformV2:
                    test = !erlaubtKombiniert;
                    if (test)
                    {
                        titel = "Der Nachrichtentyp \"Wechsel der Ausbildungsform\" ist normalerweise nur für Maßnahmen vom Typ \"BaE kombiniert\" (BaE 3) und \"Reha AuW\".<br/><br/>Sie können den Auftragstypen in der Auftragskonfiguration dementsprechend einstellen. Konsultieren Sie ggfs. Ihren Administrator.";
                        buttons = new Raldero.Components.Dialogs.MsgCustomButtons(Raldero.Components.Dialogs.MsgButtons.YesNo, "Ignorieren", "Abbrechen");
                    }
                    break;

                default:
                    // Any message type other than these four is rejected with an exception rather
                    // than sent unchecked.
                    throw new ArgumentException();
            }

            if (test)
            {
                // The dialog defaults to No, so closing it without a choice counts as cancelling.
                var box = Raldero.Components.Dialogs.Msg.Show(
                   Strings.EmawSchnittstelle,
                   "Ereignis unzulässig",
                   titel,
                   buttons,
                   Raldero.Components.Dialogs.MsgIcons.Warning,
                   Raldero.Components.Dialogs.MsgResult.No);

                // No cancels the send. OK navigates to the Berichte page and also ends the send.
                // Any other result, such as Yes for "Ignorieren", falls through to the send below.
                if (box == Raldero.Components.Dialogs.MsgResult.No)
                    return;

                if (box == Raldero.Components.Dialogs.MsgResult.Ok)
                {
                    Priletra.life.Navigation.NavigationProvider.NavigateToPage<Doku.Berichte.BerichtePage>(Doku.Berichte.BerichtePage.getTitle());
                    return;
                }
            }

            #endregion TEST

            // The send itself is done by the career view's view model. ChangeView shows
            // BeruflicherWerdegangView and runs the callback on its view model, which this cast
            // requires to be a BeruflicherWerdegangViewModel.
            ChangeView(typeof(BeruflicherWerdegangView), (NavigationAwareDataViewModelBase v) =>
            {
                ((BeruflicherWerdegangViewModel)v).SendEmaw(teilnahmeverlauf, sendungsArt);
            });
        }

        #endregion METHODS

        #region PRINTING

        /// <summary>
        /// Defaults tell the print pipeline which document and data type this page prints: the
        /// TnAusbildung document with person data.
        /// </summary>
        public PrintDocument PrintDocument { get; set; } = PrintDocument.TnAusbildung;

        public bool OneTimeDefinitionRequest { get; set; } = false;

        public int? PrintSubId { get; set; } = null;

        public bool IsExport { get; set; }

        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Person;

        /// <summary>
        /// The print hooks below do nothing; BeforePrintExecute returns a completed task so the
        /// pipeline can await it.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) { }

        public System.Threading.Tasks.Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e) { }

        public void PrintFinished(object sender, EventArgs e) { }

        /// <summary>
        /// Returns the first non-deleted Schuldaten row of the participant with its Person loaded.
        /// If none exists, a new unsaved instance with an empty TechDaten is returned, so callers
        /// can read its fields without null checks.
        /// </summary>
        private Schuldaten GetSchuldaten(QlDataContext db, int tnId)
        {
            var schuldaten = db.Schuldaten.Include("Person").FirstOrDefault(x => x.TeilnehmerID == tnId && !x.TechDaten.Geloescht);

            if (schuldaten is null)
                schuldaten = new Schuldaten() { TechDaten = new data.ValueTypeClasses.TechDatenType(), TeilnehmerID = tnId };

            return schuldaten;
        }

        /// <summary>
        /// Builds one AusbildungsdatenPrintModel with a school part and a career part. Each list is
        /// read with its own query, filtered to the participant and to rows not flagged as deleted.
        /// </summary>
        public async System.Threading.Tasks.Task<object> GetPrintDataAsync()
        {
            int tnId = MainModule.TeilnehmerOperations.GetActive().ID;

            await using (var db = ConnectionManager.NewDataContext(nameof(this.GetPrintDataAsync)))
            {
                var schuldaten = GetSchuldaten(db, tnId);
                var PrintObj_Schuldaten = new SchuldatenPrintModel(schuldaten);

                // Every list uses the same sort: rows with a start date first, newest start first,
                // then rows with an end date before open-ended ones, newest end first, and the
                // higher ID first on ties. Example: starts A later than B plus C without a start
                // sort as A, B, C.
                PrintObj_Schuldaten.Allgemein = (await db.SchuldatenAllgemein.Include("Schulabschluss").Include("Institut").Where(x => x.SchuldatenTeilnehmerID == tnId && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von == null).ThenByDescending(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis == null).ThenByDescending(x => x.Zeitraum.Bis).ThenByDescending(x => x.ID).ToArrayAsync()).Select(x => new SchuldatenAllgemeinPrintModel(x));
                // ToArrayAsync runs each query inside the using block; the Select into print
                // models then runs over the loaded array, not the database.
                PrintObj_Schuldaten.Beruflich = (await db.SchuldatenBeruflich.Include("Schulabschluss").Include("Institut").Where(x => x.SchuldatenTeilnehmerID == tnId && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von == null).ThenByDescending(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis == null).ThenByDescending(x => x.Zeitraum.Bis).ThenByDescending(x => x.ID).ToArrayAsync()).Select(x => new SchuldatenBeruflichPrintModel(x));
                PrintObj_Schuldaten.Akademisch = (await db.SchuldatenAkademisch.Include("Schulabschluss").Include("Institut").Where(x => x.SchuldatenTeilnehmerID == tnId && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von == null).ThenByDescending(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis == null).ThenByDescending(x => x.Zeitraum.Bis).ThenByDescending(x => x.ID).ToArrayAsync()).Select(x => new SchuldatenAkademischPrintModel(x));
                var PrintObj_Berufsdaten = new BerufsdatenPrintModel();

                PrintObj_Berufsdaten.Ausbildungen = (await db.BerufsdatenAusbildungen.Include("AkademischerAbschluss").Include("Ausbildungsbetrieb").Include("AnsprechpartnerBetrieb").Where(x => x.BerufsdatenTeilnehmerID == tnId && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von == null).ThenByDescending(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis == null).ThenByDescending(x => x.Zeitraum.Bis).ThenByDescending(x => x.ID).ToArrayAsync()).Select(x => new BerufsdatenAusbildungenPrintModel(x));
                // Praktika and Qualifikationen load no related entities, unlike the other lists.
                PrintObj_Berufsdaten.Praktika = (await db.BerufsdatenPraktika.Where(x => x.BerufsdatenTeilnehmerID == tnId && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von == null).ThenByDescending(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis == null).ThenByDescending(x => x.Zeitraum.Bis).ThenByDescending(x => x.ID).ToArrayAsync()).Select(x => new BerufsdatenPraktikaPrintModel(x));
                PrintObj_Berufsdaten.Qualifikationen = (await db.BerufsdatenQualifikationen.Where(x => x.BerufsdatenTeilnehmerID == tnId && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von == null).ThenByDescending(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis == null).ThenByDescending(x => x.Zeitraum.Bis).ThenByDescending(x => x.ID).ToArrayAsync()).Select(x => new BerufsdatenQualifikationenPrintModel(x));
                PrintObj_Berufsdaten.Werdegang = (await db.BerufsdatenWerdegang.Include("Betrieb").Include("AnsprechpartnerBetrieb").Where(x => x.BerufsdatenTeilnehmerID == tnId && !x.TechDaten.Geloescht).OrderBy(x => x.Zeitraum.Von == null).ThenByDescending(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis == null).ThenByDescending(x => x.Zeitraum.Bis).ThenByDescending(x => x.ID).ToArrayAsync()).Select(x => new BerufsdatenWerdegangPrintModel(x));

                // Schulisch and Beruflich here match the two top-level names in
                // GetPrintNavigationParameter.
                return new AusbildungsdatenPrintModel() { Schulisch = PrintObj_Schuldaten, Beruflich = PrintObj_Berufsdaten };
            }
        }

        /// <summary>
        /// Describes the navigation paths of the print object for the entity data provider, rooted
        /// at "AusbildungBeruf". Child names follow the print model properties, such as
        /// Beruflich.Werdegang.Betrieb.
        /// </summary>
        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            var props = new EntityDataProvider.NavigationProperties("AusbildungBeruf");
            var beruflicher = props.Add("Beruflich");
            var ausbildungen = beruflicher.Add("Ausbildungen");
            ausbildungen.Add("Ausbildungsbetrieb");
            ausbildungen.Add("AnsprechpartnerBetrieb");
            beruflicher.Add("Praktika");
            beruflicher.Add("Qualifikationen");

            var werdegänge = beruflicher.Add("Werdegang");
            werdegänge.Add("Betrieb");
            werdegänge.Add("AnsprechpartnerBetrieb");

            var schulischer = props.Add("Schulisch");
            var akademisch = schulischer.Add("Akademisch");
            akademisch.Add("Institut");
            akademisch.Add("Schulabschluss");
            var allgemein = schulischer.Add("Allgemein");
            allgemein.Add("Institut");
            allgemein.Add("Schulabschluss");
            var beruflich = schulischer.Add("Beruflich");
            beruflich.Add("Institut");
            beruflich.Add("Schulabschluss");

            return props;
        }

        /// <summary>
        /// Collects scalar template variables for the active participant, keyed by dotted names
        /// such as "Tn.Plz". Dictionary.Add throws on a repeated key, so each key must be added
        /// once; the else branches add the same keys with neutral values so templates always find
        /// them.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> GetPrintVariables()
        {
            var tnData = MainModule.TeilnehmerOperations.GetActive();
            using (var db = ConnectionManager.NewDataContext(nameof(this.GetPrintVariables)))
            {
                var schuldaten = GetSchuldaten(db, tnData.ID);

                // Each address field falls back to an empty string when the participant has no
                // HauptAdresse.
                var templateVariables = new System.Collections.Generic.Dictionary<string, object>()
            {
                { "Tn.Az.Aktenzeichen", MainModule.GetReferenzNr(RefNrArten.Aktenzeichen,tnData.Data) },
                { "Tn.Personenkennziffer", MainModule.GetReferenzNr(RefNrArten.Personenkennziffer,tnData.Data) },
                { "Tn.Straße", tnData.HauptAdresse != null ? tnData.HauptAdresse.Anschrift.Strasse : "" },
                { "Tn.Zustellzusatz", tnData.HauptAdresse != null ? tnData.HauptAdresse.Anschrift.Zustellzusatz : "" },
                { "Tn.Plz", tnData.HauptAdresse != null ? tnData.HauptAdresse.Anschrift.Plz : "" },
                { "Tn.Ort", tnData.HauptAdresse != null ? tnData.HauptAdresse.Anschrift.Ort : "" },
                { "Tn.Geburtsort", tnData.Data.Geburtsort },
                { "Tn.Geburtsdatum", tnData.Data.Geburtsdatum },
            };

                // Joins the nationality adjectives with ", ". TrimEnd then strips every trailing
                // comma and space, so two entries give "X, Y" and no entries give an empty string.
                string staat = "";
                foreach (var item in tnData.Staatsangehörigkeiten)
                {
                    staat += $"{item.Land.Adjektiv}, ";
                }
                templateVariables.Add("Tn.Staatsangehörigkeit", staat.TrimEnd(", ".ToCharArray()));

                // SingleOrDefault gives null when the participant has no info row and throws when
                // there is more than one.
                var relTeilnehmerInfos = db.TeilnehmerInfos.Where(x => x.TeilnehmerID == tnData.ID).Select(x => new
                {
                    ALGI = x.ALGI,
                    ALGIbis = x.ALGIbis,
                    ALGII = x.ALGII,
                    Sozialhilfe = x.Sozialhilfe,
                    Härtefall = x.Härtefall

                }).SingleOrDefault();

                // With no BAMF registration date, the current time is used as the comparison
                // point.
                var anmeldedatum = schuldaten.BamfAnmeldedatum.GetValueOrDefault(DateTime.Now);

                if (relTeilnehmerInfos != null)
                {
                    // SGB III counts only when ALGI is set and its end date is not before the
                    // registration date. An empty ALGIbis defaults to now, so ALGI without an end
                    // date counts whenever the registration lies in the past.
                    templateVariables.Add("Tn.LeistungenSGBIII",  relTeilnehmerInfos.ALGI.GetValueOrDefault() && relTeilnehmerInfos.ALGIbis.GetValueOrDefault(DateTime.Now) >= anmeldedatum);
                    templateVariables.Add("Tn.LeistungenSGBII", relTeilnehmerInfos.ALGII.GetValueOrDefault());
                    templateVariables.Add("Tn.LeistungenSGBXII", relTeilnehmerInfos.Sozialhilfe.GetValueOrDefault());
                    templateVariables.Add("Tn.Härtefall",  relTeilnehmerInfos.Härtefall.GetValueOrDefault());
                }
                else
                {
                    templateVariables.Add("Tn.LeistungenSGBIII", false);
                    templateVariables.Add("Tn.LeistungenSGBII", false);
                    templateVariables.Add("Tn.LeistungenSGBXII", false);
                    templateVariables.Add("Tn.Härtefall", false);
                }

                // The BAMF values are added as stored, nullable ones included; only EntgeltGrenze
                // is reduced to false when unset.
                templateVariables.Add("Tn.EntgeltGrenze", schuldaten.BamfEntgeltUnterhalbGrenze.GetValueOrDefault());

                templateVariables.Add("Kurs.Anmeldedatum", schuldaten.BamfAnmeldedatum);
                templateVariables.Add("Kurs.AntragKostenbefreiung", schuldaten.BamfAntragKostenbefreiung);
                templateVariables.Add("Kurs.Kursabschnitt", schuldaten.BamfKursabschnitt);
                templateVariables.Add("Kurs.Kursart", schuldaten.BamfKursart);
                templateVariables.Add("Kurs.Träger.Anzeigename", MainModule.ActMandant.Anzeigename);
                // Reads the place of the tenant's one non-deleted main address. It is null without
                // one, and SingleOrDefault throws if there are several.
                templateVariables.Add("Kurs.Träger.Ort", MainModule.ActMandant.Adressen.Where(a => a.IstHauptanschrift & !a.TechDaten.Geloescht).Select(a => a.Anschrift.Ort).SingleOrDefault());
                templateVariables.Add("Kurs.Träger.Kennziffer", MainModule.GetReferenzNr(RefNrArten.Kursträger_Zertifizierungskennziffer,MainModule.ActMandant,"--"));

                templateVariables.Add("Test.Datum", schuldaten.BamfTestdatum);
                templateVariables.Add("Test.ExternerTräger", schuldaten.BamfTestExtern);
                templateVariables.Add("Test.Status", schuldaten.BamfTestStatus);
                templateVariables.Add("Test.Verzicht", schuldaten.BamfTestVerzicht);

                // Looks up the external test provider only when BamfTestExtern is set and an ID is
                // stored. Single throws if no contact has that ID. Otherwise the three provider
                // keys stay empty strings.
                if (schuldaten.BamfTestExtern && schuldaten.BamfTestExternID.HasValue && db.Kontakte.Include("Adressen").Where(a => a.ID == schuldaten.BamfTestExternID).Single() is Kontakte k_)
                {
                    templateVariables.Add("Test.Träger.Anzeigename", k_.Anzeigename);
                    templateVariables.Add("Test.Träger.Ort", k_.Adressen.Where(a => a.IstHauptanschrift & !a.TechDaten.Geloescht).Select(a => a.Anschrift.Ort).SingleOrDefault());
                    templateVariables.Add("Test.Träger.Kennziffer", MainModule.GetReferenzNr(RefNrArten.Kursträger_Zertifizierungskennziffer,k_,"--"));
                }
                else
                {
                    templateVariables.Add("Test.Träger.Anzeigename", "");
                    templateVariables.Add("Test.Träger.Ort", "");
                    templateVariables.Add("Test.Träger.Kennziffer", "");
                }

                // Maps the stored ISCED code to the first enum member whose name ends with it.
                // With no code the value stays DNA; a code matching no member yields the enum's
                // zero value.
                var iscedLevel = ISCEDLevels.DNA;
                if (!string.IsNullOrEmpty(schuldaten.IscedLevel))
                    iscedLevel = typeof(ISCEDLevels).GetEnumValues().OfType<ISCEDLevels>().Where(e => e.ToString().EndsWith(schuldaten.IscedLevel)).FirstOrDefault();

                // The code itself is uppercased for the template and stays null when unset.
                templateVariables.Add("Bildung.IscedLevel.Code", schuldaten.IscedLevel?.ToUpper());
                templateVariables.Add("Bildung.IscedLevel.Beschreibung", iscedLevel.GetEnumDescription());

                templateVariables.Add("Bildung.AnzahlSchuljahre", schuldaten.AnzahlSchuljahre);
                templateVariables.Add("Bildung.Muttersprache", schuldaten.Muttersprache);
                templateVariables.Add("Bildung.Niederschwellig", schuldaten.Niederschwellig);
                // The stored number is cast to Schreibkundigkeiten for its description; an unset
                // value gives null.
                templateVariables.Add("Bildung.Schreibkundigkeit", schuldaten.Schreibkundigkeit is not null ? ((Schreibkundigkeiten)schuldaten.Schreibkundigkeit.Value).GetEnumDescription() : (string)null);

                if (string.IsNullOrEmpty(schuldaten.Sprachkundigkeit))
                {
                    templateVariables.Add("Bildung.Sprachlevel", "");
                }
                else
                {
                    // Uses the same ends-with lookup as the ISCED level, then appends the
                    // free-text SprachkundigkeitExt to the level's description.
                    var level = typeof(Sprachlevels).GetEnumValues().OfType<Sprachlevels>().Where(e => e.ToString().EndsWith(schuldaten.Sprachkundigkeit)).FirstOrDefault();
                    templateVariables.Add("Bildung.Sprachlevel", level.GetEnumDescription() + schuldaten.SprachkundigkeitExt);
                }

                return templateVariables;
            }
        }

        #endregion PRINTING

        #region AUFTRAGSKONFIGURATION

        /// <summary>
        /// Rights for this page are checked against the participant's own order.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart Zuständigkeitsart => Raldero.Types.Enums.PageRightZuständigkeitart.eigenerAuftrag;

        /// <summary>
        /// Prefix under which the page's rights are stored; the CommandPermissions below name the
        /// same string.
        /// </summary>
        public override string ObjectPrefix => "TeilnehmerAusbildungPage";

        /// <summary>
        /// One ViewPermission per menu view, keyed by a fixed GUID and the view type. The two
        /// career views also carry a command permission, "Schule_Active" or "Ausbildung_Active",
        /// for changing the active entry.
        /// </summary>
        public override ViewPermission[] GetViewPermissions()
        {
            return [
                new ViewPermission(
                    new Guid("8952B761-2F5B-4550-933A-7731D115D25F"),
                    typeof(AllgemeineInfosView),
                    "Allgemeine Angaben",
                    "Hier können Sie einstellen, welche Zugriffsrechte auf Angaben, wie z.B. Bildungsstand und Sprachkenntnisse, existieren."),
                new ViewPermission(
                    new Guid("0F5D5600-7C6D-45FF-A5BB-B33196990DD2"),
                    typeof(AkademischerWerdegangView),
                    "Akademischer Werdegang",
                    "Hier können Sie einstellen, welche Zugriffsrechte auf akademischen Werdegang, wie z.B. Schulbesuche, existieren.",
                    [new CommandPermission(
                        new Guid("8C5B7E90-E94C-4DCE-B6B5-054520C72F39"),
                        "Aktuelle Schule ändern",
                        "Hiermit könne Sie entscheiden, ob die aktive Schule geändert werden darf.",
                        "Schule_Active",
                        "TeilnehmerAusbildungPage")]),
                new ViewPermission(
                    new Guid("39081A45-72A3-484E-99B9-3FCB131DADBD"),
                    typeof(BeruflicherWerdegangView),
                    "Beruflicher Werdegang",
                    "Hier können Sie einstellen, welche Zugriffsrechte auf beruflichen Werdegang, wie z.B. Ausbildungen und Praktika, existieren.",
                    [new CommandPermission(
                        new Guid("B32CEE25-9159-4828-9090-B5EA26C537F1"),
                        "Aktuelle Ausbildung ändern",
                        "Hiermit könne Sie entscheiden, ob die aktive Ausbildung geändert werden darf.",
                        "Ausbildung_Active",
                        "TeilnehmerAusbildungPage")])
                ];
        }

        #endregion AUFTRAGSKONFIGURATION
    }
}
