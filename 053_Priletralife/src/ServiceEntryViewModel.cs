/*
 * Wraps one ServiceOrder record for the service page and copies its fields into properties that
 * raise change notifications through the base class's Changed method. The full constructor builds
 * one ServiceOrderHistoryEntryViewModel per history record, sorted newest first. It then reads the
 * creation data from the oldest entry and the last-change data from the newest, and State and
 * IsActive follow the newest entry. With the parameterless constructor, Id and TicketNo stay null,
 * which HeaderText and IsReadOnly treat as a new order.
 */
using Raldero.Components.UI;
using Raldero.connect.core;
using Raldero.connect.core.DataModels;
using System.Linq;

namespace Priletra.life;

public class ServiceEntryViewModel : ViewModelBase
{
    /// <summary>
    /// Stays null when the record's Id is 0, so an unsaved record counts as new; the controller
    /// passes Id.HasValue to the server and uses Id.Value for update and cancel calls.
    /// </summary>
    readonly int? _Id;
    int? _TicketNo;
    IEnumerable<ServiceOrderHistoryEntryViewModel> _History;

    string _Name;

    ServiceOrderTypes _OrderType;
    ServiceOrderPermissionLevels _PermissionLevel;

    DateTime _CreatedDate;
    string _CreatedUser;
    int _CreatedUserID;

    DateTime _ChangedDate;
    string _ChangedUser;

    string _PageDescription;
    string _ChangeReason;

    public ServiceEntryViewModel() { }
    /// <summary>
    /// Preconditions: OrderTypes must contain Item.OrderType, Item.History must have at least one
    /// entry, and at least one entry must have non-null CustomPageValues; otherwise First or Last
    /// throws.
    /// </summary>
    public ServiceEntryViewModel(ServiceOrder Item, IEnumerable<ServiceOrderTypes> OrderTypes, IEnumerable<ServiceOrderStates> States, int[] ActiveStateIds)
    {
        if (Item.Id != 0)
            _Id = Item.Id;

        TicketNo = Item.TicketNo;

        OrderType = OrderTypes.First(x => x.Id == Item.OrderType);
        Name = Item.Name;

        // Sorting newest first makes First() the latest change and Last() the creation; ToArray
        // runs the sort and the Select once, so the repeated First/Last calls below reuse the same
        // entry objects.
        History = Item.History.OrderByDescending(x => x.CreateDate).Select(x => new ServiceOrderHistoryEntryViewModel(x, States)).ToArray();
        // Must come after History is assigned, because State reads the newest history entry; when
        // there is no state, IsActive is false.
        IsActive = State is not null ? ActiveStateIds.Contains(State.Id) : false;

        CreatedUserID = History.Last().CreatedUserID;
        CreatedDate = History.Last().CreatedDate;
        CreatedUser = History.Last().CreatedUser;

        ChangedDate = History.First().CreatedDate;
        ChangedUser = History.First().CreatedUser;

        // Reads Item.History in its source order, not the sorted list, so this takes the last
        // entry in that order that has CustomPageValues.
        PageDescription = Item.History.Where(x => x.CustomPageValues != null).Last().CustomPageValues;
        PermissionLevel = (ServiceOrderPermissionLevels)Item.PermissionLevel;
    }

    public int? Id => _Id;
    public string HeaderText => GenerateHeaderText();
    /// <summary>
    /// Example: TicketNo 42 gives "#NST42 - " followed by the type name; with TicketNo null, the
    /// fixed new-order text is used with the same type suffix.
    /// </summary>
    private string GenerateHeaderText()
    {
        if (TicketNo != null)
            return $"#NST{TicketNo} - {OrderType.Name}";
        else
            return $"Neuer Serviceauftrag - {OrderType.Name}";
    }

    public int? TicketNo
    {
        get => _TicketNo;
        set
        {
            _TicketNo = value;

            Changed(nameof(TicketNo));
        }
    }

    public IEnumerable<ServiceOrderHistoryEntryViewModel> History
    {
        get => _History;
        set
        {
            _History = value;

            Changed(nameof(History));
        }
    }
    /// <summary>
    /// FirstOrDefault returns the newest entry because History is sorted descending; the result is
    /// null when History is null or empty.
    /// </summary>
    public ServiceOrderHistoryEntryViewModel LastHistoryEntry => History?.FirstOrDefault();

    public string Name
    {
        get => _Name;
        set
        {
            _Name = value;

            Changed(nameof(Name));
        }
    }

    public ServiceOrderTypes OrderType
    {
        get => _OrderType;
        set
        {
            _OrderType = value;

            Changed(nameof(OrderType));
            // HeaderText is computed from OrderType, so its change is raised here as well, and
            // bound views then read it again.
            Changed(nameof(HeaderText));
        }
    }

    /// <summary>
    /// An order becomes read-only as soon as it has a ticket number.
    /// </summary>
    public bool IsReadOnly => TicketNo != null;

    public ServiceOrderPermissionLevels PermissionLevel
    {
        get => _PermissionLevel;
        set
        {
            _PermissionLevel = value;

            Changed(nameof(PermissionLevel));
        }
    }

    public ServiceOrderStates State => LastHistoryEntry?.State;

    public DateTime CreatedDate
    {
        get => _CreatedDate;
        set
        {
            _CreatedDate = value;

            Changed(nameof(CreatedDate));
        }
    }
    public string CreatedUser
    {
        get => _CreatedUser;
        set
        {
            _CreatedUser = value;

            Changed(nameof(CreatedUser));
        }
    }

    public int CreatedUserID
    {
        get => _CreatedUserID;
        set
        {
            _CreatedUserID = value;

            Changed(nameof(CreatedUserID));
        }
    }

    public DateTime ChangedDate
    {
        get => _ChangedDate;
        set
        {
            _ChangedDate = value;

            Changed(nameof(ChangedDate));
        }
    }
    public string ChangedUser
    {
        get => _ChangedUser;
        set
        {
            _ChangedUser = value;

            Changed(nameof(ChangedUser));
        }
    }

    public string PageDescription
    {
        get => _PageDescription;
        set
        {
            _PageDescription = value;

            Changed(nameof(PageDescription));
        }
    }

    public string ChangeReason
    {
        get => _ChangeReason;
        set
        {
            _ChangeReason = value;

            Changed(nameof(ChangeReason));
        }
    }

    /// <summary>
    /// Unlike the properties above, these two are plain auto-properties and raise no change
    /// notification; CreateOrderAsync sends CustomPageVersion as the page version id.
    /// </summary>
    public int CustomPageVersion { get; set; }
    public bool IsActive { get; set; }

    protected override bool ChangeTrackingEnabled => false;
}
