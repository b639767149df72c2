/*
 * Holds the display data of one action entry as change-notifying properties; DevExpress's
 * GetProperty and SetProperty store each value and raise PropertyChanged when it is set to a
 * different value, so bindings follow each update.
 */
using DevExpress.Mvvm;
using Raldero.Infrastructure.ActionMenu;

namespace Raldero.Infrastructure.ActionMenu
{
    public class ActionItemViewModel : ViewModelBase
    {
        public string Caption
        {
            get => GetProperty(() => Caption);
            set => SetProperty(() => Caption, value);
        }

        public string Description
        {
            get => GetProperty(() => Description);
            set => SetProperty(() => Description, value);
        }

        public string IconResourceName
        {
            get => GetProperty(() => IconResourceName);
            set => SetProperty(() => IconResourceName, value);
        }

        public ActionIcons? Icon
        {
            get => GetProperty(() => Icon);
            set => SetProperty(() => Icon, value);
        }
    }
}
