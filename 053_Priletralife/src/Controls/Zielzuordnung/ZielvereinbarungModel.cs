/*
 * Loads the undeleted Zielvereinbarungen of one TeilnahmeverlaufID (@p0) as IEntryBaseModel
 * entries with type 2 and mode 1. Each gets a computed label and no details.
 */
using System;


using Priletra.life.data;
using Priletra.life.data;
using Raldero.Enums;
using Raldero.Types.Enums;

namespace Priletra.life.Controls.Zielzuordnung
{
    [FROM(ZALLELIO.Zielvereinbarungen)]
    [WHERE(ZALLELIO.Zielvereinbarungen, "TechDatenGeloescht", " = 0 ", " AND ", ZALLELIO.Zielvereinbarungen, "TeilnahmeverlaufID =", " @p0 ")]
    public class ZielvereinbarungModel 
        : LoadClassBase, IEntryBaseModel
    {
        [COLUMN(ZALLELIO.Zielvereinbarungen, "ID")]
        public Int64 EntryID { get; set; }

        /// <summary>
        /// Type 2 is the EntryLinks type that the other queries resolve against Zielvereinbarungen.
        /// </summary>
        [COLUMN(2)]
        public int EntryType { get; set; }

        [COLUMN(1)]
        public int Modus { get; set; }

        /// <summary>
        /// A Bezeichnung stored in the LuvSettings XML takes priority. Otherwise the label is built
        /// from LuVTyp 1, 2 or 3 and the period, formatted as German short dates. A missing date
        /// becomes an empty string, so an unset ZeitraumBis leaves the text ending in ' - '.
        /// </summary>
        [COLUMN(@"
CASE WHEN NOT cast([LuvSettings] as XML).value('(/LuvSettings/Bezeichnung)[1]', 'nvarchar(max)') IS NULL THEN cast([LuvSettings] as XML).value('(/LuvSettings/Bezeichnung)[1]', 'nvarchar(max)') 
	 WHEN LuVTyp = 1 THEN 'Start-LuV' + ' ' + ISNULL(FORMAT([ZeitraumVon], 'd', 'de-de'), '') + ' - ' + ISNULL(FORMAT([ZeitraumBis], 'd', 'de-de'), '')
	 WHEN LuVTyp = 2 THEN 'Verlaufs-LuV' + ' ' + ISNULL(FORMAT([ZeitraumVon], 'd', 'de-de'), '') + ' - ' + ISNULL(FORMAT([ZeitraumBis], 'd', 'de-de'), '')
	 WHEN LuVTyp = 3 THEN 'Abschluß-LuV' + ' ' + ISNULL(FORMAT([ZeitraumVon], 'd', 'de-de'), '') + ' - ' + ISNULL(FORMAT([ZeitraumBis], 'd', 'de-de'), '')
	 ELSE 'Unbekannter LuV-Typ' END")]
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Zielvereinbarungen have no details column. EMPTYCOLUMN keeps the slot that ItemModel and
        /// ParentItemModel read as Parent.Details.
        /// </summary>
        [EMPTYCOLUMN]
        public string Details { get; set; }
    }
}
