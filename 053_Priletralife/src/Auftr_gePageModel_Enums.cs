/*
 * Selects the Aufträge page context, Allgemein (0) or Mandant (1), by declaration order.
 */
namespace Priletra.life
{
    public enum AufträgePageContext
    {
        Allgemein,
        Mandant
    }
    
}
