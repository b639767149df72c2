/*
 * A report module that shows, for the participation identified by Report.TvID, whether the measure
 * goal was reached, and optionally the termination and whereabouts reasons. Three visibility flags
 * are stored as a string of '1'/'0' characters by SerializePropertys and read back by
 * DeSerializePropertys. Those flags pick which query GetData runs. Each query reads at most one
 * Massnahmeergebnisse row that has no TeilnahmeverlaufAbschnittID and maps it to a DataClass whose
 * Show_ flags mark the fields that were filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;

namespace Priletra.life;

public class BerichtMassnahmeergebnisModule : Berichtsmodul
{
    public override string ModulBezeichnung { get; set; } = "Maßnahmeergebnis";
    public override string ModulBezeichnungIntern { get; set; } = "Maßnahmeergebnis";

    /// <summary>
    /// The module offers a single filter descriptor, the display-tag filter with id 1.
    /// </summary>
    protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[] { new FilterDescriptor(1) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true } };

    public BerichtMassnahmeergebnisModule(BerichtsmodulGruppe gruppe) : base(gruppe)
    {
    }

    public bool IsBeendigungsgrundSichtbar { get; set; }
    public bool IsVerbleibsgrundSichtbar { get; set; }
    /// <summary>
    /// Defaults to true. DeSerializePropertys keeps this value when the stored string has only two
    /// characters.
    /// </summary>
    public bool IsZielerreichungSichtbar { get; set; } = true;

    protected override void DeSerializePropertys(string modul)
    {
        // The string must have at least two characters, or indexing throws
        // IndexOutOfRangeException. Any character other than '1' reads as false.
        IsBeendigungsgrundSichtbar = modul[0] == '1';
        IsVerbleibsgrundSichtbar = modul[1] == '1';
        // The third character is optional. Without it, IsZielerreichungSichtbar keeps whatever
        // value it already holds.
        if (modul.Length > 2)
        {
            IsZielerreichungSichtbar = modul[2] == '1';
        }
    }

    protected override string SerializePropertys()
    {
        // The character order must match DeSerializePropertys. For example, termination on,
        // whereabouts off and goal on gives "101".
        return (IsBeendigungsgrundSichtbar ? "1" : "0") + (IsVerbleibsgrundSichtbar ? "1" : "0") + (IsZielerreichungSichtbar ? "1" : "0");
    }

    public override Type GetDataType => typeof(DataClass);

    public override IEnumerable GetData(QlDataContext db)
    {
        // The nested branches cover all eight flag combinations. Every query filters on
        // Report.TvID and a missing section ID and applies Take(1), so it yields zero or one row.
        // ToArray runs the query on the database before Select builds the display text in memory.
        if(IsZielerreichungSichtbar)
        {
            if(IsBeendigungsgrundSichtbar)
            {
                // A null MassnahmzielErreicht maps to the not-yet-completed text, true to
                // "reached" and false to "not reached". Reason names come from the related
                // Bezeichnung and can be null when no reason is set.
                if (IsVerbleibsgrundSichtbar)
                    return ((from ziel in db.Massnahmeergebnisse where ziel.TeilnahmeverlaufID == Report.TvID && !ziel.TeilnahmeverlaufAbschnittID.HasValue select new { ziel.MassnahmzielErreicht, Beendigungsgrund = ziel.Beendigungsgrund.Bezeichnung, Verbleibsgrund = ziel.Verbleibsgrund.Bezeichnung }).Take(1)).ToArray().Select(erg => new DataClass() { Zielerreichung =  erg.MassnahmzielErreicht.HasValue ? (erg.MassnahmzielErreicht.GetValueOrDefault() ? "Maßnahmeziel erreicht" : "Maßnahmeziel nicht erreicht") : "Maßnahme noch nicht abgeschlossen / Ziel bisher nicht erreicht",  Beendigungsgrund = erg.Beendigungsgrund, Show_Beendigungsgrund = true, Verbleibsgrund = erg.Verbleibsgrund , Show_Verbleibsgrund= true, Show_Zielerreichung = true, });
                return ((from ziel in db.Massnahmeergebnisse where ziel.TeilnahmeverlaufID == Report.TvID && !ziel.TeilnahmeverlaufAbschnittID.HasValue select new { ziel.MassnahmzielErreicht, Beendigungsgrund = ziel.Beendigungsgrund.Bezeichnung }).Take(1)).ToArray().Select(erg => new DataClass() { Zielerreichung = erg.MassnahmzielErreicht.HasValue ? (erg.MassnahmzielErreicht.GetValueOrDefault() ?  "Maßnahmeziel erreicht" : "Maßnahmeziel nicht erreicht")  : "Maßnahme noch nicht abgeschlossen / Ziel bisher nicht erreicht" ,  Beendigungsgrund = erg.Beendigungsgrund, Show_Beendigungsgrund = true, Show_Zielerreichung = true });
            }
            if (IsVerbleibsgrundSichtbar)
                return ((from ziel in db.Massnahmeergebnisse where ziel.TeilnahmeverlaufID == Report.TvID && !ziel.TeilnahmeverlaufAbschnittID.HasValue select new { ziel.MassnahmzielErreicht, Verbleibsgrund = ziel.Verbleibsgrund.Bezeichnung }).Take(1)).ToArray().Select(erg => new DataClass() { Zielerreichung = erg.MassnahmzielErreicht.HasValue ? (erg.MassnahmzielErreicht.GetValueOrDefault() ? "Maßnahmeziel erreicht" : "Maßnahmeziel nicht erreicht") : "Maßnahme noch nicht abgeschlossen / Ziel bisher nicht erreicht", Verbleibsgrund = erg.Verbleibsgrund, Show_Verbleibsgrund = true, Show_Zielerreichung = true });
            return ((from ziel in db.Massnahmeergebnisse where ziel.TeilnahmeverlaufID == Report.TvID && !ziel.TeilnahmeverlaufAbschnittID.HasValue select new { ziel.MassnahmzielErreicht, ziel.TeilnahmeverlaufID }).Take(1)).ToArray().Select(erg => new DataClass() { Zielerreichung = erg.MassnahmzielErreicht.HasValue ? (erg.MassnahmzielErreicht.GetValueOrDefault() ? "Maßnahmeziel erreicht" : "Maßnahmeziel nicht erreicht") : "Maßnahme noch nicht abgeschlossen / Ziel bisher nicht erreicht", Show_Zielerreichung = true });
        }
        // When goal achievement is hidden, the queries also require at least one of the shown
        // reasons to exist. A row with no reason therefore produces no output rather than a blank
        // entry.
        if (IsBeendigungsgrundSichtbar)
        {
            if (IsVerbleibsgrundSichtbar)
                return ((from ziel in db.Massnahmeergebnisse where ziel.TeilnahmeverlaufID == Report.TvID && (ziel.Beendigungsgrund != null || ziel.Verbleibsgrund != null) && !ziel.TeilnahmeverlaufAbschnittID.HasValue select new { Beendigungsgrund = ziel.Beendigungsgrund.Bezeichnung, Verbleibsgrund = ziel.Verbleibsgrund.Bezeichnung }).Take(1)).ToArray().Select(erg => new DataClass() { Beendigungsgrund = erg.Beendigungsgrund, Show_Beendigungsgrund = true, Verbleibsgrund = erg.Verbleibsgrund, Show_Verbleibsgrund = true });
            // Only the reason name is projected here, so erg is the string itself.
            return ((from ziel in db.Massnahmeergebnisse where ziel.TeilnahmeverlaufID == Report.TvID && ziel.Beendigungsgrund != null && !ziel.TeilnahmeverlaufAbschnittID.HasValue select ziel.Beendigungsgrund.Bezeichnung).Take(1)).ToArray().Select(erg => new DataClass() { Beendigungsgrund = erg, Show_Beendigungsgrund = true});
        }
        if (IsVerbleibsgrundSichtbar)
            return ((from ziel in db.Massnahmeergebnisse where ziel.TeilnahmeverlaufID == Report.TvID && ziel.Verbleibsgrund != null && !ziel.TeilnahmeverlaufAbschnittID.HasValue select ziel.Verbleibsgrund.Bezeichnung).Take(1)).ToArray().Select(erg => new DataClass() { Verbleibsgrund = erg, Show_Verbleibsgrund = true });
        // With all three flags off, no query runs and the report gets an empty list.
        return new List<DataClass>();
    }

    /// <summary>
    /// One row of report data. Each Show_ flag is set to true only when its matching field was
    /// queried. Fields that were not queried keep null and false.
    /// </summary>
    public class DataClass
    {
        public string Zielerreichung { get; set; }
        public string Beendigungsgrund { get; set; }
        public string Verbleibsgrund { get; set; }
        public bool Show_Zielerreichung { get; set; }
        public bool Show_Beendigungsgrund { get; set; }
        public bool Show_Verbleibsgrund { get; set; }
    }
}
