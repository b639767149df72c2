/*
 * A view-model row pairing an arbitrary key with its display name. Both properties are stored
 * through the base class's GetProperty and SetProperty, with change tracking turned off.
 */
using Raldero.Components.UI;

namespace Raldero.Components.Dialogs.ViewModels
{
    public class LoginDataModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public object? Key
        {
            get => GetProperty(() => Key);
            set => SetProperty(() => Key, value);
        }

        public string? DisplayName
        {
            get => GetProperty(() => DisplayName);
            set => SetProperty(() => DisplayName, value);
        }
    }
}
