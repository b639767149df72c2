/*
 * Presents one AghBillingProfile entity for editing inside the BillingProfiles list of an
 * AghSettingsViewModel, passing most properties straight through to the entity. A single
 * string-parameter command dispatches Edit, Add and Delete: Add inserts a fresh profile right
 * after this one and opens it for editing, Delete removes this view model from the parent list
 * after a Yes answer, and Edit and Delete are blocked for the default profile. Setting DataSource
 * is checked against the parent list before it reaches the entity. The parameterless constructor
 * only creates the command and leaves ParentSettings and Profile null, so most members need one of
 * the other constructors.
 */
using System;
using System.Linq;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.ConditionalFormatting;
using Raldero.Components;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Lists;
using Raldero.Components.UI;
using Raldero.Components.UI.Flyouts;
using Priletra.life.Content.Standort;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedListClasses;
using Raldero.Infrastructure;
using Raldero.Infrastructure.MvvmFramework.ViewModel.Base;
using Priletra.life.data;
using System.Collections.Generic;
using DevExpress.Xpf.Grid.Native;
using DevExpress.Xpf.Grid;
using static Priletra.life.data.EnhancedProperties.AuftraegeEnhancedProperties;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class AghBillingProfileViewModel : Raldero.Components.UI.ViewModelBase, ISupportsProductSelection
    {
        /// <summary>
        /// Owning settings view model; its BillingProfiles list is changed by Add and Delete and
        /// scanned by the DataSource check, so those paths need it set.
        /// </summary>
        private readonly AghSettingsViewModel ParentSettings;
        /// <summary>
        /// Entity behind every pass-through property; null only when the parameterless constructor
        /// was used.
        /// </summary>
        internal readonly AghBillingProfile Profile;
        /// <summary>
        /// Order this profile belongs to; set only by the four-argument constructor and read by
        /// PredefinedReferenceDate, which tolerates null.
        /// </summary>
        internal readonly Auftraege Project;

        /// <summary>
        /// The other constructors chain here, so every instance gets its ActionCommand.
        /// </summary>
        public AghBillingProfileViewModel()
        {
            ActionCommand = new RelayCommand<string>(nameof(AghBillingProfileViewModel) + "." + nameof(ActionCommand), ActionCommandExecuted, ActionCommandCanExecute);
        }

        public AghBillingProfileViewModel(AghSettingsViewModel ParentSettings, AghBillingProfile Profile) : this()
        {
            this.ParentSettings = ParentSettings;
            this.Profile = Profile;
        }

        /// <summary>
        /// The profile of an order; without a stored profile a default profile named DefaultName.
        /// </summary>
        public AghBillingProfileViewModel(AghSettingsViewModel ParentSettings, Auftraege Project, AghBillingProfile Profile, string DefaultName)
            : this(ParentSettings, Profile ?? new AghBillingProfile { Name = DefaultName, IsDefaultProfile = true })
        {
            // Assigned after the chained constructors have run, so Project is null during them;
            // they do not read it.
            this.Project = Project;
        }

        /// <summary>
        /// Bound with a string parameter that selects the action in ActionCommandExecuted.
        /// </summary>
        public RelayCommand<string> ActionCommand { get => GetValue<RelayCommand<string>>(); set => SetValue(value); }

        private bool ActionCommandCanExecute(string Arg)
        {
            // Only Edit and Delete are blocked, and only for the default profile; Add and any
            // other argument stay enabled.
            if ((Arg == "Edit" || Arg == "Delete") && IsDefaultProfile) return false;

            return true;
        }

        private void ActionCommandExecuted(string Arg)
        {
            // Arguments other than Edit, Add and Delete throw NotImplementedException.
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
                    throw new NotImplementedException();
            }
        }

        private void StartDeleteProfile()
        {
            var result = Msg.Show("Auftragsmanager", "Abrechnungsprofil löschen", $"Sind Sie sicher, dass Sie das Abrechnungsprofile \"{Name}\" ({FieldName}) löschen möchten?<br/><br/>Sofern das Profil bspw. in Platzhaltern für Abrechnungen verwendet wird, werden diese Formeln ungültig.<br/><br/>Diese Änderung kann nicht rückgängig gemacht werden.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, null);

            // Only a Yes answer removes this view model from the parent list; any other result
            // leaves the list unchanged.
            if (result == MsgResult.Yes)
            {
                ParentSettings.BillingProfiles.Remove(this);
            }
        }

        private void StartAddProfile()
        {
            // The new profile gets a blank entity and no Project, so its PredefinedReferenceDate
            // is always null.
            var newProfile = new AghBillingProfileViewModel(ParentSettings, new AghBillingProfile());

            // Puts the new profile directly after this one: appended when this is the last entry,
            // otherwise inserted at index + 1; e.g. with this at index 1 of three profiles it
            // lands at index 2 and the former index 2 moves to 3.
            if (ParentSettings.BillingProfiles.Last() == this)
            {
                ParentSettings.BillingProfiles.Add(newProfile);
            }
            else
            {
                ParentSettings.BillingProfiles.Insert(ParentSettings.BillingProfiles.IndexOf(this) + 1, newProfile);
            }

            // Toggles the new profile's edit flag, which puts it into edit mode as long as the
            // flag starts out false.
            newProfile.ToggleEditProfile();
        }

        private void ToggleEditProfile()
        {
            // Flips rather than sets, so the Edit action opens and closes the editor alternately.
            IsEditingProfile = !IsEditingProfile;
        }

        public bool IsEditingProfile { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// Uses a generic label when Name is null and appends FieldName in parentheses when it is
        /// set; e.g. Name "A" and FieldName "B" give "A (B)", and both null give the generic label
        /// alone.
        /// </summary>
        public string Caption => (Name ?? "Weiteres Abrechnungsprofil") + (FieldName == null ? "" : " (" + FieldName + ")");

        /// <summary>
        /// Caption is computed from Name, so its change is announced together with Name's.
        /// </summary>
        public string Name { get => Profile.Name; set { Profile.Name = value; RaisePropertiesChanged(nameof(Name), nameof(Caption)); } }

        public string FieldName { get => Profile.FieldName; set { Profile.FieldName = value; RaisePropertiesChanged(nameof(FieldName), nameof(Caption)); } }

        /// <summary>
        /// This flag also decides whether Edit and Delete are allowed in ActionCommandCanExecute.
        /// </summary>
        public bool IsDefaultProfile { get => Profile.IsDefaultProfile; set { Profile.IsDefaultProfile = value; Changed(); } }

        /// <summary>
        /// These pass-through setters only write the entity and raise no change notification of
        /// their own.
        /// </summary>
        public int? ProduktMaeId
        {
            get => Profile.ProduktMaeId;
            set => Profile.ProduktMaeId = value;
        }

        public bool PreferTnDataMaE
        {
            get => Profile.PreferTnDataMaE;
            set => Profile.PreferTnDataMaE = value;
        }

        public int? ProduktMkpId
        {
            get => Profile.ProduktMkpId;
            set => Profile.ProduktMkpId = value;
        }

        public int? ProduktFahrkostenId
        {
            get => Profile.ProduktFahrkostenId;
            set => Profile.ProduktFahrkostenId = value;
        }

        public int? ProduktVzId
        {
            get => Profile.ProduktVzId;
            set => Profile.ProduktVzId = value;
        }

        public int? SummaryInvoiceTemplateId
        {
            get => Profile.SummaryInvoiceTemplateId;
            set => Profile.SummaryInvoiceTemplateId = value;
        }

        public int? SingleInvoiceTemplateId
        {
            get => Profile.SingleInvoiceTemplateId;
            set => Profile.SingleInvoiceTemplateId = value;
        }

        public string Note
        {
            get => Profile.Note;
            set
            {
                Profile.Note = value;
                // HasNote is derived from Note, so its change is announced here; no notification
                // is raised for Note itself.
                RaisePropertyChanged(nameof(HasNote));
            }
        }

        /// <summary>
        /// A note of only whitespace counts as no note.
        /// </summary>
        public bool HasNote => !string.IsNullOrWhiteSpace(Note);

        public AghBillingPositionSources? DataSource
        {
            get => Profile.DataSource;
            set
            {
                // An equal value returns before validation, so choosing the current source again
                // shows no message.
                if (Profile.DataSource == value) return;

                // Changed() runs whether or not the value is accepted; after a rejection the
                // entity still holds the old source, which the warning announces as the reset
                // value.
                if (CanChangeDataSource(value))
                {
                    Profile.DataSource = value;
                }

                Changed();
            }
        }

        /// <summary>
        /// Enforces two rules and shows a warning before returning false: CreateMissing may not be
        /// combined with other flags, and CreateMissing alone may not be chosen if another profile
        /// in the parent list already has it.
        /// </summary>
        private bool CanChangeDataSource(AghBillingPositionSources? NewValue)
        {
            // HasFlag plus the inequality catches combinations: CreateMissing together with
            // another flag contains the flag but does not equal it, while null or values without
            // the flag pass this test.
            if (NewValue != null && NewValue.Value.HasFlag(AghBillingPositionSources.CreateMissing) && NewValue != AghBillingPositionSources.CreateMissing)
            {
                Msg.Show("Auftragsmanager", "Unzulässige Kombination", "Die Kombination der Quelle \"" + EnumHelper<AghBillingPositionSources>.GetDisplayName(AghBillingPositionSources.CreateMissing) + "\" mit einer anderen ist nicht zulässig.<br/><br/>Der Wert wird zurückgesetzt.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
                return false;
            }
            else if (NewValue == AghBillingPositionSources.CreateMissing && ParentSettings.BillingProfiles.Any(x => x.DataSource == AghBillingPositionSources.CreateMissing))
            {
                // The Any scan also covers this profile, but its own DataSource cannot already be
                // CreateMissing here because the setter returns early on equal values.
                Msg.Show("Auftragsmanager", "Unzulässige Datenquelle", "Die Quelle \"" + EnumHelper<AghBillingPositionSources>.GetDisplayName(AghBillingPositionSources.CreateMissing) + "\" wurde bereits in einem anderen Abrechnungsprofil verwendet. Sie darf nur in einem Profil ausgewählt werden.<br/><br/>Der Wert wird zurückgesetzt.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None, null);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Takes the order's period start, else its period end, else the order date; null when
        /// there is no Project, e.g. for profiles created by Add.
        /// </summary>
        public DateTime? PredefinedReferenceDate => Project?.Zeitraum?.Von ?? Project?.Zeitraum?.Bis ?? Project?.Auftragsdatum;

        protected override bool ChangeTrackingEnabled => false;

    }
}
