/*
 * Names eleven entries valued 0 to 10; reordering renumbers later ones.
 */
namespace Priletra.life.data.ZottelOrm;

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
    Sprachen
}
