/*
 * Wraps one AVGS billing profile as an entry in the parent's BillingProfiles list. Most properties
 * read and write straight through to the Profile object, so edits change that profile instance
 * directly. ActionCommand takes "Edit", "Add" or "Delete". Edit and Delete are disabled for the
 * default profile. Add inserts a new empty profile right after this entry and opens it for
 * editing. Delete removes this entry after the user confirms.
 */
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class AvgsBillingProfileViewModel : ViewModelBase, ISupportsProductSelection
    {
        private readonly AvgsSettingsViewModel ParentSettings;

        /// <summary>
        /// The wrapped profile. The property setters below write into it directly.
        /// </summary>
        internal readonly AuftraegeEnhancedProperties.AvgsBillingProfile Profile;
        /// <summary>
        /// Set only by the four-argument constructor. Profiles created with StartAddProfile have no
        /// order.
        /// </summary>
        internal readonly Auftraege Project;

        /// <summary>
        /// Both other constructors chain here to get ActionCommand. Used alone, it leaves Profile
        /// and ParentSettings null.
        /// </summary>
        public AvgsBillingProfileViewModel()
        {
            ActionCommand = new RelayCommand<string>("AghBillingProfileViewModel.ActionCommand", ActionCommandExecuted, ActionCommandCanExecute);
        }

        public AvgsBillingProfileViewModel(AvgsSettingsViewModel ParentSettings, AuftraegeEnhancedProperties.AvgsBillingProfile Profile) : this()
        {
            this.ParentSettings = ParentSettings;
            this.Profile = Profile;
        }

        /// <summary>
        /// The profile of an order; without a stored profile a default profile named DefaultName.
        /// </summary>
        public AvgsBillingProfileViewModel(AvgsSettingsViewModel ParentSettings, Auftraege Project, AuftraegeEnhancedProperties.AvgsBillingProfile Profile, string DefaultName)
            : this(ParentSettings, Profile ?? new AuftraegeEnhancedProperties.AvgsBillingProfile { Name = DefaultName, IsDefaultProfile = true })
        {
            this.Project = Project;
        }

        #region --- Commands ---

        public RelayCommand<string?> ActionCommand
        {
            get { return GetValue<RelayCommand<string?>>(nameof(ActionCommand)); }
            set { SetValue<RelayCommand<string?>>(value, nameof(ActionCommand)); }
        }

        private bool ActionCommandCanExecute(string? Arg)
        {
            // The default profile can be neither edited nor deleted. "Add" and any other argument
            // are enabled here, but ActionCommandExecuted throws for arguments it does not know.
            if (Arg == "Edit" || Arg == "Delete")
            {
                return IsDefaultProfile == false;
            }

            return true;
        }

        private void ActionCommandExecuted(string? Arg)
        {
            switch (Arg)
            {
                case "Edit":
                    ToggleEditProfile();
                    break;

                case "Add":
                    StartAddProfile();
                    break;

                case "Delete":
                    StartDeleteProfile();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(Arg));
            }
        }

        private void StartDeleteProfile()
        {
            // Removes the entry only when the user answers Yes. The preselected answer is No.
            if (Msg.Show($"Auftragsmanager", "Abrechnungsprofil löschen", $"Sind Sie sicher, dass Sie das Abrechnungsprofile \"{Name}\" ({FieldName}) löschen möchten?<br/><br/>Sofern das Profil bspw. in Platzhaltern für Abrechnungen verwendet wird, werden diese Formeln ungültig.<br/><br/>Diese Änderung kann nicht rückgängig gemacht werden.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                ParentSettings.BillingProfiles.Remove(this);
            }
        }

        private void StartAddProfile()
        {
            var NewProfile = new AvgsBillingProfileViewModel(ParentSettings, new AuftraegeEnhancedProperties.AvgsBillingProfile());

            // The new entry goes directly after this one. For example, with [A, B, C], Add on B
            // inserts at index 1 + 1 = 2, giving [A, B, New, C].
            if (ParentSettings.BillingProfiles.Last() == this)
            {
                ParentSettings.BillingProfiles.Add(NewProfile);
            }
            else
            {
                ParentSettings.BillingProfiles.Insert(ParentSettings.BillingProfiles.IndexOf(this) + 1, NewProfile);
            }

            // Opens the new entry in edit mode at once.
            NewProfile.ToggleEditProfile();
        }

        private void ToggleEditProfile()
        {
            IsEditingProfile = !IsEditingProfile;
        }

        #endregion

        public AvgsSettingsViewModel Parent { get { return ParentSettings; } }

        public bool IsEditingProfile
        {
            get { return GetValue<bool>(nameof(IsEditingProfile)); }
            set { SetValue<bool>(value, nameof(IsEditingProfile)); }
        }

        /// <summary>
        /// For example, Name null and FieldName "X" give "Weiteres Abrechnungsprofil (X)", while
        /// Name "A" and FieldName null give "A".
        /// </summary>
        public string Caption => $"{Name ?? "Weiteres Abrechnungsprofil"}{(FieldName == null ? "" : $" ({FieldName})")}";

        public string? Name
        {
            get { return Profile.Name; }
            // Caption is derived from Name and FieldName, so both setters also raise a change for
            // it.
            set { Profile.Name = value; RaisePropertiesChanged(nameof(Name), nameof(Caption)); }
        }

        public string? FieldName
        {
            get { return Profile.FieldName; }
            set { Profile.FieldName = value; RaisePropertiesChanged(nameof(FieldName), nameof(Caption)); }
        }

        public bool IsDefaultProfile
        {
            get { return Profile.IsDefaultProfile; }
            set { Profile.IsDefaultProfile = value; Changed(nameof(IsDefaultProfile)); }
        }

        public int? InvoiceTemplateId
        {
            get { return Profile.InvoiceTemplateId; }
            // These three setters raise no change notification.
            set { Profile.InvoiceTemplateId = value; }
        }

        public bool ProcessAsBatchInvoice
        {
            get { return Profile.ProcessAsBatchInvoice; }
            set { Profile.ProcessAsBatchInvoice = value; }
        }

        public bool GroupEntries
        {
            get { return Profile.GroupEntries; }
            set { Profile.GroupEntries = value; }
        }

        /// <summary>
        /// Exposed as a list of boxed values, and a stored null is shown as an empty list. The
        /// setter keeps only the int elements, so [3, "x", 7] is stored as [3, 7], and a null list
        /// is stored as null.
        /// </summary>
        public List<object?>? DebitorIds
        {
            get
            {
                if (Profile.DebitorIds == null)
                {
                    return [];
                }

                return Profile.DebitorIds.Select(x => (object?)x).ToList();
            }

            set
            {
                Profile.DebitorIds = value?.OfType<int>().ToArray();
            }
        }

        public string? Note
        {
            get { return Profile.Note; }
            // Raises a change only for HasNote, which is derived from Note.
            set { Profile.Note = value; RaisePropertyChanged(nameof(HasNote)); }
        }

        public bool HasNote => string.IsNullOrWhiteSpace(Note) == false;

        /// <summary>
        /// Null for a profile made without its order (Project).
        /// </summary>
        public DateTime? PredefinedReferenceDate => Project?.Zeitraum?.Von ?? Project?.Zeitraum?.Bis ?? Project?.Auftragsdatum;

        protected override bool ChangeTrackingEnabled => false;
    }
}
