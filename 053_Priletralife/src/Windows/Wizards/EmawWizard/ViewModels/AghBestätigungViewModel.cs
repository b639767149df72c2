/*
 * Holds the fields for a confirmation step: the dialog title, the confirmation text, two checkbox
 * states and the signer's surname and first name. When it is built, the signer's names are
 * pre-filled from the logged-in user. The acknowledgement part is shown or hidden according to a
 * constructor flag.
 */
using System.Windows;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.life.Identity;

namespace Priletra.life.Windows.Wizards.EmawWizard.ViewModels;

public class AghBestätigungViewModel : ViewModelBase
{
    /// <summary>
    /// KenntnisnahmeVisibility is set once from hatKenntnisnahme; changing it afterwards has to go
    /// through the property.
    /// </summary>
    public AghBestätigungViewModel(string dialogTitle, bool hatKenntnisnahme)
    {
        DialogTitle = dialogTitle;
        KenntnisnahmeVisibility = hatKenntnisnahme.ToVisibility();
        InitSignatureUser();
    }

    private void InitSignatureUser()
    {
        // IdentityManager.User must be set before construction, because its names are read here
        // without a null check.
        var user = IdentityManager.User;
        SignaturName = user.Lastname;
        SignaturVorname = user.Firstname;
    }

    public string DialogTitle
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    
    public string Bestätigungstext
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    
    /// <summary>
    /// Der aktuelle Status der Kenntnisnahme.
    /// </summary>
    public bool IstZurKenntnisGenommen
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public Visibility KenntnisnahmeVisibility
    {
        get => GetValue<Visibility>();
        set => SetValue(value);
    }

    /// <summary>
    /// Der aktuelle Status. Gibt an, ob die Daten korrekt sind
    /// </summary>
    public bool IstRichtig
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    
    public string SignaturName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    public string SignaturVorname
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Change tracking is turned off for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
