/*
 * Dialog view model for editing one Berufsfeld. It carries the item being edited, the Mandanten
 * list the dialog can offer, and whether the current user is a global admin.
 */
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life.Options;

public class BerufsfeldEditViewModel : ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    public BerufsfeldEditViewModel()
    {

    }

    public BerufsfeldEditViewModel(BerufsfeldViewModel Berufsfeld, List<Mandanten> Mandanten)
    {
        this.Berufsfeld = Berufsfeld;
        this.Mandanten = Mandanten;        
    }


    public BerufsfeldViewModel Berufsfeld { get; private set; }
    public List<Mandanten> Mandanten { get; private set; }

    public bool IsGlobalAdmin => MainModule.GetRightsManager().User.IsGlobalAdmin;
}
