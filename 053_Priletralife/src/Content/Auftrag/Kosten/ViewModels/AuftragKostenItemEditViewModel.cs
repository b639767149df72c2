/*
 * Wraps an existing AuftragKostenItemViewModel for editing: it keeps that item reachable through
 * Origin and turns on the base class's change tracking.
 */
using Raldero.Components.UI;

namespace Priletra.life.Content.Auftrag.Kosten.ViewModels;


public class AuftragKostenItemEditViewModel : ViewModelBase
{
    #region embedded ParentViewModel
    public AuftragKostenItemViewModel Origin { get; }
    #endregion

    #region constructor
    public AuftragKostenItemEditViewModel(AuftragKostenItemViewModel item) { Origin = item; }
    #endregion

    protected override bool ChangeTrackingEnabled => true;
}
