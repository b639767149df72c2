/*
 * Declares a one-member enum whose only and default value is Teilnehmer.
 */
namespace Priletra.sdk.DataAccess.Models.Types
{
    public enum GruppenartType
    {
        Teilnehmer
    }
}
