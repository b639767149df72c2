/*
 * Base for project entries that also carry an order and its debitor. ReadValues copies both from
 * the parameters, not from the entity.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public abstract class LeistungProjectBaseViewModel : LeistungBaseViewModel
{
    protected LeistungProjectBaseViewModel()
    {
    }

    protected LeistungProjectBaseViewModel(Leistungen OrignialItem, LeistungParameters Parameters) : base(OrignialItem, Parameters)
    {
    }

    /// <summary>
    /// Hides the base property with a cast, which throws InvalidCastException if the parameters are
    /// not LeistungOrderOverviewParameters.
    /// </summary>
    internal new LeistungOrderOverviewParameters Parameters => (LeistungOrderOverviewParameters)base.Parameters;

    public Auftraege? Auftrag
    {
        get => GetValue<Auftraege?>();
        set => SetValue(value);
    }

    public Kontakte? AuftragDebitor
    {
        get => GetValue<Kontakte?>();
        set => SetValue(value);
    }
    /// <summary>
    /// The base values are read first, then the order fields are filled from the parameters.
    /// </summary>
    public override void ReadValues(Leistungen Item)
    {
        base.ReadValues(Item);
        Auftrag = Parameters.Order;
        AuftragDebitor = Parameters.OrderDebitor;
    }

}

public class LeistungProjectViewModel : LeistungProjectBaseViewModel
{
    public LeistungProjectViewModel(Leistungen OrignialItem, LeistungParameters Parameters) : base(OrignialItem, Parameters)
    {
    }
}
