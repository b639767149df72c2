/*
 * Has no access modifier, so it is internal: only this assembly can pick Teilnahmeverlauf, Auftrag
 * or Mandant.
 */
namespace Priletra.life
{
    enum ContentModes
    {
        Teilnahmeverlauf,
        Auftrag,
        Mandant,
    }
}
