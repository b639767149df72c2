/*
 * Stores scheduler appointments as calendar items in an Outlook PST file accessed through
 * Aspose.Email. Initialize settles the path in App.Settings and then opens or creates the PST.
 * Each resource gets its own subfolder under the predefined Appointments folder, and missing
 * subfolders for all known resources are created whenever a resource folder is looked up. Values
 * the MAPI calendar item has no field for travel as named properties with fixed GUIDs.
 * AddAppointment writes these properties, while GetAppointments and DeleteAppointment read them
 * back. UpdateAppointment only logs, and Dispose releases the storage.
 */
using System;
using System.IO;

using Aspose.Email.Mapi;
using Aspose.Email.Mime;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Tools.Search;

using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Scheduling;

namespace Priletra.life.Scheduler
{
    public partial class PstSchedulerDataSource : ISchedulerDataSource, IDisposable
    {
        /// <summary>
        /// Set by Initialize and used by every appointment method and by Dispose, so Initialize
        /// must run before any of them.
        /// </summary>
        private PersonalStorage Storage;
        /// <summary>
        /// Applied as the store password only when a new PST is created.
        /// </summary>
        private const string DataPassword = "<PST_PASSWORD>";
        /// <summary>
        /// Container classes label folders and message classes label items; the appointment pair
        /// marks resource folders and the calendar entries written and queried below.
        /// </summary>
        private const string ContainerClassDefault = "IPF.Note";
        private const string ContainerClassAppointments = "IPF.Appointment";
        private const string ContainerClassContant = "IPF.Contact";
        private const string ContainerClassTask = "IPF.Task";
        private const string ContainerClassReminder = "Outlook.Reminder";
        private const string MessageClassDefault = "IPM.Note";
        private const string MessageClassAppointments = "IPM.Appointment";
        private const string MessageClassContant = "IPM.Contact";
        private const string MessageClassTask = "IPM.Task";

        /// <summary>
        /// Each named property is identified by its name, data type and GUID together; changing any
        /// of these would stop it matching the properties on items already stored.
        /// </summary>
        private static readonly PropertyDescriptor QlIdDescriptor = new PidNamePropertyDescriptor("Priletra.life.Id", PropertyDataType.Integer32, Guid.Parse("bef50b8c-1fb9-4cf3-96ba-35885e6ee6ae"));
        private static PropertyDescriptor LabelIdDescriptor = new PidNamePropertyDescriptor("Priletra.life.LabelId", PropertyDataType.Integer32, Guid.Parse("736f7479-0bdf-4c26-8872-dbeb0dee7b27"));
        private static readonly PropertyDescriptor StatusIdDescriptor = new PidNamePropertyDescriptor("Priletra.life.StatusId", PropertyDataType.Integer32, Guid.Parse("1e8811f6-5ca0-49e1-aa52-bcaf97c30218"));
        private static readonly PropertyDescriptor ParticipantsDescriptor = new PidNamePropertyDescriptor("Priletra.life.Participants", PropertyDataType.String, Guid.Parse("d9b4155f-6011-4dd6-a684-e6805933015d"));
        private static readonly PropertyDescriptor RecurenceInfoDescriptor = new PidNamePropertyDescriptor("Priletra.life.RecurrenceInfo", PropertyDataType.String, Guid.Parse("19b180e1-cf23-4254-a946-c23c60d25bcf"));
        private static readonly PropertyDescriptor ReminderInfoDescriptor = new PidNamePropertyDescriptor("Priletra.life.ReminderInfo", PropertyDataType.String, Guid.Parse("b1bc500c-30f0-4427-ab88-e90a7999c2b3"));

        public void Initialize()
        {
            // App.Settings.SchedulerStorageFile is shared with FileSchedulerDataSource, whose
            // Initialize fills it with a .qls path; whichever source initializes first fixes the
            // path the other one then uses.
            if (string.IsNullOrEmpty(App.Settings.SchedulerStorageFile))
            {
                try
                {
                    App.Settings.SchedulerStorageFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                }
                catch (Exception appDataPathEx)
                {
                    // Die Shell ist meistens in einem schlechten Zustand, wenn GetFolderPath fehlschlägt.
                    // Daher müssen wir uns hier umständlich zu helfen wissen.
                    try
                    {
                        App.Settings.SchedulerStorageFile = Environment.GetEnvironmentVariable("APPDATA", System.EnvironmentVariableTarget.User);
                    }
                    catch (Exception)
                    {
                        throw new Exception("Fehler im Konfigurationssystem. Der Roaming-Pfad des Benutzers konnte nicht ermittelt werden.", appDataPathEx);
                    }
                }

                App.Settings.SchedulerStorageFile = Path.Combine(App.Settings.SchedulerStorageFile, "Seltania GmbH", "Priletra.life", "SchedulerStorage.pst");
            }

            Initialize(App.Settings.SchedulerStorageFile);
        }

        /// <summary>
        /// A new PST gets Unicode format, the store password and a predefined calendar folder; an
        /// existing file is opened writable.
        /// </summary>
        private void Initialize(string StorageFile)
        {
            FileInfo fileInfo = new FileInfo(StorageFile);

            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }

            if (!fileInfo.Exists)
            {
                Storage = PersonalStorage.Create(StorageFile, FileFormatVersion.Unicode);

                Storage.Store.ChangePassword(DataPassword);

                // Creates the predefined Appointments folder that GetResourceFolder looks up;
                // resource subfolders are added below it later.
                Storage.CreatePredefinedFolder("Priletra.life-Kalender", StandardIpmFolder.Appointments);
            }
            else
            {
                Storage = PersonalStorage.FromFile(StorageFile, true);
            }
        }

        /// <summary>
        /// Writes 2000 items into the given resource's folder, each through AddAppointment, so each
        /// item also triggers a refresh of the resource folders.
        /// </summary>
        internal void GenerateTestData(int ResourceId, int FirstId)
        {
            MainModule.ActivateSplashScreen("Testdaten werden generiert...");

            var random = new Random(DateTime.Now.Second);

            for (int i = 1; i <= 2000; i++)
            {
                LabelModel label = SchedulerManager.Data.Labels[random.Next(0, SchedulerManager.Data.Labels.Count - 1)];

                DateTime startDate = DateTime.Now.Date.AddDays(random.Next(-700, 700));
                startDate = startDate.AddHours(random.Next(8, 21));

                AppointmentModel appointment = new AppointmentModel
                {
                    ID = FirstId + (-1 * i),
                    ResourceID = ResourceId,
                    AllDay = false,
                    StartDate = startDate,
                    EndDate = startDate.AddHours(random.Next(1, 5)),
                    LabelId = label.ID,
                    Subject = label.Bezeichnung,
                    Location = "Test"
                };

                AddAppointment(appointment);
            }

            MainModule.DeactivateSplashScreen();
        }

        /// <summary>
        /// With UpdateResourceFolders true, folders for all known resources are created first; the
        /// callers treat a null result as meaning no folder by that name exists.
        /// </summary>
        private FolderInfo GetResourceFolder(int ResourceId, bool UpdateResourceFolders = true)
        {
            if (UpdateResourceFolders)
                UpdateStorageFolders();

            FolderInfo containerFolder = Storage.GetPredefinedFolder(StandardIpmFolder.Appointments);

            string resFolderName = GetResourceFolderName(ResourceId);

            return containerFolder.GetSubFolder(resFolderName);
        }

        private string GetResourceFolderName(int ResourceId)
        {
            // Example: database number 3 and resource 12 give "Priletra.life_3_12", so several
            // databases can share one store.
            return $"Priletra.life_{MainModule.DbNummer}_{ResourceId}";
        }

        /// <summary>
        /// Does nothing while no scheduler data is loaded.
        /// </summary>
        private void UpdateStorageFolders()
        {
            if (SchedulerManager.Data != null)
            {
                foreach (ResourceModel Res in SchedulerManager.Data.Resources)
                {
                    // Passes false so this lookup does not call back into UpdateStorageFolders and
                    // recurse.
                    if (GetResourceFolder(Res.ID, false) == null)
                    {
                        // The container class marks the new subfolder as a calendar folder.
                        Storage.GetPredefinedFolder(StandardIpmFolder.Appointments).AddSubFolder(GetResourceFolderName(Res.ID), false).ChangeContainerClass(ContainerClassAppointments);
                    }
                }
            }
        }
        
        /// <summary>
        /// Requires ResourceID to be set. Every appointment item in the folder is extracted so its
        /// stored ID can be compared, and all items with a matching ID are removed. The log line is
        /// written even when nothing matched.
        /// </summary>
        public void DeleteAppointment(AppointmentModel Appointment)
        {
            FolderInfo resFolder = GetResourceFolder(Appointment.ResourceID.Value);

            PersonalStorageQueryBuilder mailQuery = new PersonalStorageQueryBuilder();
            // Limits the folder listing to items whose message class is IPM.Appointment.
            mailQuery.MessageClass.Equals(MessageClassAppointments);

            var appointments = resFolder.GetContents(mailQuery.GetQuery());

            foreach (MessageInfo appointmentMessageInfo in appointments)
            {
                MapiMessage appointmentMessage = Storage.ExtractMessage(appointmentMessageInfo);
                MapiCalendar appointment = appointmentMessage.ToMapiMessageItem() as MapiCalendar;
                int id = appointment.NamedProperties[QlIdDescriptor].GetInt32();

                if (id == Appointment.ID)
                {
                    resFolder.DeleteChildItem(appointmentMessageInfo.EntryId);
                }
            }

            Log.Info($"DeleteAppointment: ID={Appointment.ID} deleted");
        }

        /// <summary>
        /// Each call adds a new item without checking for an existing item with the same ID;
        /// ResourceID must be set.
        /// </summary>
        public void AddAppointment(AppointmentModel Appointment)
        {
            FolderInfo resFolder = GetResourceFolder(Appointment.ResourceID.Value);

            MapiCalendar appointment = new MapiCalendar()
            {
                Body = Appointment.DescriptionHtml,
                Categories = new string[] { SchedulerManager.GetQlBezeichnung(Appointment.LabelId) },
                EndDate = Appointment.EndDate.Value,
                EndDateTimeZone = new MapiCalendarTimeZone(TimeZoneInfo.FindSystemTimeZoneById(Appointment.TimeZoneId)),
                StartDate = Appointment.StartDate.Value,
                StartDateTimeZone = new MapiCalendarTimeZone(TimeZoneInfo.FindSystemTimeZoneById(Appointment.TimeZoneId)),
                IsAllDay = Appointment.AllDay ?? false,
                Location = Appointment.Location,
                MessageClass = MessageClassAppointments,
                Subject = Appointment.Subject
            };

            // An ID of 0 is stored as -1, the same value GetAppointments returns when the ID
            // property is missing.
            SetMapiProperty(ref appointment, QlIdDescriptor, Appointment.ID == 0 ? -1 : Appointment.ID);
            SetMapiProperty(ref appointment, ParticipantsDescriptor, Appointment.ParticipantsSerialized);
            SetMapiProperty(ref appointment, RecurenceInfoDescriptor, Appointment.RecurrenceInfo);
            SetMapiProperty(ref appointment, ReminderInfoDescriptor, Appointment.ReminderInfo);
            SetMapiProperty(ref appointment, StatusIdDescriptor, Appointment.StatusId);

            resFolder.AddMapiMessageItem(appointment);

            Log.Info($"AddAppointment: Added with ID={Appointment.ID}");
        }

        /// <summary>
        /// Reads the appointments of the given resources' folders that overlap one of the ranges;
        /// recurring ones are read whatever their dates, as the database source does.
        /// </summary>
        public System.Collections.Generic.IEnumerable<AppointmentModel> GetAppointments(int[] ResourceIds, DevExpress.Mvvm.DateTimeRange[] DateRanges)
        {
            // Resources with no folder are skipped, and each folder lookup also refreshes the
            // folders of all resources.
            var result = new System.Collections.Generic.List<AppointmentModel>();
            foreach (int ResourceId in ResourceIds)
            {
                FolderInfo resFolder = GetResourceFolder(ResourceId);
                if (resFolder == null)
                    continue;

                PersonalStorageQueryBuilder mailQuery = new PersonalStorageQueryBuilder();
                mailQuery.MessageClass.Equals(MessageClassAppointments);

                foreach (MessageInfo appointmentMessageInfo in resFolder.GetContents(mailQuery.GetQuery()))
                {
                    // Items in the folder that do not convert to a MapiCalendar are skipped.
                    if (Storage.ExtractMessage(appointmentMessageInfo).ToMapiMessageItem() is not MapiCalendar appointment)
                        continue;

                    string recurrence = appointment.NamedProperties[RecurenceInfoDescriptor]?.GetString();
                    // Overlap requires the item to start before a range's end and end after its
                    // start. For example, 10:00–11:00 against a range of 11:00–12:00 does not
                    // match, so ranges that only touch do not count. With no ranges, only
                    // recurring items pass.
                    if (recurrence == null && !System.Linq.Enumerable.Any(DateRanges, r => appointment.StartDate < r.End && appointment.EndDate > r.Start))
                        continue;

                    // Any named property missing on an item comes back as null, except the ID,
                    // which becomes -1.
                    result.Add(new AppointmentModel
                    {
                        ID = appointment.NamedProperties[QlIdDescriptor]?.GetInt32() ?? -1,
                        ResourceID = ResourceId,
                        AllDay = appointment.IsAllDay,
                        StartDate = appointment.StartDate,
                        EndDate = appointment.EndDate,
                        TimeZoneId = appointment.StartDateTimeZone?.TimeZoneId,
                        Subject = appointment.Subject,
                        Location = appointment.Location,
                        DescriptionHtml = appointment.Body,
                        StatusId = appointment.NamedProperties[StatusIdDescriptor]?.GetInt32(),
                        ParticipantsSerialized = appointment.NamedProperties[ParticipantsDescriptor]?.GetString(),
                        RecurrenceInfo = recurrence,
                        ReminderInfo = appointment.NamedProperties[ReminderInfoDescriptor]?.GetString(),
                    });
                }
            }
            return result;
        }

        /// <summary>Stores a value as a named property of the appointment; null removes it.</summary>
        private static void SetMapiProperty(ref MapiCalendar Appointment, PropertyDescriptor Descriptor, object Value)
        {
            Appointment.SetProperty(Descriptor, Value);
        }

        public void UpdateAppointment(AppointmentModel Appointment)
        {
            // The PST is not changed; items still flagged as new are not even logged.
            if (!Appointment.IsNewItem)
                Log.Info($"UpdateAppointment: ID={Appointment.ID} updated");
        }

        public void Dispose()
        {
            Storage.Dispose();
        }
    }
}
