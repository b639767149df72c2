/*
 * Code-behind for a calendar page that hosts a DevExpress scheduler control and binds it to the
 * static SchedulerManager.Data, so the appointments and resources live outside the page. The
 * constructor makes sure the scheduler manager is initialized, forwards the control's appointment
 * events into that shared data object, and restores the docking layout and view type from
 * App.Settings. SaveData writes the layout, the visible resources and the view type back. Menu
 * actions arrive through routed commands whose string or type parameter selects the action. The
 * sync settings dialog runs a fixed sequence: suspend, snapshot into the Original* fields, edit,
 * then save or restore, then resume.
 */
#region Using Directives

using DevExpress.Mvvm;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Scheduling;
using DevExpress.XtraScheduler;
using Microsoft.Win32;
using seltania.controlsWPF;
using seltania.controlsWPF.ValueConverter;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Priletra.common;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;
using Priletra.life.Scheduler;
using Priletra.life.Teams;
using Priletra.Navigator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

#endregion

namespace Priletra.life
{
    public partial class SchedulerPage : BasePage
    {
        /// <summary>
        /// The parameter is a view type taken from the action menu, such as typeof(DayView). It is
        /// passed unchanged to the control's SwitchViewCommand.
        /// </summary>
        public static RoutedCommand ChangeViewCommand = new RoutedCommand();
        /// <summary>
        /// The parameter is a string key such as "ADD", "EDIT" or "ARCHIVE". EditCommand_CanExecute
        /// and EditCommand_Executed both switch on it, so any new key must be added to both
        /// switches and to the menu. Unlike the other two commands, it is built with a
        /// pipe-separated name and an owner type.
        /// </summary>
        public static RoutedCommand EditCommand = new RoutedCommand("Termine_ADDEDITDEL|Termine bearbeiten|Ermöglicht das Hinzufügen, Bearbeiten und Löschen von Terminen.", typeof(SchedulerPage));
        public static RoutedCommand TeamConfigCommand = new RoutedCommand();

        /// <summary>
        /// Holds the shared manager from MainWindowViewModel.Scheduler and is assigned only outside
        /// design mode. Archiving, sync suspend and resume, and the synchronization-mode check all
        /// go through it.
        /// </summary>
        private readonly SchedulerManager Manager;
        /// <summary>
        /// Taken once from the page resources in the constructor. FindResource throws if the key is
        /// missing.
        /// </summary>
        private readonly OutlookSyncSettingsModel OutlookViewModel;
        /// <summary>
        /// These Original* fields hold a snapshot of the user's sync settings, taken by
        /// BackupOutlookSyncSettings when the dialog opens. They seed the dialog's view model and
        /// are written back by RestoreOutlookSyncSettings if the dialog is closed without OK.
        /// LastSyncTime is only restored and is never shown in the view model.
        /// </summary>
        private DateTime OriginalLastSyncTime;
        private string OriginalLastUsedCalendar;
        private bool OriginalSynchronizingActivated;
        private int OriginalIntervall;
        private bool OriginalDontCreateNew;
        private bool OriginalDontDelete;
        private bool OriginalSynchronizeNonRecurring;
        private bool OriginalSynchronizeRecurring;
        private bool OriginalSynchronizePrivate;
        private bool OriginalOutlookSyncDirectionImport;
        private bool OriginalOutlookSyncDirectionExport;
        /// <summary>
        /// Stays true until the first LoadDataAsyncBegin call. That call skips reloading
        /// appointments when resources already exist, and every later call reloads them.
        /// </summary>
        private bool IsInitialLoad = true;


        public SchedulerPage()
        {
            // The event subscriptions below must come after InitializeComponent, because the
            // dialog windows and SchedulerControl are created from XAML there.
            InitializeComponent();

            ArchiveEditDialogWindow.OkButtonClicked += ArchiveEditDialogWindow_OkButtonClicked;
            EditOutlookWindow.OkButtonClicked += EditOutlookWindow_OkButtonClicked;
            EditOutlookWindow.CloseButtonClicked += EditOutlookWindow_CloseButtonClicked;

            // InitNewAppointment fills in defaults for new items. The two window-showing handlers
            // put the page's own view models into the editor windows.
            SchedulerControl.InitNewAppointment += SchedulerControl_InitNewAppointment;
            SchedulerControl.AppointmentWindowShowing += SchedulerControl_AppointmentWindowShowing;
            SchedulerControl.RecurrenceWindowShowing += SchedulerControl_RecurrenceWindowShowing;

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // The manager is static, so it is initialized at most once. A page opened later
                // reuses the instance that an earlier page set up.
                if (!SchedulerManager.IsInitialized)
                {
                    Log.Info("SchedulerPage: InitializeScheduler");
                    MainModule.GetMainWindow().ViewModel.InitializeScheduler(null);
                }

                Manager = MainWindowViewModel.Scheduler;
            }

            // Gives the manager this page's control and binds the page to the static
            // SchedulerManager.Data, which the forwarded appointment events update.
            Manager.SetSchedulerPageControl(SchedulerControl);
            DataContext = SchedulerManager.Data;

            // Clear detaches exactly the handlers attached here, so the two lists must stay in
            // step.
            AddSchedulerHandlers();


            // CurrentResource is taken from the selection at construction time only. A later
            // change of selection does not update it here.
            OutlookViewModel = (OutlookSyncSettingsModel)FindResource("OutlookViewModel");
            OutlookViewModel.Scheduler = Manager;
            OutlookViewModel.CurrentResource = SchedulerControl.SelectedResource;

            // Replaces the control's built-in go-to-today command with SetToActualDay, which also
            // scrolls day-based views.
            SchedulerControl.Commands.GoToTodayCommand = new RelayCommand(SetToActualDay);
            // Check if left 'Ctrl' and left 'Alt' keys are pressed together => in this case, don't load the docking settings
            if (!(Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftAlt)))
            {
                // The layout is restored before the view type. Holding the keys skips both, so the
                // XAML defaults show, and the next SaveData then overwrites the stored values with
                // those defaults.
                LoadDockingSettings();
                ApplyViewType();
            }
        }

        private void ApplyViewType()
        {
            // Agenda is never used as the startup view. A stored Agenda is rewritten to Day in
            // App.Settings before it is applied, so a page closed in Agenda view reopens in Day
            // view.
            if (App.Settings.CalendarViewMode == ViewType.Agenda)
                App.Settings.CalendarViewMode = ViewType.Day;
            SchedulerControl.ActiveViewType = App.Settings.CalendarViewMode;
            SchedulerControl.GroupType = App.Settings.CalendarGroupMode;
        }

        private void SaveViewType()
        {
            // ActiveViewType is nullable; a null value is stored as Day.
            App.Settings.CalendarViewMode = SchedulerControl.ActiveViewType ?? ViewType.Day;
            App.Settings.CalendarGroupMode = SchedulerControl.GroupType;
        }

        private void AddSchedulerHandlers()
        {
            // Each appointment event of the control is handled directly by the shared data object,
            // so this page contains no persistence logic for adding, removing, editing or
            // restoring appointments.
            SchedulerControl.AppointmentAdding += SchedulerManager.Data.AppointmentAdding;
            SchedulerControl.AppointmentAdded += SchedulerManager.Data.AppointmentAdded;
            SchedulerControl.AppointmentRemoving += SchedulerManager.Data.AppointmentRemoving;
            SchedulerControl.AppointmentRemoved += SchedulerManager.Data.AppointmentRemoved;
            SchedulerControl.AppointmentEditing += SchedulerManager.Data.AppointmentEditing;
            SchedulerControl.AppointmentEdited += SchedulerManager.Data.AppointmentEdited;
            SchedulerControl.AppointmentRestoring += SchedulerManager.Data.AppointmentRestoring;
            SchedulerControl.AppointmentRestored += SchedulerManager.Data.AppointmentRestored;
        }

        protected override void Clear()
        {
            // Mirrors AddSchedulerHandlers and detaches the same eight handlers before the base
            // cleanup runs.
            SchedulerControl.AppointmentAdding -= SchedulerManager.Data.AppointmentAdding;
            SchedulerControl.AppointmentAdded -= SchedulerManager.Data.AppointmentAdded;
            SchedulerControl.AppointmentRemoving -= SchedulerManager.Data.AppointmentRemoving;
            SchedulerControl.AppointmentRemoved -= SchedulerManager.Data.AppointmentRemoved;
            SchedulerControl.AppointmentEditing -= SchedulerManager.Data.AppointmentEditing;
            SchedulerControl.AppointmentEdited -= SchedulerManager.Data.AppointmentEdited;
            SchedulerControl.AppointmentRestoring -= SchedulerManager.Data.AppointmentRestoring;
            SchedulerControl.AppointmentRestored -= SchedulerManager.Data.AppointmentRestored;

            base.Clear();
        }

        /// <summary>
        /// Both overloads return the enum's default value whatever the arguments are.
        /// </summary>
        public new static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return default;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return default;
        }

        private void LoadDockingSettings()
        {
            try
            {
                // A null or empty setting leaves the XAML layout in place. The stored string is
                // turned back into bytes with UTF-8 before the dock manager reads it. Any
                // exception from a stored layout that cannot be restored is swallowed, so the page
                // still opens with its default layout.
                if (!string.IsNullOrEmpty(App.Settings.SchedulerDockSettings))
                {
                    using MemoryStream buffer = new(System.Text.Encoding.UTF8.GetBytes(App.Settings.SchedulerDockSettings));
                    DockManager.RestoreLayoutFromStream(buffer);
                }
            }
            catch (Exception)
            {
            }
        }

        private void SaveDockingSettings()
        {
            using MemoryStream memStream = new();
            DockManager.SaveLayoutToStream(memStream);
            // Rewinding is required. After SaveLayoutToStream the position is at the end, and
            // ReadToEnd would return an empty string and wipe the stored layout.
            memStream.Position = 0;
            var reader = new StreamReader(memStream);
            App.Settings.SchedulerDockSettings = reader.ReadToEnd();
        }

        private void SetToActualDay(object obj)
        {
            // "Today" is computed in the control's time zone, not the local one. Near midnight the
            // date can therefore differ from the local date, for example when the control's zone
            // is ahead of local time.
            this.SchedulerControl.Start = DevExpress.XtraScheduler.Native.TimeZoneEngineBase.ConvertTime(DateTime.Now, TimeZoneInfo.Local, this.SchedulerControl.TimeZone).Date;
            if (SchedulerControl.ActiveView is DayViewBase dayViewBase)
            {
                // Only day-based views can scroll by time. The first visible row is set three
                // hours before now, so at 14:20 the view starts at 11:20.
                dayViewBase.TopRowTime = DateTime.Now.AddHours(-3).TimeOfDay;
            }
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Cancel);
            // The keys passed here are the strings that EditCommand_CanExecute and
            // EditCommand_Executed switch on, and the menu text only labels them.
            AddMenuItem(EditCommand, "ADD", "Neuer Kalendereintrag...", "appointment-add-small", true);
            AddMenuItem(EditCommand, "EDIT", "Element ändern...", "calendar-day-edit-small");
            AddMenuItem(EditCommand, "DELETE", "Element(e) löschen...", "calendar-day-cancel-small");
            AddMenuItem(EditCommand, "ARCHIVE", "Elemente archivieren...", "archive-box-small", true);

            AddMenuItem(ChangeViewCommand, typeof(AgendaView), "Agenda-Ansicht", "list-small", true);
            AddMenuItem(ChangeViewCommand, typeof(DevExpress.Xpf.Scheduling.ListView), "Listenansicht", "view-details-small");
            AddMenuItem(ChangeViewCommand, typeof(DayView), "Tagesansicht", "calendar-dayview-small");
            AddMenuItem(ChangeViewCommand, typeof(WeekView), "Wochenansicht", "calendar-5dayview-small");
            AddMenuItem(ChangeViewCommand, typeof(MonthView), "Monatsansicht", "calendar-monthview-small");
            AddMenuItem(ChangeViewCommand, typeof(TimelineView), "Planungsansicht", "planning-small");

            AddMenuItem(EditCommand, "IntegrateHolidays", "Feiertage übernehmen", BasePageCore.Icons.save, true);
            AddMenuItem(GotoFeiertage, "Feiertage konfigurieren", BasePageCore.Icons.Settings, false, BasePageCore.IconColors.Gray);

            AddMenuItem(EditCommand, "EditOutlookSyncSettingsDialog", "Microsoft Outlook - Schnittstelle", BasePageCore.Icons.OutlookIcon);

            AddMenuItem(TeamConfigCommand, null, "Team-Konfigurator", BasePageCore.Icons.Settings, false, BasePageCore.IconColors.Blue);

            // This item uses the data object's own ActionCommand, so this page does not handle the
            // SHAREPERMISSIONS key.
            AddMenuItem(SchedulerManager.Data.ActionCommand, "SHAREPERMISSIONS", "Kalenderfreigaben...", BasePageCore.Icons.Calendar, false, BasePageCore.IconColors.Gray, BasePageCore.IconColors.Transparent, true);

            // The duplicate-series correction is offered only to support users.
            // EditCommand_CanExecute itself would allow CORRECT for anyone.
            if (MainModule.ActUser.IsSeltaniaSupport)
                AddMenuItem(EditCommand, "CORRECT", "Doppelte Serien-Elemente korrigieren");
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Holding left Ctrl switches to fast mode, which asks for the resources to be reloaded
            // instead of sending per-resource appointment loads.
            bool fastMode = KeyStates.Down == Keyboard.GetKeyStates(Key.LeftCtrl);
            // Nothing is sent on the first load when resources already exist and Ctrl is not held.
            // On every later load (a refresh), each visible resource gets its own LoadAppointments
            // message. For example, with three resources of which two are visible, a refresh sends
            // two messages.
            if (!IsInitialLoad || !SchedulerManager.Data.Resources.Any() || fastMode)
            {
                if (fastMode)
                    Messenger.Send(new SchedulerMessage(SchedulerMessageAction.LoadResources));
                else
                {
                    foreach (ResourceModel resource in SchedulerManager.Data.Resources.Where(r => r.IsVisible))
                        Messenger.Send(new SchedulerMessage(SchedulerMessageAction.LoadAppointments, resource));
                }
            }
            // Cleared unconditionally, so only the very first call can take the no-reload path.
            IsInitialLoad = false;
            return true;
        }

        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            // No background work is done, because loading is triggered by the messages in
            // LoadDataAsyncBegin. LoadDataAsyncComplete therefore receives null as LoadedData.
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // Only failures are handled here. Choosing Abort in the dialog returns false; Ignore,
            // or any other answer, returns true.
            if (Exception != null)
            {
                if (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                             MsgButtons.AbortIgnore, MsgIcons.Error, MsgResult.Cancel, Exception) == MsgResult.Abort)
                    return false;
            }

            return true;
        }

        public override void Print(bool Preview, bool Design)
        {
        }


        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Only page preferences are saved; appointments are persisted through the forwarded
            // control events. The method returns true whatever Cancel and Closing are.
            SaveDockingSettings();
            SaveVisibleResources();
            SaveViewType();
            return true;
        }

        private void SaveVisibleResources()
        {
            // Stores the visible resource IDs separated by semicolons. Visible IDs 4 and 7 become
            // "4;7", and no visible resource gives an empty string.
            var AppointmentVisibilities = SchedulerManager.Data.Resources.Where(x => x.IsVisible).Select(x => x.ResourceID).ToArray();
            App.Settings.LastVisibleCalendars = string.Join(";", AppointmentVisibilities);
            App.Settings.Save();
        }

        protected void GotoFeiertage(object sender, RoutedEventArgs e)
        {
            // Handler for the holiday configuration menu item; it only navigates to the holiday
            // page.
            MainModule.NavigateTo(typeof(FeiertagePage), null, "Feiertage konfigurieren");
        }

        private void IntegrateHolidays()
        {
            // The steps run in this order: confirm, show the wait cursor, collect the holidays not
            // yet in the calendar, add one all-day appointment per holiday to the selected
            // resource, then report the count.
            if (Msg.Show("Feiertage übernehmen", "Feiertage übernehmen",
                         "Diese Funktion übernimmt die Feiertage In den gewählten Kalender. Je nach Anzahl gespeicherter Feiertage kann dies eine Zeit lang dauern. Fortfahren?",
                         MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                // The Manager argument is ignored by IntegrateHolidaysDo. The returned object is
                // the dictionary it built, keyed by date.
                var Holidays = (Dictionary<DateTime, string>)IntegrateHolidaysDo(Manager);

                foreach (KeyValuePair<DateTime, string> entry in Holidays)
                {
                    // Each value is "name|validity text". The first part becomes the subject and
                    // the second part, converted by HtmlToTextContentConverter.ConvertBack,
                    // becomes the description.
                    string[] parts = entry.Value.Split('|');
                    AppointmentModel appointment = new()
                    {
                        Subject = parts[0],
                        TimeZoneId = TimeZoneInfo.Local.Id,
                        StartDate = entry.Key.Date,
                        EndDate = entry.Key.Date.AddDays(1),
                        ResourceID = (int?)((SourceObjectContainer)SchedulerControl.SelectedResource).Id,
                        AllDay = true
                    };
                    if (parts.Length > 1 && !string.IsNullOrWhiteSpace(parts[1]))
                        appointment.DescriptionHtml = HtmlToTextContentConverter.Instance.ConvertBack(parts[1], typeof(string), null, CultureInfo.CurrentCulture)?.ToString();

                    // Adding to the shared collection creates the control's item, which the next
                    // line looks up to attach a reminder.
                    SchedulerManager.Data.Appointments.Add(appointment);

                    AppointmentItem Apt = SchedulerControl.GetAppointmentItemBySourceObject(appointment);

                    // Only holidays after today get a reminder. A start of midnight minus 12 hours
                    // means the reminder falls at noon on the day before.
                    if (entry.Key > DateTime.Now.Date)
                    {
                        var newreminder = Apt.CreateNewReminder();
                        newreminder.TimeBeforeStart = new TimeSpan(12, 0, 0);
                    }
                }

                Mouse.OverrideCursor = null;

                Msg.Show("Feiertage", "Übernahme abgeschlossen",
                         "Die Übernahme der Feiertage ist abgeschlossen. Dabei " + Holidays.Count.SelectCase("wurden keine Termine", "wurde ein Termin",
                                      "wurden {} Termine") + " hinzugefügt.", MsgButtons.Ok, MsgIcons.Ok);
            }
        }

        private object IntegrateHolidaysDo(object Parameter)
        {
            // Keyed by date, so the first holiday found for a date wins and later ones on the same
            // day are dropped by the ContainsKey check.
            Dictionary<DateTime, string> Result = new();

            using (QlDataContext db = ConnectionManager.NewDataContext("IntegrateHolidaysDo"))
            {
                // Only holidays of the country whose Code2 is "DE" are read. First throws if the
                // listing has no such entry.
                var DeID = Enumerations.Listings.Länder.First(x => x.Code2 == "DE").ID;
                foreach (var Feiertag in db.Feiertage.Where(y => y.TechDaten.Geloescht == false && y.LandID == DeID).ToArray())
                {
                    DateTimeRange DatRange = new DateTimeRange(Feiertag.Tag, Feiertag.Tag);
                    var Feiertagname = Feiertag.Bezeichnung;

                    // A holiday is skipped when the calendar already has an item that day whose
                    // subject matches ignoring case, so running the import twice adds nothing the
                    // second time.
                    if (!SchedulerControl.GetAppointments(DatRange, true).Any(x => x.Subject.ToLower() == Feiertagname.ToLower()))
                    {
                        // Lists each linked region's name and remarks, with blank lines between
                        // regions. A holiday with no linked regions gets the fixed nationwide text
                        // instead of the "only valid in" header.
                        var Bundesländergültigkeit = string.Join(Environment.NewLine, Feiertag.Bundesländer.Select(x =>
                            Enumerations.Listings.Bundesländer.Single(y => y.ID == x.BundeslandID).Name + Environment.NewLine + x.Bemerkungen +
                            Environment.NewLine));
                        if (!string.IsNullOrWhiteSpace(Bundesländergültigkeit))
                            Bundesländergültigkeit = "nur gültig In:" + Environment.NewLine + Environment.NewLine + Bundesländergültigkeit;
                        else
                            Bundesländergültigkeit = "einheitlicher Feiertag";
                        // A general validity note, when present, is placed before the region list,
                        // separated by a blank line.
                        if (!string.IsNullOrWhiteSpace(Feiertag.Gültigkeit))
                            Bundesländergültigkeit = Feiertag.Gültigkeit + Environment.NewLine + Environment.NewLine + Bundesländergültigkeit;

                        if (!Result.ContainsKey(Feiertag.Tag))
                            Result.Add(Feiertag.Tag, Feiertagname + "|" + Bundesländergültigkeit);
                    }
                }
            }

            return Result;
        }

        private void TeamConfigCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MainModule.NavigateTo(typeof(TeamKonfigPage), null, "Team-Konfigurator");
        }

        private void TeamConfigCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The team configurator is always available.
            e.CanExecute = true;
        }

        private void ChangeViewCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enablement is decided by the DevExpress switch command for the same view type
            // parameter.
            e.CanExecute = SchedulerControl.Commands.SwitchViewCommand.CanExecute(e.Parameter);
        }

        private void ChangeViewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            SchedulerControl.Commands.SwitchViewCommand.Execute(e.Parameter);
        }

        private void EditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            switch (e.Parameter.ToString())
            {
                case "ADD":
                case "CORRECT":
                case "ARCHIVE":
                    e.CanExecute = true;
                    break;
                case "EDIT":
                    // Requires exactly one selected appointment, although EditSelectedAppointments
                    // would loop over several.
                    e.CanExecute = SchedulerControl.SelectedAppointments.Count == 1;
                    break;
                case "DELETE":
                    e.CanExecute = SchedulerControl.SelectedAppointments.Count > 0;
                    break;
                case "IntegrateHolidays":
                    e.CanExecute = true;
                    break;
                case "EditOutlookSyncSettingsDialog":
                    // The sync settings dialog is blocked while the manager is synchronizing,
                    // because opening it suspends synchronization and overwrites the snapshot.
                    e.CanExecute = !Manager.IsInSynchronizationMode;
                    break;

                default:
                    // Any unknown key disables the menu item, and EditCommand_Executed ignores it.
                    e.CanExecute = false;
                    break;
            }
        }

        private void EditCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            switch (e.Parameter.ToString())
            {
                case "ADD":
                    AddAppointment();
                    break;
                case "EDIT":
                    EditSelectedAppointments();
                    break;
                case "DELETE":
                    DeleteSelectedAppointments();
                    break;
                case "CORRECT":
                    CorrectAppointments();
                    break;
                case "ARCHIVE":
                    ArchiveAppointments();
                    break;
                case "IntegrateHolidays":
                    IntegrateHolidays();
                    break;
                case "EditOutlookSyncSettingsDialog":
                    EditOutlookSyncSettingsDialog();
                    break;
            }
        }

        private void ArchiveAppointments()
        {
            // Only opens the dialog; the archiving itself starts in the OK handler below.
            ArchiveEditDialogWindow.Show(EditDialogWindow.EditModes.Modal);
        }

        private void ArchiveEditDialogWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            // The dialog's DataContext must be an AppointmentsArchiveViewModel for this cast to
            // succeed.
            ArchiveAppointments((AppointmentsArchiveViewModel)e.DataContext);
        }


        private void ArchiveAppointments(AppointmentsArchiveViewModel Settings)
        {
            if (Settings == null)
            {
                throw new ArgumentNullException(nameof(Settings), "This method needs settings to archive.");
            }
            else
            {
                List<AppointmentModel> Appointments = new();

                // The first filter admits only Normal and Pattern items, according to the four
                // all-day and recurring flags. The date filters compare only dates, and an unset
                // bound leaves that side open. For example, with StartDate set and EndDate unset,
                // every selected item that starts on or after that date passes.
                var Items = SchedulerControl.AppointmentItems
                    .Where(t => (Settings.ArchiveNonAllDayRecurrences && t.Type == AppointmentType.Pattern && !t.AllDay) ||
                                (Settings.ArchiveAllDayRecurrences && t.Type == AppointmentType.Pattern && t.AllDay) ||
                                (Settings.ArchiveNonAllDayEvents && t.Type == AppointmentType.Normal && !t.AllDay) ||
                                (Settings.ArchiveAllDayEvents && t.Type == AppointmentType.Normal && t.AllDay))
                    .Where(t => !Settings.StartDate.HasValue || t.Start.Date >= Settings.StartDate.Value.Date)
                    .Where(t => !Settings.EndDate.HasValue || t.End.Date <= Settings.EndDate.Value.Date)
                    .ToArray();

                foreach (var Item in Items)
                {
                    var model = (AppointmentModel)Item.SourceObject;
                    // Because of the filter above, the default branch only ever sees Pattern
                    // items, which is why RecurrenceInfo is read there.
                    switch (Item.Type)
                    {
                        case AppointmentType.Normal:
                            Appointments.Add(model);
                            break;
                        default:
                            // A series with no end date is never archived when an EndDate is
                            // given. Otherwise it is archived only if none of its occurrences or
                            // exceptions in the interval passes the date test in the lambda below.
                            if ((Item.RecurrenceInfo.Range == RecurrenceRange.NoEndDate && Settings.EndDate.HasValue) ==
                                false)
                            {
                                // A missing StartDate falls back to DateTime.MinValue and a
                                // missing EndDate to DateTime.MaxValue, which makes the range open
                                // on that side.
                                var intervall = !Settings.EndDate.HasValue
                                    ? new DateTimeRange(Settings.StartDate ?? DateTime.MinValue, DateTime.MaxValue)
                                    : new DateTimeRange(Settings.StartDate ?? DateTime.MinValue, Settings.EndDate.Value);
                                var Any = SchedulerControl.GetOccurrencesAndExceptions(Item, intervall).Any(t => (!Settings.StartDate.HasValue ||
                                    t.Start.Date <= Settings.StartDate.Value.Date) && (!Settings.EndDate.HasValue ||
                                    t.End.Date <= Settings.EndDate.Value.Date));
                                if (!Any) Appointments.Add(model);
                            }

                            break;
                    }
                }

                ZeitraumType Range = new(Settings.StartDate, Settings.EndDate);
                // Counts every visible resource, not only those that contain matching items.
                var ResCount = SchedulerControl.VisibleResources.Count;
                var ArchiveCount = Appointments.Count;

                // Show the dialog
                if (Msg.Show("Kalender", "Termine archivieren",
                    $"Im Zeitraum {Range.ToString()} {ArchiveCount.SelectCase("können keine Elemente", "kann ein Element", $"können {ArchiveCount} Elemente")} aus {ResCount.SelectCase("", "einem Kalender", $"{ResCount} Kalendern")} archiviert werden.<br/><br/>" +
                        (ArchiveCount > 0 ? "Wenn Sie fortfahren, stehen die betroffenen Termine bzw. Ereignisse in den aktuell angezeigten Kalendern nicht mehr zur Verfügung." : "Es ist keine Aktion erforderlich."),
                        (ArchiveCount > 0 ) ? new MsgCustomButtons(MsgButtons.OkCancel, "Jetzt _archivieren", "Abbrechen") : new MsgCustomButtons(MsgButtons.Ok, "_Ok"),
                    (ArchiveCount > 0) ? MsgIcons.Exclamation : MsgIcons.Information, MsgResult.Cancel) == MsgResult.Ok)
                {
                    if (ArchiveCount > 0)
                    {
                        MainModule.ActivateSplashScreen("Elemente werden archviert...", true, true, SplashScreenPosition.CenterPage);
                        // Archiving runs asynchronously. The callback always hides the splash and
                        // refreshes before rethrowing an error, so the view is reloaded even after
                        // a failure.
                        Manager.ArchiveItemsAsync(Appointments, (e) =>
                        {
                            MainModule.DeactivateSplashScreen();
                            RefreshData(null, true);
                            if (e != null) throw e;
                        });
                    }
                }
            }
        }

        private void DeleteSelectedAppointments()
        {
            // Delegates to the control's built-in delete command, which DeleteSelectedAppointments
            // passes no parameter.
            SchedulerControl.Commands.DeleteAppointmentsCommand.Execute(null);
        }

        private void CorrectAppointments()
        {
            // Picks non-deleted, non-archived items that have a nonzero type and recurrence info,
            // and groups them by identical RecurrenceInfo. Groups with more than one member count
            // as duplicated series. Only the Count filter runs in memory, after AsEnumerable.
            var data = (from d in db.SchedulerAppointments where d.Type != 0 == true && d.RecurrenceInfo != null && d.TechDaten.Geloescht == false && d.TechDaten.Archiviert == false select d)
                .GroupBy(d => d.RecurrenceInfo).AsEnumerable().Where(Group => Group.Count() > 1).ToArray();

            if (data.Any())
            {
                var text = "Folgende Termine sind fehlerhaft:<br/><br/>";
                foreach (var entry in data)
                {
                    foreach (var entry2 in entry)
                    {
                        // The list shows every member of each group, including the one that will
                        // be kept.
                        text += $"'{entry2.Subject}' ({entry2.StartDate})<br/><br/>";
                    }
                }
                if (Msg.Show("Kalender", "Termine korrigieren?", text, MsgButtons.YesNo, MsgIcons.Warning, MsgResult.Yes) == MsgResult.Yes)
                {
                    foreach (var entry in data)
                    {
                        // Keeps the row with the lowest UniqueID and soft-deletes the rest with
                        // the user "SYS". For example, UniqueIDs 5, 9 and 12 in one group keep 5
                        // and flag 9 and 12.
                        foreach (var entry2 in entry.OrderBy(x => x.UniqueID).Skip(1).ToArray())
                        {
                            entry2.TechDaten.Geloescht = true;
                            entry2.TechDaten.GeloeschtDatum = DateTime.Now;
                            entry2.TechDaten.GeloeschtUser = "SYS";
                        }
                    }
                    // All changes are written in one SaveChanges call, and only after the user
                    // confirms.
                    db.SaveChanges();
                }
            }
            else
            {
                Msg.Show("Kalender", "Keine fehlerhaften Termine gefunden", "", MsgButtons.Ok, MsgIcons.Ok, MsgResult.Ok);
            }
        }

        private void EditSelectedAppointments()
        {
            // Opens one editor window per selected item, although the menu allows this only with
            // exactly one selection.
            foreach (AppointmentItem Apt in SchedulerControl.SelectedAppointments)
            {
                EditAppointment(Apt);
            }
        }

        private void EditAppointment(AppointmentItem Apt)
        {
            SchedulerControl.Commands.ShowAppointmentWindowCommand.Execute(Apt);
        }

        private void AddAppointment()
        {
            SchedulerControl.Commands.ShowNewAppointmentWindowCommand.Execute(null);
        }

        #region Outlook

        private void EditOutlookSyncSettingsDialog()
        {
            // Synchronization stays suspended for as long as the dialog is open. Either the OK or
            // the Close handler resumes it.
            Manager.SuspendSynchronisation();
            // The snapshot must be taken before the view model is seeded, because
            // ApplyOutlookSyncSettingsToViewModel reads only the Original* fields.
            BackupOutlookSyncSettings();
            ApplyOutlookSyncSettingsToViewModel(OutlookViewModel);
            EditOutlookWindow.Show(EditDialogWindow.EditModes.Modal);
            // Loads the available calendars after the dialog is shown. If none are found, the
            // dialog is closed from the callback.
            OutlookViewModel.GetOutlookCalendars(() =>
            {
                if (OutlookViewModel.OutlookCalendars.Any() == false)
                {
                    EditOutlookWindow.Close();
                }
            });
        }

        private void ApplyOutlookSyncSettingsToViewModel(OutlookSyncSettingsModel VM)
        {
            VM.LastUsedCalendar = OriginalLastUsedCalendar;
            VM.SynchronizingActivated = OriginalSynchronizingActivated;
            VM.IntervallMS = OriginalIntervall;
            VM.DontCreateNew = OriginalDontCreateNew;
            VM.DontDelete = OriginalDontDelete;
            VM.SynchronizeNonRecurring = OriginalSynchronizeNonRecurring;
            VM.SynchronizeRecurring = OriginalSynchronizeRecurring;
            VM.SynchronizePrivate = OriginalSynchronizePrivate;
            VM.SyncDirectionImport = OriginalOutlookSyncDirectionImport;
            VM.SyncDirectionExport = OriginalOutlookSyncDirectionExport;
        }

        private void BackupOutlookSyncSettings()
        {
            // Each of the three methods that touch SchedulerSettings calls this first, before
            // reading or writing it.
            SchedulerManager.GetActUserCalendarSettings();
            OriginalLastSyncTime = SchedulerSettings.LastSyncTime;
            OriginalLastUsedCalendar = SchedulerSettings.CalendarId;
            OriginalSynchronizingActivated = SchedulerSettings.SyncActivated;
            OriginalIntervall = SchedulerSettings.SyncTimer;
            OriginalDontCreateNew = SchedulerSettings.SyncDontCreateNew;
            OriginalDontDelete = SchedulerSettings.SyncDontDelete;
            OriginalSynchronizeNonRecurring = SchedulerSettings.SyncNonRecurring;
            OriginalSynchronizeRecurring = SchedulerSettings.SyncRecurring;
            OriginalSynchronizePrivate = SchedulerSettings.SyncPrivate;
            OriginalOutlookSyncDirectionImport = SchedulerSettings.SyncDirectionImport;
            OriginalOutlookSyncDirectionExport = SchedulerSettings.SyncDirectionExport;
        }

        private void EditOutlookWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            // Saving comes before resuming, so synchronization restarts with the new values.
            SaveOutlookSyncSettings();
            Manager.ResumeSynchronisation();
            EditOutlookWindow.Close();
        }

        private void EditOutlookWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            // The edited values live only in the view model until they are saved. Writing the
            // snapshot back and saving App.Settings leaves the stored settings as they were when
            // the dialog opened.
            RestoreOutlookSyncSettings();
            Manager.ResumeSynchronisation();
        }

        private void SaveOutlookSyncSettings()
        {
            SchedulerManager.GetActUserCalendarSettings();
            // LastSyncTime is reset to DateTime.MinValue when the calendar, the private flag, the
            // don't-create flag, either sync direction, or (when DontDeleteEnabled) the
            // don't-delete flag changes. A change to the interval, the activation or the recurring
            // flags keeps it. The comparison must run before the assignments below overwrite the
            // old values.
            SchedulerSettings.LastSyncTime = (SchedulerSettings.CalendarId != OutlookViewModel.SelectedCalendar.CalendarID ||
                                             SchedulerSettings.SyncPrivate != OutlookViewModel.SynchronizePrivate ||
                                             SchedulerSettings.SyncDontCreateNew != OutlookViewModel.DontCreateNew ||
                                             (OutlookViewModel.DontDeleteEnabled && SchedulerSettings.SyncDontDelete != OutlookViewModel.DontDelete) ||
                                             (SchedulerSettings.SyncDirectionImport != OutlookViewModel.SyncDirectionImport ||
                                              SchedulerSettings.SyncDirectionExport != OutlookViewModel.SyncDirectionExport))
                                                 ? DateTime.MinValue
                                                 : SchedulerSettings.LastSyncTime;
            SchedulerSettings.CalendarId = OutlookViewModel.SelectedCalendar.CalendarID;
            SchedulerSettings.SyncActivated = OutlookViewModel.SynchronizingActivated;
            SchedulerSettings.SyncTimer = OutlookViewModel.IntervallMS;
            SchedulerSettings.SyncDontCreateNew = OutlookViewModel.DontCreateNew;
            SchedulerSettings.SyncDontDelete = OutlookViewModel.DontDelete;
            SchedulerSettings.SyncNonRecurring = OutlookViewModel.SynchronizeNonRecurring;
            SchedulerSettings.SyncRecurring = OutlookViewModel.SynchronizeRecurring;
            SchedulerSettings.SyncPrivate = OutlookViewModel.SynchronizePrivate;
            SchedulerSettings.SyncDirectionImport = OutlookViewModel.SyncDirectionImport;
            SchedulerSettings.SyncDirectionExport = OutlookViewModel.SyncDirectionExport;
            // One save persists both the new sync settings and the new LastSyncTime.
            App.Settings.Save();
        }

        private void RestoreOutlookSyncSettings()
        {
            SchedulerManager.GetActUserCalendarSettings();
            SchedulerSettings.LastSyncTime = OriginalLastSyncTime;
            SchedulerSettings.CalendarId = OriginalLastUsedCalendar;
            SchedulerSettings.SyncActivated = OriginalSynchronizingActivated;
            SchedulerSettings.SyncTimer = OriginalIntervall;
            SchedulerSettings.SyncDontCreateNew = OriginalDontCreateNew;
            SchedulerSettings.SyncDontDelete = OriginalDontDelete;
            SchedulerSettings.SyncNonRecurring = OriginalSynchronizeNonRecurring;
            SchedulerSettings.SyncRecurring = OriginalSynchronizeRecurring;
            SchedulerSettings.SyncPrivate = OriginalSynchronizePrivate;
            SchedulerSettings.SyncDirectionImport = OriginalOutlookSyncDirectionImport;
            SchedulerSettings.SyncDirectionExport = OriginalOutlookSyncDirectionExport;
            App.Settings.Save();
        }

        #endregion Outlook

        private void SchedulerControl_InitNewAppointment(object sender, AppointmentItemEventArgs e)
        {
            // The page's DataContext is SchedulerManager.Data, as set in the constructor, so new
            // items get their defaults from the shared data.
            SchedulerManager.SetAppointmentDefaults(e.Appointment, (SchedulerData)DataContext);
        }

        private static void SchedulerControl_AppointmentWindowClosed(object sender, EventArgs e)
        {
            ((Window)sender).Closed -= SchedulerControl_AppointmentWindowClosed;
            SchedulerManager.AppointmentClosed();
        }

        private void SchedulerControl_AppointmentWindowShowing(object sender, AppointmentWindowShowingEventArgs e)
        {
            // Paired with AppointmentClosed, which the Closed handler attached on the next line
            // calls.
            SchedulerManager.AppointmentOpened();
            e.Window.Closed += SchedulerControl_AppointmentWindowClosed;
            // Replaces the window's DataContext with this page's view model, built from the
            // appointment and the sending control.
            e.Window.DataContext = new AppointmentWindowViewModel(e.Appointment, (SchedulerControl)sender);
        }

        private void SchedulerControl_RecurrenceWindowShowing(object sender, RecurrenceWindowShowingEventArgs e)
        {
            // The recurrence editor is built from the open appointment window's view model. If
            // several appointment windows are open, the first one in Application.Current.Windows
            // is used, and with none open the recurrence window is cancelled.
            var appointmentWindow = Application.Current.Windows.OfType<AppointmentWindow>().FirstOrDefault();
            if (appointmentWindow != null)
            {
                AppointmentWindowViewModel appointmentWindowViewModel = (AppointmentWindowViewModel)appointmentWindow.DataContext;
                e.Window.DataContext = new RecurrenceEditViewModel(appointmentWindowViewModel);
            }
            else
                e.Cancel = true;
        }
    }
}
