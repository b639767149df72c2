/*
 * Holds the password and encryption-strength choice for an encryption dialog, with strong
 * encryption preselected.
 */
using Raldero.Components.UI;

namespace Priletra.life;

public class EncryptDialogViewModel : ViewModelBase
{
    public EncryptDialogViewModel()
    {
        IsStrongEncryption = true;
    }

    public string Password
    {
        get { return GetValue<string>(); }
        set { SetValue<string>(value); }
    }

    public bool IsStrongEncryption
    {
        get { return GetValue<bool>(); }
        set { SetValue<bool>(value); }
    }

    /// <summary>
    /// Edits here are not change-tracked.
    /// </summary>
    protected override bool ChangeTrackingEnabled
    {
        get { return false; }
    }
}
