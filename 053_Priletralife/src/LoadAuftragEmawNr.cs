/*
 * Lists the current client's EMAW measure numbers joined to their orders, with formatted carrier
 * and measure numbers and a visibility flag. Rows without a measure ID or marked deleted in the
 * numbers table are skipped. Load passes IdentityManager.ClientId as @p0 and then keeps one row
 * per measure ID, preferring a visible one. The derived class filters by order ID through @p1, so
 * the client ID stays first in its parameter array, and it returns the rows without that
 * per-measure reduction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.data;
using static Priletra.life.data.EMAW;
using static Priletra.life.data.QBASE;
using Ent=Priletra.life.data.EntityClasses;
using zo=Priletra.life.data;
using Priletra.life.Identity;
using Priletra.nav.core;

namespace Priletra.life
{
  [FROM(AuftraegeEmawNummern)]
  [JOIN(AuftraegeEmawNummern, Auftraege, "AuftraegeEmawNummern.AuftragID = Auftraege.ID")]
  [JOIN(AuftraegeEmawNummern, AuftraegeEmawDaten, "AuftraegeEmawNummern.AuftragID = AuftraegeEmawDaten.AuftragID", JOIN.Jointype.LeftOuter)]
  [JOIN(AuftraegeEmawNummern, AuftraegeKonfig, "AuftraegeEmawNummern.AuftragID = AuftraegeKonfig.AuftragID", JOIN.Jointype.LeftOuter)]
  [WHERE(Auftraege, "MandantenID =", " @p0 ", " AND ", " NOT ", AuftraegeEmawNummern, "MassnahmeCoSachID", " IS NULL ", " AND ", AuftraegeEmawNummern, "TechDatenGeloescht", " = 0 ")]
  public class LoadAuftragEmawNr : zo.LoadClassBase
  {
    [COLUMN(QBASE.Auftraege, "ID")]
    public int AuftragID { get; set; }
    [COLUMN(QBASE.Auftraege, "Anzeigename")]
    public string Anzeigename { get; set; }
    [COLUMN(QBASE.Auftraege, "TypID")]
    public int AuftragsTypID { get; set; }
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeCoSachID")]
    public Guid MassnahmeCoSachId { get; set; }
    /// <summary>
    /// Builds the carrier number in SQL, e.g. AANr 5, LfdNr 12, Quelle 0 and branch "A" give
    /// "005/12/0/A"; with SQL Server's default null handling, any NULL part makes the whole string
    /// NULL.
    /// </summary>
    [COLUMN("format(AuftraegeEmawNummern.TraegerTraegernummerAANr, '00#/')+format(AuftraegeEmawNummern.TraegerTraegernummerLfdNr, '#/')+format(AuftraegeEmawNummern.TraegerTraegernummerQuelle, '0/')" +
                "+AuftraegeEmawNummern.VerfahrenszweigNummer")]
		public string TraegerNr { get; set; }
    /// <summary>
    /// Same scheme for the measure number, the year padded to at least two digits: AANr 5, LfdNr
    /// 12, Quelle 0, Jahr 7 give "005/12/0/07".
    /// </summary>
    [COLUMN("format(AuftraegeEmawNummern.MassnahmeAANr, '00#/')+format(AuftraegeEmawNummern.MassnahmeLfdNr, '#/')+format(AuftraegeEmawNummern.MassnahmeQuelle, '0/')" +
              "+format(AuftraegeEmawNummern.MassnahmeJahr, '00')")]
    public string MassnahmeNr { get; set; }
    /// <summary>
    /// AuftraegeKonfig is left-joined, so an order without a config row has a NULL IsEmawActive and
    /// therefore gets 0 here, as does any deleted or archived order.
    /// </summary>
    [COLUMN("convert(bit, CASE WHEN AuftraegeKonfig.IsEmawActive = 1 AND Auftraege.TechDatenGeloescht = 0 AND Auftraege.TechDatenArchiviert = 0 THEN 1 ELSE 0 END)")]
    public bool Sichtbar { get; set; }

    public static IEnumerable<LoadAuftragEmawNr> Load(data.QlDataContext db)
    {
      // Descending order on the bool puts true first, so for a measure ID loaded twice, once
      // hidden and once visible, the visible row is kept; among equal flags the first row in load
      // order wins. ToArray runs the query here rather than on enumeration.
      return Load<LoadAuftragEmawNr>(db, [IdentityManager.ClientId])
                   .GroupBy(e => e.MassnahmeCoSachId).Select(Group => Group.OrderByDescending(x => x.Sichtbar).First()).ToArray();
    }

    public static IEnumerable<LoadAuftragEmawNr> LoadSafe(data.QlDataContext db)
    {
      return data.QlDataContext.ExecuteFunction(db, x => Load(x));
    }
  }

  [WHERE(Auftraege, "ID =", " @p1 ")]
  public class LoadAuftragEmawNrByAuftragID : LoadAuftragEmawNr
  {
    public static IEnumerable<LoadAuftragEmawNr> Load(data.QlDataContext db, int AuftragID)
    {
      // Unlike the base Load, no grouping by measure ID is applied, so several rows per measure
      // can come back.
      return Load<LoadAuftragEmawNrByAuftragID>(db, [IdentityManager.ClientId, AuftragID]);
    }

    public static IEnumerable<LoadAuftragEmawNr> LoadSafe(data.QlDataContext db, int AuftragID)
    {
      return data.QlDataContext.ExecuteFunction(db, x => Load(x, AuftragID));
    }
  }
}
