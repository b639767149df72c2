/*
 * Internal interval units from Tage to Jahre, numbered by position 0 to 4.
 */
namespace Priletra.life
{
  internal enum IntervallType
  {
    Tage,
    Wochen,
    Monate,
    Quartale,
    Jahre
  }
}
