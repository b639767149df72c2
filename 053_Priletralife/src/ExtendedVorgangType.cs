/*
 * Backs the editing view of one process record (Vorgänge) as a set of bindable properties that
 * raise change notifications. Assigning Vorgang raises notifications for every dependent property
 * and loads the customer's sites. The string-parameter command goes through
 * ActionCommandCanExecute and ActionCommandExecuted, which change the status of a work step or of
 * the process, hand the process to another employee through a selection dialog, or push the new
 * status to a linked service order. Lookup lists (titles from the last year, staff short codes)
 * live in static caches filled by the first read. Several setters persist through SaveData and the
 * owning page, so Vorgang and Parent must be assigned before those setters run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF.ValueConverter;
using Priletra.common;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;



namespace Priletra.life
{
    /// <summary>
    /// Computed properties such as IsLocked and IsSelectedItemReadOnly have no backing field, so
    /// each setter that changes one of their inputs must raise their names itself.
    /// </summary>
    public class ExtendedVorgangType : INotifyPropertyChanged
    {
        #region Privates Member

        /// <summary>
        /// These three static caches are filled by the first getter call and never cleared by this
        /// class, so every instance shares them and entries added later stay invisible until the
        /// application domain restarts.
        /// </summary>
        private static ObservableCollection<string> _ArbeitschrittTitles;
        private static ObservableCollection<string> _VorgangTitles;
        private static Dictionary<string, string> _Mitarbeiter;

        /// <summary>
        /// The Arbeitsschritte setter replaces this collection as a whole, so bound views depend on
        /// its change notification rather than on collection events.
        /// </summary>
        private ObservableCollection<ArbeitsschrittViewModel> arbeitsschritte =
            new ObservableCollection<ArbeitsschrittViewModel>();

        private bool _FocusTitle;
        private bool _FocusBeschreibung;
        private Vorgänge _Vorgang;
        /// <summary>
        /// Reset to 0 whenever KundeFastSearch receives a different text. This class does not read
        /// it otherwise, and it is internal so that other code can advance it.
        /// </summary>
        internal int KundeFastSearchSkipCount = 0;
        private string _KundeFastSearch;
        internal int KundeApFastSearchSkipCount = 0;
        private string _KundeApFastSearch;
        /// <summary>
        /// Filled by OpenServiceOrder when DbID is set, then turned into plain text by
        /// OverrideFileTools for every FilesTool in the prepared page.
        /// </summary>
        private SecureString CustomerDbConnectionString;
        /// <summary>
        /// One controller per instance, used both to load the service order page and to push status
        /// changes in SetStatus.
        /// </summary>
        private readonly ServicePageController ServiceOrderController = new ServicePageController();

        private NameType _Name;
        private KommunikationType _ApKommunikation;
        /// <summary>
        /// Taken from Vorgang.FilterfelderVorgänge when Vorgang is assigned, and searched by
        /// ServiceOrderIdField for the service order number.
        /// </summary>
        private List<FilterfelderVorgänge> _DbEntryFilterfelderVorgänge;
        /// <summary>
        /// Holds anonymous objects with Bezeichnung and ID, rebuilt from scratch by each
        /// UpdateStandorte call.
        /// </summary>
        public ObservableCollection<object> KundenStandorte { get; set; } = new ObservableCollection<object>();

        private readonly ObservableCollection<VorgängeWiedervorlageViewModel> _Wiedervorlagen =
            new ObservableCollection<VorgängeWiedervorlageViewModel>();

        private readonly ObservableCollection<VorgängeStatuswechselGründe> _StatusWechselGründe =
            new ObservableCollection<VorgängeStatuswechselGründe>();

        /// <summary>
        /// _ReactionTimes starts as an empty dictionary, while _TicketTypes stays null until
        /// CheckAndLoadWorxSettings runs.
        /// </summary>
        private SerializableIntegerStringDictionary _ReactionTimes = new();
        private SerializableIntegerStringDictionary _TicketTypes;


        private readonly ObservableCollection<ArbeitsschrittViewModel> _SelectedItems =
            new ObservableCollection<ArbeitsschrittViewModel>();

        private ArbeitsschrittViewModel _SelectedItem;

        #endregion Privates Member

        #region ctor

        /// <summary>
        /// Only wires the commands. Vorgang and Parent are assigned afterwards, and most setters
        /// dereference them.
        /// </summary>
        public ExtendedVorgangType()
        {
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            OpenServiceOrderCommand = new RelayCommand(OpenServiceOrder);

        }

        #endregion ctor

        #region Public Props

        public Visibility ArbeitschrittActionBarVisibility => Visibility.Visible;
        public RelayCommand<string> ActionCommand { get; set; }

        /// <summary>
        /// Work-step parameters are decided from SelectedItem. Process parameters map to a target
        /// status and are allowed only if Listings holds a status change reason from the current
        /// Status to that target. Example: with Status InBearbeitung (2), "VorgangOK" maps to
        /// Erledigt (4) and is enabled only if a reason with AlterStatus 2 and NeuerStatus 4
        /// exists. Unknown parameters are never executable.
        /// </summary>
        private bool ActionCommandCanExecute(string Parameter)
        {
            switch (Parameter)
            {
                case "OK":
                    // With no selection, IsSelectedItemReadOnly is true, so this returns false. A
                    // step still in status 1 (Angelegt) must first go through EDIT.
                    return !IsSelectedItemReadOnly && SelectedItem?.StatusID != 1;
                case "ABORT":
                    return !IsSelectedItemReadOnly;
                case "EDIT":
                    // EDIT is offered only while the step is still Angelegt and moves it to
                    // InBearbeitung in ActionCommandExecuted.
                    return SelectedItem != null && SelectedItem.StatusID == (int)VorgangArbeitschritteStatus.Angelegt;
                case "VorgangOK":
                case "VorgangABORT":
                case "VorgangPAUSE":
                case "VorgangEDIT":
                    // Each of the four case labels below overwrites this initial value, so
                    // Angelegt is only a placeholder.
                    var NewStatus = VorgangStatus.Angelegt;
                    switch (Parameter)
                    {
                        case "VorgangOK": NewStatus = VorgangStatus.Erledigt; break;
                        case "VorgangABORT": NewStatus = VorgangStatus.Abgebrochen; break;
                        case "VorgangEDIT": NewStatus = VorgangStatus.InBearbeitung; break;
                        case "VorgangPAUSE": NewStatus = VorgangStatus.Pausiert; break;
                    }

                    // This check keeps SetStatus from running without a reason, because SetStatus
                    // takes the first matching reason.
                    return Listings.VorgängeStatusWechselGründe.Where(s => s.NeuerStatus == (int)NewStatus && s.AlterStatus == (int)Status).Any();
                case "VorgangPASS":
                    // Passing the process on is allowed only while the status is Angelegt or
                    // InBearbeitung.
                    return !IsLocked;
                case "SENDACTIVATION":
                    // SENDACTIVATION needs both a customer and a database on the process.
                    return KundeID.HasValue && DbID.HasValue;
                default:
                    return false;
            }

        }

        #endregion

        public ObservableCollection<string> ArbeitschrittTitles
        {
            get
            {


                // The backing field is static, so the first instance to read this property loads
                // the list for all later instances.
                if (_ArbeitschrittTitles == null)
                {
                    using (var Ctx = ConnectionManager.NewDataContext())
                    {
                        // Starts from midnight of today's date one year back. Because the filter
                        // is strictly greater, a record created exactly at that midnight is
                        // excluded.
                        var OneYearAgo = DateTime.Now.Date.AddYears(-1);
                        _ArbeitschrittTitles = new ObservableCollection<string>(
                            Ctx.VorgängeArbeitsschritte.Where(d => !d.TechDaten.Geloescht && d.TechDaten.ErstelltDatum > OneYearAgo).Select(d => d.Titel).Distinct().AsNoTracking().ToArray());

                    }
                }

                return _ArbeitschrittTitles;
            }
        }

        public ObservableCollection<string> VorgangTitles
        {
            get
            {
                if (_VorgangTitles == null)
                {
                    using (var Ctx = ConnectionManager.NewDataContext())
                    {

                        var OneYearAgo = DateTime.Now.Date.AddYears(-1);
                        _VorgangTitles = new ObservableCollection<string>(
                            Ctx.Vorgänge.Where(d => !d.TechDaten.Geloescht && d.TechDaten.ErstelltDatum > OneYearAgo).Select(d => d.Titel).Distinct().AsNoTracking().ToArray());
                    }
                }

                return _VorgangTitles;
            }
        }

        /// <summary>
        /// Maps user short codes to first-name formatted names for non-deleted staff of
        /// IdentityManager.ClientId at the moment of the first read. That client's list stays
        /// cached even if ClientId changes later.
        /// </summary>
        public static Dictionary<string, string> MitarbeiterKürzel
        {
            get
            {
                if (_Mitarbeiter == null)
                {
                    using (var Ctx = ConnectionManager.NewDataContext())
                    {
                        var List = Ctx.Mitarbeiter.Where(d => d.User != null && !d.TechDaten.Geloescht && d.MandantID == IdentityManager.ClientId).Select(d => new { Kürzel = d.User.Kürzel, Name = d.Name }).AsNoTracking();
                        _Mitarbeiter = new Dictionary<string, string>();
                        foreach (var Item in List.ToArray())
                        {
                            // When two staff share a short code, the first row returned wins. The
                            // query has no ordering, so which one is first is not fixed.
                            if (!_Mitarbeiter.ContainsKey(Item.Kürzel))
                            {
                                _Mitarbeiter.Add(Item.Kürzel, Item.Name.ToString(NameType.NameFormat.Vorname));
                            }
                        }
                    }
                }
                return _Mitarbeiter;
            }
        }

        #region Methoden

        /// <summary>
        /// Relies on ActionCommandCanExecute having run first. The work-step cases dereference
        /// SelectedItem without a null check.
        /// </summary>
        private void ActionCommandExecuted(string Parameter)
        {
            switch (Parameter)
            {
                case "OK":
                    SelectedItem.StatusID = (int)VorgangArbeitschritteStatus.Erledigt;
                    break;
                case "ABORT":
                    SelectedItem.StatusID = (int)VorgangArbeitschritteStatus.Abgebrochen;
                    break;
                case "EDIT":
                    SelectedItem.StatusID = (int)VorgangArbeitschritteStatus.InBearbeitung;
                    break;
                case "VorgangOK":
                    SetStatus((int)VorgangStatus.Erledigt);
                    break;
                case "VorgangABORT":
                    SetStatus((int)VorgangStatus.Abgebrochen);
                    break;
                case "VorgangEDIT":
                    SetStatus((int)VorgangStatus.InBearbeitung);
                    break;
                case "VorgangPAUSE":
                    SetStatus((int)VorgangStatus.Pausiert);
                    break;
                case "VorgangPASS":
                    {
                        // The dialog result can be a single SimpleMitarbeiter or a sequence of
                        // them, and the two branches below handle these differently.
                        var Result = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen", new object[] { });
                        if (Result != null)
                        {
                            var Values = Result as MitarbeiterPage.SimpleMitarbeiter;
                            if (Values == null)
                            {
                                // For a sequence only the first entry is used, and neither the
                                // selected work step nor the close prompt is touched.
                                var Selection = (IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)Result;
                                if (Selection.Any())
                                {
                                    Vorgang.ZuständigkeitID = Selection.First().ID;
                                }
                            }
                            else
                            {
                                Vorgang.ZuständigkeitID = Values.ID;
                                // Only steps that are still Angelegt or InBearbeitung take over
                                // the new responsible person. Finished or aborted steps keep their
                                // assignment.
                                if (SelectedItem != null && new[]
                                {
                                    VorgangArbeitschritteStatus.InBearbeitung,
                                    VorgangArbeitschritteStatus.Angelegt
                                }.Contains((VorgangArbeitschritteStatus)SelectedItem.StatusID))
                                {
                                    SelectedItem.Entry.ZuständigkeitID = Vorgang.ZuständigkeitID;
                                }

                                if (Msg.Show("Vorgang weiterleiten",
                                        "Erfolgreich",
                                        "Der Vorgang wurde an " + Values.Name + " weitergeleitet.<br/><br/>Soll der Vorgang geschlossen werden?", MsgButtons.YesNo, MsgIcons.Question) ==
                                    MsgResult.Yes)
                                {
                                    // Answering Yes closes the page through the owning page,
                                    // passing false.
                                    Parent.ClosePage(false);
                                }
                            }
                        }

                        break;
                    }
                case "SENDACTIVATION":
                    StartPrepareActivationAsync();
                    break;
            }
        }

        private void StartPrepareActivationAsync()
        {
        }

        #endregion

        #region Props

        /// <summary>
        /// SelectedItem flips this flag instead of setting it true, so every selection produces a
        /// change notification whatever the previous value was.
        /// </summary>
        public bool FocusTitle
        {
            get { return _FocusTitle; }
            set
            {
                _FocusTitle = value;
                Changed(nameof(FocusTitle));
            }
        }

        public bool FocusBeschreibung
        {
            get { return _FocusBeschreibung; }
            set { _FocusBeschreibung = value; Changed(nameof(FocusBeschreibung)); }
        }

        #endregion Props

        #region Scheduling

        #region Public Props

        public ObservableCollection<ArbeitsschrittViewModel> Arbeitsschritte
        {
            get => arbeitsschritte;
            set
            {
                arbeitsschritte = value;
                Changed(nameof(Arbeitsschritte));
            }
        }

        #endregion Public Props
        #endregion Scheduling

        #region Persisted Properties

        /// <summary>
        /// The setter reads value.FilterfelderVorgänge before any check, so it must not receive
        /// null. It then raises notifications for every property derived from the record and
        /// reloads sites when a customer is set.
        /// </summary>
        public Vorgänge Vorgang
        {
            get { return _Vorgang; }
            set
            {
                _Vorgang = value;
                _DbEntryFilterfelderVorgänge = value.FilterfelderVorgänge;
                Changed(nameof(Vorgang));
                Changed(nameof(Titel));
                Changed(nameof(Kategorie));
                Changed(nameof(KundeID));
                Changed(nameof(IsLocked));
                Changed(nameof(ApID));
                Changed(nameof(ApKommunikation));
                Changed(nameof(Name));
                Changed(nameof(DbID));
                Changed(nameof(IstQL6));
                Changed(nameof(IstQL5));
                Changed(nameof(DbEntryFilterfelderVorgänge));
                Changed(nameof(HasServiceOrderVisibility));
                Changed(nameof(IsLockedVisibility));
                Changed(nameof(IsSelectedItemReadOnly));
                Changed(nameof(IsSelectedItemReadOnlyVisibility));

                // KundeID 0 counts as no customer, so no site query runs for it.
                if (Vorgang != null && Vorgang.KundeID != 0)
                    UpdateStandorte();


            }
        }

        public string KundeFastSearch
        {
            get
            {
                return _KundeFastSearch;
            }
            set
            {
                // Returning early on an identical value keeps the skip count, so only a real text
                // change restarts the counting at 0.
                if (value == _KundeFastSearch) return;
                _KundeFastSearch = value;
                KundeFastSearchSkipCount = 0;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(KundeFastSearch)));
            }
        }
        public string KundeApFastSearch
        {
            get
            {
                return _KundeApFastSearch;
            }
            set
            {
                if (_KundeApFastSearch == value) return;
                _KundeApFastSearch = value;
                KundeApFastSearchSkipCount = 0;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(KundeApFastSearch)));
            }
        }

        /// <summary>
        /// For an unsaved record (ID 0), every title change calls SaveData. SaveData also needs a
        /// nonzero customer, so the first save happens once both title and customer are set,
        /// whichever comes last.
        /// </summary>
        public string Titel
        {
            get { return Vorgang?.Titel; }
            set
            {
                Vorgang.Titel = value;
                if (Vorgang.ID == 0)
                {
                    SaveData();
                }

                Changed(nameof(Titel));
            }
        }

        public VorgangStatus Status
        {
            get
            {
                // Without a record this reports Angelegt. The cast from StatusID does not check
                // that the number is a defined member.
                return (VorgangStatus?)Vorgang?.StatusID ?? VorgangStatus.Angelegt;
            }
            set
            {
                Vorgang.StatusID = (int)value;
                Changed(nameof(Status));
                Changed(nameof(IsLocked));
                Changed(nameof(IsLockedVisibility));
                Changed(nameof(IsSelectedItemReadOnly));
            }
        }

        /// <summary>
        /// Abgebrochen (3), Erledigt (4) and Pausiert (5) lock the process. Angelegt (1) and
        /// InBearbeitung (2) leave it editable.
        /// </summary>
        public bool IsLocked => new[] { VorgangStatus.Abgebrochen, VorgangStatus.Erledigt, VorgangStatus.Pausiert }.Contains(Status);
        public Visibility IsLockedVisibility => IsLocked.ToVisibility();

        /// <summary>
        /// No selection counts as read-only, so the OK and ABORT commands stay disabled until a
        /// step is chosen.
        /// </summary>
        public bool IsSelectedItemReadOnly
        {
            get =>
                IsLocked || (SelectedItem?.IsReadOnly ?? true);
        }

        /// <summary>
        /// Unlike IsSelectedItemReadOnly, this is false when nothing is selected, and false
        /// whenever the process is locked.
        /// </summary>
        public Visibility IsSelectedItemReadOnlyVisibility =>
                (!IsLocked && (SelectedItem?.IsReadOnly ?? false)).ToVisibility();
        public RelayCommand OpenServiceOrderCommand { get; set; }

        /// <summary>
        /// Reads the service order number from the filter field, loads its page description,
        /// fetches the customer database connection string when DbID is set, and navigates to a
        /// custom page. The page title pads the process ID to six digits, so ID 42 gives
        /// "Serviceauftrag #NST000042".
        /// </summary>
        private async void OpenServiceOrder(object Parameter)
        {
            if (ServiceOrderIdField != null && !string.IsNullOrEmpty(ServiceOrderIdField.Eintrag))
            {
                var ID = int.TryParse(ServiceOrderIdField.Eintrag, out var TempID)
                    ? TempID
                    : Convert.ToInt32(ServiceOrderIdField.Eintrag);

                var PageDescription = await ServiceOrderController.LoadPageDescriptionAsync(ID);
                // A null description ends the method without any navigation or message.
                if (PageDescription != null)
                {
                    // Without DbID, CustomerDbConnectionString keeps whatever an earlier call
                    // stored in it.
                    if (DbID != null)
                    {
                        await using (var Ctx = ConnectionManager.NewDataContext())
                        {
                            // Single throws if no non-deleted database with this ID exists.
                            var Db = Ctx.PriletraVerträgeDatenbanken.Single(x => x.ID == DbID && x.TechDaten.Geloescht == false);
                            CustomerDbConnectionString = DatenbankenPage.GetConnectionString(Db);
                        }
                    }

                    var config = new PageConfiguration
                    {
                        PageDescription =
                            PreparePageDescription(PageDescription)
                    };

                    MainModule.NavigateTo(typeof(CustomPage), new object[]
                    {
                        config
                    }, "Serviceauftrag #NST" + Vorgang.ID.ToString("000000"), true, null);

                }
            }
        }
        /// <summary>
        /// Loads the page model from the given text, writes the connection string into its file
        /// tools, and returns the description the model regenerates.
        /// </summary>
        private string PreparePageDescription(string PageConfig)
        {

            var datei = CustomPageModel.Load(new PageConfiguration() { PageDescription = PageConfig }, null, false);
            OverrideFileTools(datei);

            System.IO.Stream stream = null;

            datei.GeneratePageDescription(ref stream, true);

            return datei.PageDescription;

        }
        /// <summary>
        /// Walks the tool tree depth first. A tool that is both a container and a FilesTool is only
        /// recursed into, because the container test comes first.
        /// </summary>
        private void OverrideFileTools(IContainerTool Container)
        {
            foreach (var tool in Container.Tools)
            {
                if (tool is IContainerTool)
                {
                    OverrideFileTools((IContainerTool)tool);
                }
                else if (tool is FilesTool)
                {
                    ((FilesTool)tool).CustomerDbCnString = CustomerDbConnectionString.ToUnsecure();
                }
            }

        }
        /// <summary>
        /// Null when the field list is null or has no ServiceOrderId field. SingleOrDefault throws
        /// if the list holds that field more than once.
        /// </summary>
        public FilterfelderVorgänge ServiceOrderIdField
        {
            get
            {
                var Field = DbEntryFilterfelderVorgänge?
                    .Where(x => x.Filterfeld != null && x.Filterfeld.Feldname == "ServiceOrderId")
                    .SingleOrDefault();
                return Field;
            }
        }

        public bool HasServiceOrder =>
            !string.IsNullOrEmpty(ServiceOrderIdField?.Eintrag);

        public Visibility HasServiceOrderVisibility => HasServiceOrder.ToVisibility();

        /// <summary>
        /// int.Parse throws on empty or non-numeric text. SetStatus reads this only after
        /// HasServiceOrder has ruled out empty text.
        /// </summary>
        public int? ServiceOrderId => ServiceOrderIdField?.Eintrag == null
            ? null
            : (int?)int.Parse(ServiceOrderIdField.Eintrag);


        /// <summary>
        /// The category is the filter ID of the first VorgangsfilterReg entry, or null when there
        /// is no record or no entry.
        /// </summary>
        public int? Kategorie
        {
            get
            {
                if (Vorgang != null)
                {
                    var first = Vorgang.VorgangsfilterReg.FirstOrDefault();
                    return first == null ? null : (int?)first.VorgangsfilterID;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Overwrites the first entry when one exists, so the setter keeps a single
                // category. value.Value throws when null is assigned.
                if (Vorgang.VorgangsfilterReg.Count > 0)
                {
                    Vorgang.VorgangsfilterReg.First().VorgangsfilterID = value.Value;
                }
                else
                {
                    Vorgang.VorgangsfilterReg.Add(new VorgangsfilterReg() { VorgangsfilterID = value.Value });
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Kategorie)));
            }
        }


        /// <summary>
        /// Returns null without a query when no contact person is set. Because that null is not
        /// cached, each such read repeats the check.
        /// </summary>
        public NameType Name
        {
            get
            {
                if (_Name == null)
                {

                    using (var Ctx = ConnectionManager.NewDataContext())
                    {
                        // Cached after the first read and reset by UpdateApInfo and by a change
                        // of ApID; Single throws when the contact
                        // person no longer exists.
                        _Name = Vorgang != null && Vorgang.KundeAnsprechpartnerID.HasValue
                            ? Ctx.PersonenBase.AsNoTracking().Where(x => x.ID == Vorgang.KundeAnsprechpartnerID).Select(x => x.Name).Single()
                            : null;
                    }
                }
                return _Name;

            }
        }
        /// <summary>
        /// Reads the communication data of the contact's correspondence address. SingleOrDefault
        /// gives null when none exists and throws when there are several, and a null result is not
        /// cached.
        /// </summary>
        public KommunikationType ApKommunikation
        {
            get
            {
                if (_ApKommunikation == null)
                {
                    using (var Ctx = ConnectionManager.NewDataContext())
                    {
                        _ApKommunikation = Vorgang != null && Vorgang.KundeAnsprechpartnerID.HasValue
                            ? Ctx.PersonenAdressen.AsNoTracking().Where(x => x.PersonID == Vorgang.KundeAnsprechpartnerID && x.IstKorrespondenzanschrift == true)
                                .Select(x => x.Kommunikation).SingleOrDefault()
                            : null;
                    }
                }
                return _ApKommunikation;

            }
        }
        /// <summary>
        /// Assigning null is ignored entirely, with no change and no notification.
        /// </summary>
        public int? KundeID
        {
            get { return Vorgang?.KundeID; }
            set
            {
                if (value.HasValue)
                {
                    Vorgang.KundeID = value.Value;
                    // UpdateStandorte returns at its first await, so the rest of this setter runs
                    // while the sites are still loading.
                    UpdateStandorte();
                    // CheckForDB sets DbID only when the customer has exactly one active database.
                    CheckForDB(value.Value);
                    // A new customer clears the contact person directly on the record.
                    Vorgang.KundeAnsprechpartnerID = null;
                    if (Vorgang.ID == 0)
                    {
                        SaveData();
                    }

                    Changed(nameof(KundeID));
                }
            }
        }

        public int? ApID
        {
            get { return Vorgang?.KundeAnsprechpartnerID; }
            set
            {
                Vorgang.KundeAnsprechpartnerID = value;
                // Clearing both caches makes the next read of Name and ApKommunikation load the
                // new contact person's data.
                _Name = null;
                _ApKommunikation = null;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ApID)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ApKommunikation)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name)));
            }
        }

        /// <summary>
        /// IstQL6 and IstQL5 are computed from this value on every read, so the setter raises them
        /// as well.
        /// </summary>
        public int? DbID
        {
            get { return Vorgang?.PriletraDatenbankID; }
            set
            {
                Vorgang.PriletraDatenbankID = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DbID)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IstQL6)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IstQL5)));

            }
        }

        public List<FilterfelderVorgänge> DbEntryFilterfelderVorgänge
        {
            get { return _DbEntryFilterfelderVorgänge; }
            set
            {
                _DbEntryFilterfelderVorgänge = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DbEntryFilterfelderVorgänge)));
            }
        }

        /// <summary>
        /// Each read opens a context and queries again. Single throws if the stored database ID is
        /// not found.
        /// </summary>
        public bool IstQL6
        {
            get
            {
                using (var Ctx = ConnectionManager.NewDataContext())
                {
                    return Vorgang != null && Vorgang.PriletraDatenbankID.HasValue
                        ? Ctx.PriletraVerträgeDatenbanken.Where(x => x.ID == Vorgang.PriletraDatenbankID)
                            .Select(x => x.IstQL6).Single()
                        : false;
                }
            }
        }
        public bool IstQL5
        {
            get
            {
                using (var Ctx = ConnectionManager.NewDataContext())
                {
                    return Vorgang != null && Vorgang.PriletraDatenbankID.HasValue
                        ? Ctx.PriletraVerträgeDatenbanken.Where(x => x.ID == Vorgang.PriletraDatenbankID)
                            .Select(x => x.IstQL5).Single()
                        : false;
                }
            }
        }

        /// <summary>
        /// Setzt die Datenbank-ID, falls für den Kunden genau eine Datenbank vorhanden ist
        /// </summary>
        private void CheckForDB(int KundenID)
        {
            // Counts the customer's non-deleted databases and then runs the same filter again to
            // fetch the single ID. With zero or several, DbID keeps its previous value. Example: a
            // customer with two active databases leaves DbID unchanged.
            using (var Ctx = ConnectionManager.NewDataContext())
            {
                if (Ctx.PriletraVerträgeDatenbanken.Where(x => x.Vertrag.KundeID == KundenID && x.TechDaten.Geloescht == false).Count() == 1)
                {
                    // Assigning through DbID rather than the field raises notifications for IstQL6
                    // and IstQL5.
                    DbID = Ctx.PriletraVerträgeDatenbanken.Where(x => x.Vertrag.KundeID == KundenID && x.TechDaten.Geloescht == false).Select(x => x.ID).Single();
                }
            }

        }


        /// <summary>
        /// Writes whatever objects Name and ApKommunikation currently return onto the tracked
        /// contact person and its correspondence address, saves, then clears both caches so the
        /// next reads reload from the database. Both Single calls throw unless the contact exists
        /// and has exactly one correspondence address.
        /// </summary>
        public void UpdateApInfo()
        {
            using (var Ctx = ConnectionManager.NewDataContext())
            {
                var entry =
                    Ctx.PersonenBase.Where(x => x.ID == Vorgang.KundeAnsprechpartnerID)
                        .Single();
                // Reading Name here loads it if the cache is empty, so a call without prior edits
                // writes back the stored values.
                entry.Name = Name;

                ((PersonenAdressen)Ctx.PersonenAdressen.Where(x => x.PersonID == Vorgang.KundeAnsprechpartnerID && x.IstKorrespondenzanschrift == true)
                        .Single()).Kommunikation = ApKommunikation;

                Ctx.SaveChanges();
            }

            _ApKommunikation = null;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ApKommunikation)));
            _Name = null;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ApID)));
        }

        /// <summary>
        /// Clears the list first so the previous customer's sites disappear at once, then fills it
        /// asynchronously. If no address is chosen yet, the first site is preselected.
        /// </summary>
        public async void UpdateStandorte()
        {
            KundenStandorte.Clear();
            await using (var Ctx = ConnectionManager.NewDataContext())
            {
                try
                {
                    var ret = await Ctx.FirmenAdressen.Where(
                        x => x.FirmaId == Vorgang.KundeID && x.TechDaten.Geloescht == false).Select(x =>
                        new
                        {
                            Bezeichnung = x.Anzeigename,
                            ID = x.ID
                        }).ToArrayAsync();
                    foreach (var item in ret)
                    {
                        KundenStandorte.Add(item);
                    }
                    // An address already set on the record is kept even when the site list
                    // changes.
                    if (KundenStandorte.Count > 0 && !Vorgang.KundenadresseID.HasValue)
                    {
                        Vorgang.KundenadresseID = ret.First().ID;
                    }


                }
                catch (Exception e)
                {
                    Log.Trace("Vorgang.cs, UpdateStandorte: " + e.InnerException);
                }
            }
        }

        #endregion Persisted Properties
        #region non persistent

        /// <summary>
        /// Order matters: the reasons are built from the old Status before it changes, and the
        /// first reason becomes the record's default. Closing data is stamped for Abgebrochen and
        /// Erledigt. The linked service order is updated only if the user agrees.
        /// </summary>
        public void SetStatus(int NeuerStatus)
        {
            UpdateStatusWechselGründe((int)Status, NeuerStatus);
            Status = (VorgangStatus)NeuerStatus;
            // First throws if no reason exists for the transition. The command path rules this out
            // through ActionCommandCanExecute.
            Vorgang.StatuswechselgrundID = StatusWechselGründe.First().ID;

            // Pausiert locks the process but leaves the closing user and time unset.
            if (Status == VorgangStatus.Abgebrochen ||
                Status == VorgangStatus.Erledigt)
            {
                Vorgang.GeschlossenDurchMaID = MainModule.ActUser.UserId;
                Vorgang.GeschlossenZeit = DateTime.Now;

            }

            if (HasServiceOrder && Status != VorgangStatus.Angelegt && Msg.Show("Serviceauftragsstatus", "Status des Serviceauftrags anpassen", "Soll der Status des Serviceauftrags ebenfalls geändert werden?<br/><br/><u>Achtung!</u> Bei dem Status 'pausiert', 'abgebrochen' und 'erledigt' wird der Inhalt des letzten Arbeitschritts an den Kunden übermittelt!", MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.Yes)
            {
                // The latest work step is the one with the highest ID. Its HTML description
                // becomes plain text for the service order, and First throws when the process has
                // no steps.
                var WorkStep = Vorgang.Arbeitsschritte.OrderByDescending(x => x.ID).First();
                var strBody = seltania.controlsWPF.ValueConverter.HtmlToTextContentConverter.Instance
                    .Convert(WorkStep.Beschreibung, null, null, null)
                    ?.ToString();

                // StatusID already holds the new status here. InBearbeitung sends an empty text,
                // while the other three send the last step's text.
                switch (Vorgang.StatusID)
                {
                    case (int)VorgangStatus.InBearbeitung:
                        ServiceOrderController.EditOrderAsync(ServiceOrderId.Value, "");
                        break;

                    case (int)VorgangStatus.Abgebrochen:
                        ServiceOrderController.CancelOrderNsupAsync(ServiceOrderId.Value, strBody);
                        break;

                    case (int)VorgangStatus.Erledigt:
                        ServiceOrderController.FinishOrderAsync(ServiceOrderId.Value, strBody);
                        break;

                    case (int)VorgangStatus.Pausiert:
                        ServiceOrderController.BlockOrderAsync(ServiceOrderId.Value, strBody);
                        break;
                }
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLocked)));
        }

        /// <summary>
        /// Rebuilds the reason list from the transition of the reason stored on the record, so a
        /// loaded record shows the reasons for its saved choice. Single throws if that ID is
        /// missing from Listings.
        /// </summary>
        public void InitializeStatusWechselGründe()
        {
            _StatusWechselGründe.Clear();
            var SelectedStatus =
                Listings.VorgängeStatusWechselGründe.Single(x => x.ID == Vorgang.StatuswechselgrundID);
            UpdateStatusWechselGründe((int)SelectedStatus.AlterStatus, (int)SelectedStatus.NeuerStatus);
        }

        /// <summary>
        /// Creates and saves default lists in the client settings only when they are missing, then
        /// exposes them. A record without a reaction time gets key 4, the last default entry.
        /// </summary>
        internal void CheckAndLoadWorxSettings()
        {
            var rts = App.ClientDbSettings.WorxReactionTimes;
            if (rts == null)
            {
                rts = new SerializableIntegerStringDictionary();
                rts.Add(1, "Betriebsverhindernd (max. 1 Werktag)");
                rts.Add(2, "Betriebsbehindernd (max. 2 Werktage)");
                rts.Add(3, "Betriebseinschränkend (max. 2 Werktage)");
                rts.Add(4, "Sonstige, unwesentliche Fehler");
                App.ClientDbSettings.WorxReactionTimes = rts;
                App.ClientDbSettings.Save();
            }

            _ReactionTimes = rts;
            if (!Vorgang.Reaktionszeit.HasValue)
            {
                Vorgang.Reaktionszeit = 4;
            }
            Changed(nameof(ReactionTimes));

            // The default ticket type keys run from 1 to 12, plus 99.
            var tts = App.ClientDbSettings.WorxTickettypes;
            if (tts == null)
            {
                tts = new SerializableIntegerStringDictionary();
                tts.Add(1, "Softwarefehler (Bug)");
                tts.Add(2, "Kundenwunsch (User story)");
                tts.Add(3, "Bedienungsanfrage");
                tts.Add(4, "Bedienungsfehler");
                tts.Add(5, "Fachliche Anfrage");
                tts.Add(6, "Fachlicher Fehler");
                tts.Add(7, "Allgemeine Anfrage");
                tts.Add(8, "Vertragsanfrage");
                tts.Add(9, "Schulungsanfrage");
                tts.Add(10, "Demoanfrage");
                tts.Add(11, "Umgebungsfehler");
                tts.Add(12, "Kundenauftrag");
                tts.Add(99, "Intern");
                App.ClientDbSettings.WorxTickettypes = tts;
                App.ClientDbSettings.Save();
            }
            _TicketTypes = tts;
            Changed(nameof(TicketTypes));
        }

        /// <summary>
        /// Visible when the list is empty and collapsed otherwise. It is raised only by
        /// AddWiedervorlage and RemoveWiedervorlage, so direct changes to Wiedervorlagen send no
        /// notification.
        /// </summary>
        public Visibility HasWiedervorlagenVisibility => Wiedervorlagen.Any() ? Visibility.Collapsed : Visibility.Visible;
        internal void AddWiedervorlage(VorgängeWiedervorlageViewModel Entry)
        {
            Wiedervorlagen.Add(Entry);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasWiedervorlagenVisibility)));
        }
        internal void RemoveWiedervorlage(VorgängeWiedervorlageViewModel Entry)
        {
            Wiedervorlagen.Remove(Entry);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HasWiedervorlagenVisibility)));
        }


        public ObservableCollection<VorgängeWiedervorlageViewModel> Wiedervorlagen => _Wiedervorlagen;

        public ObservableCollection<VorgängeStatuswechselGründe> StatusWechselGründe => _StatusWechselGründe;

        public SerializableIntegerStringDictionary ReactionTimes => _ReactionTimes;

        public SerializableIntegerStringDictionary TicketTypes => _TicketTypes;

        /// <summary>
        /// Runs the same transition lookup as ActionCommandCanExecute, for status numbers given as
        /// arguments.
        /// </summary>
        private bool CheckStatusWechsel(int AlterStatus, int NeuerStatus)
        {
            return Listings.VorgängeStatusWechselGründe.Where(s => s.NeuerStatus == NeuerStatus && s.AlterStatus == AlterStatus).Any();
        }

        /// <summary>
        /// Each non-null selection flips the focus flags, flips the description focus only for an
        /// empty description, and calls SaveData. Then the dependent visibility and read-only
        /// properties are raised.
        /// </summary>
        public ArbeitsschrittViewModel SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                if (SelectedItem != null)
                {
                    FocusTitle = !FocusTitle;
                    if (string.IsNullOrEmpty(SelectedItem.Beschreibung))
                    {
                        FocusBeschreibung = !FocusBeschreibung;
                    }

                    SaveData();

                }
                Changed(nameof(SelectedItem));
                Changed(nameof(IsSelectedItemReadOnly));
                Changed(nameof(IsSelectedItemReadOnlyVisibility));
                Changed(nameof(EmptyVisibility));
            }
        }

        private void SaveData()
        {
            // A record is saved only once it has a non-empty title and a nonzero customer, and the
            // owning page does the saving.
            if (string.IsNullOrEmpty(Titel)) return;
            if (KundeID == null || KundeID.Value == 0) return;

            Parent.SavePage();

        }

        /// <summary>
        /// Tied to the selection being null, used for the view shown when no step is chosen.
        /// </summary>
        public Visibility EmptyVisibility => (SelectedItem == null).ToVisibility();

        /// <summary>
        /// Set by the owning page. SaveData and the pass-on prompt dereference it.
        /// </summary>
        internal VorgangBearbeitenPage Parent;

        /// <summary>
        /// Clears and refills the existing collection instead of replacing it, so bindings to
        /// StatusWechselGründe keep the same instance.
        /// </summary>
        private void UpdateStatusWechselGründe(int AlterStatus, int NeuerStatus)
        {
            StatusWechselGründe.Clear();
            var List =
                Listings.VorgängeStatusWechselGründe.Where(
                    s => s.NeuerStatus == NeuerStatus && s.AlterStatus == AlterStatus).ToList();
            List.ForEach(d => StatusWechselGründe.Add(d));
            Changed(nameof(StatusWechselGründe));
        }

        public ObservableCollection<ArbeitsschrittViewModel> SelectedItems => _SelectedItems;

        #endregion non persistent

        /// <summary>
        /// Shared helper used by most setters to raise PropertyChanged for one property name.
        /// </summary>
        internal void Changed(string PropName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropName));
        }

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// The numbers are stored as StatusID. IsLocked and SetStatus rely on 3, 4 and 5 being the
        /// closed or paused states.
        /// </summary>
        public enum VorgangStatus
        {
            [Display(Name = "angelegt")]
            Angelegt = 1,

            [Display(Name = "in Bearbeitung")]
            InBearbeitung = 2,

            [Display(Name = "abgebrochen")]
            Abgebrochen = 3,

            [Display(Name = "erledigt")]
            Erledigt = 4,

            [Display(Name = "pausiert")]
            Pausiert = 5
        }

        /// <summary>
        /// Work-step statuses share the numbers 1 to 4 with VorgangStatus but have no paused state.
        /// </summary>
        public enum VorgangArbeitschritteStatus
        {
            [Display(Name = "Angelegt")]
            Angelegt = 1,

            [Display(Name = "in Bearbeitung")]
            InBearbeitung = 2,

            [Display(Name = "Abgebrochen")]
            Abgebrochen = 3,

            [Display(Name = "Erledigt")]
            Erledigt = 4
        }
    }
}
