/*
 * Reads and writes the EMAW settings row for one order, selecting at most one row whose AuftragID
 * equals the single query parameter @p0. The Safe variants run the lookup, the insert and the
 * update through QlDataContext.ExecuteFunction on the given context. New rows can be inserted
 * because the FROM attribute allows it and every column carries Insert.
 */
using Priletra.life.data;
using System.Linq;

namespace Priletra.life
{
  [TOP(1)]
  [FROM(EMAW.AuftraegeEmawDaten, AllowInsert = true)]
  [WHERE(EMAW.AuftraegeEmawDaten, "AuftragID =", " @p0 ")]
  public
  class LoadAuftragEmawDaten : LoadClassBase
  {
    [COLUMN(EMAW.AuftraegeEmawDaten, "AuftragID", ID = true, Insert = true )]
    public int AuftragID { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawDaten, "EmawAktiv", Insert = true )]
    public bool EmawAktiv { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawDaten, "AutoSendAW", Insert = true )]
    public bool AutoSendAW { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawDaten, "AutoSendFZ", Insert = true )]
    public bool AutoSendFZ { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawDaten, "Verfahrenszweig", Insert = true )]
    public string Verfahrenszweig { get; set; }

    public static LoadAuftragEmawDaten FirstOrDefault(data.QlDataContext db, int AuftragID)
    {
      // The order ID is the only parameter and fills @p0; when no settings row exists for that
      // order, LINQ's FirstOrDefault returns null, so callers must handle a missing row.
      return Load<LoadAuftragEmawDaten>(db, [ AuftragID ]).FirstOrDefault();
    }

    public static LoadAuftragEmawDaten FirstOrDefaultSafe(data.QlDataContext db, int AuftragID)
    {
      return data.QlDataContext.ExecuteFunction(db, x => FirstOrDefault(x, AuftragID));
    }

    public void InsertSafe(data.QlDataContext db)
    {
      data.QlDataContext.ExecuteFunction(db, x => Insert<LoadAuftragEmawDaten>(x));
    }

    public void SaveSafe(data.QlDataContext db)
    {
      data.QlDataContext.ExecuteFunction(db, x => Update<LoadAuftragEmawDaten>(x));
    }
  }
}
