namespace Priletra.life.Managers;

/// <summary>Base of the messages the managers send through the messenger; a message carries only what its class adds.</summary>
public abstract class MessageBase
{
}
