/*
 * Counts the processes created in the period, excluding status 3, for which a satisfaction value
 * was recorded when the support request was closed. Load normalises the period and stores that
 * number as Wert.
 */
using System;

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.Reporting;

namespace Priletra.life;

public class AbfrageKundenzufriedenheitTicketAbschlussAnzahl : QmAbfrageBase
{
    public override string Beschreibung { get; set; } = "Die Anzahl der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden), bei dennen die Kundenzufriedenheit zum Ende der Supportanfrage erfasst worden ist.";
    public override string Gruppe { get; set; } = "Kundenzufriedenheit";
    public override string Name { get; set; } = "Zum Ende der Supportanfrage (Anzahl)";
    public override int OrderIndex { get; set; } = 120;
    public override string Format { get; set; } = "{0:N0}";

    #region Override

    public override void Load(ZeitraumType Zeitraum)
    {
        var Von = Zeitraum.Von ?? Zeitraum.Bis ?? System.DateTime.Now.Date;
        var Bis = Zeitraum.Bis ?? Zeitraum.Von ?? System.DateTime.Now.Date;
        Von = Von.Date;
        Bis = Bis.Date;
        // Bis is made exclusive: the day after the period end, matched with the strict < @p1
        // condition.
        Bis = Bis.AddDays(1);

        Wert = LoadZufriedenheit.LoadWert(Von, Bis);
    }

    #endregion

    [FROM(VALDELOR.Vorgänge)]
    [WHERE(VALDELOR.Vorgänge, "StatusID <> 3", " AND ", " NOT ",
            VALDELOR.Vorgänge, "ZufriedenheitTicketAbschluss", " IS NULL ", " AND ",
            VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ",
            VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ")]
    class LoadZufriedenheit : LoadClassBase
    {
        public static int LoadWert(DateTime Von, DateTime Bis)
        {

            using var ZottelQlData = ConnectionManager.NewDataContext();

            // The filter matches the closing-rating query without its GROUPBY, so Count yields the
            // number of qualifying processes that the rating average is based on.
            return Count<LoadZufriedenheit>(ZottelQlData, new object[] { Von, Bis });
        }
    }
}
