/*
 * Switches the Konto page view between Konten (0) and Kostenstellen (1).
 */
namespace Priletra.life
{
  public enum KontoPageAnsicht
  {
    Konten,
    Kostenstellen
  }
}
