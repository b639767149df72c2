/*
 * Defines the "Vermittlungsergebnis" report module, which stores per-field visibility switches and
 * supplies the placement-result rows of one participation course. The switches travel as a string
 * of '0'/'1' characters, one per flag at a fixed position: SerializePropertys writes twenty of
 * them and DeSerializePropertys reads them back by the same indices, so both must keep the same
 * order. GetData fetches the non-deleted results for the report's TvID and turns each into a row
 * through ErstelleDataClassMitTaetigkeitUndBeginn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Priletra.life.Types.DataObjectKlassen;
using Priletra.life.Types.DataClasses;
using Priletra.life.Types;
using evrilix.Reporting;

using Priletra.emaw;
using System.Text.Json;
using DevExpress.Xpf.Grid;

using DevExpress.Data.Filtering;
using DevExpress.Data;

namespace Priletra.life {
  public partial class BerichtVermittlungsergebnisModule : Berichtsmodul {
 
    public  BerichtVermittlungsergebnisModule(BerichtsmodulGruppe gruppe) : base(gruppe) {
      
    }
    public override string ModulBezeichnung { get; set; } = "Vermittlungsergebnis";
    public override string ModulBezeichnungIntern { get; set; } = "Vermittlungsergebnis";
    /// <summary>
    /// Offers one filter, the display-tag filter with id 1, marked as a singleton.
    /// </summary>
    protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[] {
      new FilterDescriptor(1) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton=true }
    };
    

    /// <summary>
    /// Visibility switches for the report fields; they hold no logic of their own and are persisted
    /// only through the character string below.
    /// </summary>
    public bool IsBegründungSichtbar { get; set; }
    public bool IsVermittlungsfähigkeitNVSichtbar { get; set; }
    public bool IsVermittlungsfähigkeitMVSichtbar { get; set; }
    public bool IsVermittlungsfähigkeitAVSichtbar { get; set; }
    public bool IsVermittlungsfähigkeitBVSichtbar { get; set; }
    public bool IsVermittlungsdatumSichtbar { get; set; }
    public bool IsKurzbeurteilungNVSichtbar { get; set; }
    public bool IsKurzbeurteilungMVSichtbar { get; set; }
    public bool IsKurzbeurteilungAVSichtbar { get; set; }
    public bool IsKurzbeurteilungBVSichtbar { get; set; }
    public bool IsVerbleibSichtbarNV { get; set; }
    public bool IsVerbleibSichtbarMV { get; set; }
    public bool IsEinrichtungSichtbarAV { get; set; }
    public bool IsTätigkeitSichtbarAV { get; set; }
    public bool IsBeginnSichtbarAV { get; set; }

    public bool IsEinrichtungSichtbarBV { get; set; }
    public bool IsTätigkeitSichtbarBV { get; set; }
    public bool IsBeginnSichtbarBV { get; set; }

    public bool IsEinrichtungSichtbarMV { get; set; }
    public bool IsTätigkeitSichtbarMV { get; set; }
    public bool IsBeginnSichtbarMV { get; set; }

    /// <summary>
    /// Reads flags by character position, so the string needs at least 13 characters or indexing
    /// throws. Example: "1010000000000" sets IsBegründungSichtbar (index 0) and
    /// IsVerbleibSichtbarNV (index 2) and clears the other eleven.
    /// </summary>
    protected override void DeSerializePropertys(string modul) {
      IsBegründungSichtbar = modul[0]=='1';
      IsVermittlungsfähigkeitNVSichtbar = modul[1] == '1';
      IsVerbleibSichtbarNV = modul[2] == '1';
      IsVerbleibSichtbarMV = modul[3] == '1';
      IsEinrichtungSichtbarAV = modul[4] == '1';
      IsTätigkeitSichtbarAV = modul[5] == '1';
      IsBeginnSichtbarAV = modul[6] == '1';
      IsEinrichtungSichtbarBV = modul[7] == '1';
      IsTätigkeitSichtbarBV = modul[8] == '1';
      IsBeginnSichtbarBV = modul[9] == '1';
      IsEinrichtungSichtbarMV = modul[10] == '1';
      IsTätigkeitSichtbarMV = modul[11] == '1';
      IsBeginnSichtbarMV = modul[12] == '1';
      // A 13-character string skips this block, so the seven later flags keep whatever values they
      // already had.
      if (modul.Length > 13) {
        IsVermittlungsfähigkeitMVSichtbar = modul[13] == '1';
        IsVermittlungsfähigkeitAVSichtbar = modul[14] == '1';
        IsVermittlungsfähigkeitBVSichtbar = modul[15] == '1';
        IsKurzbeurteilungNVSichtbar = modul[16] == '1';
        IsKurzbeurteilungMVSichtbar = modul[17] == '1';
        IsKurzbeurteilungAVSichtbar = modul[18] == '1';
        IsKurzbeurteilungBVSichtbar = modul[19] == '1';

      }
    }
    /// <summary>
    /// Always yields 20 characters in exactly the index order DeSerializePropertys reads; moving a
    /// term would shift every later flag in saved settings. Example: only IsBegründungSichtbar set
    /// gives "1" followed by nineteen "0".
    /// </summary>
    protected override string SerializePropertys() {
      return (IsBegründungSichtbar ? "1" : "0") +
             (IsVermittlungsfähigkeitNVSichtbar ? "1" : "0") +
             (IsVerbleibSichtbarNV ? "1" : "0") +
             (IsVerbleibSichtbarMV ? "1" : "0") +
             (IsEinrichtungSichtbarAV ? "1" : "0") +
             (IsTätigkeitSichtbarAV ? "1" : "0") +
             (IsBeginnSichtbarAV ? "1" : "0") +
             (IsEinrichtungSichtbarBV ? "1" : "0") +
             (IsTätigkeitSichtbarBV ? "1" : "0") +
             (IsBeginnSichtbarBV ? "1" : "0") +
             (IsEinrichtungSichtbarMV ? "1" : "0") +
             (IsTätigkeitSichtbarMV ? "1" : "0") +
             (IsBeginnSichtbarMV ? "1" : "0") +
             (IsVermittlungsfähigkeitMVSichtbar ? "1" : "0") +
             (IsVermittlungsfähigkeitAVSichtbar ? "1" : "0") +
             (IsVermittlungsfähigkeitBVSichtbar ? "1" : "0") +
             (IsKurzbeurteilungNVSichtbar ? "1" : "0") +
             (IsKurzbeurteilungMVSichtbar ? "1" : "0") +
             (IsKurzbeurteilungAVSichtbar ? "1" : "0") +
             (IsKurzbeurteilungBVSichtbar ? "1" : "0")
      ;

    }
    /// <summary>
    /// Reports DataClass as the row type of this module.
    /// </summary>
    public override Type GetDataType { get => typeof(DataClass); }

    /// <summary>
    /// The placement results of the report's participation, each row built with all its fields; the Show_ flags
    /// decide per placement kind what prints.
    /// </summary>
    public override IEnumerable GetData(Priletra.life.data.QlDataContext db) {
      // The anonymous projection limits the database query to these nine values, including the
      // contact's display name; the first ToArray runs that query, so the next Select runs in
      // memory on the fetched rows. The tuple passes the values by position, so its order must
      // match the builder's parameters, and the final ToArray lets callers enumerate the rows
      // repeatedly without rebuilding them.
      return db.Massnahmeergebnisse.Where(e => e.TechDaten.Geloescht == false && e.TeilnahmeverlaufID == this.Report.TvID)
        .Select(e => new { e.Vermittlungsart, e.VermittlungDatum, e.Kurzbeurteilung, e.AussagenVermittlungsfaehigkeit, e.Kontakt.Anzeigename, e.VermittlungBegruendung, e.AussagenVerbleib, e.VermittlungWirksamAb, e.Taetigkeit })
        .ToArray()
        .Select(e => ErstelleDataClassMitTaetigkeitUndBeginn((e.Vermittlungsart, e.VermittlungDatum, e.Kurzbeurteilung, e.AussagenVermittlungsfaehigkeit, e.Anzeigename, e.VermittlungBegruendung, e.AussagenVerbleib, e.VermittlungWirksamAb, e.Taetigkeit)))
        .ToArray();
    }
  }
}
