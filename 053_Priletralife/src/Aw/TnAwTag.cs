/*
 * One day's attendance and absence, counted in whole minutes.
 */
using System;

namespace Priletra.life.Aw;

public class TnAwTag
{
   public DateTime Day;
   public int AwMinuten;
   public int FehlMinuten;
}
