/*
 * Numbers the three data-manager kinds from 0, so Personen is the default.
 */
namespace Priletra.life.Managers.Data;

public enum DataManagerTypes
{
    Personen = 0,
    Dokumentationen = 1,
    Abschnitte = 2
}
