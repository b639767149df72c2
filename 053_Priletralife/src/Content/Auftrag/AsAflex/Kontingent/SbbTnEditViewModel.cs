/*
 * Holds one SbbTnViewModel as Data for an edit view, with change tracking switched off.
 */
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;


public class SbbTnEditViewModel : ViewModelBase
{
    

    public SbbTnEditViewModel(SbbTnViewModel data)
    {
        Data = data;
    }

    public SbbTnViewModel Data { get; }
    
    protected override bool ChangeTrackingEnabled { get { return false; } }
}
