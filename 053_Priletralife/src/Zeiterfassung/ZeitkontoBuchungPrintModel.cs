/*
 * Print model for one account booking. It copies the booking's values and the name of its kind.
 * For some calculation kinds it then replaces one of the two values with the length of the booking
 * period in hours.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Zeiterfassung
{
    public class ZeitkontoBuchungPrintModel
    {
        public ZeitkontoBuchungPrintModel(ZeiterfassungskontoBuchungen Buchung)
        {
            this.ArtBezeichnung = Buchung.Art.Bezeichnung;
            this.Bemerkungen = Buchung.Bemerkungen;
            this.BuchungID = Buchung.ID;
            this.Quelle = Buchung.Quelle;
            this.WertHaben = Buchung.WertHaben;
            this.WertSoll = Buchung.WertSoll;
            this.Zeitraum = Buchung.Zeitraum;

            // For hour-based kinds, throws if Von or Bis is null; e.g. 08:00 to 12:30 gives 4.5 hours.
            System.Func<double> timespan = () => (Buchung.Zeitraum.Bis.Value - Buchung.Zeitraum.Von.Value).TotalHours;

            // Kinds 2 and 5 put the duration on the Haben side, and kinds 1 and 4 put it on the
            // Soll side. For any other kind both stored values stay unchanged, and the period is
            // never read.
            if (Buchung.Art.Berechnungsart == 2 || Buchung.Art.Berechnungsart == 5)
            {
                this.WertHaben = timespan();
            }
            else if (Buchung.Art.Berechnungsart == 1 || Buchung.Art.Berechnungsart == 4)
            {
                this.WertSoll = timespan();
            }
        }

        public ZeitraumType Zeitraum { get; set; }

        public double WertSoll { get; set; }

        public double WertHaben { get; set; }

        public int Quelle { get; set; }

        public int BuchungID { get; set; }

        public string Bemerkungen { get; set; }

        public string ArtBezeichnung { get; set; }
    }
}
