/*
 * Backs the main window's view model. It holds the drive list (Mandanten), the edit and settings
 * modes, the tray menu, the cache chart and the settings stored for the drives. Initialize starts
 * LoadMandants on a worker task. That task first runs CheckActivation, which fills
 * QLDbInterface.Datenbanken through one CheckBaseLicense call per database. It then rebuilds the
 * saved drives from the settings string, matches each one to a licensed database by name and posts
 * it to the UI thread. SettingsCommand copies live cache and timing values into Edit* fields,
 * which the view edits as text; SaveSettings, reached from BackCommand, writes them back. Server
 * failures hold the worker in a retry loop whose dialog runs through Dispatcher, and choosing to
 * quit ends the process.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using DevExpress.Mvvm;
using Microsoft.Win32;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.InterCom;
using Priletra.life.drive.My;
using Priletra.Communication;
using Priletra.life.Components;
using Priletra.life.Components.Progressbar;
using Priletra.life.data.Model;
using Priletra.life.data.Persistence;
using Priletra.Security;
using Priletra.sdk.DataAccess;
using seltania.controlsWPF;
using ManagedXmlSerializer = Priletra.common.ManagedXmlSerializer;
using UICommand = DevExpress.Mvvm.UICommand;
using System.Windows.Media;

namespace Priletra.life.drive
{
    public class MainWindowViewModel : ViewModelBase
    {

        /// <summary>
        /// One library entry of a saved drive: its numeric ID and its name, as written inside a
        /// SavedMandant record.
        /// </summary>
        public class SavedBibliothek
        {
            public int ID;
            public string Bezeichnung;
        }

        /// <summary>
        /// Stored form of one MandantViewModel in the DriveSettingsMandanten setting. The string
        /// constructor and ToString read and write the same field layout, and LoadMandanten and
        /// SaveMandanten join several such records.
        /// </summary>
        public class SavedMandant
        {
            public string Bezeichnung;
            public string MountPoint;
            public string Databasename;
            public int MandantId;
            /// <summary>
            /// Holds the auto-mount flag: SaveMandanten fills it from IsAutoMount, and LoadMandants
            /// mounts at start the drives that have it set.
            /// </summary>
            public bool Mounted;
            public bool NetworkDrive;
            public bool Logging;
            /// <summary>
            /// Must be non-null before ToString runs; the default constructor leaves it unset,
            /// while SaveMandanten and the string constructor always assign it.
            /// </summary>
            public IEnumerable<SavedBibliothek> Bibliotheken;

            public SavedMandant()
            {
                // A record without the network-drive field counts as a network drive; the string
                // constructor applies the same default.
                NetworkDrive = true;
            }

            public SavedMandant(string Data)
            {
                NetworkDrive = true;
                // Fields are split at \x1E in this order: Bezeichnung, MountPoint, Databasename,
                // MandantId, Mounted, libraries, then optional Logging and NetworkDrive. A record
                // with fewer than six fields makes the indexing below throw, and a non-numeric id
                // makes int.Parse throw.
                var values = Data.Split('\x001E');
                Bezeichnung = values[0];
                MountPoint = values[1];
                Databasename = values[2];
                MandantId = int.Parse(values[3]);
                // Both "1" and "3" read as mounted; ToString writes back only "1" or "0".
                Mounted = values[4] == "1" | values[4] == "3";
                if (!string.IsNullOrEmpty(values[5]))
                {
                    // Libraries are split at \x1D, and each one splits at \x1C into ID and name,
                    // so "4\x1CArchiv\x1D7\x1CPost" gives (4, Archiv) and (7, Post). The query is
                    // not materialized: each enumeration of Bibliotheken parses the text again,
                    // and a bad id throws only then.
                    Bibliotheken = values[5].Split('\x001D').Select(x => x.Split('\x001C')).Select(x => new SavedBibliothek 
                                        { ID = int.Parse(x[0]), Bezeichnung = x[1] });
                }
                else
                {
                    Bibliotheken = new SavedBibliothek[] { };
                }
                // A record with only six fields leaves Logging false.
                if (values.Count() > 6)
                {
                    Logging = values[6] == "1";
                }
                // With no eighth field the drive is a network drive; when the field is present,
                // only "1" counts. For example, "…\x1E1\x1E0" gives Logging true and NetworkDrive
                // false.
                NetworkDrive = !(values.Count() >= 8 && values[7] != "1");
            }

            public override string ToString()
            {
                // Always writes all eight fields, so the string constructor reads every value
                // back. An empty library list gives an empty sixth field, which the constructor
                // turns into an empty array.
                return Bezeichnung + '\x001E' + MountPoint + '\x001E' + Databasename + '\x001E' + MandantId.ToString() + '\x001E' + (Mounted ? "1" : "0") + '\x001E' +
                       Bibliotheken.Aggregate(new StringBuilder(), (sb, s) => { if (sb.Length > 0) sb.Append('\x001D'); sb.Append(s.ID.ToString()); sb.Append('\x001C'); sb.Append(s.Bezeichnung); return sb; }, sb => sb.ToString()) + '\x001E' +
                       (Logging ? "1" : "0") + '\x001E' +
                       (NetworkDrive ? "1" : "0");
            }
        }

        public MainWindowViewModel() : base()
        {
            // Runs only while the window is hidden and shows it through the IsHidden setter.
            OpenCommand = new RelayCommand(Parameter => IsHidden = false, Parameter => IsHidden);
            CloseCommand = new RelayCommand(Parameter => SoftClose());
            // Returns from the current edit mode to EditModes.None; the condition enables it only
            // while some mode is active.
            BackCommand = new ConditionCommand(Parameter =>
                {
                    switch (Editmode)
                    {
                        case EditModes.Edit:
                        case EditModes.Add:
                            // In Edit or Add mode the question appears only when the drive reports
                            // changes, with No as the default answer.
                            if (SelectedMandant.HasChanges && DialogModern.Message(string.Format("Priletra.drive - {0}", SelectedMandant.MountPoint), "Änderungen speichern?", "Möchten Sie etwaige Änderungen an diesem Laufwerk speichern und sofort anwenden?",
                                                         new UICommand[] { new UICommand(DialogResult.Yes, "Ja", null, false, false), new UICommand(DialogResult.No, "Nein", null, true, true) }, DialogIcons.Question, DialogResult.No) == DialogResult.Yes)
                            {
                                // A failed save returns before Editmode is reset, so the editor
                                // stays open.
                                if (!SelectedMandant.Save()) return;
                            }
                            else
                            {
                                // Declining, or having no changes, in Add mode drops the new drive
                                // by clearing the selection; in Edit mode the selection stays.
                                if (Editmode == EditModes.Add) SelectedMandant = null;
                            }
                            break;
                        case EditModes.Settings:
                            // Unchanged settings leave without a question. Answering No leaves the
                            // Edit* fields as they are, and SettingsCommand reloads them the next
                            // time it runs.
                            if (HasChangedSettings())
                            {
                                if (DialogModern.Message("Priletra.drive", "Änderungen speichern?", "Möchten Sie die Änderung der Einstellungen speichern und anwenden?",
                                                             new UICommand[] { new UICommand(DialogResult.Yes, "Ja", null, false, false), new UICommand(DialogResult.No, "Nein", null, true, true) }, DialogIcons.Question, DialogResult.No) == DialogResult.Yes)
                                {
                                    // SaveSettings returns false after a failed cache move or an
                                    // exception; returning here keeps the settings panel open.
                                    if (!SaveSettings()) return;
                                }
                            }
                            break;
                    }
                    Editmode = EditModes.None;
                }, this).AddCondition(new BooleanCondition<MainWindowViewModel>(this, (vm, parameter) => vm.Editmode != EditModes.None));
            // Opens the mount point through the shell and swallows any exception from
            // Process.Start. The condition enables it only for a non-null drive that is mounted.
            OpenMandantCommand = new ConditionCommand(Parameter => { MandantViewModel m = (MandantViewModel)Parameter; try { Process.Start(new ProcessStartInfo(m.MountPoint) { UseShellExecute = true }); } catch { } }, null)
                .AddCondition(new BooleanCondition<MainWindowViewModel>(this, (w, parameter) => parameter != null && ((MandantViewModel)parameter).IsMounted));
            // Substring(1) drops Pfad's first character. If Pfad starts with a separator, passing
            // it whole would count as a rooted path, and Path.Combine would ignore RootPath. Pfad
            // must be non-empty or Substring throws.
            OpenLibCommand = new ConditionCommand(Parameter => { QLLibEntry l = (QLLibEntry)Parameter; try { Process.Start(new ProcessStartInfo(Path.Combine(l.Dir.RootPath, l.Pfad.Substring(1))) { UseShellExecute = true }); } catch { } }, null);
            // Toggles mounting but ignores the click while a mount or unmount is still in
            // progress.
            MountMandantCommand = new ConditionCommand(Parameter => { MandantViewModel m = (MandantViewModel)Parameter; if (!m.IsMounting) m.IsMounted = !m.IsMounted; }, null);
            AddMandantCommand = new ConditionCommand(Parameter =>
                {
                    // The new drive enters its own edit command and becomes the selection; the
                    // condition keeps the command disabled while loading or activation runs.
                    MandantViewModel m = new MandantViewModel(this);
                    m.EditMandantCommand.Execute(m);
                    m.SetLog();
                    SelectedMandant = m;
                }, null).AddCondition(new BooleanCondition<MainWindowViewModel>(this, (vm, Parameter) => vm.IsBusy == false));
            // Checks the activation again (off the UI thread, as at the start); the drives take the databases of the
            // new answer by name, as LoadMandants matches them, since the answer replaces every database entry.
            ActivationCommand = new ConditionCommand(Parameter => Task.Run(() =>
                {
                    IsBusy = true;
                    CheckActivation();
                    // Iterates over a copy because this runs on a worker task, while the UI thread
                    // may still be adding drives posted by LoadMandants.
                    foreach (MandantViewModel m in Mandanten.ToArray())
                    {
                        // The name comparison is case-sensitive; a drive whose database is absent
                        // from the new answer keeps its old DbInfo.
                        m.DbInfo = Datenbanken.FirstOrDefault(x => string.Compare(x.Databasename, m.DbInfo?.Databasename, false) == 0) ?? m.DbInfo;
                    }
                    IsBusy = false;
                    // Restores the idle status text that LoadMandants also leaves at its end.
                    BusyWith = "Priletra.drive - Dateisystemintegration von Priletra.life";
                }), null).AddCondition(new BooleanCondition<MainWindowViewModel>(this, (vm, Parameter) => vm.IsBusy == false));
            SettingsCommand = new ConditionCommand(Parameter =>
                {
                    // Snapshots the live cache, disk and timing values into the Edit* fields. The
                    // view edits these copies, and HasChangedSettings and SaveSettings compare
                    // them with the live values or write them back.
                    EditRAM = DatenCache.MaxMemoryCache;
                    EditHDD = DatenCache.MaxHDDCache;
                    EditFree = QLEntry.MinFreeSpace;
                    EditCachePath = DatenCache.FileCachePath;
                    EditSaveDelay = DatenCache.SaveDelay;
                    EditSaveEmptyDelay = DatenCache.SaveEmptyDelay;
                    EditRenameDelay = QLDbEntry.RenameFileDelay;
                    EditCheckDelay = QLEntry.MinCheckTime;
                    EditLibDelay = QLDbInterface.DbUserMandant.BibliothekenCheckDelay;
                    EditMandantDelay = QLDbInterface.DbUser.MandantenCheckDelay;
                    EditCacheLogging = DatenCache.CacheLogAktiv;
                    EditAllowAutoLogin = My.MySettingsProperty.Settings.AllowAutoLogin;
                    EditBackgroundLoading = QLEntry.BackgroundLoading;
                    // Goes through the EditOfflineSimulation setter, which splits the stored text
                    // into Filters.
                    EditOfflineSimulation = My.MySettingsProperty.Settings.DriveOfflineSimulationsfilter;
                    Editmode = EditModes.Settings;
                }, null).AddCondition(new BooleanCondition<MainWindowViewModel>(this, (vm, p) => vm.Editmode == EditModes.None));
            // Shown until the first renewMenu call replaces it with entries built from the drives.
            defaultMenuEntries = new CommandEntry[]
            {
                new CommandEntry { Name = "Öffnen", Command = this.OpenCommand },
                new CommandEntry(),
                new CommandEntry { Name = "Beenden", Command = this.CloseCommand }
            };
            _MenuEntries = defaultMenuEntries;
            // Assigned through the private property setter, so the collection's CollectionChanged
            // event rebuilds the tray menu.
            _Mandanten = new ObservableCollection<MandantViewModel>();
        }

        /// <summary>
        /// Resets Window.StopClosing, then closes the window. Initialize must have set Window
        /// before either close method is called.
        /// </summary>
        public void SoftClose()
        {
            Window.StopClosing = false;
            Window.Close();
        }
      
        public void HardClose()
        {
            SoftClose();
            // Ends the process with exit code 0 whatever the window close did; this is how the
            // activation and license retry loops stop when the user quits.
            Environment.Exit(0);
        }

        #region commands

        public RelayCommand OpenCommand
        {
            get { return _OpenCommand; }
            set { _OpenCommand = value; }
        }

        public RelayCommand CloseCommand
        {
            get { return _CloseCommand; }
            set { _CloseCommand = value; }
        }

        public ConditionCommand BackCommand
        {
            get { return _BackCommand; }
            set { _BackCommand = value; }
        }

        public ConditionCommand OpenMandantCommand
        {
            get { return _OpenMandantCommand; }
            set { _OpenMandantCommand = value; }
        }

        /// <summary>
        /// Any difference between an edit field and its live value counts as a change. A null and
        /// an empty cache path are equal, and a null filter setting compares as "".
        /// EditOfflineSimulation is rebuilt from Filters joined with "; ", so a stored filter "a,b"
        /// reads back as "a; b" and counts as a change.
        /// </summary>
        internal bool HasChangedSettings()
        {
            return (EditRAM != DatenCache.MaxMemoryCache) || (EditHDD != DatenCache.MaxHDDCache) || ((EditCachePath ?? "") != (DatenCache.FileCachePath ?? "")) ||
                   (EditSaveDelay != DatenCache.SaveDelay) || (EditSaveEmptyDelay != DatenCache.SaveEmptyDelay) || (EditRenameDelay != QLDbEntry.RenameFileDelay) || (EditCheckDelay != QLEntry.MinCheckTime) ||
                   (EditLibDelay != QLDbInterface.DbUserMandant.BibliothekenCheckDelay) || (EditMandantDelay != QLDbInterface.DbUser.MandantenCheckDelay) || (EditBackgroundLoading != QLEntry.BackgroundLoading) ||
                   (EditCacheLogging != DatenCache.CacheLogAktiv) || (EditAllowAutoLogin != My.MySettingsProperty.Settings.AllowAutoLogin) || (EditOfflineSimulation != (My.MySettingsProperty.Settings.DriveOfflineSimulationsfilter ?? "")) || (EditFree != QLEntry.MinFreeSpace);
        }

        internal bool SaveSettings()
        {
            try
            {

                // The cache moves when exactly one path is blank, or when both are set and differ;
                // two blank paths skip the move. A false result from MoveCache returns before any
                // other setting is applied.
                if (!(string.IsNullOrWhiteSpace(EditCachePath) && string.IsNullOrWhiteSpace(DatenCache.FileCachePath)))
                {
                    if (string.IsNullOrWhiteSpace(EditCachePath) || string.IsNullOrWhiteSpace(DatenCache.FileCachePath) || (EditCachePath != DatenCache.FileCachePath))
                    {
                        if (!DatenCache.MoveCache(EditCachePath))
                        {
                            return false;
                        }
                    }
                }

                // Filters go to QLEntry when no filter text was stored yet or when the text
                // differs.
                if (string.IsNullOrWhiteSpace(My.MySettingsProperty.Settings.DriveOfflineSimulationsfilter) || (EditOfflineSimulation != My.MySettingsProperty.Settings.DriveOfflineSimulationsfilter))
                {
                    QLEntry.AsOfflineFilters = Filters;
                    My.MySettingsProperty.Settings.DriveOfflineSimulationsfilter = EditOfflineSimulation;
                }
                // These assignments take effect at once. If one of them throws, the ones before it
                // stay applied, while the user settings are not saved.
                DatenCache.MaxMemoryCache = EditRAM;
                DatenCache.MaxHDDCache = EditHDD;
                QLEntry.MinFreeSpace = EditFree;
                DatenCache.SaveDelay = EditSaveDelay;
                DatenCache.SaveEmptyDelay = EditSaveEmptyDelay;
                QLDbEntry.RenameFileDelay = EditRenameDelay;
                QLEntry.MinCheckTime = EditCheckDelay;
                QLDbInterface.DbUserMandant.BibliothekenCheckDelay = EditLibDelay;
                QLDbInterface.DbUser.MandantenCheckDelay = EditMandantDelay;
                QLEntry.BackgroundLoading = EditBackgroundLoading;
                DatenCache.CacheLogAktiv = EditCacheLogging;
                My.MySettingsProperty.Settings.AllowAutoLogin = EditAllowAutoLogin;
            }
            catch (Exception ex)
            {

                // Clears the message context (no database, no user) before the error dialog shows
                // the exception.
                Msg.DbName = "keine";
                Msg.Username = string.Empty;
                Msg.LoginName = string.Empty;
                DialogModern.Error(ex, new[] { new UICommand(DialogResult.Ok, "Ok", null, true, true) }, "Priletra.drive", "Fehler beim Speichern der Einstellungen", "Beim Speichern der Einstellungen ist ein Fehler aufgetreten. Die genaue Fehlermeldung finden Sie in den Details.", DialogIcons.ErrorMsg, DialogResult.Ok);
                return false;
            }
            // The user settings are persisted only after every value was applied without an
            // exception.
            My.MySettingsProperty.Settings.Save();
            return true;
        }

        public ConditionCommand OpenLibCommand
        {
            get { return _OpenLibCommand; }
            set { _OpenLibCommand = value; }
        }

        public ConditionCommand MountMandantCommand
        {
            get { return _MountMandantCommand; }
            set { _MountMandantCommand = value; }
        }

        public ConditionCommand AddMandantCommand
        {
            get { return _AddMandantCommand; }
            set { _AddMandantCommand = value; }
        }

        public ConditionCommand ActivationCommand
        {
            get { return _ActivationCommand; }
            set { _ActivationCommand = value; }
        }

        public ConditionCommand SettingsCommand
        {
            get { return _SettingsCommand; }
            set { _SettingsCommand = value; }
        }
        #endregion

        #region Properties
        public string UsedRAMString
        {
            get { return MainWindowViewModel.ByteToString(DatenCache.CurrentMemoryCache); }
        }

        public string UsedHDDString
        {
            get { return MainWindowViewModel.ByteToString(DatenCache.CurrentHDDCache); }
        }

        /// <summary>
        /// Current HDD cache size plus the free space on the drive of EditCachePath, i.e. the
        /// largest HDD cache the chosen location allows. The checked addition throws
        /// OverflowException rather than wrapping.
        /// </summary>
        public string MaxHDDCache
        {
            get { return MainWindowViewModel.ByteToString(checked(DatenCache.CurrentHDDCache + FreeHDDSpace)); }
        }

        public ulong FreeHDDSpace
        {
            get
            {
                // Walks up from EditCachePath to the nearest existing directory, so a folder not
                // yet created still yields its drive's free space: for "D:\cache\new" with only
                // "D:\cache" present, "D:\cache" is queried. The loop also stops on an empty
                // parent or when the parent equals the previous text.
                if (!string.IsNullOrWhiteSpace(EditCachePath))
                {
                    string drive = EditCachePath;
                    for (string old = ""; (!string.IsNullOrWhiteSpace(drive) && (drive != old) && !System.IO.Directory.Exists(drive)); old = drive, drive = System.IO.Path.GetDirectoryName(drive)) ;
                    if (!string.IsNullOrWhiteSpace(drive))
                    {
                        ulong free = 0;
                        ulong total = 0;
                        ulong totalfree = 0;
                        // Returns the first value the call reports. A blank path, no existing
                        // ancestor or a failed call all give 0.
                        if (APIFunctions.GetDiskFreeSpaceEx(drive, ref free, ref total, ref totalfree))
                        {
                            return free;
                        }
                    }
                }
                return 0;
            }
        }

        public string BackgroundLoadingText
        {
            get
            {
                return QLEnumerations.GetModeDescription(EditBackgroundLoading);
            }
        }

        /// <summary>
        /// Byte count kept as a number. The view binds to EditRAMString, which formats with
        /// ByteToString and parses with StringToByte, so each numeric setter here notifies its
        /// string twin.
        /// </summary>
        private ulong EditRAM
        {
            get { return _EditRAM; }
            set { _EditRAM = value; Changed("EditRAMString"); }
        }

        public string EditRAMString
        {
            get { return ByteToString(EditRAM); }
            set { EditRAM = StringToByte(value); }
        }

        private ulong EditFree
        {
            get { return _EditFree; }
            set { _EditFree = value; Changed("EditFreeString"); }
        }

        public string EditFreeString
        {
            get { return ByteToString(EditFree); }
            set { EditFree = StringToByte(value); }
        }

        private ulong EditHDD
        {
            get { return _EditHDD; }
            set { _EditHDD = value; Changed("EditHDDString"); }
        }

        public string EditHDDString
        {
            get { return ByteToString(EditHDD); }
            set { EditHDD = StringToByte(value); }
        }

        public string EditCachePath
        {
            get { return _EditCachePath; }
            set
            {
                // True only when the value really changes, with null taken into account; setting
                // the same path again raises nothing.
                if (((value == null) && (_EditCachePath != null))
                        ||
                    ((value != null) && (_EditCachePath == null))
                        ||
                    ((value != null) && (_EditCachePath != null) && (_EditCachePath != value)))
                {
                    _EditCachePath = value;
                    Changed("EditCachePath");
                    Changed("MaxHDDCache");
                    // Clamps the HDD limit to what the new location allows. For example, a limit
                    // of 50 GB with 2 GB in use and 20 GB free at the new path becomes 22 GB.
                    EditHDD = Math.Min(EditHDD, checked(DatenCache.CurrentHDDCache + FreeHDDSpace));
                    Changed("EditHDDString");
                }
            }
        }

        /// <summary>
        /// Delay in milliseconds (DelayToString's smallest unit is MSec, and StringToDelay scales
        /// seconds by 1000), edited as text through EditSaveDelayString.
        /// </summary>
        private int EditSaveDelay
        {
            get { return _EditSaveDelay; }
            set { _EditSaveDelay = value; Changed("EditSaveDelayString"); }
        }

        public string EditSaveDelayString
        {
            get { return MainWindowViewModel.DelayToString(EditSaveDelay); }
            set { EditSaveDelay = StringToDelay(value); }
        }

        private int EditSaveEmptyDelay
        {
            get { return _EditSaveEmptyDelay; }
            set { _EditSaveEmptyDelay = value; Changed("EditSaveEmptyDelayString"); }
        }

        public string EditSaveEmptyDelayString
        {
            get { return MainWindowViewModel.DelayToString(EditSaveEmptyDelay); }
            set { EditSaveEmptyDelay = StringToDelay(value); }
        }

        private int EditRenameDelay
        {
            get { return _EditRenameDelay; }
            set { _EditRenameDelay = value; Changed("EditRenameDelayString"); }
        }

        public string EditRenameDelayString
        {
            get { return MainWindowViewModel.DelayToString(EditRenameDelay); }
            set { EditRenameDelay = MainWindowViewModel.StringToDelay(value); }
        }

        private int EditCheckDelay
        {
            get { return _EditCheckDelay; }
            set { _EditCheckDelay = value; Changed("EditCheckDelayString"); }
        }

        public string EditCheckDelayString
        {
            get { return MainWindowViewModel.DelayToString(EditCheckDelay); }
            set { EditCheckDelay = MainWindowViewModel.StringToDelay(value); }
        }

        private int EditLibDelay
        {
            get { return _EditLibDelay; }
            set { _EditLibDelay = value; Changed("EditLibDelayString"); }
        }

        public string EditLibDelayString
        {
            get { return MainWindowViewModel.DelayToString(EditLibDelay); }
            set { EditLibDelay = MainWindowViewModel.StringToDelay(value); }
        }

        private int EditMandantDelay
        {
            get { return _EditMandantDelay; }
            set { _EditMandantDelay = value; Changed("EditMandantDelayString"); }
        }

        public string EditMandantDelayString
        {
            get { return MainWindowViewModel.DelayToString(EditMandantDelay); }
            set { EditMandantDelay = MainWindowViewModel.StringToDelay(value); }
        }

        /// <summary>
        /// Also notifies BackgroundLoadingText, whose description is derived from this value.
        /// </summary>
        public int EditBackgroundLoading
        {
            get { return _EditBackgroundLoading; }
            set { _EditBackgroundLoading = value; Changed("EditBackgroundLoading"); Changed("BackgroundLoadingText"); }
        }

        public bool EditCacheLogging
        {
            get { return _EditCacheLogging; }
            set { _EditCacheLogging = value; Changed("EditCacheLogging"); }
        }

        public bool EditAllowAutoLogin
        {
            get { return _EditAllowAutoLogin; }
            set { _EditAllowAutoLogin = value; Changed("EditAllowAutoLogin"); }
        }

        /// <summary>
        /// Text form of Filters: the setter splits at ";" and "," and trims each part, and the
        /// getter joins the parts with "; ". For example, "a, b;c" gives {"a","b","c"} and reads
        /// back as "a; b; c". Null gives no filters; an empty string gives one empty filter, which
        /// still reads back as "".
        /// </summary>
        public string EditOfflineSimulation
        {
            get { return Filters.Aggregate(new StringBuilder(), (sb, s) => { if (sb.Length > 0) sb.Append("; "); sb.Append(s); return sb; }, sb => sb.ToString()); }
            set { if (value == null) Filters = new string[] { }; else Filters = value.Replace(",", ";").Split(';').Select(x => x.Trim()).ToArray(); Changed("EditOfflineSimulation"); }
        }

        public string VersionText
        {
            get { return this.GetType().Assembly.GetName().Version.ToString(); }
        }
        #endregion

        private MainWindow Window;
        private RelayCommand _OpenCommand;
        private RelayCommand _CloseCommand;
        private ConditionCommand _BackCommand;
        private ConditionCommand _OpenMandantCommand;
        private ConditionCommand _OpenLibCommand;
        private ConditionCommand _MountMandantCommand;
        private ConditionCommand _AddMandantCommand;
        private ConditionCommand _ActivationCommand;
        private ConditionCommand _SettingsCommand;
        private ulong _EditRAM;
        private ulong _EditFree;
        private ulong _EditHDD;
        private string _EditCachePath;
        private int _EditSaveDelay;
        private int _EditSaveEmptyDelay;
        private int _EditRenameDelay;
        private int _EditCheckDelay;
        private int _EditLibDelay;
        private int _EditMandantDelay;
        private int _EditBackgroundLoading;
        private bool _EditCacheLogging;
        private bool _EditAllowAutoLogin;
        /// <summary>
        /// The parsed offline filters; SaveSettings hands this array to QLEntry.AsOfflineFilters.
        /// </summary>
        private string[] Filters = new string[] { };
        // The window is created hidden (Application.OnStartup shows none), so Initialize's IsHidden = false (/show)
        // really shows it.
        private bool _IsHidden = true;
        /// <summary>
        /// Hides or shows the window only when the value changes, but raises the notification in
        /// every case. Window must already be set by Initialize.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                return _IsHidden;
            }
            set
            {
                if (_IsHidden != value)
                {
                    _IsHidden = value;
                    if (value)
                    {
                        Window.Hide();
                    }
                    else
                    {
                        Window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        Window.Show();
                        // Setting Normal after Show brings a minimized window back to its normal
                        // size.
                        Window.WindowState = WindowState.Normal;
                    }
                }
                Changed("IsHidden");
            }
        }

        /// <summary>
        /// Offers "A:" to "Z:", minus letters held by existing drives or by any configured drive's
        /// mount point, but keeps the selected drive's own letter. With C and D present and the
        /// selection on P:, P: is offered and C: and D: are not. Every drive in Mandanten needs a
        /// non-empty MountPoint, or Substring throws.
        /// </summary>
        public IEnumerable<string> PossibleDriveLetter
        {
            get
            {
                string SelectedDrive = ((SelectedMandant == null) || string.IsNullOrWhiteSpace(SelectedMandant.MountPoint) ? "" : SelectedMandant.MountPoint.Substring(0, 1).ToUpper());
                string[] existing = DriveInfo.GetDrives().Select(x => x.Name.Substring(0, 1).ToUpper()).Concat(Mandanten.Select(x => x.MountPoint.Substring(0, 1).ToUpper())).Distinct().ToArray();
                // 65 to 90 are the code points of "A" to "Z".
                return Enumerable.Range(65, 26).Select(x => Strings.ChrW(x)).Where(x => string.Compare(SelectedDrive, x.ToString(), false) == 0 || (!existing.Contains(x.ToString()))).Select(x => x.ToString() + ":").ToArray();
            }
        }

        /// <summary>
        /// Rebuilds the tray menu (MenuEntries) from the drives: called after every change of the drives, their
        /// mounting and their logins.
        /// </summary>
        public void renewMenu()
        {
            MenuEntries = MenuEntries1.ToArray();
        }

        /// <summary>
        /// Static menu used until renewMenu builds one from the drives.
        /// </summary>
        private CommandEntry[] defaultMenuEntries;

        private CommandEntry[] _MenuEntries;
        public CommandEntry[] MenuEntries
        {
            get
            {
                return this._MenuEntries;
            }
            set
            {
                this._MenuEntries = value;
                Changed("MenuEntries");
            }
        }

        /// <summary>
        /// Builds a new entry sequence on each read; renewMenu materializes it into MenuEntries, so
        /// the binding gets one fixed array.
        /// </summary>
        public IEnumerable<CommandEntry> MenuEntries1
        {
            get
            {
                return CommandEntry.TrayMenu(Mandanten, OpenCommand, CloseCommand, OpenMandantCommand, OpenLibCommand, MountMandantCommand);
            }
        }
        #region stufferings
        /// <summary>
        /// Set from worker tasks as well as the UI thread; AddMandantCommand and ActivationCommand
        /// are enabled only while it is false.
        /// </summary>
        private bool _IsBusy;
        public bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                _IsBusy = value;
                Changed("IsBusy");
            }
        }

        private string _BusyWith;
        public string BusyWith
        {
            get { return _BusyWith; }
            set
            {
                _BusyWith = value;
                Changed("BusyWith");
            }
        }

        private double _ChartRotation = -90;
        public double ChartRotation
        {
            get { return _ChartRotation; }
            set { _ChartRotation = value; Changed("ChartRotation"); }
        }

        private ObservableCollection<ChartData> _ChartData = new ObservableCollection<ChartData>();
        public ObservableCollection<ChartData> ChartData
        {
            get { return _ChartData; }
        }

        private Color UsedColor = Color.FromRgb(98, 164, 221);
        private Color UnusedColor = Color.FromRgb(216, 216, 216);

        /// <summary>
        /// Replaces the chart with one placeholder slice of value 1; Initialize uses it as the
        /// starting state.
        /// </summary>
        public void ResetChartData()
        {
            ChartData.Clear();
            ChartData.Add(new ChartData()
            {
                Argument = "Kein Laufwerk auswählt",
                Value = 1,
                Color = this.UnusedColor
            });
        }

        /// <summary>
        /// Splits the selected drive into a free slice (total minus used) and a used slice, both
        /// rounded to two decimals; total 100 and used 37.456 give 62.54 and 37.46. With no
        /// selection the chart is left empty rather than reset to the placeholder.
        /// </summary>
        public void UpdateChartData()
        {
            ChartData.Clear();
            if (SelectedMandant != null)
            {
                ChartData.Add(new ChartData()
                {
                    Argument = "Verfügbarer Speicherplatz",
                    Value = Math.Round(SelectedMandant.SpeicherGesamt - SelectedMandant.SpeicherBelegt, 2),
                    Color = this.UnusedColor
                });
                ChartData.Add(new ChartData()
                {
                    Argument = "Verwendeter Speicherplatz",
                    Value = Math.Round(SelectedMandant.SpeicherBelegt, 2),
                    Color = this.UsedColor
                });
            }
        }
        #endregion

        private ObservableCollection<MandantViewModel> __Mandanten;
        /// <summary>
        /// The setter runs under a lock on the instance. It unhooks the previous collection and
        /// hooks the new one, so every add or remove calls renewMenu.
        /// </summary>
        private ObservableCollection<MandantViewModel> _Mandanten
        {
            get
            {
                return this.__Mandanten;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                NotifyCollectionChangedEventHandler obj = (sender, e) => { renewMenu(); };
                ObservableCollection<MandantViewModel> _mandanten = this.__Mandanten;
                if (_mandanten != null)
                {
                    _mandanten.CollectionChanged -= obj;
                }
                this.__Mandanten = value;
                _mandanten = this.__Mandanten;
                if (_mandanten != null)
                {
                    _mandanten.CollectionChanged += obj;
                }
            }
        }

        public ObservableCollection<MandantViewModel> Mandanten { get { return _Mandanten; } }

        private MandantViewModel _SelectedMandant;

        /// <summary>
        /// Moves the IsSelected flag from the old drive to the new one and redraws the chart; null
        /// clears the selection and empties the chart.
        /// </summary>
        public MandantViewModel SelectedMandant
        {
            get { return _SelectedMandant; }
            set
            {
                if (_SelectedMandant != null)
                {
                    _SelectedMandant.IsSelected = false;
                }
                _SelectedMandant = value;
                if (_SelectedMandant != null)
                {
                    _SelectedMandant.IsSelected = true;
                }
                UpdateChartData();
                Changed("SelectedMandant");
            }
        }

        /// <summary>
        /// The databases CheckBaseLicense registered as licensed, sorted by name; each read returns
        /// a new array.
        /// </summary>
        public IEnumerable<DbInfoDatabases> Datenbanken
        {
            get { return QLDbInterface.Datenbanken.Keys.OrderBy(x => x.Databasename).ToArray(); }
        }

        /// <summary>
        /// Exactly one panel is visible: None shows the drives, Edit and Add the editor, and
        /// Settings the settings. Editmode's setter raises all three.
        /// </summary>
        public Visibility DriveVisibility { get { return Editmode == EditModes.None ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility EditVisibility { get { return (Editmode == EditModes.Edit || Editmode == EditModes.Add) ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility SettingsVisibility { get { return Editmode == EditModes.Settings ? Visibility.Visible : Visibility.Collapsed; } }

        public enum EditModes
        {
            None,
            Edit,
            Add,
            Settings
        }

        public EditModes Editmode
        {
            get { return _Editmode; }
            set
            {
                _Editmode = value;
                Changed("Editmode");
                Changed("SettingsVisibility");
                Changed("DriveVisibility");
                Changed("EditVisibility");
            }
        }

        /// <summary>
        /// Neighbouring units differ by a factor of 1024; ByteToString and StringToByte both index
        /// into this array.
        /// </summary>
        private static readonly string[] units = new string[]{
                " Bytes", " KB", " MB", " GB", " TB",
                " PB", " EB", " ZB", " YB"};

        /// <summary>
        /// Skips leading characters that are not digits, commas or dots and captures the run after
        /// them in Nr; "about 2 GB" gives "2". A dot or comma before the number ends up in Nr
        /// instead of the number.
        /// </summary>
        private static readonly Regex SizeRegEx = new Regex(@"[^0-9,.]*(?<Nr>[0-9,\.]*)");

        private EditModes _Editmode = EditModes.None;

        /// <summary>
        /// Set by Initialize; worker tasks use it to show dialogs and add drives on the UI thread.
        /// </summary>
        public Dispatcher Dispatcher = null;

        /// <summary>
        /// Registered in Initialize and removed in Clear. It refreshes only the usage text of the
        /// cache that changed, and ignores other ChangedCache values.
        /// </summary>
        private void CacheChange(DatenCache.ChangedCache cache)
        {
            switch (cache)
            {
                case DatenCache.ChangedCache.RAM:
                    Changed(x => (object)x.UsedRAMString);
                    break;
                case DatenCache.ChangedCache.HDD:
                    Changed(x => (object)x.UsedHDDString);
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker inside CheckActivation and loops until one answer is processed or the
        /// user quits. Afterwards the database is in QLDbInterface.Datenbanken only if the license
        /// is active and lists a module named "base" in any case. Otherwise the method returns
        /// without adding it, and LoadMandants later skips drives on that database.
        /// </summary>
        private void CheckBaseLicense(DbInfoDatabases Database)
        {
            const int TimeOutDelay = 4000;
            // Per-request timeout in milliseconds. It starts at 4000 and doubles after each error
            // whose message contains "Timeout": 4000, 8000, 16000.
            int Timeout = TimeOutDelay;
            while (true)
            {
                // Settings are read again on each attempt. A missing trailing "/" is added, the
                // database name is encrypted, and every query value is URL-escaped.
                string Url = My.MySettingsProperty.Settings.WebServiceAddress;
                if (Url.Last() != '/') Url += '/';
                string Version = My.MySettingsProperty.Settings.SoftwareVersion;
                Url += string.Format("Activation/?Databasename={0}&Appname={1}&AppVersion={2}", 
                                        Uri.EscapeDataString(Crypto.Encrypt(Database.Databasename)), 
                                        Uri.EscapeDataString("Priletra:life"),
                                        Uri.EscapeDataString(Version));

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.UserAgent = "Priletra:life";
                request.Timeout = Timeout;
                HttpWebResponse response = null;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (Exception ex)
                {
                    Msg.DbName = Database.Databasename;
                    Msg.Username = string.Empty;
                    Msg.LoginName = string.Empty;
                    // Invoke blocks this worker until the user answers. Cancel, or a null dialog
                    // result, ends the process through HardClose; any other answer retries the
                    // loop.
                    Dispatcher.Invoke(() =>
                    {
                        if (DialogModern.Error(ex, new[] { new UICommand(DialogResult.Retry, "Wiederholen", null, false, false), new UICommand(DialogResult.Cancel, "Beenden", null, true, true) }, "Priletra.drive", "Fehler beim Ermitteln der Lizenzierung",
                           string.Format("Der Lizenzserver konnte nicht erreicht werden. Es wurde folgender Fehler gemeldet: {0}. Entweder ist der Server vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggfs. Ihren Administrator", ex.Message),
                           DialogIcons.ErrorMsg, DialogResult.Cancel)?.IsCancel ?? true)
                        {
                            HardClose();
                        };
                    });
                    if (ex.Message.Contains("Timeout")) Timeout *= 2;
                    continue;
                }
                try
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            // Strips the surrounding quotes from the body. A reply starting with
                            // "ERROR: " becomes an exception carrying the text after that
                            // seven-character prefix, with escaped quotes restored, and reaches
                            // the retry dialog below.
                            string Result = new StreamReader(response.GetResponseStream()).ReadToEnd().Trim('\"');
                            if (Result.StartsWith("ERROR: "))
                            {
                                throw new Exception(Result.Substring(7).Replace("\\\"", "\""));
                            }

                            XmlSerializer dbSerializer = ManagedXmlSerializer.ManagedFromType(typeof(LicenseInfo));
                            try
                            {
                                // Literal "\r\n" sequences become line breaks and HTML entities
                                // are decoded before the XML is deserialized.
                                LicenseInfo licenseInfo = (LicenseInfo)dbSerializer.Deserialize(new StringReader(WebUtility.HtmlDecode(Result.Replace("\\r\\n", System.Environment.NewLine))));
                                if (licenseInfo.Status)
                                {
                                    if (licenseInfo.Modules.Any(x => string.Compare(x.Modulename.ToLower(), "base", false) == 0))
                                    {
                                        // Registers the database together with its licensed module
                                        // list.
                                        QLDbInterface.Datenbanken.Add(Database, new QLDbInterface.DbData() { Modules = licenseInfo.Modules.ToArray(), Info = Database });
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Deserialization and registration errors are wrapped with a
                                // support hint; the outer catch then offers a retry.
                                throw new Exception("Die Antwort vom Lizenzserver konnte nicht verarbeitet werden. Entweder liegt ein technisches Problem vor oder Ihre Softwareversion ist nicht mehr aktuell. Wenden Sie sich an den Support. Fehler: " + ex.Message, ex);
                            }
                            // Apart from HardClose, this is the only exit from the loop.
                            return;
                        case HttpStatusCode.NotFound:
                            throw new Exception("Der Lizenzserver konnte nicht erreicht werden. Die Seite wurde nicht gefunden (404). Entweder ist der Lizenzserver vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggfs. Ihren Administrator");
                        default:
                            throw new Exception("Der Lizenzserver konnte nicht erreicht werden. Es wurde folgender Fehler gemeldet: " + response.StatusDescription + " (" + ((int)response.StatusCode).ToString() + "). Entweder ist der Aktivierungsserver vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggfs. Ihren Administrator");
                    }
                }
                catch (Exception ex)
                {
                    Msg.DbName = Database.Databasename;
                    Msg.Username = string.Empty;
                    Msg.LoginName = string.Empty;
                    Dispatcher.Invoke(() =>
                    {
                        if (DialogModern.Error(ex, new[] { new UICommand(DialogResult.Retry, "Wiederholen", null, false, false), new UICommand(DialogResult.Cancel, "Beenden", null, true, true) }, "Priletra.drive", "Fehler bei ermitteln der Lizenzierung", ex.Message, DialogIcons.ErrorMsg, DialogResult.Cancel)?.IsCancel ?? true)
                        {
                            HardClose();
                        };
                    });
                    continue;
                }
            }
        }

        /// <summary>
        /// Blocks the calling worker until the activation server answers successfully or the user
        /// quits. On success it replaces the whole database list and checks each database's license
        /// one after another. Each of those checks may itself block on its own retry dialog.
        /// </summary>
        private void CheckActivation()
        {
            BusyWith = "Priletra.drive - Aktivierung wird geprüft...";
            while (true)
            {
                string ActivationNo = My.MySettingsProperty.Settings.ActivationNo;
                string ActivationSec = My.MySettingsProperty.Settings.ActivationSec;
                string Url = My.MySettingsProperty.Settings.WebServiceAddress;

                // Proxy settings are applied again on each attempt, so values changed between
                // retries take effect. The password is copied character by character into a new
                // SecureString.
                Raldero.Infrastructure.WebProxy.WebProxy.UseWebProxy = My.MySettingsProperty.Settings.ProxyServerWeb;
                Raldero.Infrastructure.WebProxy.WebProxy.UseAuthentication = My.MySettingsProperty.Settings.ProxyServerWebAuthentication;
                Raldero.Infrastructure.WebProxy.WebProxy.ServerAddress = My.MySettingsProperty.Settings.ProxyServerWebName;
                Raldero.Infrastructure.WebProxy.WebProxy.ServerPort = My.MySettingsProperty.Settings.ProxyServerWebPort;
                Raldero.Infrastructure.WebProxy.WebProxy.Username = My.MySettingsProperty.Settings.ProxyServerWebUser;
                Raldero.Infrastructure.WebProxy.WebProxy.Password = new System.Security.SecureString();
                foreach (char c in My.MySettingsProperty.Settings.ProxyServerWebSec)
                {
                    Raldero.Infrastructure.WebProxy.WebProxy.Password.AppendChar(c);
                }
                HttpClient.DefaultProxy = new Raldero.Infrastructure.WebProxy.WebProxy();

                if (Url.Last() != '/') Url += '/';
                // The activation number and the security text are URL-escaped into the query.
                Url += string.Format("Activation/?ActivationNo={0}&SecurityInfo={1}", Uri.EscapeDataString(ActivationNo), Uri.EscapeDataString(ActivationSec));

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.UserAgent = "Priletra:life";

                HttpWebResponse response = null;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (Exception ex)
                {
                    Msg.DbName = "keine";
                    Msg.Username = string.Empty;
                    Msg.LoginName = string.Empty;
                    Dispatcher.Invoke(() =>
                    {
                        if (DialogModern.Error(ex, new[] { new UICommand(DialogResult.Retry, "Wiederholen", null, false, false), new UICommand(DialogResult.Cancel, "Beenden", null, true, true) }, "Priletra.drive", "Fehler bei der Aktivierung",
                          string.Format("Der Aktivierungsserver konnte nicht erreicht werden. Es wurde folgender Fehler gemeldet: {0}. Entweder ist der Aktivierungsserver vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggfs. Ihren Administrator", ex.Message),
                          DialogIcons.ErrorMsg, DialogResult.Cancel)?.IsCancel ?? true)
                        {
                            // Clears IsBusy before the process exits.
                            IsBusy = false;
                            HardClose();
                        }
                    });
                    continue;
                }
                try
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            string Result = new StreamReader(response.GetResponseStream()).ReadToEnd().Trim('\"');
                            if (Result.StartsWith("ERROR: "))
                            {
                                throw new Exception(Result.Substring(7).Replace("\\\"", "\""));
                            }

                            XmlSerializer dbSerializer = ManagedXmlSerializer.ManagedFromType(typeof(DbInfo));
                            try
                            {
                                // The answer is HTML-decoded and then decrypted before it is
                                // parsed as DbInfo.
                                DbInfo dbInfo = (DbInfo)dbSerializer.Deserialize(new StringReader(Crypto.Decrypt(WebUtility.HtmlDecode(Result.Replace("\\r\\n", System.Environment.NewLine)))));
                                // The list is cleared only after the answer parsed, so a failed
                                // parse keeps the previous databases.
                                QLDbInterface.Datenbanken.Clear();
                                foreach (DbInfoDatabases Database in dbInfo.Databases)
                                {
                                    CheckBaseLicense(Database);
                                }
                                // The expression resolves to the property name "Datenbanken".
                                Changed(x => (object)x.Datenbanken);
                            }
                            catch (Exception ex)
                            {
                                // Exceptions whose type is exactly Exception keep their message;
                                // any other type is wrapped with the support hint.
                                if (ex.GetType() == typeof(Exception)) throw ex;
                                throw new Exception("Die Antwort vom Aktivierungsserver konnte nicht verarbeitet werden. Entweder liegt ein technisches Problem vor oder Ihre Softwareversion ist nicht mehr aktuell. Wenden Sie sich an den Support. Fehler: " + ex.Message, ex);
                            }
                            return;
                        case HttpStatusCode.NotFound:
                            throw new Exception("Der Aktivierungsserver konnte nicht erreicht werden. Die Seite wurde nicht gefunden (404). Entweder ist der Aktivierungsserver vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggfs. Ihren Administrator");
                        default:
                            throw new Exception("Der Aktivierungsserver konnte nicht erreicht werden. Es wurde folgender Fehler gemeldet: " + response.StatusDescription + " (" + ((int)response.StatusCode).ToString() + "). Entweder ist der Aktivierungsserver vorübergehend nicht erreichbar oder ein Netzwerkgerät verhindern den Zugriff darauf (Firewall oder Proxyserver). Kontaktieren Sie ggfs. Ihren Administrator");
                    }
                }
                catch (Exception ex)
                {
                    Dispatcher.Invoke(() =>
                    {
                        if (DialogModern.Error(ex, new[] { new UICommand(DialogResult.Retry, "Wiederholen", null, false, false), new UICommand(DialogResult.Cancel, "Beenden", null, true, true) }, "Priletra.drive", "Fehler bei der Aktivierung", ex.Message, DialogIcons.ErrorMsg, DialogResult.Cancel)?.IsCancel ?? true)
                        {
                            IsBusy = false;
                            HardClose();
                        }
                    });
                    continue;
                }
            }
        }

        /// <summary>
        /// Divides by 1024 until the value is below 1024 or the last unit is reached. Whole numbers
        /// print without decimals and others with two. For example, 1000 gives "1000 Bytes", 2048
        /// gives "2 KB", and 1536 gives 1.5 with two decimals in KB.
        /// </summary>
        public static string ByteToString(ulong Size)
        {
            if (Size == 0)
            {
                return "0 Bytes";
            }
            double s = 1.0;
            double bytes = Size;
            if (bytes < 0)
            {
                bytes = -bytes;
                s = -1.0;
            }
            int counter = 0;
            // Stops at the last unit, so very large values stay in YB.
            while (bytes >= 1024 && counter < units.Count() - 1)
            {
                counter += 1;
                bytes /= 1024;
            }
            double number = s * bytes;
            if (counter == 0 || number % 1 == 0)
            {
                return Strings.Format(number, "0") + units[counter];
            }
            else
            {
                return Strings.Format(number, "0.00") + units[counter];
            }
        }

        /// <summary>
        /// First looks for a two-letter unit from YB down to KB, and the unit's index becomes the
        /// power of 1024: "2 GB" stops at 3 and gives 2 × 1024³ = 2147483648. The mixed-case
        /// "Bytes" never matches the uppercased text, so a text without a two-letter unit leaves
        /// count at 0.
        /// </summary>
        public static ulong StringToByte(string value)
        {
            string Final = value.ToUpper();
            int count = units.Length;
            foreach (string unit in units.Reverse().ToList())
            {
                count -= 1;
                if (Final.Contains(unit.Trim()))
                {
                    break;
                }
            }
            // With count at 0, the first letters B, K, M, G and so on are tried in that order. "5
            // M" gives 5 × 1024², and "100" without a letter runs through all units and falls back
            // to bytes. A text containing "B" anywhere stops at bytes.
            if (count == 0)
            {
                foreach (string unit in units)
                {
                    if (Final.Contains(unit.Trim().Substring(0, 1)))
                    {
                        break;
                    }
                    else
                    {
                        count += 1;
                    }
                }
                if (count == units.Length) count = 0;
            }

            // The captured number is scaled by 1024^count and floored; the checked cast throws
            // when the result exceeds ulong's range.
            return checked((ulong)Math.Floor(SizeRegEx.Match(Final).Groups["Nr"].Value.ToDoubleInvariant() * Math.Pow(1024.0, (double)count)));
        }

        private static readonly string[] timeunits = new string[] { " MSec", " Sec", " Min", " Std" };
        private static readonly string[] smalltimeunits = new string[] { " ms", " s", " m", " h" };
        /// <summary>
        /// Factors between neighbouring timeunits entries: 1000 from MSec to Sec, then 60 and 60.
        /// </summary>
        private static readonly double[] timenumber = new double[] { 1000.0, 60.0, 60.0 };
        private static readonly Regex delayRegEx = new Regex(@"[^0-9,.]*(?<Nr>[0-9,\.]*)");
        /// <summary>
        /// The smallest delay StringToDelay returns, also returned for blank input.
        /// </summary>
        private static readonly int minDelay = 20;
        /// <summary>
        /// Index of the unit assumed when the text names none, i.e. Sec.
        /// </summary>
        private static readonly int stdtimeunit = 1;

        /// <summary>
        /// Divides by the next factor while the value reaches it: 500 gives "500 MSec", 1500 gives
        /// 1.5 in Sec, 90000 gives 1.5 in Min, and 0 gives "0 Sec".
        /// </summary>
        public static string DelayToString(int delay)
        {
            if (delay == 0)
            {
                return 0 + timeunits[stdtimeunit];
            }
            double s = 1.0;
            double bytes = delay;
            if (bytes < 0)
            {
                bytes = -bytes;
                s = -1.0;
            }
            int counter = 0;
            for (; (counter < (timeunits.Count() - 1)) && ((bytes >= timenumber[counter])); bytes /= timenumber[counter], counter += 1) ;
            double number = s * bytes;
            if (counter == 0 || number % 1 == 0)
            {
                return Strings.Format(number, "0") + timeunits[counter];
            }
            else
            {
                return Strings.Format(number, "0.00") + timeunits[counter];
            }
        }

        public static int StringToDelay(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return minDelay;
            }
            string Final = value.ToUpper();
            int counter = timeunits.Count();
            bool isOK = false;
            foreach (string unit in timeunits.Reverse().ToList())
            {
                counter -= 1;
                // The lookbehind stops "SEC" from matching inside "MSEC". Units are tried from the
                // last one down, so counter ends at the index of the unit that matched.
                if (Regex.IsMatch(Final, "(?<![A-Z])" + unit.Trim().ToUpper()))
                {
                    isOK = true;
                    break;
                }
            }
            if (!isOK)
            {
                // Falls back to the short forms MS, S, M and H in that order: "5 s" means seconds
                // and "5 m" minutes. Text matching neither list falls back to seconds below.
                foreach (string unit in smalltimeunits)
                {
                    if (Final.Contains(unit.Trim().ToUpper()))
                    {
                        isOK = true;
                        break;
                    }
                    else
                    {
                        counter += 1;
                    }
                }
            }
            if (!isOK)
            {
                counter = stdtimeunit;
            }
            double v = 1.0;
            // v is the product of the factors below the unit: 1000 for seconds, 60000 for minutes,
            // 3600000 for hours.
            if (counter <= timenumber.Count())
            {
                for (int i = 0, loopTo = counter - 1; i <= loopTo; i++)
                {
                    v *= timenumber[i];
                }
            }
            // The result is floored and raised to at least minDelay: "2 Min" gives 120000, "10"
            // gives 10000, and "5 ms" gives 20.
            return Math.Max(checked((int)Math.Floor(delayRegEx.Match(Final).Groups["Nr"].Value.ToDoubleInvariant() * v)), minDelay);
        }

        /// <summary>
        /// Reverse of the static SaveMandanten: it decodes the setting with
        /// DatenCache.EnCodeString, splits it into records at \x1F and parses each record. Blank
        /// input gives an empty array.
        /// </summary>
        private static IEnumerable<SavedMandant> LoadMandanten(string Data)
        {
            if (string.IsNullOrWhiteSpace(Data))
            {
                return new SavedMandant[] { };
            }
            Data = DatenCache.EnCodeString(Data);
            var daten = Data.Split('\x1F');
            return daten.Select(x => new SavedMandant(x)).ToArray();
        }

        private static string SaveMandanten(IEnumerable<SavedMandant> Mandanten)
        {
            // With no drives the setting is set to null.
            if (!Mandanten.Any())
            {
                return null;
            }
            return DatenCache.CodeString(Mandanten.Aggregate(new StringBuilder(), (sb, s) => { if (sb.Length > 0) sb.Append('\x1F'); sb.Append(s.ToString()); return sb; }, sb => sb.ToString()));
        }


        /// <summary>
        /// Writes every current drive into the setting. Mounted holds the auto-mount flag, not the
        /// current mount state; libraries without an ID are left out; and every drive needs a
        /// DbInfo. Drives that LoadMandants skipped are not in Mandanten, so they are not written
        /// back.
        /// </summary>
        public void SaveMandanten()
        {
            var Settings = My.MySettingsProperty.Settings;
            Settings.DriveSettingsMandanten = SaveMandanten(Mandanten.Select(x => new SavedMandant
            {
                Bezeichnung = x.Bezeichnung,
                MountPoint = x.MountPoint,
                Databasename = x.DbInfo.Databasename,
                MandantId = x.MandantId,
                Mounted = x.IsAutoMount,
                Logging = x.IsLogging,
                NetworkDrive = x.IsNetworkDrive,
                Bibliotheken = x.Bibliotheken.Where(b => b.ID.HasValue).Select(b => new SavedBibliothek { ID = b.ID.Value, Bezeichnung = b._Bezeichnung }).ToArray()
            }).ToArray());
            My.MySettingsProperty.Settings.Save();
        }

        #region constructors

        /// <summary>
        /// Throws when called without a name.
        /// </summary>
        private void Changed(string Propname = null)
        {
            if (Propname == null)
            {
                throw new InvalidOperationException("Changed benötigt einen Property namen oder eine einfache Funktion mit Object.Property");
            }
            RaisePropertyChanged(Propname);
        }

        /// <summary>
        /// Accepts only x =&gt; (object)x.Property. The explicit cast wraps the member access in a
        /// conversion node, which is the shape tested here; fields, nested members and lambdas
        /// without the cast throw. For example, x =&gt; (object)x.UsedRAMString raises
        /// "UsedRAMString".
        /// </summary>
        public void Changed(System.Linq.Expressions.Expression<Func<MainWindowViewModel, object>> Expression)
        {
            if ((Expression.Body is System.Linq.Expressions.UnaryExpression) && (((System.Linq.Expressions.UnaryExpression)Expression.Body).Operand is System.Linq.Expressions.MemberExpression) && (((System.Linq.Expressions.MemberExpression)((System.Linq.Expressions.UnaryExpression)Expression.Body).Operand).Expression is System.Linq.Expressions.ParameterExpression) && (((System.Linq.Expressions.MemberExpression)((System.Linq.Expressions.UnaryExpression)Expression.Body).Operand).Member is PropertyInfo))
            {
                Changed(((System.Linq.Expressions.MemberExpression)((System.Linq.Expressions.UnaryExpression)Expression.Body).Operand).Member.Name);
            }
            else
            {
                throw new InvalidOperationException("Changed benötigt einen Property namen, eine einfache Funktion mit Object.Property oder muss aus der gewünschten Property aus aufgerufen werden");
            }
        }

        /// <summary>
        /// Must run once with the window before anything that uses Window or Dispatcher.
        /// LoadMandants starts without being awaited, and the window is shown at once only when
        /// ForceShow is set.
        /// </summary>
        public void Initialize(MainWindow mainWindow)
        {
            Window = mainWindow;
            // Set before LoadMandants starts, because its dialogs and drive additions go through
            // Dispatcher.
            Dispatcher = Window.Dispatcher;
            ResetChartData();
            DatenCache.AddChangedHandler(CacheChange);
            Task.Run(LoadMandants);
            IsHidden = !Priletra.life.drive.Application.ForceShow;
        }

        /// <summary>
        /// Worker-task body started by Initialize: activation first, then the saved drives, then
        /// the idle status text.
        /// </summary>
        private bool LoadMandants()
        {
            Thread.CurrentThread.Name = "Priletra.drive.InitializeThread";
            IsBusy = true;
            // Blocks until activation and license checks have succeeded; the process exits if the
            // user quits instead.
            CheckActivation();
            BusyWith = "Priletra.drive - Mandanten werden geladen...";
            var asMandanten = LoadMandanten(My.MySettingsProperty.Settings.DriveSettingsMandanten);

            foreach (SavedMandant sMandant in asMandanten)
            {
                // A saved drive whose database was not licensed is skipped; the match is by name
                // and case-sensitive.
                DbInfoDatabases dInfo = Datenbanken.FirstOrDefault(x => string.Compare(x.Databasename, sMandant.Databasename, false) == 0);
                if (dInfo != null)
                {
                    var m = new MandantViewModel(this)
                    {
                        Bezeichnung = sMandant.Bezeichnung,
                        DbInfo = dInfo,
                        MandantId = sMandant.MandantId,
                        MountPoint = sMandant.MountPoint,
                        IsAutoMount = sMandant.Mounted,
                        IsLogging = sMandant.Logging,
                        IsNetworkDrive = sMandant.NetworkDrive,
                    };
                    foreach (SavedBibliothek sBibliothek in sMandant.Bibliotheken)
                    {
                        m.Bibliotheken.Add(new BibliothekViewModel(m)
                        {
                            ID = sBibliothek.ID,
                            Bezeichnung = sBibliothek.Bezeichnung
                        });
                    }

                    m.SetLog();

                    // The add runs later on the UI thread, while the auto-mount below starts on
                    // this worker and may run before the drive appears in Mandanten.
                    Dispatcher.BeginInvoke(new Action(() => { Mandanten.Add(m); }));
                    if (m.IsAutoMount)
                    {
                        m.IsMounted = true;
                    }
                }
            }
            IsBusy = false;
            if (IsHidden && (!asMandanten.Any()))
            {
                // If the window is still hidden and no drives were saved, the setter sees no
                // change and only raises IsHidden's notification.
                Dispatcher.BeginInvoke(new Action(() => { IsHidden = true; }));
            }
            BusyWith = "Priletra.drive - Dateisystemintegration von Priletra.life";
            return true;
        }

        /// <summary>
        /// Shutdown path: it unregisters the cache handler, unmounts every drive, and then closes
        /// the logs through ContinueClear.
        /// </summary>
        public void Clear()
        {
            IsBusy = true;
            BusyWith = "Beenden von Priletra.drive";
            DatenCache.RemoveChangedHandler(CacheChange);
            foreach (MandantViewModel MVM in Mandanten)
            {
                MVM.IsMounted = false;
            }
            ContinueClear();
        }

        /// <summary>
        /// Writes a closing entry to each drive's log and turns that log off, then does the same
        /// for the cache log, and finally closes the error log.
        /// </summary>
        public void ContinueClear()
        {
            foreach (MandantViewModel MVM in Mandanten)
            {
                MVM.Log.AddLogEntry("Closing Priletra.drive");
                MVM.Log.LogAktiv = false;
            }
            DatenCache.CacheLog.AddLogEntry("Closing Priletra.drive");
            DatenCache.CacheLog.LogAktiv = false;
            FastLogger.CloseLogErrors();
            IsBusy = false;
        }
        #endregion
    }


}
