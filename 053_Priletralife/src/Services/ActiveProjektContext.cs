

/*
 * Exposes the currently active Auftrag from AuftragContainer through the IActiveAuftragContext
 * interface and forwards changes of it as context-changed callbacks. The properties read
 * AuftragContainer on each access instead of caching values.
 */
namespace Priletra.life.Services;

public class ActiveProjektContext : CallbackServiceBase, Raldero.Infrastructure.Interfaces.DI.IActiveAuftragContext
{
    public ActiveProjektContext()
    {
        // Subscribing in the constructor means every instance starts reacting to global events as
        // soon as it is created.
        MainModule.GlobalEvent += MainModuleGlobalEvent;
    }

    public bool HasActive { get => AuftragContainer.HasAuftrag; }

    public int Id
    {
        get
        {
            // With no active Auftrag the id is 0 rather than an exception.
            if (!HasActive) return 0;
            return AuftragContainer.AktivAuftragID!;
        }
    }

    public Raldero.Types.IDateRangeEditValue? Zeitraum
    {
        get 
        { 
            // Yields null both when no Auftrag is active and when its range is empty, so callers
            // see one null case.
            if (AuftragContainer.AktivAuftrag != null && !AuftragContainer.AktivAuftrag.Zeitraum.IsEmpty) 
            {
                return AuftragContainer.AktivAuftrag.Zeitraum;
            }
            return null;
        }
    }

    private void MainModuleGlobalEvent(MainModule.PossibleGlobalEvents eventType, ref bool continueNavigate, object? parameter)
    {
        // All other global event types are ignored, and continueNavigate is left unchanged.
        if (MainModule.PossibleGlobalEvents.CurrentAuftragChanged == eventType)
        {
            RaiseContextChangedCallback();
        }
    }
}
