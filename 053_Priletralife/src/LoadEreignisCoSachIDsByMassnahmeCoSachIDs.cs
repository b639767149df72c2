/*
 * Loads event ID rows whose measure ID is in a given list and whose first customer ID is set, with
 * the client ID as scalar parameter and the measure IDs as table parameter @IDList1.
 */
using Priletra.life.data;
using Priletra.nav.core;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace Priletra.life
{
  [WHERE(EMAW.Ereignisse, "MassnahmeCoSachID IN", " (SELECT ID FROM @IDList1) ", " AND ", " NOT ", EMAW.Ereignisse, "KundeCoSachID1", " IS NULL ")]
  public
  class LoadEreignisCoSachIDsByMassnahmeCoSachIDs : LoadEreignisCoSachIDs
  {
    public static IEnumerable<LoadEreignisCoSachIDs> Load(data.QlDataContext db, IEnumerable<Guid> Massnahmen)
    {
      // An empty list returns an empty sequence without querying the database.
      if (!Massnahmen.Any())
        return [];

      return LoadClassBase.Load<LoadEreignisCoSachIDsByMassnahmeCoSachIDs>(db, [ MandantenID ], [ Massnahmen.ToArray() ]);
    }
    public static IEnumerable<LoadEreignisCoSachIDs> LoadSafe(data.QlDataContext db, IEnumerable<Guid> Massnahmen)
    {
      if (!Massnahmen.Any())
        return [];

      return data.QlDataContext.ExecuteFunction(db, x => Load(x, Massnahmen));
    }
  }
}
