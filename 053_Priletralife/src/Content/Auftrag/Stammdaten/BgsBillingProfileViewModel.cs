/*
 * Wraps one stored billing profile of an order for editing and lets its row add, delete or edit
 * profiles within the parent settings' BillingProfiles collection. Most properties read and write
 * straight through to Profile, so edits land in the wrapped profile object itself. ActionCommand
 * dispatches on the strings "Edit", "Add" and "Delete", and the default profile cannot be edited
 * or deleted. Name and FieldName also notify Caption, which is built from both.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.Stammdaten;

/// <summary>
/// Represents a ligthweight abstraction layer for the AuftraegeEnhancedProperties.BgsBillingProfile class
/// </summary>
public class BgsBillingProfileViewModel : ViewModelBase, ISupportsProductSelection
{
    private readonly BgsSettingsViewModel ParentSettings;
    /// <summary>
    /// Every property setter writes into this object.
    /// </summary>
    internal readonly AuftraegeEnhancedProperties.BgsBillingProfile Profile;
    /// <summary>
    /// Only the four-argument constructor sets this. Otherwise it stays null, and
    /// PredefinedReferenceDate yields null.
    /// </summary>
    internal readonly Auftraege Project = default!;

    #region Command Handling
    /// <summary>
    /// Only creates the command, leaving ParentSettings and Profile null.
    /// </summary>
    public BgsBillingProfileViewModel()
        : base()
    {
        ActionCommand = new("AghBillingProfileViewModel.ActionCommand", ActionCommandExecuted, ActionCommandCanExecute);
    }

    public BgsBillingProfileViewModel(BgsSettingsViewModel ParentSettings, AuftraegeEnhancedProperties.BgsBillingProfile Profile)
        : this()
    {
        this.ParentSettings = ParentSettings;
        this.Profile = Profile;
    }

    /// <summary>
    /// The profile of an order; without a stored profile a default profile named DefaultName.
    /// </summary>
    public BgsBillingProfileViewModel(BgsSettingsViewModel ParentSettings, Auftraege Project, AuftraegeEnhancedProperties.BgsBillingProfile Profile, string DefaultName)
        : this(ParentSettings, Profile ?? new AuftraegeEnhancedProperties.BgsBillingProfile { Name = DefaultName, IsDefaultProfile = true })
    {
        this.Project = Project;
    }

    public RelayCommand<string> ActionCommand
    {
        get => base.GetValue<RelayCommand<string>>()!;
        set => base.SetValue(value);
    }

    /// <summary>
    /// Any other argument is allowed here but then throws NotImplementedException when executed.
    /// </summary>
    private bool ActionCommandCanExecute(string Arg)
    {
        if (Arg == "Edit" || Arg == "Delete")
            return !this.IsDefaultProfile;

        return true;
    }
    private void ActionCommandExecuted(string Arg)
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
                throw new NotImplementedException();
        }
    }

    public BgsSettingsViewModel Parent
    {
        get => this.ParentSettings;
    }

    private void StartDeleteProfile()
    {
        // The dialog preselects No, and only Yes removes this row from the parent's collection.
        var Result = Msg.Show("Auftragsmanager", "Abrechnungsprofil löschen",
            $"Sind Sie sicher, dass Sie das Abrechnungsprofile \"{this.Name}\" ({this.FieldName}) löschen möchten?" +
            $"<br/><br/>Sofern das Profil bspw. in Platzhaltern für Abrechnungen verwendet wird, werden diese Formeln ungültig." +
            $"<br/><br/>Diese Änderung kann nicht rückgängig gemacht werden.",
            MsgButtons.YesNo,
            MsgIcons.Question,
            MsgResult.No);

        if (Result == MsgResult.Yes)
            this.ParentSettings.BillingProfiles.Remove(this);
    }

    private void StartAddProfile()
    {
        var NewProfile = new BgsBillingProfileViewModel(this.ParentSettings, new AuftraegeEnhancedProperties.BgsBillingProfile());

        // The new row goes directly after this one. For example, with rows [A, B, C], Add on B
        // inserts at index 1 + 1 = 2, giving [A, B, New, C].
        if (ParentSettings.BillingProfiles.Last() == this)
            ParentSettings.BillingProfiles.Add(NewProfile);
        else ParentSettings.BillingProfiles.Insert(ParentSettings.BillingProfiles.IndexOf(this) + 1, NewProfile);

        // The new row opens in edit mode straight away.
        NewProfile.ToggleEditProfile();
    }
    #endregion

    #region Event Handling
    public bool IsEditingProfile
    {
        get => base.GetValue<bool>();
        set => base.SetValue(value);
    }

    private void ToggleEditProfile() => this.IsEditingProfile = !this.IsEditingProfile;
    #endregion

    #region Properties
    public string Caption
    {
        // With Name null and FieldName "X" this yields "Weiteres Abrechnungsprofil (X)". With Name
        // "Kurs" and FieldName null it yields "Kurs".
        get => (this.Name ?? "Weiteres Abrechnungsprofil") + (this.FieldName == null ? "" : " (" + this.FieldName + ")");
    }

    public string Name
    {
        get => Profile.Name!;
        set { Profile.Name = value; RaisePropertiesChanged(nameof(Name), nameof(Caption)); }
    }

    public string FieldName
    {
        get => Profile.FieldName!;
        set { Profile.FieldName = value; RaisePropertiesChanged(nameof(FieldName), nameof(Caption)); }
    }

    public bool IsDefaultProfile
    {
        get => Profile.IsDefaultProfile;
        set { Profile.IsDefaultProfile = value; Changed(nameof(IsDefaultProfile)); }
    }

    public int? InvoiceTemplateId
    {
        get => Profile.InvoiceTemplateId;
        // This setter and the next two raise no change notification.
        set => Profile.InvoiceTemplateId = value;
    }

    public bool ProcessAsBatchInvoice
    {
        get => Profile.ProcessAsBatchInvoice;
        set => Profile.ProcessAsBatchInvoice = value;
    }

    public bool GroupEntries
    {
        get => Profile.GroupEntries;
        set => Profile.GroupEntries = value;
    }

    public List<object> DebitorIds
    {
        // The getter returns a new boxed list on each read, and an empty list when no IDs are
        // stored. The setter keeps only int items, so [3, "a", 5] is stored as [3, 5].
        get => Profile.DebitorIds?.Select(x => (object)x).ToList() ?? new();
        set => Profile.DebitorIds = value.OfType<int>().ToArray();
    }
    
    public string? Note
    {
        get => Profile.Note;
        // Raises a change only for HasNote, which is derived from Note.
        set { Profile.Note = value; RaisePropertyChanged(nameof(HasNote)); }
    }

    public bool HasNote
    {
        get => !string.IsNullOrWhiteSpace(Note);
    }

    /// <summary>
    /// Falls back from the period start to the period end and then to the order date, and yields
    /// null when no Project is set.
    /// </summary>
    public DateTime? PredefinedReferenceDate => Project?.Zeitraum?.Von ?? Project?.Zeitraum?.Bis ?? Project?.Auftragsdatum;

    protected override bool ChangeTrackingEnabled => false;
    #endregion
}
