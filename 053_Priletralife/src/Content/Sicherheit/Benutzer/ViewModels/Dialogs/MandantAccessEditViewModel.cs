/*
 * Holds the state of a dialog that edits one mandant access entry: the entry, the mandants offered
 * for selection, and three flags the constructor derives once from its arguments. Every property
 * goes through the base class's GetValue and SetValue, and change tracking is switched off.
 */
using Priletra.life.Infrastructure;
using Priletra.life.Model;
using Raldero.Components.UI;

namespace Priletra.life.Content.Sicherheit.Benutzer.ViewModels.Dialogs
{
    internal class MandantAccessEditViewModel : ViewModelBase
    {
        public MandantAccessEditViewModel(MandantAccessViewModel maVm, bool isTnUser, MandantViewModel[] selectableMandanten, bool AllowMakeAdmin) 
        { 
            this.MandantAccess = maVm;
            this.SelectableMandanten = selectableMandanten;
            // Inverted, so the admin flag stays read-only unless making admins is allowed.
            this.ReadOnlyIsAdmin = !AllowMakeAdmin;
            this.EnableIsAdmin = !isTnUser;
            // An Id of 0 marks a new entry; any other Id means an existing one is edited.
            this.IsEdit = maVm.Id != 0;
        }

        public MandantAccessViewModel MandantAccess
        {
            get => GetValue<MandantAccessViewModel>();
            set => SetValue(value);
        }

        public bool EnableIsAdmin
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool ReadOnlyIsAdmin
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IsEdit 
        { 
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public MandantViewModel[] SelectableMandanten
        {
            get => GetValue<MandantViewModel[]>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
