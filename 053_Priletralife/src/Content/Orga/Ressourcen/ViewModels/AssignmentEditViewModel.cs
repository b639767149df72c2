/*
 * Edits one resource assignment in a dialog and turns the chosen action into a new state on the
 * wrapped AssignmentViewModel. The constructor copies the source id, picks the content mode for
 * the source picker, starts loading resource data unless it is duplicating, and computes date
 * limits. Changing SourceType or ResourceId re-runs these steps. ActionCommand sends a string
 * parameter to Reserve, Book, CorrectBooking or Cancel. Every path except CorrectBooking validates
 * with CheckUpdateRequirements, sets the state and closes the window. In Einzelvorgang mode the
 * source comes from the active participant in MainModule.TeilnehmerOperations.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.Content.Ressourcen;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.Infrastructure.Framework;
using Priletra.life.Infrastructure.Managers;
using Raldero.Types.Enums;
using Raldero.Enums;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Editors;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels
{
    using ContentModes = Priletra.life.TextboxWithChoosing.ContentModes;
    public class AssignmentEditViewModel : ViewModelBase
    {
        /// <summary>
        /// addFunction is called only by CorrectBooking. UpdateAssociatedDataAsync and
        /// EvaluatePeriodValidationDateTimes are async void, so the constructor returns before they
        /// finish. With isDuplication true, no resource data is loaded here, so the mask, the
        /// editor style and the default source type stay unset until ResourceId is assigned.
        /// </summary>
        public AssignmentEditViewModel(AssignmentViewModel item, Action<AssignmentViewModel, Action> addFunction, ResourceAssignmentEditViewMode viewMode, bool isDuplication)
        {
            Data = item;
            this.AddFunction = addFunction;
            this.ViewMode = viewMode;
            this.ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

            // SourceId is set first so that the SourceId property matches Data. Its change
            // callback writes the same value back to Data.SourceId, and clearValue false below
            // keeps it.
            SourceId = item.SourceId;
            ApplySourceContentMode(clearValue: false);
            if (!isDuplication)
            {
                UpdateAssociatedDataAsync();
            }
            EvaluatePeriodValidationDateTimes();
        }

        private Action<AssignmentViewModel, Action> AddFunction;
        public AssignmentViewModel Data { get; }

        public ResourceAssignmentEditViewMode ViewMode
        {
            get => GetValue<ResourceAssignmentEditViewMode>();
            set => SetValue(value);
        }

        /// <summary>
        /// Builds the link mode choices. The first option always has the Person source type. A
        /// second, participation-dependent option is added only when teilnahme is given and the
        /// person is a Teilnehmer, Fälle, Mitarbeiter or Mitglieder. For a new assignment without a
        /// template, the source id is then filled in.
        /// </summary>
        internal void ApplyLinkModes(PersonenBase person, Teilnahmeverlauf teilnahme = null, Mitgliedschaften mitgliedschaft = null, bool hasTemplate = false)
        {
            Type personType = person.GetType();
            string teilnahmeUbergreifend = null;
            string teilnahmeAbhängig = null;
            // For Teilnehmer and Fälle, the dependent caption names the job display name and the
            // period of the given participation.
            if (personType == typeof(Teilnehmer) || personType == typeof(Fälle))
            {
                teilnahmeUbergreifend = "Teilnahmeübergreifend";
                if (teilnahme != null)
                {
                    teilnahmeAbhängig = $"Teilnahmeabhängig ({teilnahme.Auftrag.Anzeigename} - {teilnahme.Zeitraum})";
                }
            }
            if (personType == typeof(Mitarbeiter))
            {
                teilnahmeUbergreifend = "Über alle Arbeitsverhältnisse hinweg";
                if (teilnahme != null)
                {
                    teilnahmeAbhängig = "Das aktuelle Arbeitsverhältnis";
                }
            }
            if (personType == typeof(Mitglieder))
            {
                teilnahmeUbergreifend = "Über alle Mitgliedschaften hinweg";
                if (teilnahme != null)
                {
                    teilnahmeAbhängig = "Die aktuelle Mitgliedschaft";
                }
            }

            BookingLinkModeModel teilnahmeModel = null;
            // Mitglieder map the dependent option to the Mitgliedschaft source type; every other
            // person type with a dependent caption maps it to Teilnahmeverlauf.
            if (personType != typeof(Mitglieder) && teilnahmeAbhängig != null)
            {
                teilnahmeModel = new BookingLinkModeModel(teilnahmeAbhängig, ResourceAssignmentSourceType.Teilnahmeverlauf);
            }
            else if (teilnahmeAbhängig != null)
            {
                teilnahmeModel = new BookingLinkModeModel(teilnahmeAbhängig, ResourceAssignmentSourceType.Mitgliedschaft);
            }
            if (teilnahmeModel != null)
            {
                LinkModes = new[]
                {
                    new BookingLinkModeModel(teilnahmeUbergreifend, ResourceAssignmentSourceType.Person),
                    teilnahmeModel
                };
            }
            else
            {
                LinkModes = new[]
                {
                    new BookingLinkModeModel(teilnahmeUbergreifend, ResourceAssignmentSourceType.Person)
                };
            }

            // Only new assignments (Id 0) without a template get a source id here, and
            // ApplySourceId does nothing outside Einzelvorgang.
            if (Data.Id == 0 && !hasTemplate)
            {
                ApplySourceId();
            }
        }

        public BookingLinkModeModel[] LinkModes
        {
            get => GetValue<BookingLinkModeModel[]>();
            private set => SetValue(value);
        }

        public DateEditStyleSettingsBase TimespanStyleSettings
        {
            get => GetValue<DateEditStyleSettingsBase>();
            set => SetValue(value);
        }

        public string TimespanMask
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public DateTime? PeriodStartMinValue
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public DateTime? PeriodEndMaxValue
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public ContentModes SourceContentMode
        {
            get => GetValue<ContentModes>();
            set => SetValue(value);
        }

        public int? SourceId
        {
            get => GetValue<int?>();
            // Each change is mirrored to Data.SourceId through OnSourceIdChanged.
            set => SetValue(value, OnSourceIdChanged);
        }

        /// <summary>
        /// A null SourceId clears Data.SourceId to 0.
        /// </summary>
        private void OnSourceIdChanged()
        {
            if (SourceId.HasValue)
            {
                Data.SourceId = SourceId.Value;
            }
            else
            {
                Data.SourceId = 0;
            }
        }

        public ResourceAssignmentSourceType SourceType
        {
            get => Data.SourceType;
            // A type that is not allowed is ignored silently. Otherwise the order matters:
            // Data.SourceId is zeroed, the picker mode follows the new type, Einzelvorgang then
            // sets the matching id, and only with that id can the date limits load the right
            // participation.
            set
            {
                if (!CanChangeSourceType(value))
                {
                    return;
                }
                Data.SourceType = value;
                RaisePropertyChanged(nameof(SourceType));
                ApplySourceContentMode(clearValue: true);
                ApplySourceId();
                EvaluatePeriodValidationDateTimes();
            }
        }

        /// <summary>
        /// Outside Einzelvorgang every type is accepted. In Einzelvorgang, Person is always
        /// allowed, Teilnahmeverlauf only with an active registration, and any other type throws
        /// NotSupportedException instead of returning false.
        /// </summary>
        private bool CanChangeSourceType(ResourceAssignmentSourceType sourceType)
        {
            if (this.ViewMode == ResourceAssignmentEditViewMode.Einzelvorgang)
            {
                switch (sourceType)
                {
                    case ResourceAssignmentSourceType.Person:
                        return true;
                    case ResourceAssignmentSourceType.Teilnahmeverlauf:
                        return MainModule.TeilnehmerOperations.HasActiveRegistration;
                    default:
                        throw new NotSupportedException($"Der Bezug '{sourceType}' wird nicht unterstützt.");
                }
            }
            return true;
        }

        /// <summary>
        /// Acts only in Einzelvorgang. Person takes the active participant's ID, and
        /// Teilnahmeverlauf takes the ID of the active registration. A missing registration throws
        /// ValidationException and aborts the operation.
        /// </summary>
        private void ApplySourceId()
        {
            if (this.ViewMode == ResourceAssignmentEditViewMode.Einzelvorgang)
            {
                switch (SourceType)
                {
                    case ResourceAssignmentSourceType.Person:
                        SourceId = MainModule.TeilnehmerOperations.Active.ID;
                        return;
                    case ResourceAssignmentSourceType.Teilnahmeverlauf:
                        if (!MainModule.TeilnehmerOperations.HasActiveRegistration)
                        {
                            throw new ValidationException("Der Tn hat keine aktive Teilnahme, der Vorgang wird abgebrochen.");
                        }
                        SourceId = MainModule.TeilnehmerOperations.GetActiveRegistration().ID;
                        return;
                    default:
                        throw new NotSupportedException($"Der Bezug '{SourceType}' wird nicht unterstützt.");
                }
            }
        }

        /// <summary>
        /// Only Einzelvorgang is handled; in other modes the existing limits are left as they are.
        /// For Teilnahmeverlauf, the participation with ID SourceId is read without tracking, and
        /// SingleAsync throws if no row matches.
        /// </summary>
        private async void EvaluatePeriodValidationDateTimes()
        {
            if (this.ViewMode == ResourceAssignmentEditViewMode.Einzelvorgang)
            {
                if (SourceType == ResourceAssignmentSourceType.Teilnahmeverlauf)
                {
                    await using var db = ConnectionManager.NewDataContext(nameof(EvaluatePeriodValidationDateTimes));
                    var teilnahme = await db.Teilnahmeverlauf.AsNoTracking().SingleAsync(x => x.ID == SourceId);

                    PeriodStartMinValue = teilnahme.Zeitraum.Von?.Date;
                    // The end limit is the last second of the Bis day: a Bis at 14:30 gives
                    // 23:59:59 on that day, so the whole final day can be chosen. A null Von or
                    // Bis leaves that side unlimited.
                    PeriodEndMaxValue = teilnahme.Zeitraum.Bis?.Date.AddDays(1).AddSeconds(-1);
                }
                else
                {
                    PeriodStartMinValue = null;
                    PeriodEndMaxValue = null;
                }
            }
        }

        public int ResourceId
        {
            get => Data.ResourceId;
            // Assigning a resource starts a reload of its data without awaiting it.
            set
            {
                Data.ResourceId = value;
                UpdateAssociatedDataAsync();
            }
        }

        /// <summary>
        /// Returns early when there is neither a resource nor a resource id. Associated data is
        /// fetched only if Data.Resource is still null.
        /// </summary>
        private async void UpdateAssociatedDataAsync()
        {
            if (Data.Resource == null && this.ResourceId == 0)
            {
                return;
            }

            if (Data.Resource == null)
            {
                await Data.UpdateAssociatedDataAsync();
            }

            if (Data.Id == 0)
            {
                // New assignments switch to the resource type's default source type unless the
                // current type is Massnahme. This goes through the SourceType setter, so in
                // Einzelvorgang the switch can be ignored or can throw.
                if (SourceType != ResourceAssignmentSourceType.Massnahme && SourceType != Data.Resource.Type.DefaultSourceType)
                {
                    SourceType = Data.Resource.Type.DefaultSourceType;
                }
            }


            // Only DateAndTime replaces the editor style with a time-picker style. For Date, the
            // previous style is kept.
            if (Data.Resource.Type.TimeUnit == ResourceTimeUnit.DateAndTime)
            {
                TimespanStyleSettings = new DateEditNavigatorWithTimePickerStyleSettings();
            }
            // "g" is the general short date and time pattern and "d" the short date pattern; any
            // other time unit throws.
            TimespanMask = Data.Resource.Type.TimeUnit switch
            {
                ResourceTimeUnit.DateAndTime => "g",
                ResourceTimeUnit.Date => "d",
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        public RelayCommand<string> ActionCommand { get; }

        private void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "RESERVE":
                    Reserve();
                    break;
                case "BOOK":
                    Book();
                    break;
                case "CORRECTBOOK":
                    CorrectBooking();
                    break;
                case "CANCEL":
                    Cancel();
                    break;
                default:
                    // The can-execute check disables unknown parameters, so this branch is reached
                    // only by calling the method directly.
                    throw new NotImplementedException($"Parameter {parameter} is not implemented!");
            }
        }

        /// <summary>
        /// Disabled for an empty parameter or a read-only server state. Reserve is allowed from
        /// NotSet or Canceled, and Book from NotSet, Reserved or Canceled. Correct booking needs
        /// the combined state Booked, and Cancel needs Booked or Reserved.
        /// </summary>
        private bool ActionCommandCanExecute(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
                return false;

            if (Data.IsServerStateReadOnly)
                return false;

            return parameter switch
            {
                "RESERVE" => Data.State is ResourceAssignmentState.NotSet or ResourceAssignmentState.Canceled,
                "BOOK" => Data.State is ResourceAssignmentState.NotSet or ResourceAssignmentState.Reserved or ResourceAssignmentState.Canceled,
                "CORRECTBOOK" => Data.CombinedState == ResourceCombinedState.Booked,
                "CANCEL" => Data.State is ResourceAssignmentState.Booked or ResourceAssignmentState.Reserved,
                _ => false
            };
        }

        /// <summary>
        /// clearValue zeroes only Data.SourceId; the SourceId property keeps its old value.
        /// Teilnahmeverlauf maps to the picker mode that includes employees, and an unmapped type
        /// throws.
        /// </summary>
        private void ApplySourceContentMode(bool clearValue = false)
        {
            if (clearValue)
            {
                Data.SourceId = 0;
            }

            SourceContentMode = Data.SourceType switch
            {
                ResourceAssignmentSourceType.Person => ContentModes.Person,
                ResourceAssignmentSourceType.Kontakt => ContentModes.Kontakt,
                ResourceAssignmentSourceType.Massnahme => ContentModes.Massnahme,
                ResourceAssignmentSourceType.Mitgliedschaft => ContentModes.Mitgliedschaft,
                ResourceAssignmentSourceType.Teilnahmeverlauf => ContentModes.TeilnahmeverlaufInklMitarbeiter,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        private void Reserve()
        {
            SetResult(ResourceAssignmentState.Reserved);
        }

        private void Book()
        {
            SetResult(ResourceAssignmentState.Booked);
        }

        private void CorrectBooking()
        {
            // Passes Data and the Cancel method to the constructor's add function. This method
            // neither validates nor closes the dialog; this assignment is canceled only if the
            // callee invokes the passed action.
            AddFunction(Data, Cancel);
        }

        private void Cancel()
        {
            SetResult(ResourceAssignmentState.Canceled);
        }

        /// <summary>
        /// The checks run in order, and the first failure shows a message box and returns false.
        /// They cover the save right on the overview page, a missing source (checked only outside
        /// Einzelvorgang and Mehrfachvorgang), a missing resource, an incomplete timespan, and an
        /// end before the start.
        /// </summary>
        private bool CheckUpdateRequirements()
        {
            var assignmentViewModel = Data;
            if (!MainModule.RightManager().AllowSavePage(typeof(ResourceAssignmentOverviewPage), null))
            {
                Msg.Show("Vakanzkalender", "Fehlenden Berechtigung", "Für die Bearbeitung im Vakanzkalender fehlen Ihnen die passenden Berechtigungen.<br/>Wenden Sie sich ggfs. an Ihrem Administrator.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                return false;
            }
            if (this.ViewMode != ResourceAssignmentEditViewMode.Einzelvorgang &&
              this.ViewMode != ResourceAssignmentEditViewMode.Mehrfachvorgang &&
              assignmentViewModel.SourceId == 0)
            {
                Msg.Show("Vakanzkalender", "Fehlender Bezug", "Es wurde kein Bezug für die Buchung angegeben.<br/><br/>Geben Sie einen Bezug für die Buchung an.<br/><br/>Korrigieren Sie die Angaben oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                return false;
            }
            if (assignmentViewModel.ResourceId == 0)
            {
                Msg.Show("Vakanzkalender", "Fehlende Angabe", "Es wurde keine Ressource für die Buchung angegeben.<br/><br/>Geben Sie eine Ressource für die Buchung an.<br/><br/>Korrigieren Sie die Angaben oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                return false;
            }
            if (assignmentViewModel.Timespan.IsInfinityTimespan)
            {
                Msg.Show("Vakanzkalender", "Zeitraum unvollständig", "Der angegebene Zeitraum ist nicht vollständig angegeben.<br/><br/>Geben Sie das Beginn-Datum und das End-Datum des Zeitraums an.<br/><br/>Korrigieren Sie die Angaben oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                return false;
            }
            if (!assignmentViewModel.Timespan.IsValidTimespan)
            {
                Msg.Show("Vakanzkalender", "Zeitraum fehlerhaft", "Stellen Sie sicher, dass das End-Datum nicht vor dem Beginn-Datum liegt.<br/><br/>Korrigieren Sie die Angaben oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                return false;
            }
            return true;
        }

        private void SetResult(ResourceAssignmentState result)
        {
            // The state changes only after every check passes. On failure the dialog stays open
            // with the data unchanged.
            if (CheckUpdateRequirements())
            {
                Data.SetNewState(result);
                CloseDialog();
            }
        }

        /// <summary>
        /// The cast to the concrete CurrentWindowService exposes ActualWindow. Setting DialogResult
        /// to true closes a modally shown WPF window and reports success to the caller.
        /// </summary>
        private void CloseDialog()
        {
            ((CurrentWindowService)this.GetService<ICurrentWindowService>()).ActualWindow.DialogResult = true;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
