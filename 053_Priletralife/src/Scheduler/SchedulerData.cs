/*
 * Holds the data behind a DevExpress scheduler view (resources, labels, status entries and
 * appointments) and writes user changes to appointments back through a data source or an EF Core
 * context. Loading runs on one background thread. It takes queued work items from
 * LoadDataCollection one at a time, runs each work function there and passes the result to a
 * callback on the WPF dispatcher, so label, resource and appointment loads never overlap. Loads
 * are started by SchedulerMessage notifications from the default messenger and by changes to the
 * visible intervals, and Close ends the thread. The appointment collection is static, so every
 * instance shares it.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Scheduling;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Schedulier;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Commands;
using Raldero.Components.Media;
using Raldero.Infrastructure.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Priletra.life.Content.Orga.Scheduling;
using Msg = Raldero.Components.Dialogs.Msg;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Scheduler
{
	using Teams = Priletra.life.data.EntityClasses.Teams;
	/// <summary>
	/// Businesslogik und Verwaltung der Datenbankanbindung.
	/// </summary>
	public class SchedulerData : ISupportServices
	{
		#region Member

		/// <summary>
		/// Wird benötigt, um die Datenbank in Ruhe zu lassen. Verhindert, daß der Scheduler und die Datenbankoperation parallel geschehen.
		/// </summary>
		private readonly SchedulerFuncBlockingCollection LoadDataCollection;

		/// <summary>
		/// Referenzierung des ServiceContainers.
		/// </summary>
		private IServiceContainer _ServiceContainer;

		/// <summary>
		/// Hält die gesamten Ressourcen in einer ObservableCollection.
		/// </summary>
		public ObservableCollection<ResourceModel> Resources { get; set; } = [];

		/// <summary>
		/// Hält die Liste der aktuell selektierten Termine in einer ObserverableCollection.
		/// </summary>
		public ObservableCollection<AppointmentModel> SelectedAppointments { get; private set; } = new ObservableCollection<AppointmentModel>();

		/// <summary>
		/// Initialisiert die möglichen Labels.
		/// </summary>
		public ObservableCollection<LabelModel> Labels { get; private set; } = [];

		/// <summary>
		/// Initialisiert den anzeigbaren Status der Termine.
		/// </summary>
		public ObservableCollection<StatusModel> Status { get; private set; } = [];

		/// <summary>
		/// Runtersetzung OkDialogCommand.
		/// </summary>
		private static readonly UICommand OkDialogCommand = new() { Id = MessageResult.OK, Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };

		/// <summary>
		/// Runtersetzung CancelDialogCommand.
		/// </summary>
		private static readonly UICommand CancelDialogCommand = new() { Id = MessageResult.Cancel, Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

		/// <summary>
		/// Messenger - Teilt Daten zwischen zwei wichtigen Schichten des Viewmodels mit.
		/// </summary>
		private static readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

		/// <summary>
		/// Die Datenquelle. Die Termine werden über die Datenbank geholt.
		/// </summary>
		private readonly ISchedulerDataSource DataSource;

		/// <summary>
		/// Zwischenspeicher der Termine.
		/// </summary>
		private static readonly ObservableCollection<AppointmentModel> _Appointments = new ObservableCollection<AppointmentModel>();

		/// <summary>
		/// Der letzte geladenen Daten.
		/// </summary>
		internal DateTimeRange LastLoadedDateRange = DateTimeRange.Empty;

		/// <summary>
		/// Die zuletzt sichtbaren Zeiträume.
		/// </summary>
		private DateTimeRange[] LastVisibleIntervals;

		/// <summary>
		/// Speichert, ob der Scheduler für das aktuelle Viewmodel zum ersten Mal geladen wird.
		/// </summary>
		private bool IsFirstTimeInitializing = false;

		#endregion

		#region Appointments

		/// <summary>
		/// Termine.
		/// </summary>
		public ObservableCollection<AppointmentModel> Appointments { get { return _Appointments; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Konstruktor. Initialisiert den Scheduler mit Hilfe einiger Defaultwerte.
		/// </summary>
		public SchedulerData()
		{
			//Commands
			ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

			//Hook up the received messages, so the viewmodel can communicate with it.
			Messenger.Register<SchedulerMessage>(this, SchedulerMessageReceived);

			//Initialisiert die LoadDataCollection.
			LoadDataCollection = new SchedulerFuncBlockingCollection();

			//Erstellt die Datenquelle.
			DataSource = new DbSchedulerDataSource();
			// The data source is initialized before the loading thread starts, so the first queued
			// appointment load finds it ready.
			DataSource.Initialize();

			//Startet den lokalen Thread (statt Task).
			Thread Thread = new Thread(RunLoadingThread)
			{
				Name = "Priletra.life.SchedulerThread",
				Priority = ThreadPriority.BelowNormal,
				IsBackground = true
			};
			// The thread is a background thread, so it does not keep the process alive. It runs
			// RunLoadingThread until Close marks the queue as complete.
			Thread.Start();
		}

		#endregion

		#region ActionCommands

		/// <summary>
		/// Bound command whose string parameter selects the action. Only "SHAREPERMISSIONS" is
		/// handled.
		/// </summary>
		public RelayCommand<string> ActionCommand { get; set; }

		/// <summary>
		/// Any parameter other than "SHAREPERMISSIONS" throws, so a new command string needs a case
		/// here and in ActionCommandCanExecute.
		/// </summary>
		private void ActionCommandExecuted(string Parameter)
		{
		switch (Parameter)
		{
			case "SHAREPERMISSIONS":
			StartEditSharePermission();
			break;

			default:
			throw new ArgumentException("SchedulerData::ActionCommandExecuted - Parameter is not implemented!");
		}
		}

		/// <summary>
		/// Enables the command only for "SHAREPERMISSIONS". Every other parameter falls through to
		/// false.
		/// </summary>
		private bool ActionCommandCanExecute(string Parameter)
		{
		switch (Parameter)
		{
			case "SHAREPERMISSIONS":
			return true;

			default:
			break;
		}
		return false;
		}

		private void StartEditSharePermission()
		{
		ShowSharePermissionDialog();
		}

		/// <summary>
		/// Loads a fresh permission view model, shows it in the dialog service registered under
		/// "SharePermissionsEditDialog", and saves it only if the user confirms with the OK
		/// command.
		/// </summary>
		private void ShowSharePermissionDialog()
		{
            SharePermissionEditViewModel Model = new();
            Model.LoadData(Raldero.Infrastructure.Messages.LoadEventMessage.DefaultSelfRequest(this));

            // The Id of the clicked UICommand is cast back to MessageResult. This works because
            // both dialog commands carry a MessageResult as their Id.
            MessageResult Result = (MessageResult)GetDialogService("SharePermissionsEditDialog").ShowDialog(
				dialogCommands: [OkDialogCommand, CancelDialogCommand],
				title: "Freigabeberechtigungen bearbeiten",
				viewModel: Model
				).Id;

		// Cancel, or closing the dialog without OK, discards the edits because SaveData is never
		// reached.
		if (Result != MessageResult.OK)
			return;

		Model.SaveData(Raldero.Infrastructure.Messages.SaveEventMessage.DefaultSelfRequest(this));
		}

		#endregion

		#region ISupportServices

		/// <summary>
		/// Verwaltet die möglichen Services (DialogService, DocumentManager...).
		/// </summary>
		public IServiceContainer ServiceContainer { get { if (_ServiceContainer == null) _ServiceContainer = new ServiceContainer(this); return _ServiceContainer; } }

		/// <summary>
		/// Stellt den DialogService bereit.
		/// </summary>
		public IDialogService DialogService { get { return this.GetService<IDialogService>(); } }

		/// <summary>
		/// Stellt einen gesonderten Dialogservice anhand seines Namens bereit.
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public IDialogService GetDialogService(string Name)
		{
			// Looks up a dialog service by its registration key in the lazily created
			// ServiceContainer.
			return this.GetService<IDialogService>(Name);
		}

		#endregion
		
		#region Event Handler

		/// <summary>
		/// SchedulerView.RemindersWindowShowing => SchedulerData.RemindersWindowShowing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void RemindersWindowShowing(object sender, RemindersWindowShowingEventArgs e)
		{
		}

		/// <summary>
		/// Übernimmt geänderte und gelöschte Termine in die Datenbank.
		/// </summary>
		/// <param name="e"></param>
		public void ProcessAppointmentChanges(AppointmentCRUDEventArgs e)
		{
			using QlDataContext DB = ConnectionManager.NewDataContext("SchedulerData::ProcessAppointmentChanges");

			// Each updated scheduler item's source entity is copied onto the tracked row with the
			// same UniqueID. Single throws if no row or more than one row matches.
			foreach (SchedulerAppointments Appointment in e.UpdateInSource.Select(x => (SchedulerAppointments)x.SourceObject))
				AppointmentEntityHelper.CopyProperties(Appointment, DB.SchedulerAppointments.Single(x => x.UniqueID == Appointment.UniqueID));

			// Deleted items are matched by UniqueID in the same way and removed from this context.
			foreach (SchedulerAppointments Appointment in e.DeleteFromSource.Select(x => (SchedulerAppointments)x.SourceObject))
				DB.SchedulerAppointments.Remove(DB.SchedulerAppointments.Single(x => x.UniqueID == Appointment.UniqueID));

			// One SaveChanges call writes all updates and deletes of this event together.
			DB.SaveChanges();
		}

		/// <summary>
		/// Erstellt das Quellobjekt für einen neuen Termin.
		/// </summary>
		/// <param name="e"></param>
		public void CreateSourceObject(CreateSourceObjectEventArgs e)
		{
			// Only appointment items get a new entity as their source object. For other item types
			// Instance is left as it is.
			if (e.ItemType == ItemType.AppointmentItem)
				e.Instance = new SchedulerAppointments();
		}

		internal void AppointmentAdding(object sender, AppointmentAddingEventArgs e)
		{
		}

		/// <summary>
		/// Each added item's source object is cast to AppointmentModel; a different source type
		/// throws InvalidCastException. Participants are deserialized before the model is passed to
		/// the data source.
		/// </summary>
		internal void AppointmentAdded(object sender, AppointmentAddedEventArgs e)
		{
			foreach (AppointmentItem Item in e.Appointments)
			{
				AppointmentModel Appointment = (AppointmentModel)Item.SourceObject;
				Log.Info($"SchedulerData::AppointmentAdded {Appointment.ID} - {Appointment.Subject}");
				Appointment.DeserializeParticipants();
				DataSource.AddAppointment(Appointment);
			}
		}

		internal void AppointmentEditing(object sender, AppointmentEditingEventArgs e)
		{
		}

		/// <summary>
		/// Forwards to the list overload so edits can also be saved for a list of items built
		/// outside the event.
		/// </summary>
		internal void AppointmentEdited(object sender, AppointmentEditedEventArgs e)
		{
			AppointmentEdited(e.Appointments.ToList());
		}

		/// <summary>
		/// Same steps as AppointmentAdded, but calls UpdateAppointment for each item.
		/// </summary>
		internal void AppointmentEdited(IList<AppointmentItem> Appointments)
		{
			foreach (AppointmentItem Item in Appointments)
			{
				AppointmentModel Appointment = (AppointmentModel)Item.SourceObject;
				Log.Info($"SchedulerData::AppointmentEdited {Appointment.ID} - {Appointment.Subject}");
				Appointment.DeserializeParticipants();
				DataSource.UpdateAppointment(Appointment);
			}
		}

		internal void AppointmentRestoring(object sender, AppointmentRestoringEventArgs e)
		{
		}

		internal void AppointmentRestored(object sender, AppointmentRestoredEventArgs e)
		{
		}

		internal void AppointmentRemoving(object sender, AppointmentRemovingEventArgs e)
		{
		}

		/// <summary>
		/// Deletes each removed appointment through the data source. Participants are not
		/// deserialized here.
		/// </summary>
		internal void AppointmentRemoved(object sender, AppointmentRemovedEventArgs e)
		{
			foreach (AppointmentItem Item in e.Appointments)
			{
				AppointmentModel Appointment = (AppointmentModel)Item.SourceObject;
				Log.Info($"SchedulerData::AppointmentRemoved {Appointment.ID} - {Appointment.Subject}");
				DataSource.DeleteAppointment(Appointment);
			}
		}

		/// <summary>
		/// PropertyChanged am Appointment.
		/// PropertyChanged => SchedulerData.ItemPropertyChanged (MainView.xaml)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void ItemPropertyChanged(object sender, ItemPropertyChangedEventArgs e)
		{
			// Changes to BrushSchema are ignored, so they never cause a database update.
			if (e.PropertyName == "BrushSchema")
				return;

			if (e.ItemType == ItemType.AppointmentItem)
			{
				Object o = ((AppointmentItem)e.Item).SourceObject;

				AppointmentModel Appointment = o as AppointmentModel;
				// The update is queued on TaskManager rather than run inline. Property changes
				// whose source is not an AppointmentModel are dropped.
				if (Appointment != null)
					TaskManager.AddQueued(() =>
					{
						Log.Debug("Update appointment '" + Appointment.Subject + "'.");
						DataSource.UpdateAppointment(Appointment);
					});
			}
		}

		/// <summary>
		/// EventHandler, wann ein StorageInitializing ausgelöst wird. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		[Obsolete("Nicht mehr erforderlich.")]
		public void InitNewAppointment(object sender, AppointmentItemEventArgs e)
		{
			// Fills defaults only for models flagged as new. Existing appointments are left
			// untouched.
			AppointmentModel Data = e.Appointment.SourceObject as AppointmentModel;
			AppointmentItem Item = e.Appointment;

			if (Data != null && Data.IsNewItem)
			{
				if (string.IsNullOrEmpty(Item.TimeZoneId))
					Item.TimeZoneId = TimeZoneInfo.Local.Id;
				Data.TimeZoneId = Item.TimeZoneId;

				// A missing resource falls back to the first resource. First throws
				// InvalidOperationException if Resources is empty.
				if (Item.ResourceId == null)
					Item.ResourceId = Resources.First().ID;

				// If neither start nor end has a nonzero hour, the appointment moves to the next
				// full hour for 30 minutes. Example: at 14:20 it becomes 15:00–15:30. At 23:10 the
				// 24 added hours move it to 00:00–00:30 of the next day.
				if (!Item.AllDay)
				{
					DateTime date = Item.Start;
					if (date.Hour == 0)
					{
						date = Item.End;
						if (date.Hour == 0)
						{
							Item.Start = DateTime.Now.Date.AddHours(DateTime.Now.Hour + 1);
							Item.End = Item.Start.AddMinutes(30);
						}
					}
				}
			}
		}

		/// <summary>
		/// SchedulerView.VisibleIntervalsChanged => SchedulerData.VisibleIntervalsChanged((MainView.xaml)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void VisibleIntervalsChanged(object sender, VisibleIntervalsChangedEventArgs e)
		{
			// The intervals are copied into an array once, because they are checked more than once
			// and may be stored in LastVisibleIntervals.
			var Intervals = e.VisibleIntervals.ToArray();

			// Nothing is loaded from here until the first load has set LastLoadedDateRange.
			if (LastLoadedDateRange == DateTimeRange.Empty)     //LastLoadedDateRange ist Empty, wenn noch nie was geladen wurde.
				return;

			// If the last loaded range contains any one of the new visible intervals, no load
			// starts. Example: loaded January 1–31 and visible January 10–16 returns here.
			DateTimeRange[] DateRange = new DateTimeRange[1] { LastLoadedDateRange };
			if (IntervalsContainsIntervals(DateRange, Intervals))
				return;

			// A load starts when no intervals were recorded yet, or when none of the last recorded
			// intervals contains any new one. The new intervals are stored first, so a repeated
			// event for the same view returns early.
			if ((LastVisibleIntervals == null) || !IntervalsContainsIntervals(LastVisibleIntervals, Intervals))
			{
				LastVisibleIntervals = Intervals;
				if (LastVisibleIntervals.Any())
					StartLoadingAppointments([.. Resources.Where(r => r.IsVisible)], LastVisibleIntervals);
			}
		}

		/// <summary>
		/// Returns true as soon as any interval of the first array contains any interval of the
		/// second, not only when all of them are covered. Returns false if either array is empty.
		/// </summary>
		private bool IntervalsContainsIntervals(DateTimeRange[] Intervals1, DateTimeRange[] Intervals2)
		{
			foreach (DateTimeRange Interval1 in Intervals1)
			{
				foreach (DateTimeRange Interval2 in Intervals2)
				{
					if (Interval1.Contains(Interval2))
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// EventHandler, wann die Item Collection verändert wird. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		[Obsolete("Ersetzt durch SchedulerData.AppointmentAdded und SchedulerData.AppointmentRemoved")]
		public void ItemsCollectionChanged(object sender, ItemsCollectionChangedEventArgs e)
		{
			// Only Add and Remove actions are handled; other collection actions do nothing.
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					{
						// new item added
						foreach (AppointmentItem item in e.NewItems.OfType<AppointmentItem>())
						{
							AppointmentModel AppointmentModel = (AppointmentModel)item.SourceObject;
							if (AppointmentModel != null && AppointmentModel.IsNewItem)
							{
								DataSource.AddAppointment(AppointmentModel);
							}
						}
						break;
					}
				case NotifyCollectionChangedAction.Remove:
					{
						// item removed
						foreach (AppointmentItem item in e.OldItems.OfType<AppointmentItem>())
						{
							AppointmentModel AppointmentModel = item.SourceObject as AppointmentModel;
							// Models flagged with RemoveWithoutDelete, which
							// ClearAppointmentsByHiddenResources sets, leave the UI without being
							// deleted in the database. New, unsaved models are skipped as well.
							if (AppointmentModel != null && !AppointmentModel.IsNewItem && !AppointmentModel.RemoveWithoutDelete)
								DataSource.DeleteAppointment(AppointmentModel);
						}
						break;
					}
			}
		}

		#endregion
		
		#region Neue Methoden

		/// <summary>
		/// Called through the default messenger for every SchedulerMessage, on the thread that
		/// sends it.
		/// </summary>
		private void SchedulerMessageReceived(SchedulerMessage Msg)
		{
			switch (Msg.Action)
			{
				// Status is filled at once. The label and resource loads are queued in that order,
				// so the single loading thread handles labels before resources.
				case SchedulerMessageAction.LoadResources:
					//Status initialisieren
					InitializeStatus();

					//Label laden
					StartLoadingLabels();

					//Ressourcen laden
					StartLoadingResources(Msg.Callback);

					break;
					
				case SchedulerMessageAction.LoadAppointments:
					//Termine laden
					StartLoadingAppointments([Msg.Resource], null);
					break;

				// Makes sure at least one resource stays visible, then refreshes the bound
				// properties that depend on visibility and the time of day.
				case SchedulerMessageAction.VisibleResourcesChanged:
					if (!Resources.Any(r => r.IsVisible))
						Resources.FirstOrDefault()?.MakeVisible();

					// The cast only succeeds when this instance was created as a DevExpress POCO
					// view model, which supplies the IPOCOViewModel implementation.
					IPOCOViewModel VM = (IPOCOViewModel)this;
					VM.RaisePropertyChanged("ShowResourceHeaders");
					VM.RaisePropertyChanged("ShowWarnMessage");
					VM.RaisePropertyChanged("TopRowTimeSpan");
					break;
			}
		}

		#region Status laden

		/// <summary>
		/// Fills Status only once. Later calls just log, so repeated LoadResources messages add no
		/// duplicate entries.
		/// </summary>
		private void InitializeStatus()
		{
			if (!Status.Any())
			{
				// Entries are added in list order, not in ID order, which sets the order in which
				// they are shown.
				Array.ForEach([
					new StatusModel { ID = 0, Caption = "Frei", Brush = App.GetStaticBrush("Status0Brush", true) },
					new StatusModel { ID = 2, Caption = "Beschäftigt", Brush = App.GetStaticBrush("Status2Brush", true) },
					new StatusModel { ID = 3, Caption = "Nicht im Büro", Brush = App.GetStaticBrush("Status3Brush", true) },
					new StatusModel { ID = 1, Caption = "Vorgemerkt", Brush = App.GetStaticBrush("Status1Brush", true) },
					new StatusModel { ID = 4, Caption = "An anderem Ort tätig", Brush = App.GetStaticBrush("Status4Brush", true) },
					new StatusModel { ID = 5, Caption = "Im Unterricht", Brush = App.GetStaticBrush("Status5Brush", true) }
				], (i) => Status.Add(i));
			}
			Log.Info("SchedulerData - InitializeStatus finished");

		}

		#endregion

		/// <summary>
		/// True only when more than one resource is visible. With one or none, the resource headers
		/// are hidden.
		/// </summary>
		public Boolean ShowResourceHeaders { get => Resources?.Where((x) => x.IsVisible).Count() > 1; }

		/// <summary>
		/// Hour of the current time minus three hours. Example: at 10:40 this gives 7:00; at 01:15
		/// it gives 22:00, the hour from the previous day.
		/// </summary>
		public TimeSpan TopRowTimeSpan { get => TimeSpan.FromHours(DateTime.Now.AddHours(-3).Hour); }

		/// <summary>
		/// Runs on the dedicated loading thread. Each work item gets this instance, and its
		/// callback runs synchronously on the dispatcher at Background priority before the next
		/// item is taken.
		/// </summary>
		private void RunLoadingThread()
		{
			do
			{
				try
				{
					// Take waits for the next queued item, so items run strictly one after another
					// in the order they were added.
					var item = LoadDataCollection.Take();

					var result = item.StartFunction.Invoke(this);

					// The work function's result is passed as the callback's only argument.
					if (item.HasCallbackAction)
					{
						App.Dispatcher.Invoke(item.CallbackAction, DispatcherPriority.Background, [result]);
					}
				}
				catch (Exception ex)
				{
					// A failing work function or callback is reported in a message box on the UI
					// thread, and the loop goes on with the next item.
					App.Dispatcher.Invoke(() => Msg.Show("Kalender", "Fehler beim Laden", ex.Message, Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.OK, ex));
				}
			}
			while (!LoadDataCollection.IsAddingCompleted);
		}

		/// <summary>
		/// Stops the loading thread after the items already queued have run.
		/// </summary>
		public void Close()
		{
			// A no-op item is queued before CompleteAdding, so the loading thread has one more
			// item to take and then sees IsAddingCompleted at the end of that pass.
			LoadDataCollection.Add("Close Scheduler", (_) => null, (_) => { });
			LoadDataCollection.CompleteAdding();
		}

		/// <summary>
		/// Closes open reminder windows, then queues a load for the distinct resource IDs. When it
		/// runs, the work first clears those resources' appointments on the UI thread, then fetches
		/// them again. DateRanges is passed through unchanged and may be null.
		/// </summary>
		private void StartLoadingAppointments(ResourceModel[] Resources, DateTimeRange[] DateRanges)
		{
			foreach (RemindersWindow Window in Application.Current.Windows.OfType<RemindersWindow>())
			{
				Window.Close();
			}

			int[] ResourceIds = [.. Resources.Select((r) => r.ID).Distinct()];
			// Dispatcher.Invoke waits until the clearing is done, so fresh appointments are never
			// added before the old ones for the same resources are gone.
			LoadDataCollection.Add($"Load Appointments for Resource Id's {String.Join(", ", ResourceIds)}",
				(_) =>
				{
					//Remove the appointments of the resources that are loaded again.
					App.Dispatcher.Invoke(() => ClearAppointmentsByHiddenResources(ResourceIds), DispatcherPriority.Input);

					//Load new appointments
					return LoadAppointments(this, ResourceIds, DateRanges).OfType<Object>();
				},
				(Result) => LoadAppointmentsEnded(this, Result.OfType<AppointmentModel>()));
		}

		/// <summary>
		/// Entfernt alle Termine der übergebenen Ressourcen.
		/// </summary>
		/// <param name="ResourceIds"></param>
		private void ClearAppointmentsByHiddenResources(int[] ResourceIds)
		{
			// ToKeep holds the appointments whose resource is in ResourceIds. These are the ones
			// taken out of the list; appointments without a resource ID are never among them.
			AppointmentModel[] ToKeep = [.. Appointments.Where(a => a.ResourceID.HasValue && ResourceIds.Contains(a.ResourceID.Value))];

			// When at least half the list is to go, the list is rebuilt from the rest. Example:
			// 6000 items with 4000 matching means clearing and re-adding 2000 instead of 4000
			// single removals.
			if (ToKeep.Length >= Appointments.Count / 2d)
			{
				//Note: Remove very many items out of the UI list is extreme slow. It shows at finished table with 6000+ rows.
				//So it is better to find the items you want to keep and insert them into a new list.
				AppointmentModel[] itemsToRemove = [.. Appointments.Except(ToKeep)];
				Appointments.Clear();
				foreach (AppointmentModel model in itemsToRemove)
					Appointments.Add(model);
			}
			else
			{
				//If less rows exist in the list, than better iterate over the rows to delete and remove directly.
				foreach (AppointmentModel model in ToKeep)
				{
					// The flag makes ItemsCollectionChanged skip the database delete for this
					// model.
					model.RemoveWithoutDelete = true;
					Appointments.Remove(model);
				}
			}
		}

		/// <summary>
		/// Runs on the dispatcher as the callback of an appointment load. It appends the loaded
		/// models to the shared collection and reports errors the data source has collected.
		/// </summary>
		public void LoadAppointmentsEnded(SchedulerData Data, IEnumerable<AppointmentModel> Appointments)
		{
			foreach (AppointmentModel model in Appointments)
			{
				Data.Appointments.Add(model);
			}

			// Error reporting applies only when the data source is the database implementation,
			// whose ExceptionCollection holds failed appointments.
			if (DataSource is DbSchedulerDataSource db)
				AnalyseAppointmentLoadErrors(db.ExceptionCollection);

			Log.Debug(DateTime.Now.ToShortTimeString() + ": LoadAppointmentsEnded END");
			Log.Info("SchedulerData - LoadAppointmentsEnded finished");

			// Tells listeners that the appointment load has finished. No callback is attached.
			Messenger.Send(new SchedulerMessage(SchedulerMessageAction.LoadAppointmentsEnded, (Action)null));
		}

		/// <summary>
		/// Shows one message listing every failed appointment by subject and start date. A null or
		/// empty collection shows nothing.
		/// </summary>
		private static void AnalyseAppointmentLoadErrors(List<AppointmentErrorModel> ExceptionCollection)
		{
			if (ExceptionCollection != null && ExceptionCollection.Any())
			{
				string Message = "Beim Laden sind Fehler bei folgenden Terminen aufgetreten:<br/><br/>";
				foreach (AppointmentErrorModel Item in ExceptionCollection)
				{
					Message += $"'{Item.Subject}' ({Item.StartDate}) wurde ein Fehler ausgelöst:<br/>\"{Item.Exception.Message}\"<br/><br/>";
				}

				// Singular or plural wording depends on the count. Example: two errors give "Die
				// Termine werden".
				Message += ExceptionCollection.Count == 1 ? "Der Termin wird" : "Die Termine werden";
				Message += " ignoriert. Die Fehlermeldung erscheint allerdings bis zur Problemlösung bei jeder Anmeldung dieses Benutzers.";

				Msg.Show("Kalender", $"Fehler beim Laden von Terminen", Message, Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.OK, ExceptionCollection.First().Exception);
			}
		}

		/// <summary>
		/// Empties Labels right away on the calling thread. The query runs on the loading thread
		/// and the callback refills the list.
		/// </summary>
		public void StartLoadingLabels()
		{
			Labels.Clear();

			// The LoadLabelsAsync result is cast back to EntryCategories in the callback. Items of
			// another type would be dropped by OfType.
			LoadDataCollection.Add("Load labels", (Data) => LoadLabelsAsync(this), (Result) => LoadLabelsEnded(this, Result.OfType<EntryCategories>()));
		}

		/// <summary>
		/// Synchronisation is suspended while the lists are cleared and refilled. It is resumed at
		/// the end of LoadResourcesEnded, or when loading the resources fails.
		/// </summary>
		public void StartLoadingResources(Action callback)
		{
			// Synchronisation stays suspended while the lists are cleared and refilled. It is
			// resumed at the end of LoadResourcesEnded, or when loading the resources fails.
			MainWindowViewModel.Scheduler.SuspendSynchronisation();

			// Appointments is the static collection, so this clears it for every instance.
			Appointments.Clear();
			Resources.Clear();
			// Makes LoadResourcesEnded add the user's own calendar to the visible ones if it is
			// missing.
			IsFirstTimeInitializing = true;

			//Close all appointment windows, because removed or recreated appointments would break the window.
			foreach (AppointmentWindow Window in App.Windows.OfType<AppointmentWindow>())
				Window.Close();

			// On failure, the callback and resuming run on the UI thread before the rethrow.
			// LoadResourcesEnded is skipped, and RunLoadingThread then reports the error.
			LoadDataCollection.Add("Load resources", (_) =>
			{
				try
				{
					return LoadResourcesAsync(this);
				}
				catch
				{
					App.Dispatcher.Invoke(() => { callback?.Invoke(); MainWindowViewModel.Scheduler.ResumeSynchronisation(); });
					throw;
				}
			}, (Result) => LoadResourcesEnded(this, Result.OfType<SchedulerResources>(), callback));
		}

		/// <summary>
		/// Runs synchronously on the loading thread despite its name. It returns the current
		/// client's categories that are not deleted and that either have no Nutzung value or have
		/// the 32768 bit set, ordered by name.
		/// </summary>
		private IEnumerable<EntryCategories> LoadLabelsAsync(SchedulerData Data)
		{
			using QlDataContext DB = ConnectionManager.NewDataContext();
			EntryCategories[] categories = [.. DB.EntryCategories.AsNoTracking().Where(x => x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false && (!x.Nutzung.HasValue || (x.Nutzung & 32768L) == 32768L)).OrderBy(x => x.Bezeichnung)];

			return categories;
		}
		private void LoadLabelsEnded(SchedulerData Data, IEnumerable<EntryCategories> Categories)
		{
			// The "Keine Markierung" entry with ID 0 always comes first, ahead of the loaded
			// categories.
			Labels.Add(new LabelModel { Bezeichnung = "Keine Markierung", Color = "#FFC1E9FE", ID = 0 });
			foreach (EntryCategories entryCategories in Categories.ToList())
			{
				Labels.Add(new LabelModel(entryCategories));
			}
			Log.Info("SchedulerData - LoadLabelsEnded finished");
		}


		/// <summary>
		/// Runs on the dispatcher after the resources are loaded. It decides which calendars are
		/// visible, fills Resources, notifies listeners and resumes synchronisation.
		/// </summary>
		private void LoadResourcesEnded(SchedulerData Data, IEnumerable<SchedulerResources> Result, Action callback)
		{
			// A represented user replaces the logged-in user when representation is active and the
			// rights manager has a user.
			int ActUserID = (MainModule.GetRightsManager().Vertretung || IdentityManager.IsEmployeeRepresentation) && MainModule.GetRightsManager().User != null ? MainModule.GetRightsManager().User.UserId : MainModule.ActUser.UserId;

			// The stored setting "NONE" shows only the user's own calendar. Any other value is
			// split on ';' into resource IDs.
			List<string> VisibleCalendars = App.Settings.LastVisibleCalendars == "NONE" ? [SchedulerManager.GetUserResource(ActUserID)] : [.. App.Settings.LastVisibleCalendars.Split(';').Select(x => x)];
			// On the first load the user's own calendar is always made visible and the flag is
			// reset. Later loads keep the saved selection as it is.
			if (IsFirstTimeInitializing && !VisibleCalendars.Contains(SchedulerManager.GetUserResource(ActUserID)))
			{
				IsFirstTimeInitializing = false;
				VisibleCalendars.Add(SchedulerManager.GetUserResource(ActUserID));
			}

			// Resource IDs starting with "TEAM" go into the team group; all others are personal
			// calendars.
			foreach (ResourceModel ResourceModel in Result.Select(e => new ResourceModel(e) { IsVisible = VisibleCalendars.Contains(e.ResourceID), Group = e.ResourceID.StartsWith("TEAM") ? "Team-Kalender" : "Persönliche Kalender" }))
			{
				Resources.Add(ResourceModel);
			}

			Log.Info("SchedulerData - LoadResourcesEnded finished");

			// Listeners are notified before the callback runs, and synchronisation is resumed
			// last.
			Messenger.Send(new SchedulerMessage(SchedulerMessageAction.LoadResourcesEnded, (Action)null));
			if (callback != null)
				callback();

			MainWindowViewModel.Scheduler.ResumeSynchronisation();
		}

		/// <summary>
		/// Builds the resource list on the loading thread. The user's own calendar comes first,
		/// followed by the other accessible calendars and then the user's team calendars. Missing
		/// own or team calendars are created in the database.
		/// </summary>
		private IEnumerable<SchedulerResources> LoadResourcesAsync(SchedulerData Data)
		{
			using QlDataContext DB = ConnectionManager.NewDataContext();

			// The user comes from the rights manager without the fallback used in
			// LoadResourcesEnded.
			Raldero.connect.core.Identity.QlUser User = (MainModule.GetRightsManager().User);

			int ActUserID = User.UserId;
			string ActUserResourceId = SchedulerManager.GetUserResource(ActUserID);
			int ActMandantID = IdentityManager.ClientId;

			// Teams of the current client, not deleted, in which the user has an assignment.
			Teams[] TeamsOfUser = [.. DB.Teams.AsNoTracking().Where(x => x.Zuordnungen.Any(y => y.PersonID == ActUserID) && x.MandantenID == ActMandantID && x.TechDaten.Geloescht == false)];

			int[] TeamIDs = [.. TeamsOfUser.Select(x => x.ID)];

			List<string> RessourcesToInitialize = [];
			RessourcesToInitialize.Add(ActUserResourceId);
			foreach (int item in TeamIDs)
				RessourcesToInitialize.Add(SchedulerManager.GetTeamResource(item));

			// Existing resources are sorted by their position in RessourcesToInitialize, so the
			// user's own calendar, at index 0, comes first if it exists.
			List<SchedulerResources> maybeInitializes = [.. DB.SchedulerResources.AsNoTracking().Where((x) => RessourcesToInitialize.Contains(x.ResourceID) && x.TechDaten.Geloescht == false)];

			//We have to sort the list, because we will return the last query "maybeInitializes" to prevent a new query for "GetAccessibleResources()".
			maybeInitializes = [.. maybeInitializes.OrderBy(x => RessourcesToInitialize.IndexOf(x.ResourceID))];

			// Creates a resource for each expected ID that has no row yet.
			foreach (String Item in RessourcesToInitialize)
			{
				if (maybeInitializes.Any(x => x.ResourceID == Item))
					continue;
				
				string ResourceName = "";
				string ResourceLongName = "";
				// The part after the first colon is parsed as the team or person ID.
				int OrgResourceID = Convert.ToInt32(Item.Split(':')[1]);    //Id der Teams oder des Users.

				int Color = 0;
				if (Item.StartsWith("TEAM"))
				{
					Teams Team = TeamsOfUser.Where(x => x.ID == OrgResourceID).Single();

					ResourceName = Team.Bezeichnung;
					// The team's background colour is converted, its first character is dropped
					// and the rest is parsed as a hexadecimal int. User calendars keep Color 0.
					Color = int.Parse(ColorHelper.ConvertFromString(Team.FarbeHintergrund).ToString().Substring(1), System.Globalization.NumberStyles.HexNumber);
					ResourceLongName = "Kalender des Teams " + ResourceName;
				}
				else if (Item.StartsWith("USER"))
				{
					// Single throws if no person with this ID exists.
					ResourceName = DB.PersonenBase.AsNoTracking().Where(x => x.ID == OrgResourceID).Select(x => x.Name).Single().ToString(NameType.NameFormat.VornameNachname);
					
					ResourceLongName = "Kalender von " + ResourceName;
				}

				SchedulerResources Ressource = new()
				{
					ResourceID = Item,
					ResourceName = ResourceName,
					LongName = ResourceLongName,
					Color = Color
				};

				// A newly created user calendar goes to position 0 and sets the first-time flag,
				// so LoadResourcesEnded makes it visible.
				if (Item.StartsWith("USER"))
				{
					//Set the current user calendar to the first position.
					maybeInitializes.Insert(0, Ressource);
					IsFirstTimeInitializing = true;
				}
				else
				{
					maybeInitializes.Add(Ressource);
				}

				// Each new resource is saved at once, before the next one is created.
				DB.SchedulerResources.Add(Ressource);
				DB.SaveChanges();
			}

			//We will return these results to prevent a new query for "GetAccessibleResources()". The later call is slow, because it iterate over all resources.
			var accessibleResources = PermissionManager.Instance.GetPermissionService<ISchedulerPermissionService>().GetAccessibleResources();
			// Item1 of each accessible entry is used as the resource's UniqueID.
			IEnumerable<Int32> AccessibleUniqueIds = accessibleResources.Select(x => x.Item1);    //Erzeugt eine Liste aller UniqueIDs, für die der Benutzer berechtigt ist.
			// Each match is inserted at index 1, which reverses the descending name order.
			// Example: C, B, A inserted in turn gives [own, A, B, C, teams…].
			foreach (var item in DB.SchedulerResources.AsNoTracking().Where(x => x.ResourceID != ActUserResourceId && AccessibleUniqueIds.Contains(x.UniqueID)).ToArray().OrderByDescending((x) => x.ResourceName))
			{
				maybeInitializes.Insert(1, item);
			}

			return maybeInitializes;
		}

		/// <summary>
		/// Passes the call straight to the data source on the loading thread. The data argument is
		/// not used.
		/// </summary>
		private IEnumerable<AppointmentModel> LoadAppointments(SchedulerData Data, int[] ResourceIds, DateTimeRange[] DateRanges)
		{
			return DataSource.GetAppointments(ResourceIds, DateRanges);
		}

		#endregion
	}
}
