/*
 * Holds the single service order permission level chosen in a dialog, read and written through the
 * base class's GetValue and SetValue, with change tracking switched off.
 */
using Raldero.connect.core;
using Raldero.Components.UI;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels.Dialogs
{
    internal class SelectServiceOrderPermissionLevelDialogViewModel : ViewModelBase
    {
        public ServiceOrderPermissionLevels PermissionLevel
        {
            get => GetValue<ServiceOrderPermissionLevels>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
