/*
 * Chooses the Kontomanager view: Umsätze (0) or Auszüge (1).
 */
namespace Priletra.life
{
    public enum KontomanagerModi
    {
        Umsätze,
        Auszüge,
    }
}
