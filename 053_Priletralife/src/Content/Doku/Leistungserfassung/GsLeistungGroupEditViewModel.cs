/*
 * Edit view model for a service group that adds nothing and hands the item and the group list to
 * its base.
 */
using Raldero.Components.Extensions;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class GsLeistungGroupEditViewModel
    : GsLeistungPersonEditViewModel
{
    public GsLeistungGroupEditViewModel(GsLeistungGroupViewModel Item, ObservableCollection<GsLeistungGroupViewModel> Gruppen)
        : base(Item, Gruppen)
    {
    }
}
