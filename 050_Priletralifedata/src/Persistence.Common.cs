/*
 * Lists eleven names for the Common group, among them lookup lists, configuration and several log
 * names.
 */
namespace Priletra.life.data
{
    public enum Common
    {
        Bankleitzahlen,
        Bundeslaender,
        Config,
        ControllingStatus,
        Laender,
        Log,
        LogAp,
        LogChanges,
        LogDetails,
        Postleitzahlen,
        Sprachen,
    }
}
