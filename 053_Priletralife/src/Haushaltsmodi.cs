/*
 * Chooses a Haushalt mode: Kein (0), Vorschlag (1) or Bericht (2).
 */
namespace Priletra.life
{
    public enum Haushaltsmodi
    {
        Kein,
        Vorschlag,
        Bericht
    }
}
