/*
 * Backs a DevExpress appointment edit window. It extends the scheduler's own view model with a
 * participant list, a time zone wrapper and a check for unsaved edits when the window closes. The
 * constructor picks a resource, wires the commands and loads the participants of the
 * AppointmentModel behind the item. Adding or removing participants updates Participants, raises
 * the HasParticipants notifications and writes the list as JSON into the ParticipantsSerialized
 * custom field. SaveAndCloseCommand sets a flag that makes WindowClosing skip its prompt. Any
 * other close compares EditAppointment with Appointment field by field and may ask the user.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Scheduling;
using DevExpress.XtraScheduler;
using Newtonsoft.Json;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Scheduler;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using static Priletra.life.MitgliederPage;

namespace Priletra.life
{
	public partial class AppointmentWindowViewModel : DevExpress.Xpf.Scheduling.AppointmentWindowViewModel
	{
		private bool _AllowDefaultButtons;
		/// <summary>
		/// Called at the start of WindowClosing, before the change comparison runs. A null value is
		/// skipped.
		/// </summary>
		public Action MoveFocusDelegate;
		/// <summary>
		/// Cache for the TimeZone getter, filled lazily from Appointment.TimeZoneId.
		/// </summary>
		private TimeZoneInfo _TimeZone;
		/// <summary>
		/// Rows picked in the participant list. OpenReferenceCommand and the "SELECTED" removal
		/// read it, and removal takes only its AppointmentParticipantModel entries.
		/// </summary>
		private System.Collections.Generic.List<object> _SelectedParticipants;

		public AppointmentWindowViewModel(AppointmentItem Apt) : this(Apt, new SchedulerControl())
		{
		}

		public AppointmentWindowViewModel(AppointmentItem AppointmentItem, SchedulerControl Scheduler) : base(AppointmentItem, Scheduler)
		{
			// With no resource set, the appointment takes the scheduler's selected resource. If
			// that is empty too, it takes the first visible resource item, and FirstOrDefault
			// gives null when none is visible.
			if (base.Resource.Id == EmptyResourceId.Id)
			{
				base.Resource = Scheduler.SelectedResource.Id == EmptyResourceId.Id ? Scheduler.ResourceItems.FirstOrDefault(x => x.Visible) : Scheduler.SelectedResource;
			}
			this.SaveAndCloseCommand = new RelayCommand<CancelEventArgs>(this.SaveAndCloseCommandExecuted, this.SaveAndCloseCommandCanExecute);
			this.WindowClosingCommand = new DelegateCommand<CancelEventArgs>(WindowClosing);
			this.AddParticipantsCommand = new RelayCommand(AddParticipantsCommandExecuted, AddParticipantsCanExecute);
			this.RemoveParticipantsCommand = new RelayCommand(RemoveParticipantsCommandExecuted, RemoveParticipantsCommandCanExecute);
			// The command is enabled only with exactly one selected row, so First() always finds
			// an item. The cast needs that item to be an AppointmentParticipantModel.
			this.OpenReferenceCommand = new RelayCommand(Parameter => this.OpenReference((AppointmentParticipantModel)this.SelectedParticipants.First()), Parameter => this.SelectedParticipants?.Count == 1);
			ApplyParticipants(AppointmentItem);
		}

		/// <summary>
		/// Copies the source model's participants into Participants and writes one serialized
		/// string into both the edit copy's and the appointment's custom fields. Both CustomFields
		/// sets therefore match, and HasChangedProperties does not report this load as a change.
		/// ClearPropertiesChanged then drops the change state this setup produced. A null model or
		/// an empty participant list leaves everything untouched.
		/// </summary>
		private void ApplyParticipants(AppointmentItem AppointmentItem)
		{
			AppointmentModel m = (AppointmentModel)AppointmentItem.SourceObject;
			if (m != null && m.Participants.Any())
			{
				foreach (var Participant in m.Participants)
				{
					this.Participants.Add(Participant);
				}
				m.SerializeParticipants();
				base.CustomFields["ParticipantsSerialized"] = m.ParticipantsSerialized;
				base.Appointment.CustomFields["ParticipantsSerialized"] = m.ParticipantsSerialized;
				this.ClearPropertiesChanged();
			}
		}

		/// <summary>
		/// Hides the base property so that this type raises its own notification and then adjusts
		/// the end time.
		/// </summary>
		public bool AllDay
		{
			get => base.AllDay;
			set
			{
				base.AllDay = value;
				this.RaisePropertyChanged(() => this.AllDay);
				this.OnAllDayChanged();
			}
		}

		private void OnAllDayChanged()
		{
			if (!this.AllDay)
			{
				// Example: with start 09:00, turning AllDay off sets the end to 09:30, whatever
				// the end was before.
				base.TimeInterval.EndDate = base.TimeInterval.StartDate.AddMinutes(30);
			}
		}

		public bool AllowDefaultButtons
		{
			get => this._AllowDefaultButtons;
			set
			{
				this._AllowDefaultButtons = value;
				this.RaisePropertyChanged(() => this.AllowDefaultButtons);
			}
		}

		public bool TimeSpanIsReadOnly
		{
			get
			{
				// Only a Pattern appointment counts as read-only here; occurrences and normal
				// appointments do not.
				return base.Appointment.Type == AppointmentType.Pattern;
			}
		}

		public Visibility ShowPatternEditButtonVisibility
		{
			get
			{
				return this.TimeSpanIsReadOnly.ToVisibility();
			}
		}

		public AppointmentLabelItem Label
		{
			get
			{
				return base.Label;
			}
			set
			{
				base.Label = value;
				// Raises the notification under this type's Label, because the base property is
				// hidden.
				this.RaisePropertyChanged(() => this.Label);
			}
		}

		public ObservableCollection<AppointmentParticipantModel> Participants { get; private set; } = new ObservableCollection<AppointmentParticipantModel>();

		public TimeZoneInfo TimeZone
		{
			get
			{
				// FindSystemTimeZoneById throws TimeZoneNotFoundException for an id unknown to the
				// system. Once a zone is found it stays cached until the setter replaces it.
				if (this._TimeZone == null && !string.IsNullOrEmpty(base.Appointment.TimeZoneId))
				{
					this._TimeZone = TimeZoneInfo.FindSystemTimeZoneById(base.Appointment.TimeZoneId);
				}
				return this._TimeZone;
			}
			set
			{
				this._TimeZone = value;
				// Setting null clears TimeZoneId, so the getter then returns null.
				base.Appointment.TimeZoneId = this._TimeZone?.Id;
			}
		}

		public System.Collections.Generic.List<object> SelectedParticipants
		{
			get => this._SelectedParticipants;
			set
			{
				this._SelectedParticipants = value;
			}
		}

		/// <summary>
		/// Nothing raises this automatically. The add and remove methods raise it themselves;
		/// ApplyParticipants does not.
		/// </summary>
		public bool HasParticipants
		{
			get
			{
				var x = this.Participants;
				return x?.Any() == true;
			}
		}

		public Visibility HasParticipantsVisibility
		{
			get
			{
				return this.HasParticipants.ToVisibility();
			}
		}

		public RelayCommand<CancelEventArgs> SaveAndCloseCommand { get; set; }
		/// <summary>
		/// Set only by SaveAndCloseCommandExecuted and never reset. After one save-and-close
		/// attempt, WindowClosing no longer prompts.
		/// </summary>
		private bool IsSaveAndClosAppointmentAction;

		private bool SaveAndCloseCommandCanExecute(CancelEventArgs Parameter)
		{
			// Enablement comes from the base save command with the same argument.
			return base.SaveAndCloseAppointmentCommand.CanExecute(Parameter);
		}

		private void SaveAndCloseCommandExecuted(CancelEventArgs Parameter)
		{
			this.IsSaveAndClosAppointmentAction = true;
			base.SaveAndCloseAppointmentCommand.Execute(Parameter);
		}

		public DelegateCommand<CancelEventArgs> WindowClosingCommand { get; set; }
		/// <summary>
		/// Prompts only for an existing appointment with changes. Cancel keeps the window open,
		/// Save calls SaveAppointment and No clears the change state. A new appointment has its
		/// change state cleared without any question.
		/// </summary>
		private void WindowClosing(CancelEventArgs e)
		{
			this.MoveFocusDelegate?.Invoke();
			if (!this.IsSaveAndClosAppointmentAction)
			{
				if (this.HasChangedProperties() && !base.IsNewAppointment)
				{
					MsgResult Result = Msg.Show("Termin bearbeiten", "Änderungen speichern?",
					"Sie haben Änderungen an dem Termin vorgenommen, die bisher nicht gespeichert sind.<br/><br/>"
					+ "Wollen Sie diese Änderungen jetzt übernehmen?", MsgButtons.YesNoCancel);
					switch (Result)
					{
						case MsgResult.Cancel:
							e.Cancel = true;
							break;
						case MsgResult.Save:
							this.SaveAppointment();
							break;
						case MsgResult.No:
							this.ClearPropertiesChanged();
							break;
					}
				}
				else
				{
					if (base.IsNewAppointment)
					{
						this.ClearPropertiesChanged();
					}
				}
			}
		}

		/// <summary>
		/// Returns true when any compared field differs between the edit copy and the appointment.
		/// </summary>
		private bool HasChangedProperties()
		{
			// CustomFields and ResourceIds are compared with SequenceEqual, so order matters. That
			// is why ApplyParticipants writes the same value into both custom field sets.
			bool equal = (base.EditAppointment.Type == base.Appointment.Type)
				&& (base.EditAppointment.Subject == base.Appointment.Subject)
				&& (base.EditAppointment.Location == base.Appointment.Location)
				&& (base.EditAppointment.Description == base.Appointment.Description)
				&& object.Equals(base.EditAppointment.LabelId, base.Appointment.LabelId)
				&& object.Equals(base.EditAppointment.StatusId, base.Appointment.StatusId)
				&& base.EditAppointment.ResourceIds.SequenceEqual(base.Appointment.ResourceIds)
				&& (base.EditAppointment.AllDay == base.Appointment.AllDay)
				&& (base.EditAppointment.Start == base.Appointment.Start)
				&& (base.EditAppointment.End == base.Appointment.End)
				&& (base.EditAppointment.TimeZoneId == base.Appointment.TimeZoneId)
				&& base.EditAppointment.CustomFields.SequenceEqual(base.Appointment.CustomFields)
				&& this.RemindersEqual(base.EditAppointment.Reminders, base.Appointment.Reminders);
			// For ChangedOccurrence and DeletedOccurrence, RecurrenceInfo is left out of the
			// comparison. Every other type also compares it with object.Equals.
			switch (base.Appointment.Type)
			{
				case AppointmentType.ChangedOccurrence:
				case AppointmentType.DeletedOccurrence:
					{
						return !equal;
					}
				default:
					{
						return !equal || !object.Equals(base.EditAppointment.RecurrenceInfo, base.Appointment.RecurrenceInfo);
					}
			}
		}

		/// <summary>
		/// Compares position by position on TimeBeforeStart and AlertTime only, after checking that
		/// the counts match. Example: reminders of 15 and 30 minutes stored in swapped order count
		/// as different.
		/// </summary>
		private bool RemindersEqual(DXObservableCollection<ReminderItem> EditReminders, DXObservableCollection<ReminderItem> Reminders)
		{
			var List = Reminders.ToList();
			if (List.Count != EditReminders.Count)
			{
				return false;
			}
			for (int i = 0; i <= (EditReminders.Count - 1); i++)
			{
				var EntryE = EditReminders[i];
				var EntryO = List[i];
				if ((EntryE.TimeBeforeStart != EntryO.TimeBeforeStart) || (EntryE.AlertTime != EntryO.AlertTime))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Opens the page of the participant: participants, employees, cases and members are
		/// persons and open as such; a contact has no person to open.
		/// </summary>
		private void OpenReference(AppointmentParticipantModel Participant)
		{
			// Relies on the declared order of AppointmentParticipantTypes: only values at or
			// before Fälle open a person.
			if (Participant.Type <= AppointmentParticipantTypes.Fälle)
				Navigation.NavigationProvider.OpenPerson(Participant.ParticipantID, null);
		}

		public RelayCommand AddParticipantsCommand { get; set; }

		/// <summary>
		/// An enum argument is always enabled. The string "ACTPERSON" is enabled only when an
		/// active person exists. Anything else, including null, is disabled.
		/// </summary>
		private bool AddParticipantsCanExecute(object Parameter)
		{
			if (!(Parameter is AppointmentParticipantTypes))
			{
				if (Parameter?.ToString() == "ACTPERSON")
				{
					return MainModule.TeilnehmerOperations.HasActive;
				}
			}
			else
			{
				return true;
			}
			return false;
		}

		private void AddParticipantsCommandExecuted(object Parameter)
		{
			// Appends what the dialog returns. Existing entries are checked only by the exclusion
			// IDs passed to the dialogs.
			foreach (var Participant in this.AddParticipantsUi(Parameter))
			{
				this.Participants.Add(Participant);
			}
			this.RaisePropertyChanged(() => this.HasParticipants);
			this.RaisePropertyChanged(() => this.HasParticipantsVisibility);
			Log.Info("AddParticipants finished");
			// Produces a JSON array whose elements are themselves JSON strings, one per
			// participant.
			base.CustomFields["ParticipantsSerialized"] = JsonConvert.SerializeObject(this.Participants.Select(p => JsonConvert.SerializeObject(p)));
		}

		/// <summary>
		/// Builds new participant entries without touching Participants. The source is either the
		/// active person or a selection dialog chosen by the participant type, and a cancelled
		/// dialog gives an empty list.
		/// </summary>
		private System.Collections.Generic.List<AppointmentParticipantModel> AddParticipantsUi(object Parameter)
		{
			var List = new System.Collections.Generic.List<AppointmentParticipantModel>();
			if (!(Parameter is AppointmentParticipantTypes))
			{
				if (Parameter.ToString() == "ACTPERSON")
				{
					// The active person's kind is checked in order: Teilnehmer, Mitarbeiter, Fall,
					// Mitglied, and the first match sets name and type. If none matches, the entry
					// is still added with only ID and status.
					var Participant = new AppointmentParticipantModel() { ParticipantID = MainModule.TeilnehmerOperations.Active.ID, Status = AppointmentParticipantStatus.Pending };
					if (MainModule.TeilnehmerOperations.Active.IsTeilnehmer)
					{
						Participant.Name = MainModule.TeilnehmerOperations.Active.TeilnehmerData.Name.ToString();
						Participant.Type = AppointmentParticipantTypes.Teilnehmer;
					}
					else if (MainModule.TeilnehmerOperations.Active.IsMitarbeiter)
					{
						Participant.Name = MainModule.TeilnehmerOperations.Active.MitarbeiterData.Name.ToString();
						Participant.Type = AppointmentParticipantTypes.Mitarbeiter;
					}
					else if (MainModule.TeilnehmerOperations.Active.IsFall)
					{
						Participant.Name = MainModule.TeilnehmerOperations.Active.FallData.Name.ToString();
						Participant.Type = AppointmentParticipantTypes.Fälle;
					}
					else if (MainModule.TeilnehmerOperations.Active.IsMitglied)
					{
						Participant.Name = MainModule.TeilnehmerOperations.Active.MitgliedData.Name.ToString();
						Participant.Type = AppointmentParticipantTypes.Mitglieder;
					}
					List.Add(Participant);
				}
			}
			else
			{
				AppointmentParticipantTypes tmp = (AppointmentParticipantTypes)Parameter;
				switch (tmp)
				{
					case AppointmentParticipantTypes.Teilnehmer:
						// Passes the IDs already listed for this type to the dialog.
						var t = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Tn auswählen", GetExceptIDs(tmp), true);
						if (t != null)
						{
							foreach (var entry in t)
							{
								var Participant = new AppointmentParticipantModel() { ParticipantID = entry.ID, Status = AppointmentParticipantStatus.Pending, Type = AppointmentParticipantTypes.Teilnehmer, Name = entry.Name };
								List.Add(Participant);
							}
						}
						break;
					case AppointmentParticipantTypes.Mitarbeiter:
						// This dialog may return one SimpleMitarbeiter or a sequence of them. Both
						// shapes are turned into EntryList.
						object P = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen", GetExceptIDs(tmp));
						if (P != null)
						{
							IEnumerable<MitarbeiterPage.SimpleMitarbeiter> EntryList = null;
							if (P is MitarbeiterPage.SimpleMitarbeiter entry)
							{
								EntryList = new System.Collections.Generic.List<MitarbeiterPage.SimpleMitarbeiter>() { entry };
							}
							else if (P is IEnumerable<MitarbeiterPage.SimpleMitarbeiter> L)
							{
								EntryList = L;
							}
							foreach (var E in EntryList)
							{
								var Participant = new AppointmentParticipantModel() { ParticipantID = E.ID, Status = AppointmentParticipantStatus.Pending, Type = AppointmentParticipantTypes.Mitarbeiter, Name = E.Name.ToString(NameType.NameFormat.NachnameVorname) };
								List.Add(Participant);
							}
						}
						break;
					case AppointmentParticipantTypes.Mitglieder:
						var m = Dialog.ShowSelectDialog<IEnumerable<MitgliederAnschrift>>(typeof(MitgliederPage), "Mitglieder auswählen", GetExceptIDs(tmp));
						if (m != null)
						{
							foreach (var entry in m)
							{
								var Participant = new AppointmentParticipantModel() { ParticipantID = entry.ID, Status = AppointmentParticipantStatus.Pending, Type = AppointmentParticipantTypes.Mitglieder, Name = entry.Nachname + ", " + entry.Vorname };
								List.Add(Participant);
							}
						}
						break;
					case AppointmentParticipantTypes.Fälle:
						var f = Dialog.ShowSelectDialog<IEnumerable<FällePage.SimpleFälle>>(typeof(FällePage), "Fälle auswählen", GetExceptIDs(tmp));
						if (f != null)
						{
							foreach (var entry in f)
							{
								var Participant = new AppointmentParticipantModel() { ParticipantID = entry.ID, Status = AppointmentParticipantStatus.Pending, Type = AppointmentParticipantTypes.Fälle, Name = entry.Fallbezeichnung };
								List.Add(Participant);
							}
						}
						break;
					case AppointmentParticipantTypes.Kontakte:
						// No exclusion IDs go to this dialog. The ID check drops repeats within
						// the returned selection only, not contacts already in Participants.
						var k = Dialog.ShowSelectDialog<IEnumerable<KontaktDataModel>>(typeof(KontaktePage), "Kontakt auswählen", KontaktePage.ModalModus.Kontakt, true);
						if (k != null)
						{
							foreach (var Contact in k)
							{
								if (!List.Any(x => x.ParticipantID == Contact.ID))
								{
									var Participant = new AppointmentParticipantModel() { ParticipantID = Contact.ID, Status = AppointmentParticipantStatus.Pending, Type = AppointmentParticipantTypes.Kontakte, Name = Contact.Anzeigename };
									List.Add(Participant);
								}
							}
						}
						break;
				}
			}
			return List;
		}

		/// <summary>
		/// Collects the ParticipantID of each listed participant of the given type that is not
		/// marked Geloescht and has a nonzero ID.
		/// </summary>
		private int[] GetExceptIDs(AppointmentParticipantTypes Type)
		{
			return this.Participants.Where(d => d.Type == Type && d.TechDaten.Geloescht == false && d.ID != 0).Select(d => d.ParticipantID).ToArray();
		}

		public RelayCommand RemoveParticipantsCommand { get; set; }

		private bool RemoveParticipantsCommandCanExecute(object Parameter)
		{
			// Only the strings "ALL" and "SELECTED" enable removal, and each needs a non-empty
			// source list.
			if (Parameter?.ToString() == "ALL")
			{
				var x = this.Participants;
				return x?.Any() == true;
			}
			else if (Parameter?.ToString() == "SELECTED")
			{
				var x = this.SelectedParticipants;
				return x?.Any() == true;
			}
			return false;
		}

		private void RemoveParticipantsCommandExecuted(object Parameter)
		{
			if (Parameter.ToString() == "ALL")
			{
				this.RemoveParticipants(this.Participants);
			}
			else if (Parameter.ToString() == "SELECTED")
			{
				this.RemoveParticipants(this.SelectedParticipants.OfType<AppointmentParticipantModel>().ToList());
			}
		}

		/// <summary>
		/// Removes entries from the window's list. They are also removed from the source model, but
		/// only when the appointment is not an Occurrence and the model exists and is not new.
		/// </summary>
		private void RemoveParticipants(IEnumerable<AppointmentParticipantModel> Participants)
		{
			AppointmentModel Appointment = base.Appointment.SourceObject as AppointmentModel;
			// Logs the participants' own ID values, not ParticipantID.
			Log.Info($"RemoveParticipants Ids={string.Join(", ", Participants.Select(x => x.ID))}");
			// Iterating over a snapshot is required: for "ALL" the argument is Participants
			// itself, and removing from an ObservableCollection while enumerating it throws.
			foreach (var Participant in Participants.ToArray())
			{
				if ((base.Appointment.Type != AppointmentType.Occurrence) && (Appointment?.IsNewItem == false))
				{
					Appointment?.Participants.Remove(Participant);
				}
				this.Participants.Remove(Participant);
			}
			this.RaisePropertyChanged(() => this.HasParticipants);
			this.RaisePropertyChanged(() => this.HasParticipantsVisibility);
			// Writes the same doubly encoded format as the add command, so the field always
			// mirrors the current list.
			base.CustomFields["ParticipantsSerialized"] = JsonConvert.SerializeObject(this.Participants.Select(p => JsonConvert.SerializeObject(p)));
		}

		public RelayCommand OpenReferenceCommand { get; set; }
	}
}
