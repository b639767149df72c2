/*
 * Wraps one ServiceOrderHistory record. Every property except State reads and writes straight
 * through to the same record held in DbItem. State is looked up once, at construction, by matching
 * the record's NewState against the supplied states.
 */
using Raldero.Components.UI;
using Raldero.connect.core;
using Raldero.connect.core.DataModels;
using System.Linq;

namespace Priletra.life;

public class ServiceOrderHistoryEntryViewModel : ViewModelBase
{
    /// <summary>
    /// Internal, so other code in the same assembly can reach the underlying record directly.
    /// </summary>
    internal ServiceOrderHistory DbItem;

    ServiceOrderStates _State;

    public ServiceOrderHistoryEntryViewModel(ServiceOrderHistory Item, IEnumerable<ServiceOrderStates> OrderStates)
    {
        DbItem = Item;

        // Single throws when no state, or more than one state, has this id, so OrderStates must
        // hold each id exactly once.
        _State = OrderStates.Single(x => x.Id == Item.NewState);
    }

    /// <summary>
    /// The setter changes only the view-model value; DbItem.NewState stays as it was.
    /// </summary>
    public ServiceOrderStates State
    {
        get => _State;
        set
        {
            _State = value;

            Changed(nameof(State));
        }
    }

    public DateTime CreatedDate
    {
        get => DbItem.CreateDate;
        set
        {
            DbItem.CreateDate = value;

            Changed(nameof(CreatedDate));
        }
    }

    public string CreatedUser
    {
        get => DbItem.CreateUsername;
        set
        {
            DbItem.CreateUsername = value;

            Changed(nameof(CreatedUser));
        }
    }

    public int CreatedUserID
    {
        get => DbItem.CreateUserId;
        set
        {
            DbItem.CreateUserId = value;

            Changed(nameof(CreatedUserID));
        }
    }
    public string StateChangeReason
    {
        get => DbItem.StateChangeReason;
        set
        {
            DbItem.StateChangeReason = value;

            Changed(nameof(StateChangeReason));
        }
    }
    public string ChangeReason
    {
        get => DbItem.ChangeReason;
        set
        {
            DbItem.ChangeReason = value;

            Changed(nameof(ChangeReason));
        }
    }
    protected override bool ChangeTrackingEnabled => false;
}
