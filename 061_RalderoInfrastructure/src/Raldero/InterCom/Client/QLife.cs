namespace Raldero.InterCom.Client;

/// <summary>
/// The service of Priletra.life (IsActive, Activate, OpenLink, SendText).
/// </summary>
public static class QLife
{
    public const string ID = "Raldero.InterCom.QLife";
}
