/*
 * Print model for a time account. It copies the account's identifiers, person details, start
 * values and current values from the account view model. The renamed properties take their values
 * from ID (KontoID) and TeilnahmeverlaufID (PersonTnvID). It also converts the bookings of the
 * underlying entity into booking print models, ordered by period start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Zeiterfassung
{
    public class ZeitkontoPrintModel
    {
        public ZeitkontoPrintModel(ZeiterfassungskontoViewModel Zeiterfassung)
        {
            this.Auftragname = Zeiterfassung.Auftragname;
            this.PersonImportKz = Zeiterfassung.PersonImportKz;
            this.PersonName = Zeiterfassung.PersonName;
            this.PersonNameImport = Zeiterfassung.PersonNameImport;
            this.Persongeburtsdatum = Zeiterfassung.PersonGeburtsdatum;
            this.StartwertHaben = Zeiterfassung.StartwertHaben;
            this.StartwertSoll = Zeiterfassung.StartwertSoll;
            this.StartwertBemerkungen = Zeiterfassung.StartwertBemerkungen;
            this.KontoID = Zeiterfassung.ID;
            this.PersonID = Zeiterfassung.PersonID;
            this.Periode = Zeiterfassung.Periode;
            this.PersonTnvID = Zeiterfassung.TeilnahmeverlaufID;
            this.Wert = Zeiterfassung.Wert;
            this.WertDatum = Zeiterfassung.WertDatum;
            this.WertHaben = Zeiterfassung.WertHaben;
            this.WertSoll = Zeiterfassung.WertSoll;
            // When the entity has no booking collection, Buchungen stays null rather than empty,
            // so report code must allow for null.
            if (Zeiterfassung.OriginalItem.Buchungen != null)
            {
                // Bookings are sorted by Zeitraum.Von in ascending order, and those without a
                // start come first. OrderBy is stable, so bookings with equal starts keep their
                // stored order. Each booking's print model may throw for hour-based kinds whose
                // period start or end is missing.
                this.Buchungen = Zeiterfassung.OriginalItem.Buchungen.OrderBy(x => x.Zeitraum.Von).Select(x => new ZeitkontoBuchungPrintModel(x)).ToArray();
            }
        }
        /// <summary>
        /// This is null when the source entity has no booking collection.
        /// </summary>
        public IEnumerable<ZeitkontoBuchungPrintModel> Buchungen { get; set; }
        public double WertSoll { get; set; }

        public double WertHaben { get; set; }

        public DateTime WertDatum { get; set; }

        public double Wert { get; set; }

        public int? PersonID { get; set; }

        public int KontoID { get; set; }

        public int? PersonTnvID { get; set; }
        public ZeitraumType Periode { get; set; }
        public string StartwertBemerkungen { get; set; }

        public double StartwertSoll { get; set; }

        public double StartwertHaben { get; set; }

        public DateTime? Persongeburtsdatum { get; set; }

        public string PersonNameImport { get; set; }


        public string PersonName { get; set; }

        public string PersonImportKz { get; set; }


        public string Auftragname { get; set; }

        
    }
}
