/*
 * Holds one certifier and its approval status for binding, and both setters raise change
 * notifications. SaveOldValues snapshots the pair and RejectChanges writes the snapshot back
 * through those setters. A caller must therefore take a snapshot before any edit it may later want
 * to undo.
 */
using Priletra.openQcat.Enumerations;
using Raldero.Components.UI;

namespace Priletra.life;

public class ZertifiziererEntryViewModel : ViewModelBase
{
    ZertifiziererViewModel _Zertifizierer;

    public ZertifiziererViewModel Zertifizierer
    {
        get => _Zertifizierer;
        set
        {
            _Zertifizierer = value;
            Changed(nameof(Zertifizierer));
        }
    }

    ZertStatus _Status;

    public ZertStatus Status
    {
        get => _Status;
        set
        {
            _Status = value;
            Changed(nameof(Status));
        }
    }

    /// <summary>
    /// Status falls back to NichtZugelassen when the caller omits it.
    /// </summary>
    public ZertifiziererEntryViewModel(ZertifiziererViewModel Zertifizierer, ZertStatus Status = ZertStatus.NichtZugelassen)
    {
        this.Zertifizierer = Zertifizierer;
        this.Status = Status;
    }

    ZertifiziererViewModel OldZertifizierer;
    ZertStatus OldStatus;

    internal void SaveOldValues()
    {
        OldZertifizierer = Zertifizierer;
        OldStatus = Status;
    }

    internal void RejectChanges()
    {
        Zertifizierer = OldZertifizierer;
        Status = OldStatus;
    }

    /// <summary>
    /// The base change tracking is switched off, so undo works only through the snapshot kept in
    /// OldZertifizierer and OldStatus.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
