using System.Collections.Generic;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Options;

public class AbschlussEditViewModel : ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;
    /// <summary>
    /// Initialisiert eine neue Instanz von <see cref="AbschlussEditViewModel" />.
    /// </summary>
    public AbschlussEditViewModel()
    {
    }

    /// <summary>
    /// Initialisiert eine neue Instanz von <see cref="AbschlussEditViewModel" />.
    /// </summary>
    public AbschlussEditViewModel(AbschlussViewModel Abschluss, List<Mandanten> Mandanten)
    {
        // The list of clients is kept by reference, so changes made elsewhere to it show here too.
        this.Abschluss = Abschluss;
        this.Mandanten = Mandanten;
    }

    public AbschlussViewModel Abschluss { get; private set; }

    /// <summary>
    /// Checked anew on each read, so a change of rights takes effect without rebuilding the view
    /// model.
    /// </summary>
    public bool IsGlobalAdmin
    {
        get { return MainModule.GetRightsManager().User.IsGlobalAdmin; }
    }

    public List<Mandanten> Mandanten { get; private set; }
}
