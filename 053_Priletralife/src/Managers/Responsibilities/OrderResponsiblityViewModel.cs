/*
 * Wraps a single order responsibility entry for editing and adds the order's ID to the values the
 * base class already reads and writes.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Cases;

namespace Priletra.life.Managers.Responsibilities;

public class OrderResponsiblityViewModel : ResponsibilityEntryViewModelBase<AuftraegeZustaendigkeiten>
{
    public OrderResponsiblityViewModel(AuftraegeZustaendigkeiten item, ResponsibilityTypeViewModel type, IAddressableData linkedResponsibility) : base(item, type, linkedResponsibility) { }
    public OrderResponsiblityViewModel(AuftraegeZustaendigkeiten item) : this(item, null, null) { }

    public int OrderId { get => GetValue<int>(); set => SetValue(value); }

    public override void ReadValues(AuftraegeZustaendigkeiten item)
    {
        base.ReadValues(item);
        OrderId = item.AuftragID;
    }

    public override void WriteValues(AuftraegeZustaendigkeiten item)
    {
        base.WriteValues(item);
        // The entity's AuftragID is assigned only when it differs from OrderId, so an unchanged
        // value is left as it is.
        if (item.AuftragID != OrderId)
            item.AuftragID = OrderId;
    }
}
