/*
 * Reports the average satisfaction recorded when support requests were opened, for processes
 * created in the period and not in status 3. LoadZufriedenheit averages
 * ZufriedenheitTicketEröffnung weighted by count, and Load divides the result by 10 for the
 * percentage format.
 */
using System;
using System.Linq;

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.Reporting;

namespace Priletra.life;

public class AbfrageKundenzufriedenheitTicketEröffnung : QmAbfrageBase
{
    public override string Beschreibung { get; set; } = "Die durchschnittliche Kundenzufriedenheit zum Beginn der Supportanfragen bei den im Zeitraum erstellten Vorgängen (Die nicht abgebrochen ID=3 wurden).";
    public override string Gruppe { get; set; } = "Kundenzufriedenheit";
    public override string Name { get; set; } = "Zum Beginn der Supportanfrage (Bewertung)";
    public override int OrderIndex { get; set; } = 110;
    public override string Format { get; set; } = "{0:P2}";

    #region Override

    public override void Load(ZeitraumType Zeitraum)
    {
        var Von = Zeitraum.Von ?? Zeitraum.Bis ?? System.DateTime.Now.Date;
        var Bis = Zeitraum.Bis ?? Zeitraum.Von ?? System.DateTime.Now.Date;
        Von = Von.Date;
        Bis = Bis.Date;
        Bis = Bis.AddDays(1);

        // For example, a mean opening rating of 6.5 becomes 0.65.
        Wert = LoadZufriedenheit.LoadWert(Von, Bis) / 10;
    }

    #endregion

    [FROM(VALDELOR.Vorgänge)]
    [WHERE(VALDELOR.Vorgänge, "StatusID <> 3", " AND ", " NOT ",
            VALDELOR.Vorgänge, "ZufriedenheitTicketEröffnung", " IS NULL ", " AND ",
            VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ",
            VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ")]
    [GROUPBY("ZufriedenheitTicketEröffnung")]
    class LoadZufriedenheit : LoadClassBase
    {
        [COLUMN("Count(ID)")]
        public int Anzahl { get; set; }
        [COLUMN(VALDELOR.Vorgänge, "ZufriedenheitTicketEröffnung")]
        public int Bewertung { get; set; }

        public static double LoadWert(DateTime Von, DateTime Bis)
        {
            using var ZottelQlData = ConnectionManager.NewDataContext();

            var Load = Load<LoadZufriedenheit>(ZottelQlData, new object[] { Von, Bis });

            // For example, rows (4, 5) and (1, 10) give (20 + 10) / 5 = 6. The double cast avoids
            // integer division, and an empty result returns NaN.
            return (double)Load.Sum(x => x.Anzahl * x.Bewertung) / Load.Sum(x => x.Anzahl);
        }
    }
}
