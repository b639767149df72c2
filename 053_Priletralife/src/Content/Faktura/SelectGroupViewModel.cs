/*
 * Holds a set of groups and the one picked from them, with change tracking switched off for this
 * model; the groups are passed in through the constructor.
 */
using DevExpress.Mvvm.DataAnnotations;
using Raldero.Components.UI;
using System.Collections.Generic;

namespace Priletra.life.Content.Faktura
{
    public class SelectGroupViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;
        public IEnumerable<GroupViewModel> Groups { get; set; }

        public GroupViewModel SelectedGroup
        {
            get => GetValue<GroupViewModel>();
            set => SetValue(value);
        }

        public SelectGroupViewModel(IEnumerable<GroupViewModel> Groups)
        {
            this.Groups = Groups;
        }
    }
}
