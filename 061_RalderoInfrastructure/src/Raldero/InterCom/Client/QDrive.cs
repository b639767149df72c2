namespace Raldero.InterCom.Client;

/// <summary>
/// The service of Priletra.drive (StartTime).
/// </summary>
public static class QDrive
{
    public const string ID = "Raldero.InterCom.QDrive";
}
