/*
 * Builds the "Qualifizierungsziel" report section, which lists the non-deleted goals of the
 * report's participation progress, optionally with the Förderbedarf and KomplexerFörderbedarf
 * columns. Its settings are stored as the free-text heading, a 0x1F separator character, then two
 * "1"/"0" flags. GetData picks one of four queries from the two flags, loads only the columns it
 * needs, limits the rows to CalculateRows, and copies the heading into every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life;

/// <summary>
/// Module whose user-editable heading Massnahmezielbezeichnung is stored with the settings and
/// placed into each data row.
/// </summary>
public class BerichtMassnahmezielModule(BerichtsmodulGruppe gruppe) : Berichtsmodul(gruppe)
{
    public override string ModulBezeichnung { get; set; } = "Qualifizierungsziel";
    public string Massnahmezielbezeichnung { get; set; } = "Qualifizierungsziel";
    public override string ModulBezeichnungIntern { get; set; } = "Maßnahmeziel";
    protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } =
    [
        new FilterDescriptor(1) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true },
    ];

    public bool IsFörderbedarfSichtbar { get; set; }
    public bool IsKomplexerFörderbedarfSichtbar { get; set; }

    /// <summary>
    /// Splits at the first 0x1F. If the string has no separator, IndexOf returns -1 and the range
    /// slice throws ArgumentOutOfRangeException.
    /// </summary>
    protected override void DeSerializePropertys(string modul)
    {
        var index = modul.IndexOf((char)0x1f);
        // Any 0x1F inside a heading would end the heading at that point, and the rest would be
        // read as flags.
        this.Massnahmezielbezeichnung = modul[..index];
        modul = modul[(index + 1)..];

        this.IsFörderbedarfSichtbar = modul[0] == '1';
        this.IsKomplexerFörderbedarfSichtbar = modul[1] == '1';
    }

    /// <summary>
    /// A null heading is written as empty text. For example, heading "Ziel" with only Förderbedarf
    /// visible gives "Ziel", the separator, then "10".
    /// </summary>
    protected override string SerializePropertys()
    {
        return 
            (this.Massnahmezielbezeichnung == null ? string.Empty : this.Massnahmezielbezeichnung) +
            (char)0x1f +
            (this.IsFörderbedarfSichtbar ? "1" : "0") +
            (this.IsKomplexerFörderbedarfSichtbar ? "1" : "0");
    }

    public override Type GetDataType => typeof(DataClass);

    /// <summary>
    /// Each branch projects to an anonymous type before Take, so the database returns only the
    /// columns shown. Then ToArray materializes the rows, and DataClass rows are built in memory.
    /// </summary>
    public override System.Collections.IEnumerable GetData(data.QlDataContext db)
    {
        if (this.IsFörderbedarfSichtbar)
        {
            // Both flags set: both columns are filled, and both Show_ flags are true so the layout
            // can show them.
            if (IsKomplexerFörderbedarfSichtbar)
            {
                return db.Massnahmeziele.Where(z => z.TechDaten.Geloescht == false && z.TeilnahmeverlaufID == this.Report.TvID)
                                                                .Select(z => new { z.Ziel, z.Foerderbedarf, z.KomplexerFoerderbedarf })
                                                                .Take(this.CalculateRows).ToArray().Select(ziel => new DataClass()
                                                                {
                                                                    Bezeichnung = Massnahmezielbezeichnung,
                                                                    Ziel = ziel.Ziel,
                                                                    Förderbedarf = ziel.Foerderbedarf,
                                                                    Show_Förderbedarf = true,
                                                                    KomplexerFörderbedarf = ziel.KomplexerFoerderbedarf,
                                                                    Show_KomplexerFörderbedarf = true,
                                                                });
            }
            return db.Massnahmeziele.Where(z => z.TechDaten.Geloescht == false && z.TeilnahmeverlaufID == this.Report.TvID)
                                                                .Select(z => new { z.Ziel, z.Foerderbedarf })
                                                                .Take(this.CalculateRows).ToArray().Select(ziel => new DataClass()
                                                                {
                                                                    Bezeichnung = Massnahmezielbezeichnung,
                                                                    Ziel = ziel.Ziel,
                                                                    Förderbedarf = ziel.Foerderbedarf,
                                                                    Show_Förderbedarf = true,
                                                                });
        }
        // Only KomplexerFörderbedarf is visible, so only its Show_ flag is set.
        if (this.IsKomplexerFörderbedarfSichtbar)
        {
            return db.Massnahmeziele.Where(z => z.TechDaten.Geloescht == false && z.TeilnahmeverlaufID == this.Report.TvID)
                                                                .Select(z => new { z.Ziel, z.KomplexerFoerderbedarf })
                                                                .Take(this.CalculateRows).ToArray().Select(ziel => new DataClass()
                                                                {
                                                                    Bezeichnung = Massnahmezielbezeichnung,
                                                                    Ziel = ziel.Ziel,
                                                                    KomplexerFörderbedarf = ziel.KomplexerFoerderbedarf,
                                                                    Show_KomplexerFörderbedarf = true,
                                                                });
        }
        // Neither flag is set, so rows carry just the heading and the goal text, and both Show_
        // flags stay false.
        return db.Massnahmeziele.Where(z => z.TechDaten.Geloescht == false && z.TeilnahmeverlaufID == this.Report.TvID)
                                                                .Select(z => new { z.Ziel, z.TeilnahmeverlaufID })
                                                                .Take(this.CalculateRows).ToArray().Select(ziel => new DataClass()
                                                                {
                                                                    Bezeichnung = Massnahmezielbezeichnung,
                                                                    Ziel = ziel.Ziel,
                                                                });
    }

    /// <summary>
    /// Row for one goal. The Show_ flags tell which optional columns GetData filled for it.
    /// </summary>
    public class DataClass
    {
        public string? Bezeichnung { get; set; }
        public string? Ziel { get; set; }
        public string? Förderbedarf { get; set; }
        public bool? KomplexerFörderbedarf { get; set; }
        public bool Show_Förderbedarf { get; set; }
        public bool Show_KomplexerFörderbedarf { get; set; }
    }
}
