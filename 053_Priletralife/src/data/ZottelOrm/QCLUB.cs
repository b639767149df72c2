/*
 * Names thirteen entries valued 0 to 12; several carry umlauts that ToString keeps.
 */
namespace Priletra.life.data.ZottelOrm;

public enum QCLUB
{
    Beiträge,
    Fachverbände,
    Funktionen,
    Haushalt,
    HaushaltPositionen,
    Mitglieder,
    MitgliederFunktionen,
    Mitgliedsbeiträge,
    Mitgliedschaften,
    MitgliedschaftenHistori,
    Sportarten,
    Vereinsdaten,
    VereinsdatenSportarten
}
