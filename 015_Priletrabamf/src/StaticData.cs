/*
 * Shared compile-time constant plus process-wide product strings.
 */
namespace Priletra.bamf;

public static class StaticData
{
    public const int KursortänderungMonateVoraus = 6;

    /// <summary>
    /// Null until some code assigns them.
    /// </summary>
    public static string ProductVersion;
    public static string Product;
    public static string Producer;
}
