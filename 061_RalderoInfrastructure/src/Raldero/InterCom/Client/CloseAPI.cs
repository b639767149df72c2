namespace Raldero.InterCom.Client;

/// <summary>
/// The service by which one program asks the others to close (their actions "GetName" and
/// "CloseQL").
/// </summary>
public static class CloseAPI
{
    public const string ID = "Raldero.InterCom.CloseAPI";

    /// <summary>
    /// What "CloseQL" is asked to do: only tell whether the program can close, close it if it
    /// can, or close it anyway.
    /// </summary>
    public enum Mode
    {
        INFO,
        ASK,
        CLOSE,
    }
}
