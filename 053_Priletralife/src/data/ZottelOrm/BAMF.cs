/*
 * Names four entries, valued 0 to 3 in declaration order.
 */
namespace Priletra.life.data.ZottelOrm;

public enum BAMF
{
    DeBeVUsers,
    Errorcodes,
    Transaktionen,
    TransaktionenMeldungen
}
