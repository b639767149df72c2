/*
 * Runs a WPF page that shows and edits service entries (Leistungen) in one of three modes: one
 * person's active registration, one order, or a participant set picked in a filter list. The base
 * page's background load calls LoadDataAsyncBegin, then LoadDataAsync, which queries entries and
 * helper data and hands pieces back through PartialdataLoaded with a tag number, and finally
 * LoadDataAsyncComplete. LoadDataAsyncPartial uses the type of each piece and its tag to merge it
 * into the view model. Routed commands add, edit, copy and delete entries and send them via LBR,
 * with edit and send dialogs whose handlers write to the shared data context db under a lock.
 * ViewModel.Modus decides the rights scope, page name, title, required participant status and
 * which query runs, and TvIDs carries the loaded documentation ids from the load to the commands.
 */
#pragma warning disable 1591

namespace Priletra.life
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Text.RegularExpressions;

    using Raldero.Types.Enums;
    using Priletra.Navigator;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Editors;
    using System.Windows.Controls.Primitives;
    using System.Collections.ObjectModel;

    using Priletra.life.data;
    using Priletra.life.data;
    using Priletra.connect.core;
    using Priletra.Communication;
    using static Priletra.life.Extra.LbrService;
    using Priletra.life.Identity;
    using Priletra.life.Managers;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    using Raldero.Components.Dialogs;
    using Priletra.life.Content;
    using Priletra.life.Printing.PrintModels;
    using Microsoft.EntityFrameworkCore;
    
    public partial class LeistungenPage : BasePage
    {
        #region Fields

        /// <summary>
        /// Modus drives every switch in the page; Unknown only reaches their default branches:
        /// getTitle and RightsTitle throw, get_Zuständigkeitart(bool) returns Global and
        /// GetPageName returns the bare type name.
        /// </summary>
        public enum PageMode
        {
            Unknown = -1,
            Person = 0,
            Auftrag,
            Allgemein,
        }

        /// <summary>
        /// Each command name packs three pipe-separated parts; ChangeEinheitCommand and
        /// FilterCommand use a single part starting with '#'.
        /// </summary>
        public static RoutedCommand AddEntryCommand = new RoutedCommand("Entry_ADD|Leistung erfassen|Ermöglicht es eine Leistung hinzuzufügen", typeof(LeistungenPage));
        public static RoutedCommand EditEntryCommand = new RoutedCommand("Entry_EDIT|Leistung bearbeiten|Ermöglicht es eine Leistung zu bearbeiten", typeof(LeistungenPage));
        public static RoutedCommand DeleteEntryCommand = new RoutedCommand("Entry_DEL|Leistung entfernen|Ermöglicht es eine Leistung zu entfernen", typeof(LeistungenPage));
        public static RoutedCommand SendLBRCommand = new RoutedCommand("LBR_SEND|Reha-Leistungen an DRV senden|Ermöglicht es die Reha-Leistungen über die LBR-Datenübermittlung an den Deutsche Rentenversicherung Bund zu senden.", typeof(LeistungenPage));
        public static RoutedCommand CopyEntryCommand = new RoutedCommand("Entry_COPY|Leistung kopieren|Kopiert einen Leistung auf andere Dokumentationen bzw. dupliziert diese.", typeof(LeistungenPage));
        public static RoutedCommand ChangeEinheitCommand = new RoutedCommand("#Einheit_CHANGE", typeof(LeistungenPage));
        public static RoutedCommand FilterCommand = new RoutedCommand("#FilterCommand", typeof(LeistungenPage));


        public static Regex LBREMailREgEx = new (@"[_a-z0-9-]+(\.[_a-z0-9-]+)*@[a-z0-9-]+(\.[a-z0-9-]+)*(\.[a-z]{2,4})", RegexOptions.Compiled | RegexOptions.IgnoreCase);


        /// <summary>
        /// Both view models are created by the page's XAML resources and fetched in the
        /// constructor, so bindings and code behind share the same instances.
        /// </summary>
        private readonly LeistungenViewModel ViewModel;
        private readonly LbrSendViewModel SendViewModel;

        /// <summary>
        /// Turns an LbrLeistung into one line per group description. A null value or an empty
        /// Gruppen list gives only Unspezifisch; AllowOtherGroups puts Andere in front of the
        /// groups. Each enum value is looked up via its DescriptionAttribute, and First throws if a
        /// value has none. Example: Gruppen {A, B} with AllowOtherGroups gives three lines,
        /// Andere's description, then A's, then B's; the Aggregate adds a line break before every
        /// item but the first.
        /// </summary>
        public static seltania.controlsWPF.ValueConverter.OneWayValueConverter LbrGruppenConverter = new seltania.controlsWPF.ValueConverter.OneWayValueConverter((value, parameter) =>
        {
            return (value == null || !((LbrLeistung)value).Gruppen.Any() ? new[] { LbrArten.Unspezifisch } : ((LbrLeistung)value).AllowOtherGroups ? new[] { LbrArten.Andere }.Concat(((LbrLeistung)value).Gruppen) : ((LbrLeistung)value).Gruppen).Select(x => ((System.ComponentModel.DescriptionAttribute[])typeof(LbrArten).GetField(x.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)).First().Description).Aggregate(new StringBuilder(), (sb, s) => { if (sb.Length > 0) sb.AppendLine(); sb.Append(s); return sb; }, sb => sb.ToString());


        });

        #endregion



        #region Methods

        /// <summary>
        /// Wires the dialogs, reads the view models from resources and sets the mode-dependent
        /// state. Clear and NavigatedTo undo or redo the filter-list subscription made here for
        /// Allgemein mode. Person mode leaves HelpUrl at its inherited value.
        /// </summary>
        public LeistungenPage(PageMode Modus)
        {
            this.InitializeComponent();
            
            // The dialog OK and close handlers save or roll back the CurrentLeistung edited in the
            // dialog.
            this.LeistungSendWindow.OkButtonClicked += this.LeistungSendWindow_OkButtonClicked;
            this.LeistungEditWindow.OkButtonClicked += this.LeistungEditWindow_OkButtonClicked;
            this.LeistungEditWindow.CloseButtonClicked += this.LeistungEditWindow_CancelButtonClicked;
            
            // FindResource throws when the key is absent, so the XAML must declare both resources
            // before this runs.
            this.ViewModel = (LeistungenViewModel)this.FindResource("ViewModel");
            this.SendViewModel = (LbrSendViewModel)this.FindResource("SendViewModel");
            this.ViewModel.Modus = Modus;

            switch (Modus)
            {
                case PageMode.Person:
                    this.NeededTnStatus = NeededTnTeilnahmestatus.ActiveRegistrationsID;
                    break;

                case PageMode.Auftrag:
                    this.NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
                    this.HelpUrl = "Auftrag";
                    break;

                case PageMode.Allgemein:
                    this.NeededTnStatus = NeededTnTeilnahmestatus.None;
                    this.HelpUrl = "Personenübergreifend";
                    // The filter list outlives the page; without the matching removal in Clear and
                    // NavigatedTo it would keep calling Filterchanged on a page that left
                    // Allgemein mode.
                    TeilnehmerFilter.TnFilterListe.ListLoadedComplete += Filterchanged;
                    break;
            }

            // Period and group changes rebuild the whole list, because both values feed the query
            // filters in LoadDataAsync (Von/Bis and GroupIds).
            this.ViewModel.PeriodChanged += new LeistungenViewModel.PeriodChangedEventHandler(PeriodChanged);
            this.ViewModel.GroupChanged += new LeistungenViewModel.GroupChangedEventHandler(GroupChanged);

        }

        private void Filterchanged(object sender, TnFilterListe.ListLoadedEventArgs e)
        {
            // Only a change in the participant selection reloads; a hidden page reloads when shown.
            if (e.TeilnehmerChanged)
            {
                if (this.IsVisible)
                    this.RefreshData();
                else
                    this.Init = false;
            }
        }

        private void PeriodChanged(object sender, EventArgs e)
        {
            this.RefreshData();
        }

        private void GroupChanged(object sender, EventArgs e)
        {
            this.RefreshData();
        }

        /// <summary>
        /// Detaches everything the constructor or NavigatedTo attached before handing over to the
        /// base cleanup; the null check covers a filter list that is already gone.
        /// </summary>
        protected override void Clear()
        {
            if(this.ViewModel.Modus == PageMode.Allgemein && TeilnehmerFilter.TnFilterListe != null)
            {
                TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= Filterchanged;
            }
            this.ViewModel.PeriodChanged -= PeriodChanged;
            this.ViewModel.GroupChanged -= GroupChanged;
            base.Clear();
        }

        /// <summary>
        /// Params[0] must be a boxed PageMode; anything else makes the cast throw. With the same
        /// mode nothing happens. A new mode first drops the old filter subscription, then sets
        /// status and subscription for the new one, and Init = false makes the page load again.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (this.ViewModel.Modus != (PageMode)Params[0])
            {
                if (this.ViewModel.Modus == PageMode.Allgemein)
                {
                    TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= Filterchanged;
                }

                this.ViewModel.Modus = (LeistungenPage.PageMode)Params[0];

                switch (this.ViewModel.Modus)
                {
                    case PageMode.Person:
                        this.NeededTnStatus = NeededTnTeilnahmestatus.ActiveRegistrationsID;
                        break;

                    case PageMode.Auftrag:
                        this.NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
                        break;

                    case PageMode.Allgemein:
                        this.NeededTnStatus = NeededTnTeilnahmestatus.None;
                        TeilnehmerFilter.TnFilterListe.ListLoadedComplete += Filterchanged;
                        break;
                }

                this.Init = false;
            }
        }

        /// <summary>
        /// Reads the scope from the suffix that GetPageName appends: "LeistungenPage[Auftrag]"
        /// gives Auftrag, "LeistungenPage[Global]" gives Global, and a name without a suffix gives
        /// Person.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(String Pagename , Boolean RightsGuard)
        {
            if (Pagename.EndsWith("[Global]"))
                return PageRightZuständigkeitart.Global;
            else if(Pagename.EndsWith("[Auftrag]"))
                return PageRightZuständigkeitart.Auftrag;
            else
                return PageRightZuständigkeitart.Person;
        }

        /// <summary>
        /// Uses the same mode-to-scope mapping as the suffixes of GetPageName, so the instance
        /// result and the static name-based result agree.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            switch(this.ViewModel.Modus)
            {
                case PageMode.Person: return PageRightZuständigkeitart.Person;
                case PageMode.Allgemein: return PageRightZuständigkeitart.Global;
                case PageMode.Auftrag: return PageRightZuständigkeitart.Auftrag;
                default: return PageRightZuständigkeitart.Global;
            }
        }

        #region Methods

        /// <summary>
        /// Params[0] is cast to PageMode; Unknown or any value outside the three cases throws.
        /// </summary>
        public static String getTitle(params object[] Params)
        {
            switch ((PageMode)Params[0])
            {
                case PageMode.Person:
                    return "Leistungen";
                case PageMode.Allgemein:
                    return "Leistungsdokumentation";
                case PageMode.Auftrag:
                    return "Leistungen (Auftrag)";
                default:
                    throw new NotImplementedException($"Der Parameter {(PageMode)Params[0]} ist nicht implementiert.");
            }
        }



        /// <summary>
        /// A given page instance wins over Parameter; without one, Parameter[0] is cast to
        /// PageMode. Example: Parameter {PageMode.Allgemein} gives "LeistungenPage[Global]", Person
        /// gives "LeistungenPage". The static get_Zuständigkeitart reads these suffixes back.
        /// </summary>
        public static String GetPageName(object[] Parameter = null, BasePageCore Page = null)
        {
            var name = typeof(LeistungenPage).Name;

            // The is check already rejects null, so the switch runs only for a real
            // LeistungenPage.
            if(Page != null && Page is LeistungenPage)
                switch (((LeistungenPage)Page).ViewModel.Modus)
                {
                    case PageMode.Auftrag:
                        return name + "[Auftrag]";
                    case PageMode.Allgemein:
                        return name + "[Global]";
                    default:
                        return name;
                }
            else if (Parameter != null && Parameter.Any())
                switch ((PageMode)Parameter[0])
                {
                    case PageMode.Auftrag:
                        return name + "[Auftrag]";
                    case PageMode.Allgemein:
                        return name + "[Global]";
                    default:
                        return name;
                }
            else
                return name;
        }

        #endregion

        /// <summary>
        /// The title follows the current mode; the setter discards any value assigned.
        /// </summary>
        public override string RightsTitle
        {
            get
            {
                switch (this.ViewModel.Modus)
                {
                    case PageMode.Person: return "Leistungsdokumentation (einzelne Person)";
                    case PageMode.Allgemein: return "Leistungsdokumentation (mehrere Personen)";
                    case PageMode.Auftrag: return "Leistungsdokumentation (Auftrag)";
                    default: throw new NotImplementedException($"Der Modus: {ViewModel.Modus} ist nicht implementiert.");
                }
            }
            set
            {
            }
        }

        public override string RightsDescription
        {
            get
            {
                return "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen.";
            }
            set
            {
            }
        }

        #region Eventhandler

        /// <summary>
        /// Opens the transaction page with an empty parameter array.
        /// </summary>
        private void NavigateToTransactionPage(object sender, RoutedEventArgs e)
        {
            MainModule.NavigateTo(typeof(LbrTransaktionenPage), new Object[]{}, "LBR-Transaktionen", false, null);
        }

        /// <summary>
        /// The ?. makes a null parameter give false; a parameter of another type makes the cast
        /// throw.
        /// </summary>
        public void FilterCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ((LeistungViewModel)e.Parameter)?.IsGruppe == true;
        }

        /// <summary>
        /// Only the id is stored; LoadDataAsync reads SelectedGruppeId to compute IsGroupView and
        /// which rows are visible.
        /// </summary>
        public void FilterCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var group = (LeistungViewModel)e.Parameter;

            this.ViewModel.SelectedGruppeId = group.Id;
        }



        /// <summary>
        /// Auftrag mode needs no documentation ids. The other modes need at least one id from the
        /// last load, and TvIDs stays null until LoadDataAsync assigns it.
        /// </summary>
        public void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel.Modus == PageMode.Auftrag || this.TvIDs?.Any() == true;
        }

        /// <summary>
        /// The dialog opens before the groups are filled and evaluated. The cursor reset is queued
        /// at Input priority, so it runs after higher-priority dispatcher work such as layout and
        /// rendering of the opened dialog.
        /// </summary>
        public async void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            this.LeistungEditWindow.Show(new System.Nullable<seltania.controlsWPF.EditDialogWindow.EditModes>(seltania.controlsWPF.EditDialogWindow.EditModes.New));
            LeistungViewModel EditEntry = ViewModel.CurrentLeistung;
            // The collection object is new, so the dialog can change its list without touching
            // ViewModel.Gruppen's collection; the items inside are the same instances.
            EditEntry.Gruppen = new System.Collections.ObjectModel.ObservableCollection<LeistungViewModel>(ViewModel.Gruppen);
            await EditEntry.EvaluateAutomaticGroupsAsync();
            await EditEntry.EvaluateReadOnlyStateAsync();
            await this.Dispatcher.BeginInvoke(new Action(() => Mouse.OverrideCursor = null), DispatcherPriority.Input);
        }

        public void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (ViewModel.CurrentLeistung != null);
        }

        /// <summary>
        /// Unlike adding, the groups and read-only state are evaluated before the dialog shows, so
        /// it opens in Change mode with those values already set.
        /// </summary>
        public async void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            LeistungViewModel EditEntry = ViewModel.CurrentLeistung;

            EditEntry.Gruppen = new System.Collections.ObjectModel.ObservableCollection<LeistungViewModel>(ViewModel.Gruppen);
            await EditEntry.EvaluateAutomaticGroupsAsync();
            await EditEntry.EvaluateReadOnlyStateAsync();

            this.LeistungEditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Change);
            await this.Dispatcher.BeginInvoke(new Action(() => Mouse.OverrideCursor = null), DispatcherPriority.Input);
        }



        /// <summary>
        /// Needs a selection and a current client; in Person mode there must also be an active
        /// registration, since the copy dialog is fed from the active registrations.
        /// </summary>
        private void CopyEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.ViewModel.SelectedLeistungen.Any() && MainModule.ActMandant != null && ((this.ViewModel.Modus != PageMode.Person) || this.HasActiveRegistration);
        }

        /// <summary>
        /// e.Parameter must be a boxed bool: true copies the selected entries to documentations
        /// picked in a dialog, false duplicates each entry within its own documentation. The
        /// entries are read again from the database inside a new context before copying.
        /// </summary>
        private void CopyEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Entries = this.ViewModel.SelectedLeistungen.OfType<LeistungViewModel>().Select(x=>x.DbEntry).ToList();

            if ((bool)e.Parameter)
            {
                // Person mode offers the active registrations as the source set; the other modes
                // use the distinct documentation ids of the selected entries, where a missing id
                // becomes 0.
                var TnvIDs = this.ViewModel.Modus == PageMode.Person ? TnData.GetActiveRegistrationIDs() : Entries.Select(x => x.TeilnahmeverlaufID.GetValueOrDefault()).Distinct().ToArray();

                var TargetTn = Dialog.ShowSelectDialog<System.Collections.Generic.IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Dokumentationen auswählen", new object[] { 0, TnvIDs, new Raldero.Types.Enums.Teilnahmestatus[] { Teilnahmestatus.Aktiv, Teilnahmestatus.Evaluiert, Teilnahmestatus.Abgebrochen,  Teilnahmestatus.Inaktiv} });

                // A cancelled dialog yields null, the default of the interface type, and ends the
                // copy with nothing written.
                if (TargetTn != default(System.Collections.Generic.IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>))
                {
                    // Selected rows without a TvID are dropped, so they get no copy.
                    var TnvToCopy = TargetTn.Where(x => x.TvID.HasValue).Select(x => x.TvID.Value).ToArray();

                    var GruppenIDs = Entries.Where(x => x.GruppeId.HasValue).Select(x => x.GruppeId.Value);

                    IEnumerable<int> CopyEntryIDs = Entries.Select(x => x.ID);

                    int[] Result = null;

                    using (var Context = ConnectionManager.NewDataContext("CopyEntryCommandExecuted"))
                    {
                        // Copies the groups of the selected entries to the target documentations
                        // and returns rows of TnvId, SourceGroupId and TargetGroupId, which the
                        // callback below uses to remap each copy's GruppeId.
                        var GroupIdTranslation = Managers.LeistungenManager.Instance.CopyLeistungenGroups(TnvIDs, TnvToCopy, GruppenIDs, Context);
                        // A new context loads the stored rows, so copies come from the database
                        // state and not from unsaved edits held in the page's db.
                        var Dataset = Context.Leistungen.OfType<Leistungen>().Where(x => CopyEntryIDs.Contains(x.ID)).ToArray();
                        Log.Info("Leistungen Ids " + string.Join(",", Dataset.Select(x => x.ID)) + " Einträge kopieren auf TnV-IDs " + string.Join(",", TnvToCopy));

                        bool DataChanged = false;

                        // The duplicate branch below passes a different name list: it adds
                        // Zeitraum and Quelle and omits the three EreignisId names.
                        Result = Managers.TeilnahmeManager.CopyEntitiesToTn<Leistungen>(Dataset, TnvToCopy, ref DataChanged, new string[] { "LbrÜbermittlungStatus", "LbrÜbermittlungUser", "LbrÜbermittlungZeit", "LbrÜbermittlungDocumentID", "EreignisIdIntial", "EreignisIdReaktion", "EreignisIdBezug", "QuelleID" }, true, (Entry) =>
                        {
                            Leistungen NewEntry = (Leistungen)Entry;

                            if (NewEntry.GruppeId.HasValue)
                            {
                                // The key is the copy's documentation id plus its old group id, so
                                // the translation must hold exactly one row per target
                                // documentation and source group; Single throws on none or
                                // several.
                                var Item = GroupIdTranslation.Single(x => x.TnvId == NewEntry.TeilnahmeverlaufID.GetValueOrDefault() && x.SourceGroupId == NewEntry.GruppeId.Value);
                                NewEntry.GruppeId = Item.TargetGroupId;
                            }
                         }).OfType<Leistungen>().Where((x) => TvIDs.Contains(x.TeilnahmeverlaufID.GetValueOrDefault())).Select(x => x.ID).Distinct().ToArray();
                    }
                    // Only copies whose documentation is among the currently loaded TvIDs are
                    // passed on for display; copies to other documentations are written but not
                    // shown.
                    this.LoadNewLeistungen(Result);
                }
            }
            else
            {
                IEnumerable<int> CopyEntryIDs = Entries.Select(x => x.ID);
                
                List<int> AllGeneratedIDs = new List<int>();
                using (var Context = ConnectionManager.NewDataContext("CopyEntryCommandExecuted"))
                {
                    
                    var Dataset = Context.Leistungen.OfType<Leistungen>().Where(x => CopyEntryIDs.Contains(x.ID)).ToArray();
                    
                    Log.Info("Leistungen: " + Dataset.Length + " Einträge duplizieren");

                    // Entries without a documentation id match no TvID in the loop below, so they
                    // are not duplicated.
                    var TnvToCopy = Dataset.Select(x => x.TeilnahmeverlaufID).Where(x => x.HasValue).Distinct().ToArray();
                    
                    foreach (int? TvID in TnvToCopy)
                    {                        

                        bool DataChanged = false;
                        // Each call copies one documentation's entries to that same documentation.
                        // Example: entries 5 and 6 on documentation 10 and entry 7 on
                        // documentation 11 give two calls, [5, 6] to 10 and [7] to 11.
                        AllGeneratedIDs.AddRange(Managers.TeilnahmeManager.CopyEntitiesToTn<Leistungen>(Dataset.Where(x => x.TeilnahmeverlaufID == TvID).ToArray(), new int[] { TvID.Value }, ref DataChanged, new string[] { "Zeitraum", "LbrÜbermittlungStatus", "LbrÜbermittlungUser", "LbrÜbermittlungZeit", "LbrÜbermittlungDocumentID", "Quelle", "QuelleID" }, false).OfType<Leistungen>().Select(x => x.ID));
                    }
                }
                // Distinct keeps each new id once before the new rows are loaded into the list.
                this.LoadNewLeistungen(AllGeneratedIDs.Distinct().ToArray());
            }

        }

        public void DeleteEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The null-conditionals make the command disabled while the view model or its
            // selection is not available.
            e.CanExecute = this.ViewModel?.SelectedLeistungen?.Any() ?? false;
        }

        /// <summary>
        /// Rows leave the list only when DeleteAsync reports success; on false the list stays as it
        /// was.
        /// </summary>
        public async void DeleteEntryCommandExecuted(object sender, RoutedEventArgs e)
        {
            // The array fixes the set of entries before Leistungen changes, so removing rows below
            // doesn't alter what is being iterated.
            var EntriesToDelete= ViewModel.SelectedLeistungen.OfType<LeistungViewModel>().ToArray();
            
            if (await Managers.LeistungenManager.Instance.DeleteAsync(this.db, EntriesToDelete.Select(x => x.DbEntry).ToArray()))
            {
                foreach (var entry in EntriesToDelete)
                    ViewModel.Leistungen.Remove(entry);
                    
                // Bindings on VisibleLeistungen are told to read it again after the removals.
                ViewModel.Changed(nameof(this.ViewModel.VisibleLeistungen));
            }
        }

        public void ChangeEinheitCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The parameter is a collection holding at least a grid column whose name ends in
            // "UnitColumn"; anything else disables the command.
            e.CanExecute = (e.Parameter as System.Collections.IEnumerable)?.OfType<DevExpress.Xpf.Grid.GridColumn>().Any(x => x.Name.EndsWith("UnitColumn")) == true;
        }

        /// <summary>
        /// The parameter collection carries the clicked column and the unit string. A column whose
        /// name starts with "Gesamt" switches all three total columns together; for example,
        /// choosing "UE" on GesamtDauerIstUnitColumn sets UE on the Soll, Ist and plain total
        /// columns.
        /// </summary>
        public void ChangeEinheitCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var GridColumn = ((IEnumerable)e.Parameter).OfType<DevExpress.Xpf.Grid.GridColumn>().FirstOrDefault();
            var EinheitString = ((IEnumerable)e.Parameter).OfType<string>().FirstOrDefault();

            if (GridColumn.Name.StartsWith("Gesamt"))
            {
                DevExpress.Xpf.Grid.GridColumn[] columns = { this.GesamtDauerSollUnitColumn, this.GesamtDauerIstUnitColumn, this.GesamtDauerUnitColumn };
                this.ChangeEinheit(columns, EinheitString);
            }
            else
            {
                this.ChangeEinheit(GridColumn, EinheitString);
            }
        }

        void ChangeEinheit(DevExpress.Xpf.Grid.GridColumn[] Columns, string Einheit)
        {
            foreach (var col in Columns)
            {
                this.ChangeEinheit(col, Einheit);
            }
        }

        /// <summary>
        /// Builds FieldName from prefix, unit and suffix. Example: GesamtDauerSollUnitColumn with
        /// "STUNDEN" gives "GesamtDauerStunden", then "GesamtDauerStundenSoll", shown as "{0:N2}
        /// Std"; any other column with "UE" gives "DauerUE". An unknown unit throws before the
        /// column is changed.
        /// </summary>
        void ChangeEinheit(DevExpress.Xpf.Grid.GridColumn Column, string Einheit)
        {
            var ist = Column.Name == "GesamtDauerIstUnitColumn";
            var soll = Column.Name == "GesamtDauerSollUnitColumn";

            string Fieldname = (ist || soll || Column.Name == "GesamtDauerUnitColumn" ? "Gesamt" : "") + "Dauer";

            switch (Einheit)
            {
                case "MINUTEN":
                    Column.FieldName = Fieldname + "Minuten";
                    Column.EditSettings.DisplayFormat = "{0:N2} Min";
                    break;

                case "UE":
                    Column.FieldName = Fieldname + "UE";
                    Column.EditSettings.DisplayFormat = "{0:N2} UE";
                    break;

                case "STUNDEN":
                    Column.FieldName = Fieldname + "Stunden";
                    Column.EditSettings.DisplayFormat = "{0:N2} Std";
                    break;

                case "TAGE":
                    Column.FieldName = Fieldname + "Tage";
                    Column.EditSettings.DisplayFormat = "{0:N2} Tage";
                    break;

                case "WOCHEN":
                    Column.FieldName = Fieldname + "Wochen";
                    Column.EditSettings.DisplayFormat = "{0:N2} Wochen";
                    break;

                default:
                    throw new NotImplementedException("Die Einheit " + Einheit + " ist nicht implementiert!");
            }

            // The Ist or Soll suffix comes after the unit, matching the column's name.
            Column.FieldName = Column.FieldName + (ist ? "Ist" : soll ? "Soll" : "");
            // The unit name is kept in UnboundExpression so GridControl_ColumnRestored can apply
            // it again after the grid restores its layout.
            Column.UnboundExpression = Einheit;

        }

        /// <summary>
        /// A restored column with an empty or whitespace UnboundExpression keeps its field;
        /// otherwise the stored unit is applied again. sender must be a GridColumn.
        /// </summary>
        private void GridControl_ColumnRestored(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(((DevExpress.Xpf.Grid.ColumnBase)sender).UnboundExpression))
            {
                ChangeEinheit(((DevExpress.Xpf.Grid.GridColumn)sender), ((DevExpress.Xpf.Grid.ColumnBase)sender).UnboundExpression);
            }
        }

        #region Print

        [TOP(1)]
        [FROM(QBASE.Teilnahmeverlauf)]
        [JOIN(QBASE.Teilnahmeverlauf, ZALLELIO.Massnahmeergebnisse, "Teilnahmeverlauf.ID = Massnahmeergebnisse.TeilnahmeverlaufID AND TeilnahmeverlaufAbschnittID IS NULL ", JOIN.Jointype.LeftOuter)]
        [JOIN(QBASE.Teilnahmeverlauf, QBASE.PersonenBase, 11)]
        [JOIN(QBASE.PersonenBase, QBASE.PersonenInfos, 1, JOIN.Jointype.LeftOuter)]
        [WHERE(new object[] { QBASE.Teilnahmeverlauf, "ID =", " @p0 ", " AND ", "(", QBASE.PersonenInfos, "TechDatenGeloescht", " = 0 ", " OR ", QBASE.PersonenInfos, "PersonID", " IS NULL ", ")" })]
        private class LoadLBRDatenClass : LoadClassBase
        {
            [COLUMN(QBASE.Teilnahmeverlauf, "AuftragID")]
            public int? AuftragID { get; set; }

            // Eintritt and Austritt take the documentation's ZeitraumVon and ZeitraumBis, both
            // nullable.
            [COLUMN(QBASE.Teilnahmeverlauf, "ZeitraumVon")]
            public DateTime? Eintritt { get; set; }

            [COLUMN(QBASE.Teilnahmeverlauf, "ZeitraumBis")]
            public DateTime? Austritt { get; set; }

            [COLUMN(QBASE.PersonenBase, "NameNachname")]
            public string Nachname { get; set; }

            [COLUMN(QBASE.PersonenBase, "NameVorname")]
            public string Vorname { get; set; }

            [COLUMN(QBASE.PersonenInfos, "RvATAD")]
            public string RvATAD { get; set; }

            [COLUMN(QBASE.PersonenInfos, "RvMSATNR")]
            public string RvMSATNR { get; set; }

            [COLUMN(QBASE.PersonenInfos, "RvDF")]
            public string RvDF { get; set; }

            [COLUMN(QBASE.PersonenInfos, "RvBereichsnummer")]
            public string RvBereichsnummer { get; set; }

            [COLUMN(QBASE.PersonenInfos, "Rentenversicherungsnummer")]
            public string Rentenversicherungsnummer { get; set; }

            [COLUMN(ZALLELIO.Massnahmeergebnisse, "RvEW")]
            public string RvEW { get; set; }

            // Returns null when the query yields no row.
            public static LoadLBRDatenClass Load(QlDataContext db, int TvID)
            {
                return LoadClassBase.Load<LoadLBRDatenClass>(db, new object[] { TvID }).FirstOrDefault();
            }
            // Same query, run through QlDataContext.ExecuteFunction on the given context.
            public static LoadLBRDatenClass LoadSafe(QlDataContext db, int TvID)
            {
                return QlDataContext.ExecuteFunction(db, x => Load(x, TvID));
            }
        }

        /// <summary>
        /// Builds the report's navigation tree (Leistungen with Produkt and Tn, Tn with Person and
        /// its Referenznummer, HA and KA), attaches a print model of its documentation to each
        /// entry and then prints the view model.
        /// </summary>
        public override async void Print(bool Preview, bool Design)
        {
            var Rep = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Daten");
            var Daten = Rep.Add("Leistungen", "Leistungen", "", false);
            Daten.Add("Produkt");
            var DatenTn = Daten.Add("Tn", "Tn", "Tn.", false);

            var Person = DatenTn.Add("Person", "Person", "Person.", false);
            Person.Add("Referenznummer", "Referenznummer", "Person.Referenznummer.", false);
            Person.Add("HA", "HA", "Person.HA.", false);
            Person.Add("KA", "KA", "Person.KA.", false);

            // Entries without a documentation id are left out here and keep their Tn unchanged in
            // the loop below.
            int[] tnvIds = this.ViewModel.Leistungen.Where(x => x.TeilnahmerverlaufID.HasValue).Select(x => x.TeilnahmerverlaufID.Value).Distinct().ToArray();
            using (var dbp = ConnectionManager.NewDataContext("Print"))
            {
                // A separate untracked context loads the documentations with participant,
                // reference numbers, addresses and order in one query, leaving the page's db
                // untouched.
                Teilnahmeverlauf[] e = await dbp.Teilnahmeverlauf.Include("Teilnehmer").Include("Teilnehmer.Referenznummern").Include("Teilnehmer.Referenznummern.Art").Include("Teilnehmer.Adressen").Include("Auftrag").AsNoTracking().Where(x => tnvIds.Contains(x.ID)).ToArrayAsync();

                foreach (var item in this.ViewModel.Leistungen)
                {
                    if (item.TeilnahmerverlaufID.HasValue)
                    {
                        item.Tn = new TnPrintModel(e.SingleOrDefault(x => x.ID == item.TeilnahmerverlaufID.Value));
                    }
                }

                var addParams = new Dictionary<string, object>();

                base.Print(PrintDocument.LeistungListe, ViewModel, Rep, addParams, Preview, Design, false, false, false);
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Set by LoadDataAsync (one id in Person mode, the filtered ids in Allgemein mode, unset
        /// in Auftrag mode), reset by LoadDataAsyncBegin, and read by the command handlers.
        /// </summary>
        System.Collections.Generic.IEnumerable<int> TvIDs = null;

        #endregion

        #region Backgroundworker

        /// <summary>
        /// Clears the view model and TvIDs before the load, so commands that need TvIDs stay
        /// disabled until the load assigns it.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            Mouse.OverrideCursor = Cursors.AppStarting;

            this.ViewModel.SetBusy("Leistungen werden abgerufen...");

            this.ViewModel.Clear();
            TvIDs = null;

            return true;
        }

        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            // A load with no active registration (Person and Allgemein) or no active order
            // (Auftrag) returns null. LoadDataAsyncComplete then treats that null as false.
            if (worker.CancellationPending || ((this.ViewModel.Modus != PageMode.Auftrag) && (this.ActiveRegistration == null)) ||
                (this.ViewModel.Modus == PageMode.Auftrag && AuftragContainer.HasAuftrag == false))
            {
                return null;
            }

            RenewContext(worker);

            DateTime? Von;
            DateTime? Bis;
            Boolean IsGroupView;
            Int32[] GroupIds;
            Int32? AuftragID = null;
            LeistungViewModel[] Entries;

            switch (this.ViewModel.Modus)
            {
                case PageMode.Person:
                    AuftragID = this.ActiveRegistration.AuftragID;
                    // Person mode works on exactly one documentation, the active registration.
                    TvIDs = new Int32[1] { this.ActiveRegistration.ID };

                    this.ViewModel.ActiveRegistration = this.ActiveRegistration;

                    // With period "All", a TnV-independent period and both registration dates set,
                    // tag -1 makes LoadDataAsyncPartial set the period to the registration's
                    // range.
                    if (this.ViewModel.TimeSpanEditValue?.Type == Raldero.Components.Editors.PeriodType.All && this.ViewModel.TimeSpanEditValue?.IsTnvIndepending == true && ActiveRegistration?.Zeitraum.Von != default && ActiveRegistration?.Zeitraum.Bis != default)
                    {
                        base.PartialdataLoaded(this.ActiveRegistration, -1);
                    }

                    break;

                case PageMode.Allgemein:
                    // Allgemein mode takes the order from the filter list and deduplicates the
                    // filtered documentation ids.
                    AuftragID = TeilnehmerFilter.TnFilterListe.Massnahme;
                    TvIDs = TeilnehmerFilter.GetFilteredTvIDs().Distinct().ToArray();
                    break;

                case PageMode.Auftrag:
                    // Auftrag mode sets no TvIDs, so the worktime, UE-factor and LBR steps that
                    // need them are skipped.
                    AuftragID = AuftragContainer.AktivAuftragID;
                    break;
            }

            // Each loaded documentation gets its own worktime container, keyed by its id.
            if (this.TvIDs != null && App.DbSettings.UseWorktimeInDeliverables)
            {
                this.ViewModel._Arbeitszeiten = this.TvIDs.ToDictionary(x => x, x => new ArbeitszeitenContainer(x));
            }

            // Zeitraum
            Von = (ViewModel.Period.Start != DateTime.MinValue) ? ViewModel.Period.Start : (DateTime?)null;
            // MinValue and MaxValue mean an open bound and become null. An end bound is moved to
            // the last second of its day, so an end at 14:00 on some day becomes 23:59:59 of that
            // day and entries later that day still match.
            Bis = (ViewModel.Period.End != DateTime.MaxValue) ? ViewModel.Period.End.Date.AddDays(1).AddSeconds(-1) : (DateTime?)null;

            // Gruppen
            IsGroupView = ViewModel.SelectedGruppeId.HasValue;
            // 0 stands in when no group is selected; it is only read when IsGroupView is true.
            Int32 groupId = ViewModel.SelectedGruppeId.GetValueOrDefault(0);

            // UE-Faktoren
            lock (this.db)
            {
                // Fills TvUEDict with one factor per documentation. With an order, every loaded
                // documentation gets the order's factor. Without one, each gets its own resolved
                // value, else the default for orders, else the client's UEMinutes.
                if (AuftragID.HasValue)
                {
                    // Blocking on Result here holds the background worker thread, not the UI
                    // thread, until the factor is read.
                    var ueFaktor = Task.Run(() => MerkmaleManager.GetUeFaktorAuftrag(AuftragID.Value)).Result;
                    if (TvIDs != null)
                    {
                        foreach (var tvid in TvIDs)
                            ViewModel.TvUEDict.Add(tvid, ueFaktor);
                    }
                }
                else
                {
                    if (TvIDs != null)
                    {
                        var defaultValue = MerkmaleManager.GetDefaultValueForAufträge("uefaktor");
                        var resolvedValues = MerkmaleManager.GetAuftragValueTnv("uefaktor", TvIDs.ToArray());
                        foreach (var tvid in TvIDs)
                        {
                            if (!ViewModel.TvUEDict.ContainsKey(tvid))
                            {
                                var values = resolvedValues.Where(x => x.Id == tvid).Select(x => x.Value);
                                // DefaultIfEmpty supplies the fallback only when no resolved row
                                // exists. Example: no row, default null and UEMinutes 45 give "45"
                                // and factor 45; a row with a blank or non-numeric value adds
                                // nothing for that documentation.
                                var s = values.DefaultIfEmpty(defaultValue ?? App.ClientDbSettings.UEMinutes.ToString()).FirstOrDefault();
                                if (!String.IsNullOrWhiteSpace(s) && Int32.TryParse(s, out Int32 i))
                                    ViewModel.TvUEDict.Add(tvid, i);
                            }
                        }
                    }
                }
                if (TvIDs != null)
                {
                    // Collects the loaded documentations whose order configuration has IsLbrActive
                    // true, by joining configurations and documentations on AuftragID.
                    ViewModel.LbrAktivTnvIds = this.db.AuftraegeKonfig.OfType<AuftraegeKonfig>().Join(db.Teilnahmeverlauf, x => x.AuftragID, tv => tv.AuftragID, (x, tv) => new {x, tv}).Where(h=>TvIDs.Contains(h.tv.ID) && h.x.IsLbrActive == true).Select(h=>h.tv.ID).Distinct().ToHashSet();
                }
            }

            #region "Partial-load"

            var QuellIDs = new List<Int64>();
            var PersonenIDs = new List<Int32>();
            var ProduktIds = new List<Int32>();
            GroupIds = Array.Empty<int>();

            // Group view marks as visible only the entry ids returned for the selected group; all
            // entries are still loaded.
            if (IsGroupView)
            {
                GroupIds = this.db.GetLeistungenByGroupIdResultTypedView(groupId, " → ").Select(x => x.Id.Value).ToArray();
            }

            lock (this.db)
            {
                // Person and Allgemein modes exclude attendance entries and copies that point to
                // an original, and skip anything deleted at entry, documentation, participant or
                // order level. TNStatus entries and entries without a start date pass any period;
                // otherwise the start must lie within the bounds that are set. Example: Von set
                // and Bis null keeps entries starting on or after Von.
                if (ViewModel.Modus != PageMode.Auftrag)
                {
                    var DbEntries = this.db.Leistungen
                                    .Where(x => x.Art != (int)Leistungsart.TNAnwesenheit
                                            && x.OriginalLeistungId == null
                                            && x.TeilnahmeverlaufID.HasValue
                                            && TvIDs.Contains(x.TeilnahmeverlaufID.Value)
                                            && (x.TechDaten.Geloescht == false)
                                            && (x.Teilnahmeverlauf.TechDaten.Geloescht == false)
                                            && (x.Teilnahmeverlauf.Teilnehmer.TechDaten.Geloescht == false)
                                            && (x.Teilnahmeverlauf.AuftragID == null || x.Teilnahmeverlauf.Auftrag.TechDaten.Geloescht == false)
                                            && (
                                                (x.Art == (int)Leistungsart.TNStatus)
                                                ||
                                                (Von.HasValue == false && Bis.HasValue == false)
                                                ||
                                                (!x.Zeitraum.Von.HasValue)
                                                ||
                                                ((Von == null || x.Zeitraum.Von.Value >= Von) && (Bis == null || x.Zeitraum.Von.Value <= Bis))
                                            )
                                        )
                                    .OrderBy(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis).ThenBy(x => x.ID);
    
                    // One query fetches entry, participant name, status, period and order name;
                    // ToArray runs it, so the view models and the recipient text are built in
                    // memory.
                    Entries = DbEntries.Select(x => new { DbEntry = x, TeilnehmerName = x.Teilnahmeverlauf.Teilnehmer.Name, x.Teilnahmeverlauf.Status, x.Teilnahmeverlauf.Zeitraum, AuftragName = x.Teilnahmeverlauf.Auftrag.Anzeigename }).ToArray().Select(x => new LeistungViewModel()
                    {
                        Parent = this.ViewModel,
                        IsLbrVisible = this.ViewModel.get_IstLbrAktiv(x.DbEntry.TeilnahmeverlaufID.Value),
                        DbEntry = x.DbEntry,
                        IsVisible = (!IsGroupView || GroupIds.Contains(x.DbEntry.ID)),
                        Leistungsempfänger = LeistungViewModel.GetLeistungsEmpfänger(x.TeilnehmerName, x.Status, x.Zeitraum, x.AuftragName),
                    }).ToArray();
                }
                else
                {
                    // Auftrag mode selects entries by the entry's own order id, checks deletion
                    // only on the entry itself and gives TNStatus entries no special period
                    // handling.
                    var DbEntries = this.db.Leistungen
                                                        .Where(x => x.Art != (int)Leistungsart.TNAnwesenheit
                                                                && (x.AuftragID.HasValue && x.AuftragID == AuftragID
                                                                    || (!x.GruppeId.HasValue
                                                                        && x.AuftragID.HasValue
                                                                        && (x.AuftragID.Value == AuftragID.Value)))
                                                                && (x.TechDaten.Geloescht == false)
                                                                && (
                                                                    (Von == default && Bis == default)
                                                                    ||
                                                                    (!x.Zeitraum.Von.HasValue)
                                                                    ||
                                                                    (x.Zeitraum.Von.Value >= Von && x.Zeitraum.Von.Value <= Bis)
                                                                )
                    ).OrderBy(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis).ThenBy(x => x.ID);
    
                    // In order mode entries get no LBR visibility and no recipient text.
                    Entries = DbEntries.Select(x => new { DbEntry = x, x.Teilnahmeverlauf.Zeitraum }).ToArray().Select(x => new LeistungViewModel()
                    {
                        Parent = ViewModel,
                        IsLbrVisible = false,
                        DbEntry = x.DbEntry,
                        IsVisible = (!IsGroupView || GroupIds.Contains(x.DbEntry.ID))
                    }).ToArray();
                }
            }

            #endregion

            #region "Frozen calculating"

            // Frozen entries are found in one call for the whole set; each item is then flagged by
            // membership.
            var FrozenNtEntries = Managers.LeistungenManager.Instance.GetFrozenTnEntries(Entries.Select(x => x.DbEntry).ToArray());

            foreach (var item in Entries)
            {
                // A cancelled worker stops here and returns null, which LoadDataAsyncComplete
                // reports as cancelled.
                if (worker.CancellationPending)
                {
                    return null;
                }

                item.IsFrozen = FrozenNtEntries.Contains(item.DbEntry);

                // Get persons
                if (item.LeistungserbringerID.HasValue && !PersonenIDs.Contains(item.LeistungserbringerID.Value))
                {
                    PersonenIDs.Add(item.LeistungserbringerID.Value);
                }

                // Get Quellen
                if (item.DbEntry.QuelleID.HasValue)
                {
                    // Source ids may repeat; they only feed the Contains filter of the source
                    // query below.
                    QuellIDs.Add(item.DbEntry.QuelleID.Value);
                }

                // Get products
                if (item.ProduktId.HasValue)
                {
                    if (!ProduktIds.Contains(item.ProduktId.Value))
                        ProduktIds.Add(item.ProduktId.Value);
                }

                // Tag 0 hands each entry to the UI side, where the type check for
                // LeistungViewModel catches it before any tag test.
                base.PartialdataLoaded(item, 0);
            }

            #endregion

            #region "Person-/source-/product-load"

            lock (this.db)
            {
                // Each provider person is sent separately with tag 2, and the handler names every
                // entry with that provider id.
                IEnumerable<PersonenBase> Persons = this.db.PersonenBase.Where(x => PersonenIDs.Contains(x.ID) && x.TechDaten.Geloescht == false).ToArraySafe();

                foreach (var item in Persons)
                {
                    base.PartialdataLoaded(item, 2);
                }

                // Get Quellenbezeichnung
                var sourceQuery = this.db.EintraegeBase.AsNoTracking().Where(x => QuellIDs.Contains(x.ID) && x.TechDaten.Geloescht == false && x.LeistungID.HasValue).Select(x => new { x.Thema, x.LeistungID } );
                var sources = sourceQuery.ToArraySafe();
                var quellenDict = new Dictionary<int, string>();
                foreach (var source in sources)
                {
                    if (!quellenDict.ContainsKey(source.LeistungID.Value))
                        quellenDict.Add(source.LeistungID.Value, source.Thema);
                }
                base.PartialdataLoaded(quellenDict, 1);

                // Get Product names
                var Produkte = this.db.Produkte.AsNoTracking().Where(x => ProduktIds.Contains(x.ID) && x.TechDaten.Geloescht == false).ToArraySafe();
                // The whole product list goes out as one piece with tag 3.
                base.PartialdataLoaded(Produkte, 3);
            }

            #endregion

            // Ergebnis zurückgeben
            lock (this.db)
            {
                // True only when an order id is known and that order's configuration has LBR
                // active; LoadDataAsyncComplete stores it as IsOrderLbrActive.
                return AuftragID.HasValue && this.db.AuftraegeKonfig.OfType<AuftraegeKonfig>().AnySafe(x => x.AuftragID == AuftragID.Value && x.IsLbrActive == true);
            }
        }

        /// <summary>
        /// Merges the pieces sent by LoadDataAsync: a LeistungViewModel joins the list, tag 1 sets
        /// source titles, 2 sets the provider name, 3 applies products and -1 applies the
        /// registration period.
        /// </summary>
        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, Int32 PercentageLoaded)
        {
            if (PartialLoadedData is LeistungViewModel)
            {
                LeistungViewModel Item = (LeistungViewModel)PartialLoadedData;

                ViewModel.Leistungen.Add(Item);
            }
            else if (PercentageLoaded == 1)
            {
                foreach (var item in (Dictionary<int, string>)PartialLoadedData)
                {
                    // SingleOrDefault matches the dictionary key against each entry's database id;
                    // keys without a loaded entry are skipped.
                    var Found = this.ViewModel.Leistungen.Where(x => x.DbEntry.ID == item.Key).SingleOrDefault();
                    if (Found != null)
                    {
                        Found.QuelleBezeichnung = item.Value;
                    }
                }
            }
            else if (PercentageLoaded == 2)
            {
                PersonenBase Person = (PersonenBase)PartialLoadedData;

                // ToArray fixes the matching entries before their properties change.
                foreach (var item in this.ViewModel.Leistungen.Where(x => x.LeistungserbringerID.HasValue ? x.LeistungserbringerID.Value == Person.ID : false).ToArray())
                {
                    // The provider is shown as last name, then first name.
                    item.Leistungserbringer = Person.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.NachnameVorname);
                }
            }
            else if (PercentageLoaded == 3)
            {
                foreach (var item in (IEnumerable<Produkte>)PartialLoadedData)
                {
                    foreach (var elem in this.ViewModel.Leistungen.Where(x => x.ProduktId.HasValue ? x.ProduktId.Value == item.ID : false).ToArray())
                    {
                        elem.ApplyProduct(item);
                    }
                }
            }
            else if(PercentageLoaded == -1)
            {
                // The registration dates read here were checked against default by the sender of
                // tag -1.
                this.ViewModel.TimeSpanEditValue.Startdate = this.ActiveRegistration.Zeitraum.Von.Value;
                this.ViewModel.TimeSpanEditValue.Enddate = this.ActiveRegistration.Zeitraum.Bis.Value;
                this.ViewModel.TimeSpanEditValue.ApplyPeriod();
            }
        }

        /// <summary>
        /// A load error opens a retry or cancel message: Retry returns false and Cancel clears the
        /// busy state and returns true. A cancelled load only clears the busy state. Otherwise only
        /// a boxed true counts as LBR-active, so the null of an early exit gives false.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            Mouse.OverrideCursor = null;

            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        this.ViewModel.ClearBusy();
                        break;

                    case MsgResult.Retry:
                        return false;
                }

                return true;
            }
            else if (Canceled)
            {
                this.ViewModel.ClearBusy();
                return true;
            }

            this.ViewModel.IsOrderLbrActive = (LoadedData as bool?) == true;

            // Gruppen is announced again only when no group is selected.
            if (this.ViewModel.SelectedGruppe == null)
            {
                this.ViewModel.Changed(nameof(this.ViewModel.Gruppen));
            }

            this.ViewModel.Changed(nameof(this.ViewModel.VisibleLeistungen));
            this.ViewModel.Changed(nameof(this.ViewModel.Leistungen));
            this.ViewModel.ClearBusy();

            return true;
        }

        /// <summary>
        /// With Cancel set nothing is written, yet the result is true. After a successful write,
        /// the LeistungenPage in Content.Doku.Leistungserfassung is marked for reload. On an
        /// exception Ignore returns true with the changes unsaved, Cancel returns false, and any
        /// other result runs the loop again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                this.ViewModel.SetBusy("Daten werden gespeichert...");

                try
                {
                    if (!Cancel)
                    {
                        this.db.SaveData();
                        BasePage.MustReload(typeof(Priletra.life.Content.Doku.Leistungserfassung.LeistungenPage));
                    }

                    this.ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception e)
                {
                    this.ViewModel.ClearBusy();

                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, e))
                    {
                        case MsgResult.Ignore: return true;
                        case MsgResult.Cancel: return false;
                    }
                }
            }
        }

        #endregion

        #region SendLBR

        public void SendLBRCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Sending needs Person mode, exactly one loaded documentation with LBR active and a
            // view model that reports CanSend.
            e.CanExecute = (ViewModel != null) && (TvIDs != null) && (ViewModel.Modus == PageMode.Person) && TvIDs.Count() == 1 && ViewModel.get_IstLbrAktiv(TvIDs.First()) && ViewModel.CanSend;
        }

        public void SendLBRCommandExecuted(object sender, RoutedEventArgs e)
        {
            // The checks and the send dialog are SendToLbr's.
            this.SendToLbr();
        }
        
        /// <summary>
        /// Looks for a non-deleted, non-blank Institutionskennzeichen in three steps: one tied to
        /// the active registration's order, then one tied to the order's current location address,
        /// then one tied to the client company. It returns null when no step finds a value.
        /// </summary>
        private async Task<String> DetermineInstitutionskennzeichenAsync()
        {
            var ActAuftragId = TnData.ActiveRegistration.AuftragID.Value;

            var BaseQuery = this.db.Referenznummern.OfType<Referenznummern>()
                                                            .Where(x => x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.Institutionskennzeichen && x.TechDaten.Geloescht == false && x.Wert != null && x.Wert.Trim() != string.Empty);
            

            string ReturnValue = await BaseQuery.Where(x => x.AuftragID.HasValue && x.AuftragID.Value == ActAuftragId).Select(x => x.Wert).FirstOrDefaultAsync();


            if (String.IsNullOrEmpty(ReturnValue))
            {
                var AuftragStandortId = await AufträgeManager.GetCurrentStandortAddressId(ActAuftragId);

                if (AuftragStandortId != null && AuftragStandortId.HasValue)
                {
                    ReturnValue = await BaseQuery.Where(x => x.AdresseID.HasValue && x.AdresseID.Value == AuftragStandortId.Value).Select(x => x.Wert).FirstOrDefaultAsync();
                }
            }

            if (String.IsNullOrEmpty(ReturnValue))
            {
                ReturnValue = await BaseQuery.Where(x => x.FirmaID.HasValue && x.FirmaID.Value == Identity.IdentityManager.ClientId).Select(x => x.Wert).FirstOrDefaultAsync();
            }

            return ReturnValue;
        }
        
        /// <summary>
        /// Two checks come before sending: an activity key not ending in "99", then more than 100
        /// combined entries. Each check shows a message, and the send goes on past it only when
        /// Msg.Show returns MsgResult.Ignore.
        /// </summary>
        public void LeistungSendWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            if(SendViewModel.Tätigkeit.Schlüssel.EndsWith("99") == false && Raldero.Components.Dialogs.Msg.Show("LBR-Übermittlung", "Ungültige Angaben", @"Die 8. und 9. Stelle des Tätigkeitsschlüssels sind gemäß dem LBR-Handbuch mit 9 - keine Angabe zu codieren. Korrigieren Sie den Tätigkeitsschlüssel beim Tn unter ""Schule und Beruf"" > ""Allgemeine Angaben"" bevor Sie die Daten übermitteln.", MsgButtons.OKCancel, MsgIcons.Warning, MsgResult.Cancel) != MsgResult.Ignore)
            {
                return;
            }

            if(SendViewModel.CombinedLeistungen.Count > 100 && Raldero.Components.Dialogs.Msg.Show("LBR-Übermittlung", "Senden nicht möglich", $"Das Übermitteln der {SendViewModel.CombinedLeistungen.Count} zusammengefassten Leistungen ist nicht möglich, weil das System der DRV maximal 100 Einträge zulässt.<br/>Wenden Sie sich an die zuständige Rentenversicherung, um die Vorgehensweise zu klären.<br /><br />Wenn Sie diesen Hinweis ignorieren, werden nur die 100 ersten Einträge übermittelt.", MsgButtons.OKCancel, MsgIcons.None, MsgResult.None) != MsgResult.Ignore)
            {
                return;
            }

            while (true)
            {
                // A null response ends the send without a message.
                var response = SendViewModel.SendLBR();
                if (response == null)
                {
                    return;
                }

                switch (response.ReturnCode)
                {
                    // KeinCode shows the response's error text and stops without saving.
                    case LBRReturnCodes.KeinCode:
                        Msg.Show("LBR-Datenübermittlung", "Übermittlungsfehler", response.ErrorText, MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                        return;
                    // On E00 the context and the client settings are saved, the dialog closes and
                    // every sent entry reloads its state before the success message.
                    case LBRReturnCodes.E00:
                        db.SaveData();

                        App.ClientDbSettings.Save();
                        this.LeistungSendWindow.Close();

                        var Ccc = SendViewModel.Leistungen.ToArray();

                        foreach (var item in Ccc)
                            item.Refresh();

                        Msg.Show("LBR-Datenübermittlung", "Datenübertragung beendet", "Ihre Leistungen wurden erfolgreich an die Deutsche Rentenversicherung übermittelt.", MsgButtons.OK, MsgIcons.Info, MsgResult.None);
                        return;
                    // Other codes show the error text plus the code's description: Cancel stops,
                    // Ignore closes the dialog, and any other result sends again.
                    default:
                        MsgResult yesNo = Msg.Show("LBR-Datenübermittlung", "Übermittlungsfehler", response.ErrorText + "<br /><br />" + Enumerations.EnumFunctions.GetEnumDescription(response.ReturnCode, true), MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, response.Exception);
                        switch(yesNo)
                        {
                            case MsgResult.Cancel: return;
                            case MsgResult.Ignore: LeistungSendWindow.Close(); return;
                        }
                        break;
                }
            }
        }

        #endregion SendLBR

        #region CopyEntry-Handling

        public void LeistungEditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            // A new entry joins the context and the list; then the values kept beside the entity
            // are written back and the page saves. The dialog closes only after a save.
            var Entry = this.ViewModel.CurrentLeistung;
            bool IsNew = e.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add;
            // The lock guards db against the background load, which locks the same context.
            lock (this.db)
            {
                if (IsNew)
                    this.db.Leistungen.Add(Entry.DbEntry);
                // Values the view model keeps beside the entity are copied into it before SaveData
                // writes the context.
                Entry.WriteAdditionalProperties(Entry.DbEntry);
            }
            if (IsNew)
                this.ViewModel.Leistungen.Add(Entry);

            // When SaveData returns false the dialog stays open with the entry still in the
            // context.
            if (this.SaveData(false))
            {
                this.ViewModel.Changed(nameof(this.ViewModel.VisibleLeistungen));
                this.LeistungEditWindow.Close();
            }
        }

        /// <summary>
        /// A new entry is dropped by clearing CurrentLeistung. An edited one has its entity changes
        /// rejected first, and only then are the view model and its extra values read again, so the
        /// display matches the stored row.
        /// </summary>
        public void LeistungEditWindow_CancelButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
        {
            if (e.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.New)
                this.ViewModel.CurrentLeistung = null;
            else{
                lock (this.db)
                {
                    this.db.RejectChanges(this.ViewModel.CurrentLeistung.DbEntry);
                    this.db.DetectChanges();
                }
                this.ViewModel.CurrentLeistung.Refresh();
                this.ViewModel.CurrentLeistung.ReadAdditionalProperties(this.ViewModel.CurrentLeistung.DbEntry);
            }
            
            
        }

        #endregion CopyEntry-Handling
        #endregion Eventhandler
        #endregion
    }
}
