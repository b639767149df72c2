/*
 * Selects between Kurs mode (0, the default) and LiD mode.
 */
namespace Priletra.life.Pages.Auftragsbearbeitung.InGe.Meldungen
{
    public enum BamfMeldungenPageMode
    {
        Kurs = 0,
        LiD = 1
    }
}
