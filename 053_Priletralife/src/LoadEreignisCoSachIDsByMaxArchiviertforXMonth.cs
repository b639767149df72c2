using Priletra.life.data;
using Priletra.nav.core;
using System.Collections.Generic;
using System.Data.SqlClient;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace Priletra.life
{
  /// <summary>
  /// Only event rows archived within the last Month months are selected; the month count is
  /// passed to the query as the second parameter after the client ID.
  /// </summary>
  [WHERE("TechDatenArchiviert = 1", " AND ", "DateADD(m, ", " @p1 ", ", ", EMAW.Ereignisse, "[TechDatenArchiviertDatum]) >= CURRENT_TIMESTAMP")]
  public
  class LoadEreignisCoSachIDsByMaxArchiviertforXMonth : LoadEreignisCoSachIDs
  {
    public static IEnumerable<LoadEreignisCoSachIDs> Load(data.QlDataContext db, int Month)
    {
      return LoadClassBase.Load<LoadEreignisCoSachIDsByMaxArchiviertforXMonth>(db, new object[] { MandantenID, Month });
    }
    /// <summary>
    /// Same query as Load, but run through ExecuteFunction with the given context.
    /// </summary>
    public static IEnumerable<LoadEreignisCoSachIDs> LoadSafe(data.QlDataContext db, int Month)
    {
      return data.QlDataContext.ExecuteFunction(db, x => Load(x, Month));
    }
  }
}
