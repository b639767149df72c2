/*
 * Maps rows of the EMAW numbers table, leaving out rows whose TechDatenGeloescht flag is set. ID
 * is the key; every other column is changeable and insertable. InsertSafe stamps creation date and
 * user before inserting, and SaveSafe updates only when HasChanges reports a change, stamping
 * modification date and user first. The nested class narrows the query to one measure ID so Any
 * can count matching rows without loading them.
 */
using Priletra.connect.core;
using Priletra.life.data;
using Priletra.life.data;
using System;

namespace Priletra.life
{
  [FROM(EMAW.AuftraegeEmawNummern, AllowInsert = true)]
  [WHERE(EMAW.AuftraegeEmawNummern, "TechDatenGeloescht", " = 0 ")]
  public
  class LoadAuftragEmawNummern : LoadClassBase
  {
    /// <summary>
    /// Key column used for updates; it has no Insert flag, unlike every other column here.
    /// </summary>
    [COLUMN(EMAW.AuftraegeEmawNummern, "ID", ID = true)]
    public int ID { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "AuftragID", Insert = true)]
    public int AuftragID { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeBezeichnung", Insert = true)]
    public string MassnahmeBezeichnung { get; set; }

    /// <summary>
    /// Nullable here, but rows with a NULL value are excluded by LoadAuftragEmawNr's NOT ... IS
    /// NULL filter, so such rows never appear in that list.
    /// </summary>
    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeCoSachID", Insert = true)]
    public Guid? MassnahmeCoSachID { get; set; }

    /// <summary>
    /// This part and the LfdNr, Quelle and Jahr parts below are combined by LoadAuftragEmawNr into
    /// its MassnahmeNr string.
    /// </summary>
    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeAANr", Insert = true)]
    public int? MassnahmeAANr { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeLfdNr", Insert = true)]
    public int? MassnahmeLfdNr { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeQuelle", Insert = true)]
    public int? MassnahmeQuelle { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeJahr", Insert = true)]
    public int? MassnahmeJahr { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeLosNr", Insert = true)]
    public int? MassnahmeLosNr { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeLosLfdNr", Insert = true)]
    public int? MassnahmeLosLfdNr { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "MassnahmeVergabeNr", Insert = true)]
    public string MassnahmeVergabeNr { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TraegerBezeichnungName", Insert = true)]
    public string TraegerBezeichnungName { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TraegerBezeichnungZusatz", Insert = true)]
    public string TraegerBezeichnungZusatz { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TraegerCoSachID", Insert = true)]
    public Guid? TraegerCoSachID { get; set; }

    /// <summary>
    /// This part and the LfdNr and Quelle parts below, plus VerfahrenszweigNummer, make up
    /// LoadAuftragEmawNr's TraegerNr string.
    /// </summary>
    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TraegerTraegernummerAANr", Insert = true)]
    public int? TraegerTraegernummerAANr { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TraegerTraegernummerLfdNr", Insert = true)]
    public int? TraegerTraegernummerLfdNr { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TraegerTraegernummerQuelle", Insert = true)]
    public int? TraegerTraegernummerQuelle { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "VerfahrenszweigNummer", Insert = true)]
    public string VerfahrenszweigNummer { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "Status", Insert = true)]
    public int? Status { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "StatusText", Insert = true)]
    public string StatusText { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "Löschgrund", Insert = true)]
    public string Löschgrund { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenArchiviert", Insert = true)]
    public bool TechDatenArchiviert { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenArchiviertDatum", Insert = true)]
    public DateTime? TechDatenArchiviertDatum { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenArchiviertUser", Insert = true)]
    public string TechDatenArchiviertUser { get; set; }
    
    /// <summary>
    /// The initializer sets a date at construction, but InsertSafe overwrites it just before
    /// inserting, so the stored value is the insert time.
    /// </summary>
    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenErstelltDatum", Insert = true)]
    public DateTime TechDatenErstelltDatum { get; set; } = DateTime.Now;

    /// <summary>
    /// Read from MainModule.ActUser when the object is constructed, and read again in InsertSafe
    /// before the row is written.
    /// </summary>
    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenErstelltUser", Insert = true)]
    public string TechDatenErstelltUser { get; set; } = MainModule.ActUser.Acronym;
    
    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenGeaendertDatum", Insert = true)]
    public DateTime? TechDatenGeaendertDatum { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenGeaendertUser", Insert = true)]
    public string TechDatenGeaendertUser { get; set; }

    /// <summary>
    /// The class filter keeps only rows where this is 0, so setting it and saving makes the row
    /// vanish from later loads through this class.
    /// </summary>
    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenGeloescht", Insert = true)]
    public bool TechDatenGeloescht { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenGeloeschtDatum", Insert = true)]
    public DateTime? TechDatenGeloeschtDatum { get; set; }

    [CHANGEABLE]
    [COLUMN(EMAW.AuftraegeEmawNummern, "TechDatenGeloeschtUser", Insert = true)]
    public string TechDatenGeloeschtUser { get; set; }

    [WHERE(EMAW.AuftraegeEmawNummern, "MassnahmeCoSachID =", " @p0 ")]
    public
    class LoadAuftragEmawNummernByMCoSachID : LoadAuftragEmawNummern
    {
    }

    public static bool Any(data.QlDataContext db, Guid MassnahmeCoSachID)
    {
      // Counts in the database instead of loading rows; true as soon as one matching row exists.
      return Count<LoadAuftragEmawNummernByMCoSachID>(db, [ MassnahmeCoSachID ]) > 0;
    }
    public static bool AnySafe(data.QlDataContext db, Guid MassnahmeCoSachID)
    {
      return data.QlDataContext.ExecuteFunction(db, x => Any(x, MassnahmeCoSachID));
    }
    public void InsertSafe(data.QlDataContext db)
    {
      // Overwrites the constructor values so the creation stamp reflects the actual insert and the
      // current user.
      TechDatenErstelltDatum = DateTime.Now;
      TechDatenErstelltUser = MainModule.ActUser.Acronym;

      data.QlDataContext.ExecuteFunction(db, x => Insert<LoadAuftragEmawNummern>(x));
    }
    public void SaveSafe(data.QlDataContext db)
    {
      // Without changes nothing is written and the modification stamp stays untouched, so a no-op
      // save does not bump TechDatenGeaendertDatum.
      if (HasChanges<LoadAuftragEmawNummern>())
      {
        // Stamped only after a change is detected.
        TechDatenGeaendertDatum = DateTime.Now;
        TechDatenGeaendertUser = MainModule.ActUser.Acronym;

        data.QlDataContext.ExecuteFunction(db, x => Update<LoadAuftragEmawNummern>(x));
      }
    }
  }  
}
