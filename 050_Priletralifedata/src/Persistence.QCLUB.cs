/*
 * Lists thirteen names for the QCLUB group: club data and sports, members and their functions,
 * memberships with history, fees and budget positions.
 */
namespace Priletra.life.data
{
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
        VereinsdatenSportarten,
    }
}
