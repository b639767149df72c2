/*
 * Implements ISchedulerDataSource on a local file that is opened but never written to. Initialize
 * settles the storage path in App.Settings and opens an exclusive read/write stream on it. Adding,
 * deleting and updating appointments only write log lines, and GetAppointments yields nothing.
 * Dispose closes the stream, and GenerateTestData pushes 2000 random appointments through
 * AddAppointment, which here produces only log output.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Serialization;

using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Scheduling;

namespace Priletra.life.Scheduler
{
    /// <summary>
    /// Simple implementation of <see cref="ISchedulerDataSource"/> without using of any XPO-based classes.
    /// </summary>
    public class FileSchedulerDataSource : ISchedulerDataSource, IDisposable
    {
        /// <summary>
        /// Held open from Initialize until Dispose; FileShare.None makes any other attempt to open
        /// the same file fail meanwhile.
        /// </summary>
        private FileStream StorageStream;
        private const int BufferSize = 4096;

        public void Initialize()
        {
            // The derived path is written back to App.Settings, so once it is set, later calls
            // skip this block and reuse the stored value.
            if (String.IsNullOrEmpty(App.Settings.SchedulerStorageFile))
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

                // Example: a roaming path of C:\Users\x\AppData\Roaming yields
                // ...\Roaming\Seltania GmbH\Priletra.life\SchedulerStorage.qls.
                App.Settings.SchedulerStorageFile = Path.Combine(App.Settings.SchedulerStorageFile, "Seltania GmbH", "Priletra.life", "SchedulerStorage.qls");
            }

            Initialize(App.Settings.SchedulerStorageFile);
        }

        /// <summary>
        /// The parent directory is created first because FileMode.OpenOrCreate creates a missing
        /// file but not a missing folder; the final true requests asynchronous I/O.
        /// </summary>
        private void Initialize(string StorageFile)
        {
            FileInfo fileInfo = new FileInfo(StorageFile);

            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }

            StorageStream = new FileStream(StorageFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, BufferSize, true);
        }

        internal void GenerateTestData(int ResourceId, int FirstId)
        {
            MainModule.ActivateSplashScreen("Testdaten werden generiert...");

            // Seeded with the current second of the minute, so two runs started at the same second
            // value produce the same sequence.
            var random = new Random(DateTime.Now.Second);

            for (int i = 1; i <= 2000; i++)
            {
                LabelModel label = SchedulerManager.Data.Labels[random.Next(0, SchedulerManager.Data.Labels.Count - 1)];

                // Start days range from 700 days before to 699 days after today, at a full hour
                // from 8 to 20, and the end falls 1 to 4 hours later.
                DateTime startDate = DateTime.Now.Date.AddDays(random.Next(-700, 700));
                startDate = startDate.AddHours(random.Next(8, 21));

                // IDs count down from FirstId minus one; for example, FirstId 0 yields IDs -1
                // through -2000.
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


        /// <summary>Nothing is stored in the file, so there is nothing to read back.</summary>
        public System.Collections.Generic.IEnumerable<AppointmentModel> GetAppointments(int[] ResourceIds, DevExpress.Mvvm.DateTimeRange[] DateRanges) => [];

        public void DeleteAppointment(AppointmentModel Appointment)
        {
            Log.Info($"DeleteAppointment: ID={Appointment.ID} deleted");
        }

        public void AddAppointment(AppointmentModel Appointment)
        {
            Log.Info($"AddAppointment: Added with ID={Appointment.ID}");
        }

        public void UpdateAppointment(AppointmentModel Appointment)
        {
            // Items still flagged as new are not logged.
            if (!Appointment.IsNewItem)
                Log.Info($"UpdateAppointment: ID={Appointment.ID} updated");
        }

        public void Dispose()
        {
            // Null when Initialize never reached the point of opening the stream; Dispose then
            // does nothing.
            if (StorageStream != null)
            {
                StorageStream.Close();
                StorageStream.Dispose();
            }
        }
    }
}
