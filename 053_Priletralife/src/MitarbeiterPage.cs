/*
 * Lists employees in a grid and works either as a standalone management page or as a modal picker.
 * The constructors and NavigatedTo set three load filters and the selection mode, and set Init to
 * true when these change. LoadDataAsyncBegin passes the filters to ViewModel.LoadData. When the
 * page is built, it adds one grid column per person reference-number kind and fills
 * ViewModel.Merkmale from the employee filter fields. Routed commands add an employee, open it,
 * move it to another client, or soft-delete the selected employees. GetReturnValue hands the
 * selected row or rows back according to SelectionMode.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Allgemein.Merkmale.Interfaces;
using Priletra.life.Content.Orga;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using Priletra.life.Tokens;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.life
{
    public partial class MitarbeiterPage : BasePage
    {
        /// <summary>
        /// Assigned once in the constructor from the page resource keyed "ViewModel"; every load,
        /// command and return value goes through it.
        /// </summary>
        private readonly MitarbeiterPageViewModel ViewModel;
        public SelectionModes SelectionMode { get; set; }
        /// <summary>
        /// LoadUsers, ShowUserWithCertificate and ExcludedEmployeeIds are the arguments
        /// LoadDataAsyncBegin hands to ViewModel.LoadData. NavigatedTo compares incoming parameters
        /// against them to decide whether Init must be set.
        /// </summary>
        private bool LoadUsers;
        private bool ShowUserWithCertificate;
        private IEnumerable<int> ExcludedEmployeeIds;

        /// <summary>
        /// InitializeComponent must run first, because the ViewModel resource and Grid come from
        /// it. ViewModel must be assigned before AddMerkmalColumns, which writes
        /// ViewModel.Merkmale.
        /// </summary>
        public MitarbeiterPage()
        {
            InitializeComponent();
            ViewModel = (MitarbeiterPageViewModel)FindResource("ViewModel");
            AddReferenceNumberColumns();
            AddMerkmalColumns();
        }

        /// <summary>
        /// Loads users, optionally only those with a certificate. SelectionMode is left at its
        /// default.
        /// </summary>
        public MitarbeiterPage(bool OnlyUsersWithCertificate) : this()
        {
            ShowUserWithCertificate = OnlyUsersWithCertificate;
            LoadUsers = true;
        }

        /// <summary>
        /// Picker variant: multi-selection with the given employee IDs excluded, and NeedsUsers
        /// deciding whether users are loaded.
        /// </summary>
        public MitarbeiterPage(IEnumerable<int> ExcludedEmployeeIds, bool NeedsUsers) : this()
        {
            this.ExcludedEmployeeIds = ExcludedEmployeeIds;
            this.LoadUsers = NeedsUsers;
            SelectionMode = SelectionModes.MultiSelection;
        }
        /// <summary>
        /// Same as the two-argument form with NeedsUsers fixed to true.
        /// </summary>
        public MitarbeiterPage(IEnumerable<int> ExcludedEmployeeIds) : this(ExcludedEmployeeIds, true)
        {}
        private void AddReferenceNumberColumns()
        {
            // Each reference-number kind flagged IstPerson gets a read-only string column bound to
            // the row indexer. For a kind with ID 7, the path "[7]" calls SimpleMitarbeiter[7] and
            // shows the first non-deleted value of that kind, or an empty cell.
            foreach (Referenznummerarten Referenznummer in Listings.ReferenzNrArten.Where(r => r.IstPerson))
            {
                GridColumn gC = new()
                {
                    UnboundType = UnboundColumnType.String,
                    Header = Referenznummer.Kurzname,
                    HeaderToolTip = Referenznummer.Bezeichnung,
                    Width = 120,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
                    {
                        HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center
                    },

                    Binding = new Binding($"[{Referenznummer.ID}]")
                    {
                        Mode = BindingMode.OneWay,
                    }
                };
                // Inserting at Count - 2 keeps the last two columns from the XAML at the end, and
                // the added kinds keep their listing order. With 5 columns the first goes to index
                // 3 and the next to index 4. The grid needs at least two existing columns,
                // otherwise the index is negative.
                Grid.Columns.Insert(Grid.Columns.Count - 2, gC);
            }
        }
        private void AddMerkmalColumns()
        {
            // Keeps only filter fields that are employee filters, visible in lists and owned by
            // the current client. The header falls back to Bezeichnung when Kurzname is null or
            // whitespace. The spread materialises the query at once.
            ViewModel.Merkmale = [.. (from filterfeld in Listings.Filterfelder
                                      where filterfeld.IstMitarbeiterfilter && filterfeld.InListenSichtbar && filterfeld.MandantID == IdentityManager.ClientId
                                      select new FilterFeldColumn()
                                      {
                                          ColumnType = DynamicGridColumnTypes.Property,
                                          ID = filterfeld.ID,
                                          StandardWert = filterfeld.Standardwert,
                                          DatenType = filterfeld.Datentyp,
                                          DatenTypeIsLink = filterfeld.DatentypIsLink.GetValueOrDefault() ,
                                          Header = String.IsNullOrWhiteSpace(filterfeld.Kurzname) ? filterfeld.Bezeichnung : filterfeld.Kurzname,
                                          HeaderToolTip = filterfeld.Bezeichnung
                                      })];
        }
        /// <summary>
        /// Three parameter shapes: none means the plain list, one is either an exclusion list or a
        /// certificate flag, and two are an exclusion list plus a users flag. Init is set only when
        /// the requested state differs from the current one.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (!Params.Any())
            {
                // Resets to single selection and no filters, but only if any filter is currently
                // set.
                if (ExcludedEmployeeIds != null || LoadUsers || ShowUserWithCertificate)
                {
                    ExcludedEmployeeIds = null;
                    SelectionMode = SelectionModes.SingleSelection;
                    LoadUsers = false;
                    ShowUserWithCertificate = false;
                    Init = true;
                }
                return;
            }
            else if (Params.Length == 1)
            {
                if (Params[0] == null || Params[0] is IEnumerable<int>)
                {
                    // Re-initialises unless the page is already in exclusion mode with an equal
                    // list (same order), users loaded and no certificate filter. A null parameter
                    // always re-initialises and clears the exclusions.
                    if (ExcludedEmployeeIds == null || Params[0] == null || ShowUserWithCertificate || !LoadUsers || !CollectionIsEqual(ExcludedEmployeeIds, (IEnumerable<int>)Params[0]))
                    {
                        ExcludedEmployeeIds = (IEnumerable<int>)Params[0];
                        SelectionMode = SelectionModes.MultiSelection;
                        LoadUsers = true;
                        ShowUserWithCertificate = false;
                        Init = true;
                    }
                    return;
                }
                else if (ExcludedEmployeeIds != null || LoadUsers || ShowUserWithCertificate != (bool)Params[0])
                {
                    // Any other single parameter is cast to bool as the certificate flag, so a
                    // non-bool value throws InvalidCastException.
                    ExcludedEmployeeIds = null;
                    LoadUsers = true;
                    SelectionMode = SelectionModes.SingleSelection;
                    ShowUserWithCertificate = (bool)Params[0];
                    Init = true;
                    return;
                }
            }
            else if (ExcludedEmployeeIds == null || ShowUserWithCertificate || LoadUsers != (bool)Params[1] || !CollectionIsEqual(ExcludedEmployeeIds, (IEnumerable<int>)Params[0]))
            {
                // Two or more parameters: Params[0] is the exclusion list and Params[1] the users
                // flag, and any further entries are ignored. Nothing changes when the list, users
                // flag and absent certificate filter already match.
                ExcludedEmployeeIds = (IEnumerable<int>)Params[0];
                SelectionMode = SelectionModes.MultiSelection;
                LoadUsers = (bool)Params[1];
                ShowUserWithCertificate = false;
                Init = true;
            }
        }
        /// <summary>
        /// Close-and-save is always offered. The add, edit, move and delete entries appear only
        /// when the page is not modal, so a picker shows just the confirmation.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), Strings.MenuCloseAndSave, BasePageCore.Icons.Check);
            if (!IsModal)
            {
                AddMenuItem(AddCommand, "Neuen Mitarbeiter hinzufügen", BasePageCore.Icons.Add);
                AddMenuItem(EditCommand, "Mitarbeiter bearbeiten", BasePageCore.Icons.Edit, Foreground: BasePageCore.IconColors.DarkGreen);
                AddMenuItem(MoveCommand, "Mitarbeiter verschieben", BasePageCore.Icons.SchreibtischObj, Foreground: BasePageCore.IconColors.DarkGreen);
                AddMenuItem(DelCommand, "Mitarbeiter löschen", BasePageCore.Icons.Remove, Foreground: BasePageCore.IconColors.Red);
            }
        }
        /// <summary>
        /// Both overloads report Person regardless of their arguments.
        /// </summary>
        new public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Person;
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Person;

        public static RoutedCommand AddCommand = new RoutedCommand("Mitarbeiter_ADD|Mitarbeiter hinzufügen|Ermöglicht das Hinzufügen von Mitarbeitern.", typeof(MitarbeiterPage));
        /// <summary>
        /// Opens the new-participant wizard for the Mitarbeiter type.
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e) => new NeuerTeilnehmerWizardWindow(typeof(Mitarbeiter), null).ShowDialog(false);
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

        public static RoutedCommand EditCommand = new RoutedCommand("Mitarbeiter_EDIT|Mitarbeiter bearbeiten|Ermöglicht das Bearbeiten von Mitarbeitern.", typeof(MitarbeiterPage));
        /// <summary>
        /// In a modal picker, Edit returns the selected row instead of navigating. Otherwise it
        /// opens SdPersonPage with the row ID as its only parameter and the name as its title. The
        /// CanExecute handler guarantees a selection when Edit is invoked through the command.
        /// </summary>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsModal)
            {
                ModalReturnValue = ViewModel.SelectedItem;
            }
            else
            {
                SimpleMitarbeiter Row = ViewModel.SelectedItem;
                MainModule.NavigateTo(typeof(SdPersonPage), [Row.ID], Row.Name.ToString(), false);
            }
        }
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel?.SelectedItem != null;

        public static RoutedCommand MoveCommand = new RoutedCommand("Mitarbeiter_MOVE|Mitarbeiter verschieben|Ermöglicht das Verschieben von Mitarbeitern auf andere Mandanten.", typeof(MitarbeiterPage));
        /// <summary>
        /// Asks for confirmation, then a target client, and does nothing if the dialog is cancelled
        /// or the current client is chosen. The change uses its own data context rather than the
        /// page's db, so it is saved independently of any pending page edits.
        /// </summary>
        private void MoveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SimpleMitarbeiter ActRow = ViewModel.SelectedItem;
            if (Msg.Show($"Bestandsmanager",
                $"Mitarbeiter verschieben",
                $"Diese Funktion verschiebt <b>{ActRow.Name.ToString(NameType.NameFormat.AnredeTitelVornameNachname)}</b> auf einen anderen Mandanten.<br/><br/>" +
                $"Dies ändert nicht die Berechtigungen des etwaig verknüpften Benutzers. Diese müssen im Programmbereich Sicherheit{'\u2192'}Benutzerverwaltung im Backstage-Bereich ggfs. angepasst werden.<br/><br/>" +
                $"Wählen Sie im folgenden Dialog den neuen Mandanten aus.",
                MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                MandantViewModel NewMandant = Dialog.ShowSelectDialog<MandantViewModel>(typeof(MandantChoosePage), "Mandant auswählen");
                if (NewMandant != null && NewMandant.ID != IdentityManager.ClientId)
                {
                    int NewClientId = NewMandant.ID;
                    using QlDataContext db = ConnectionManager.NewDataContext();
                    // Single throws if the employee ID does not match exactly one record.
                    Mitarbeiter person = db.Mitarbeiter.Single(x => x.ID == ActRow.ID);
                    var OldClientId = person.MandantID;
                    // The filtered Include loads only this person's assignments into each team, so
                    // the later SelectMany removes this person's memberships and nobody else's.
                    // Only non-deleted teams of the old client that contain the person are
                    // returned.
                    var Teams = db.Teams.Include(x => x.Zuordnungen.Where(y => y.PersonID == ActRow.ID)).Where(x => x.MandantenID == OldClientId && x.TechDaten.Geloescht == false && x.Zuordnungen.Any(y => y.PersonID == ActRow.ID)).ToArray();
                    if (Teams.Any())
                    {
                        string Liste = $"{Teams.Length.SelectCaseNz("im Team ", "in den Teams ")}{String.Join(", ", Teams.Select(x => x.Bezeichnung))}";
                        // Only Yes continues. No and Cancel both abort the move before anything is
                        // saved.
                        if (Msg.Show($"Bestandsmanager",
                            $"Team-Zugehörigkeit",
                            $"{person.GenderText("Der Mitarbeiter", "Die Mitarbeiterin", "Der/die Mitarbeitende")} ist {Liste} Mitglied. Da {Teams.Length.SelectCaseNz("Das Team", "Die Teams")} nicht zum neuen Mandanten gehören, muss die Zuordnung gelöst werden.<br/><br/>" +
                            $"Möchten Sie, dass {ActRow.Name.ToString(NameType.NameFormat.AnredeTitelVornameNachname)} aus {Teams.Length.SelectCaseNz("dem Team", "den Teams")} automatisch entfernt wird? Anderenfalls wird der Verschiebe-Vorgang abgebrochen.",
                            MsgButtons.YesNoCancel, MsgIcons.Warning, MsgResult.Cancel) == MsgResult.Yes)
                        {
                            // ToArray snapshots the assignments before they are removed from the
                            // context.
                            foreach (TeamZuordnung teamZuordnung in Teams.SelectMany(x => x.Zuordnungen).ToArray())
                            {
                                db.TeamZuordnung.Remove(teamZuordnung);
                            }
                        }
                        else return;
                    }
                    // The client change, change stamp and any team-assignment removals are
                    // committed by the single SaveChanges below.
                    person.MandantID = NewClientId;
                    person.TechDaten.GeaendertDatum = DateTime.Now;
                    person.TechDaten.GeaendertUser = IdentityManager.User.Acronym;
                    db.SaveChanges();
                    // The moved row is taken out of the grid list only after the save succeeded;
                    // an exception from SaveChanges skips this and the success message.
                    if (ViewModel.Mitarbeiter.Contains(ActRow))
                    {
                        ViewModel.Mitarbeiter.Remove(ActRow);
                    }
                    Msg.Show($"Bestandsmanager", $"Mitarbeiter verschieben", $"Der Verschiebe-Vorgang wurde erfolgreich durchgeführt.", MsgButtons.Ok, MsgIcons.Information, MsgResult.Ok);
                }
            }
        }
        private void MoveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel?.SelectedItem != null;

        public static RoutedCommand DelCommand = new RoutedCommand("Mitarbeiter_DEL|Mitarbeiter löschen|Ermöglicht das Löschen von Mitarbeitern.", typeof(MitarbeiterPage));
        /// <summary>
        /// Confirms with a count, e.g. 3 rows give "werden die 3 ausgewählten Mitarbeiter".
        /// Deletion is soft: TechDaten is flagged with time and user acronym, and nothing is
        /// removed from the database.
        /// </summary>
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            int Anzahl = ViewModel.SelectedItems.Count;
            string Message = $"Es {(Anzahl == 1 ? "wird der ausgewählte Mitarbeiter" : $"werden die {Anzahl} ausgewählten Mitarbeiter")} gelöscht.<br/><br/>Wollen Sie fortfahren?";
            if (Msg.Show("Mitarbeiter löschen", "Mitarbeiter löschen", Message, MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.No) == MsgResult.Yes)
            {
                // ToList snapshots the selection, so removing rows from ViewModel.Mitarbeiter
                // during the loop does not alter the sequence being enumerated.
                foreach (SimpleMitarbeiter row in ViewModel.SelectedItems.ToList())
                {
                    // The lock is held only while the shared db is modified and is released before
                    // SavePage runs.
                    using (dbLock.EnterScope())
                    {
                        var MitarbeiterID = row.ID;
                        // Rows already deleted or missing are skipped silently, yet SavePage still
                        // runs and the row is still removed from the list when it reports success.
                        Mitarbeiter person = db.Mitarbeiter.SingleOrDefault(m => m.ID == MitarbeiterID && m.TechDaten.Geloescht == false);
                        if (person != null)
                        {
                            TechDatenType techDaten = person.TechDaten;
                            techDaten.Geloescht = true;
                            techDaten.GeloeschtDatum = DateTime.Now;
                            techDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                            // The person's non-deleted addresses get the same deletion stamp, so
                            // they are hidden together with the employee.
                            foreach (PersonenAdressen adresse in db.PersonenAdressen.Where(adr => adr.PersonID == MitarbeiterID && adr.TechDaten.Geloescht == false).ToArray())
                            {
                                TechDatenType adressenTech = adresse.TechDaten;
                                adressenTech.Geloescht = true;
                                adressenTech.GeloeschtDatum = DateTime.Now;
                                adressenTech.GeloeschtUser = MainModule.ActUser.Acronym;
                            }
                        }
                    }
                    // Saves once per row; a row leaves the list only when SavePage returns true.
                    if (SavePage(false, false))
                    {
                        ViewModel.Mitarbeiter.Remove(row);
                    }
                }
            }
        }
        /// <summary>
        /// Enabled as soon as at least one row is selected.
        /// </summary>
        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = ViewModel.SelectedItems.Count > 0;

        /// <summary>
        /// Loading happens in ViewModel.LoadData, called here with the three filter fields.
        /// LoadDataAsync returns null, so the background step adds nothing.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.LoadData(ShowUserWithCertificate, ExcludedEmployeeIds, LoadUsers);
            return true;
        }
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) { }
        /// <summary>
        /// Retry only clears the busy state and returns true; nothing here repeats the load. Abort
        /// returns false, and Ignore falls through to true.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                    MsgButtons.AbortRetryIgnore, MsgIcons.Exclamation, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry: ViewModel.ClearBusy(); break;
                    case MsgResult.Abort: return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Holds dbLock for the whole loop. With Cancel set, SaveChanges is skipped and true is
        /// returned. After an exception, Yes returns true, No returns false, and any other answer
        /// loops to try SaveChanges again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            using (dbLock.EnterScope())
            {
                while (true)
                {
                    ViewModel.SetBusy(Strings.BusySaveData);
                    try
                    {
                        if (!Cancel) db.SaveChanges();
                        ViewModel.ClearBusy();
                        return true;
                    }
                    catch (Exception exception)
                    {
                        ViewModel.ClearBusy();
                        switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.YesNoCancel, MsgIcons.Exclamation, MsgResult.Retry, exception))
                        {
                            case MsgResult.Yes: return true;
                            case MsgResult.No: return false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One flat row per printed employee, filled in Print from the name, the address and
        /// reference numbers read through the row indexer.
        /// </summary>
        private class PrintTableElement
        {
            public string Anrede { get; set; }
            public string Vorname { get; set; }
            public string Nachname { get; set; }
            public string Straße { get; set; }
            public string PLZ { get; set; }
            public string Ort { get; set; }
            public string ABH_AKtenzeicher { get; set; }
            public string Aktenzeichen { get; set; }
            public string BA_Kundennummer { get; set; }
            public string BAMF_Aktenzeichen { get; set; }
            public string BVA_Aktenzeichen { get; set; }
            public string Debitorennummer { get; set; }
            public string Kreditorennummer { get; set; }
            public string Kundennummer { get; set; }
            public string Personalnummer { get; set; }
            public string TGS_Aktenzeichen { get; set; }
        }
        /// <summary>
        /// Only rows that pass the grid's current filter are printed. Each reference-number
        /// property reads the row indexer with a fixed kind ID, giving null when the employee has
        /// no non-deleted value of that kind. The variables dictionary is passed empty.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties NavigationContent = new ("Mitarbeiter", "");
            List<PrintTableElement> printTable = [];
            foreach (SimpleMitarbeiter Row in Grid.GetFilteredRows<SimpleMitarbeiter>())
            {
                printTable.Add(new PrintTableElement()
                {
                    Anrede = Row.Name.Anrede,
                    Vorname = Row.Name.Vorname,
                    Nachname = Row.Name.Nachname,
                    Straße = Row.Anschrift.Strasse,
                    PLZ = Row.Anschrift.Plz,
                    Ort = Row.Anschrift.Ort,
                    ABH_AKtenzeicher = Row[14],
                    Aktenzeichen = Row[9],
                    BA_Kundennummer = Row[1],
                    BAMF_Aktenzeichen = Row[3],
                    BVA_Aktenzeichen = Row[15],
                    Debitorennummer = Row[10],
                    Kreditorennummer = Row[11],
                    Kundennummer = Row[2],
                    Personalnummer = Row[12],
                    TGS_Aktenzeichen = Row[16]
                });
            }
            Dictionary<string, object> Variablen = new ();
            base.Print(Raldero.Types.Enums.PrintDocument.Personalliste, printTable, NavigationContent, Variablen, Preview, Design);
        }
        
        /// <summary>
        /// Multi-selection returns an array of all selected rows, empty if none. Single selection
        /// returns the selected row, which may be null.
        /// </summary>
        public override object GetReturnValue()
        {
            return SelectionMode == SelectionModes.MultiSelection ? ViewModel.SelectedItems.ToArray() : ViewModel.SelectedItem;
        }

        /// <summary>
        /// Order-sensitive comparison: [1,2] against [1,2] is true, [1,2] against [2,1] is false,
        /// and sequences of different length fail on the count check. Each sequence is enumerated
        /// twice, once by Count and once by the loop.
        /// </summary>
        private bool CollectionIsEqual(IEnumerable<int> list1, IEnumerable<int> list2)
        {
            if (list1.Count() != list2.Count())
            {
                return false;
            }
            var enumerator1 = list1.GetEnumerator();
            var enumerator2 = list2.GetEnumerator();
            while (enumerator1.MoveNext())
            {
                enumerator2.MoveNext();
                if (enumerator1.Current != enumerator2.Current)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Grid row for one employee. Attribute columns read their values from Merkmale, and
        /// reference-number columns read theirs through the indexer.
        /// </summary>
        public class SimpleMitarbeiter : ISupportsAttributeColumns
        {
            public IEnumerable<Referenznummern> Referenznummern;
            public bool ActMandant;
            public bool MandantOK;
            public bool HasValidCertificate;
            public Raldero.Types.Enums.LockReason LockReason;
            /// <summary>
            /// Returns the value of the first non-deleted reference number with the given kind ID,
            /// or null when none exists.
            /// </summary>
            public string this[int ArtID] => Referenznummern.
                Where(r => r.ArtID == ArtID && !r.TechDaten.Geloescht).
                Select(r => r.Wert).
                FirstOrDefault();
            /// <summary>
            /// Uses whichever reference-number kind is currently set in
            /// TeilnehmerFilter.TnFilterListe.RefNrArt.
            /// </summary>
            public string GetActualReferenceNo() => this[TeilnehmerFilter.TnFilterListe.RefNrArt.ID];
            public string GetActualReferenceNoType() => TeilnehmerFilter.TnFilterListe.RefNrArt.Bezeichnung;
            public int ID { get; set; }
            public string Mandant { get; set; }
            public NameType Name { get; set; }
            public DateTime? Bis { get; set; }
            public bool Sec { get; set; }
            public string Geburtsname { get; set; }
            public DateTime? Geburtsdatum { get; set; }
            /// <summary>
            /// Anschrift, Kommunikation and Merkmale ignore null assignments, so they stay
            /// non-null; Print relies on this when it reads Anschrift fields.
            /// </summary>
            public AdressenType Anschrift { get => _Anschrift; set => _Anschrift = value ?? _Anschrift; }
            public KommunikationType Kommunikation { get => _Kommunikation; set => _Kommunikation = value ?? _Kommunikation; }
            public TechDatenType TechDaten { get; set; }
            public Dictionary<int, string> Merkmale { get => _Merkmale; set => _Merkmale = value ?? _Merkmale; }
            public FilterfelderTn[] Filterfelder { get => _Filterfelder; set => FelderfelderSet(value); }

            private AdressenType _Anschrift = new AdressenType();
            private KommunikationType _Kommunikation = new KommunikationType();
            private Dictionary<int, string> _Merkmale = [];
            private FilterfelderTn[] _Filterfelder = [];
            /// <summary>
            /// A null value keeps the previous array, and Merkmale is rebuilt from it either way. A
            /// null FilterfeldID becomes key 0, and two entries with the same key make ToDictionary
            /// throw ArgumentException.
            /// </summary>
            private void FelderfelderSet(FilterfelderTn[] value)
            {
                _Filterfelder = value ?? _Filterfelder;
                Merkmale = _Filterfelder.ToDictionary(x => x.FilterfeldID.GetValueOrDefault(), x => x.Eintrag);
            }
            /// <summary>
            /// The int-ID overload always returns an empty string, and both SetAttributeValue
            /// overloads do nothing.
            /// </summary>
            public string GetAttributeValue(int attributeId)
            {
                return "";
            }
            public void SetAttributeValue<T>(int attributeId, T value)
            {
            }
            /// <summary>
            /// Expects a FieldName with exactly one underscore and a numeric suffix. For
            /// "prefix_17" it returns Merkmale[17], or "" when that key is absent; any other shape
            /// returns "".
            /// </summary>
            public object GetAttributeValue(FilterFeldColumn column)
            {
                if (column.FieldName.Split('_').Length == 2 && int.TryParse(column.FieldName.Split('_')[1], out int attributeId1))
                {
                    if (!Merkmale.TryGetValue(attributeId1, out var value))
                        return "";
                    return value;
                }
                return "";
            }
            public void SetAttributeValue<T>(FilterFeldColumn column, T value)
            {
            }
        }
    }
}
