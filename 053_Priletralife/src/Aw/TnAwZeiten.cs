/*
 * Groups the per-day minute records for one TvID.
 */
using System.Collections.Generic;

namespace Priletra.life.Aw;

public class TnAwZeiten
{
   public int TvID;
   public IEnumerable<TnAwTag> Tage;
}
