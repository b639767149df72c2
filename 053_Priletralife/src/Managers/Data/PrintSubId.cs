/*
 * Numbers Person, Teilnahme and Abschnitt operations from 0; in PrintSubIds, 0 means Unknown
 * instead.
 */
namespace Priletra.life.Managers.Data;

public enum PrintSubId
{
    PersonLoeschen = 0,
    PersonWiederherstellen = 1,
    TeilnahmeLoeschen = 2,
    TeilnahmeWiederherstellen = 3,
    TeilnahmeBatchEdit = 4,
    AbschnittLoeschen = 5,
    AbschnittWiederherstellen = 6,
    AbschnittBatchEdit = 7
}
