/*
 * Backs the dialog for one address-book filter: the dialog edits a KontaktefilterViewModel, states
 * a kind read-only flag and the colours already in use, and shows access text that depends on
 * whether the user is a global admin. Switching IsGlobalConfig writes the filter's client: null
 * for all clients, otherwise the current client.
 */
using DevExpress.Mvvm.DataAnnotations;
using Priletra.life.Identity;

namespace Priletra.life.Options;

public class AddressBookConfigEditViewModel : Raldero.Components.UI.ViewModelBase
{
    public AddressBookConfigEditViewModel(KontaktefilterViewModel editData, AddressBookConfigsViewModel parent, bool isKindReadOnly, System.Windows.Media.Color[] usedColors)
    {
        // Data must be set before IsGlobalConfig, because the change callback of IsGlobalConfig
        // writes to Data.MandantId.
        Data = editData;
        IsGlobalConfig = Data.IsGlobal;
        Parent = parent;
        IsKindReadOnly = isKindReadOnly;
        UsedColors = usedColors;
    }

    public bool IsGlobalAdmin
    {
        get { return IdentityManager.User.IsGlobalAdmin; }
    }

    public string ZugriffText
    {
        get
        {
            // Non-global admins are told that only the global administrator can change client
            // access.
            if (!IdentityManager.User.IsGlobalAdmin)
                return "Der Mandantenzugriff kann nur vom globalen Administrator geändert werden.";
            else
                return "Diese Funktion stellt die Kontakte in diesem Adressbuch für alle Mandanten frei zur Verfügung, eine detailliertere Differenzierung ist über die Berechtigungen möglich.";
        }
    }

    public KontaktefilterViewModel Data
    {
        get { return GetValue<KontaktefilterViewModel>(); }
        set { SetValue(value); }
    }

    AddressBookConfigsViewModel Parent
    {
        get { return GetValue<AddressBookConfigsViewModel>(); }
        init { SetValue(value); }
    }

    public bool IsKindReadOnly
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    public bool IsGlobalConfig
    {
        get { return GetValue<bool>(); }
        set { SetValue(value, OnIsGlobalConfigChanged); }
    }

    /// <summary>
    /// Turning global on sets MandantId to null, and turning it off sets MandantId to the current
    /// client.
    /// </summary>
    void OnIsGlobalConfigChanged()
    {
        Data.MandantId = IsGlobalConfig ? null : IdentityManager.ClientId;
    }

    public IEnumerable<System.Windows.Media.Color> UsedColors { get; }

    protected override bool ChangeTrackingEnabled => false;
}
