namespace Priletra.life.Services;

/// <summary>
/// Gap: the base of the DI context services (IActiveAuftragContext, ...), holding the change
/// callback that editors subscribe to and that the service raises when its context changes.
/// </summary>
public abstract class CallbackServiceBase
{
    public event Action ContextChangedCallback;

    protected void RaiseContextChangedCallback() => ContextChangedCallback?.Invoke();
}
