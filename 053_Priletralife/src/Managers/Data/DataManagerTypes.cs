/*
 * Selects which data manager context the factory builds; Default gets the empty one.
 */
namespace Priletra.life.Managers.Data;

public enum DataManagerTypes
{
    Default,
    Personen,
    Dokumentationen,
    Abschnitte
}
