/*
 * Postal part of an address for printing, with a one-line ToString and a combined
 * postcode-and-town string.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Printing.PrintModels
{
    public class AdressenTypePrintModel : PrintModelBase
    {
        public AdressenTypePrintModel(AdressenType dbItem)
        {
            // A null source leaves every property null, and ToString then returns null.
            if (dbItem == null)
                return;
            HausNr = dbItem.HausNr;
            Ort = dbItem.Ort;
            Plz = dbItem.Plz;
            Postfach = dbItem.Postfach;
            StraßeVoll = dbItem.Strasse;
            Straße = dbItem.Straße;
            Zustellzusatz = dbItem.Zustellzusatz;
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(StraßeVoll) && string.IsNullOrEmpty(Plz) && string.IsNullOrEmpty(Ort))
                return default!;

            // Separators follow only the parts that are present. For example, an empty street with
            // Plz "10115" and Ort "Nordstadt" gives "10115 Nordstadt".
            return $"{StraßeVoll}{(string.IsNullOrEmpty(StraßeVoll) ? "" : ", ")}{Plz}{(string.IsNullOrEmpty(Plz) ? "" : " ")}{Ort}";
        }

        /// <summary>
        /// Trimming drops the space when either part is missing.
        /// </summary>
        public string PlzOrt => (Plz + " " + Ort).Trim();

        public string Zustellzusatz { get; set; }

        public string Straße { get; set; }

        public string StraßeVoll { get; set; }

        public string Postfach { get; set; }

        public string Plz { get; set; }

        public string Ort { get; set; }

        public string HausNr { get; set; }
    }
}
