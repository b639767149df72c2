/*
 * One participant's attendance for a single day: the day number, the date, and primary and
 * secondary entries, both created non-null.
 */
using System;
using Priletra.life.Aw;
using Priletra.life.Resources;

namespace Priletra.life.Aw;

public class TnAw
{
   public int Tag { get; set; }
       
   public DateTime Datum { get; set; }

   public TnAwAusprägung AusprägungPrimär { get; set; } = new TnAwAusprägung();

   public TnAwAusprägung AusprägungSekundär { get; set; } = new TnAwAusprägung();
}
