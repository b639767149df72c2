/*
 * Computes the average length of support calls in a date range. Calls to the same outside number
 * are merged into one call when the gap between them is small. Load turns the day range into query
 * bounds and runs the SQL batch through the nested LoadSupport class. It makes one line item per
 * merged call, measured in minutes and sorted longest first, and stores the mean of those minutes
 * as Wert.
 */
using DevExpress.Xpf.RichEdit.Model;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Ermittelt die durchschnittliche Dauer der im Zeitraum geführten Supportanrufe
    /// </summary>
    public class AbfrageSupporttelefonateDauer : QmAbfrageBase
    {
        #region "Abfrage Beschreibung"
        public override string Beschreibung { get; set; } = "Die durchschnittliche Dauer der im Zeitraum geführten Supportanrufe";
        #endregion

        #region "Laden der Abfrage"
        public override void Load(ZeitraumType Zeitraum)
        {
            DateTime von, bis;
            // Either end of Zeitraum may be missing: the other end stands in for it, and today is
            // used if both are null. Only the date part is kept.
            von = (Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now).Date;
            bis = (Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now).Date;
            // Bis moves to midnight after the last day because the query uses strict bounds. For
            // example, Von on the 3rd at 14:00 and Bis on the 5th at 09:00 give the range from 3rd
            // 00:00 to 6th 00:00, so calls on the 5th are counted.
            bis = bis.Date.AddDays(1);

            // Abhängig von LoadWert Berechnen
            Einzelposten = LoadSupport.LoadWert(von, bis)
                .Select(x => new BaseSubEntry() {
                    ID = x.ID,
                    Wert = (x.ZeitraumBis - x.ZeitraumVon).Value.TotalMinutes,
                    Einheit = "Minuten",
                    Beschreibung = $"{x.TnExternName} ({x.TnExternNr}) - {x.TnInternName} [{new ZeitraumType(x.ZeitraumVon, x.ZeitraumBis)}]"
                })
                .OrderByDescending(x => x.Wert)
                .ToArray();

            // This is the arithmetic mean, and an empty result gives null, which WertEinheit shows
            // as a blank. For example, calls of 12, 6 and 3 minutes give 7, displayed with two
            // decimals as "7.00 Minuten" under a culture with a period as decimal separator.
            Wert = Einzelposten.Any() ? Einzelposten.Sum(x => x.Wert) / Einzelposten.Count() : null;
        }
        #endregion

        #region "Weitere Abfragebeschreibungen"
        public override string Gruppe { get; set; } = "Supportmeldung Bearbeitungsdauer";
        public override string Name { get; set; } = "durchschnittliche Dauer der Supportanrufe";
        public override int OrderIndex { get; set; } = 170;
        public override string Format { get; set; } = "{0:N2} Minuten";
        #endregion

        /// <summary>
        /// Each row of the batch result maps to one instance by property name: the journal ID, the
        /// merged start and end, and the names and number of the call parties.
        /// </summary>
        private class LoadSupport : LoadClassBase
        {
            public int ID { get; set; }
            public DateTime? ZeitraumVon { get; set; }
            public DateTime? ZeitraumBis { get; set; }
            public string TnInternName { get; set; }
            public string TnExternNr { get; set; }
            public string TnExternName { get; set; }

            /// <summary>
            /// The batch merges calls in two passes. The first pass takes each journal row in the
            /// range with a number longer than four characters and KontaktID other than 1. It
            /// stretches the row's start back to the earliest call of that number that ended at
            /// most 2 minutes before it, and its end forward to the latest call that starts at most
            /// 2 minutes after it. The second pass repeats this over those spans, so chains of
            /// short gaps merge further. The result is joined back to the journal on number and
            /// span start to get ID and names, and the transaction is rolled back, so nothing is
            /// kept.
            /// </summary>
            protected override string GetQuery(IEnumerable<object> Parameter, int IDListenCount, string LastQuery)
            {
                //Wegen Lücken im Datensatz werden Anrufe zur gleichen Rufnummer mit einer kleinen Lücke zusammengefasst (2 Minuten ist nicht mehr ein neuer, 3 Minuten schon ein neuer)
                return @"BEGIN TRANSACTION
declare @ITERATION1 table (
	[TnExternNr] nvarchar(50) collate SQL_Latin1_General_CP1_CI_AS,
	[ZeitraumVon] datetime,
	[ZeitraumBis] datetime
)

insert into @ITERATION1
  SELECT DISTINCT [TnExternNr]
				 ,(SELECT MIN(t.[ZeitraumVon])
				   FROM [VALDELOR].[Telefonjournal] as t
				   WHERE t.TnExternNr = [Telefonjournal].TnExternNr AND 
						 DATEADD(minute,2, t.ZeitraumBis) >= [Telefonjournal].ZeitraumVon AND t.ZeitraumVon <= [Telefonjournal].ZeitraumVon) As [ZeitraumVon]
				 ,(SELECT MAX(t.[ZeitraumBis])
				   FROM [VALDELOR].[Telefonjournal] as t
				   WHERE t.TnExternNr = [Telefonjournal].TnExternNr AND 
						 DATEADD(minute,-2, t.ZeitraumVon) <= [Telefonjournal].ZeitraumBis AND t.ZeitraumBis >= [Telefonjournal].ZeitraumBis) As [ZeitraumBis]
  FROM [VALDELOR].[Telefonjournal]
  WHERE [ZeitraumVon] > @p0 AND [ZeitraumBis] < @p1 AND LEN([TnExternNr]) > 4 AND KontaktID <> 1


SELECT  [Telefonjournal].ID, t.ZeitraumVon, t.ZeitraumBis, [Telefonjournal].[TnInternName], [Telefonjournal].[TnExternNr], [Telefonjournal].[TnExternName]
FROM (
SELECT  DISTINCT [TnExternNr]
				 ,(SELECT MIN(t.[ZeitraumVon])
				   FROM @ITERATION1 as t
				   WHERE t.TnExternNr = [Telefonjournal].TnExternNr AND 
						 DATEADD(minute,2, t.ZeitraumBis) >= [Telefonjournal].ZeitraumVon AND t.ZeitraumVon <= [Telefonjournal].ZeitraumVon) As [ZeitraumVon]
				 ,(SELECT MAX(t.[ZeitraumBis])
				   FROM @ITERATION1 as t
				   WHERE t.TnExternNr = [Telefonjournal].TnExternNr AND 
						 DATEADD(minute,-2, t.ZeitraumVon) <= [Telefonjournal].ZeitraumBis AND t.ZeitraumBis >= [Telefonjournal].ZeitraumBis) As [ZeitraumBis]
FROM @ITERATION1 as [Telefonjournal]) as t
JOIN [VALDELOR].[Telefonjournal]
ON [Telefonjournal].[TnExternNr] = t.[TnExternNr] AND [Telefonjournal].ZeitraumVon = t.ZeitraumVon

ROLLBACK TRANSACTION";
            }

            public static IEnumerable<LoadSupport> LoadWert(DateTime Von, DateTime Bis)
            {
                using QlDataContext mContext = ConnectionManager.NewDataContext(nameof(LoadWert));
                // @p0 and @p1 are bound, in order, to Von and Bis.
                return LoadClassBase.Load<LoadSupport>(mContext, new object[] { Von, Bis });
            }
        }
    }
}
