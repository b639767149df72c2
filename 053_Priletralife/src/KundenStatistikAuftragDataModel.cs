using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Datenmodell eines Auftrags mit den Aktivitätszeiträumen seiner Teilnehmer - für die
    /// Aktivitäts-Statistik. Written from its callers (the statistics' loader, day and order view
    /// models).
    /// </summary>
    public class KundenStatistikAuftragDataModel
    {
        /// <summary>
        /// One participant's active period in the order (Von and Bis inclusive, by day), with the
        /// order type of the period and the programmes it was active in.
        /// </summary>
        public record TnAktivZeitraum(long TnID, DateTime AktivVon, DateTime AktivBis, string Typ, bool BamfAktiv, bool EmawAktiv, bool JnwAktiv, bool LbrAktiv)
        {
            public bool AktivAm(DateTime Tag) => AktivVon.Date <= Tag.Date && AktivBis.Date >= Tag.Date;
        }

        /// <summary>
        /// The participants of the order active on one day, counted once each.
        /// </summary>
        public record ZeitraumTnAktiv(int TnCount, int BamfTnCount, int EmawTnCount, int JnwTnCount, int LbrTnCount, string AuftragsTyp);

        public readonly string Datenbank;
        public readonly long ID;
        public readonly string Bezeichnung;
        public readonly TnAktivZeitraum[] Zeiträume;

        public KundenStatistikAuftragDataModel(string Datenbank, long ID, string Bezeichnung, TnAktivZeitraum[] Zeiträume)
        {
            this.Datenbank = Datenbank;
            this.ID = ID;
            this.Bezeichnung = Bezeichnung;
            this.Zeiträume = Zeiträume;
        }

        private int AnzahlAm(DateTime Tag, Func<TnAktivZeitraum, bool> Filter)
        {
            return Zeiträume.Where(z => z.AktivAm(Tag) && Filter(z)).Select(z => z.TnID).Distinct().Count();
        }

        public int AktivAm(DateTime Tag) => AnzahlAm(Tag, z => true);
        public int AktivAlsBamfAm(DateTime Tag) => AnzahlAm(Tag, z => z.BamfAktiv);
        public int AktivAlsEmawAm(DateTime Tag) => AnzahlAm(Tag, z => z.EmawAktiv);
        public int AktivAlsJnwAm(DateTime Tag) => AnzahlAm(Tag, z => z.JnwAktiv);
        public int AktivAlsLbrAm(DateTime Tag) => AnzahlAm(Tag, z => z.LbrAktiv);

        /// <summary>
        /// The counts of the day, or null when no participant is active then. The order type is
        /// the one of the latest period begun by that day.
        /// </summary>
        public ZeitraumTnAktiv? GetZeitraum(DateTime Datum)
        {
            var Aktiv = Zeiträume.Where(z => z.AktivAm(Datum)).ToArray();
            if (Aktiv.Length == 0)
                return null;

            return new ZeitraumTnAktiv(AktivAm(Datum), AktivAlsBamfAm(Datum), AktivAlsEmawAm(Datum), AktivAlsJnwAm(Datum), AktivAlsLbrAm(Datum),
                Aktiv.OrderByDescending(z => z.AktivVon).First().Typ);
        }

        /// <summary>
        /// The days on which the active participants change: each start, and the day after each
        /// end (Bis is inclusive).
        /// </summary>
        public IEnumerable<DateTime> GetImportantDates()
        {
            return Zeiträume.Select(z => z.AktivVon.Date).Concat(Zeiträume.Select(z => z.AktivBis.Date.AddDays(1)));
        }
    }
}
