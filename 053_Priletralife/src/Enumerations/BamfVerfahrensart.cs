/*
 * Two procedure kinds pinned to 1 and 2; default 0 names none.
 */
namespace Priletra.life.Enumerations;

public enum BamfVerfahrensart
{
   Erstverfahren = 1,
   Wiederholerverfahren = 2
}
