/*
 * Names three entries valued 0 to 2; two carry an umlaut.
 */
namespace Priletra.life.data.ZottelOrm;

public enum QNOTE
{
    Berichtshefte,
    BerichtshefteEinträge,
    BerichtshefteEinträgeTexte
}
