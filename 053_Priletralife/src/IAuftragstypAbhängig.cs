/*
 * Lets an implementer state which Auftragstyp values it applies to, as a read-only sequence.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;
namespace Priletra.life
{
  public interface IAuftragstypAbhängig
  {
    IEnumerable<Auftragstyp> Auftragstypen { get; }
  }
}
