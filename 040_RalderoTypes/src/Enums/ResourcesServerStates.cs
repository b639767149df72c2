/*
 * Four server check states numbered 0 to 3, each with a Display short name and a German name; the
 * numbers and short names match the first four members of ResourceServerState, so an int cast maps
 * them one to one.
 */
namespace Raldero.Types.Enums
{
    public enum ResourcesServerStates
    {
        [System.ComponentModel.DataAnnotations.Display(ShortName = "N", Name = "Nicht geprüft")]
        None = 0,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "iA", Name = "Prüfung wird durchgeführt")]
        Working = 1,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "Ok", Name = "Anfrage akzeptiert")]
        RequestAccepted = 2,
        [System.ComponentModel.DataAnnotations.Display(ShortName = "NOk", Name = "Anfrage abgelehnt")]
        RequestDeclined = 3,
    }
}
