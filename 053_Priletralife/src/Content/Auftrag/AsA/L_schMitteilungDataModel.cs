/*
 * Turns a deletion notice match from AsaHelper into typed data. LöschMitteilungValidationResult
 * reads the named groups and fills a LöschMitteilungData record. Data stays null when the match
 * failed or no match was given.
 */
using Raldero.Infrastructure;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Priletra.life.Content.Auftrag.Asa
{
    public record LöschMitteilungData
    {
        public String MnJahr { get; set; }

        public String BeglMonatVon { get; set; }

        public String BeglMonatBis { get; set; }

        public ZeitraumType Zeitraum { get; set; }

        public decimal BeglStdProMonat { get; set; }

        public UnterstuetzungsElementTyp BeglElement { get; set; }

        public decimal StdGesamt { get; set; }

        public int MinProStunde { get; set; }

        public enum UnterstuetzungsElementTyp
        {
            StuetzuFoerderunterricht,
            StabilisierungbetrieblicherBerufsausbildung,
            Unterstützungsbudget
        }
    }

    public class LöschMitteilungValidationResult
    {
        /// <summary>
        /// Exact text compared against the captured element; any other captured element counts as
        /// Stütz- und Förderunterricht.
        /// </summary>
        const string SbbString = "Stabilisierung Berufsausbildung";

        /// <summary>
        /// Used for a missing text: IsValid stays false and Data null.
        /// </summary>
        public LöschMitteilungValidationResult()
        {
        }

        public LöschMitteilungValidationResult(Match match)
        {
            this.IsValid = match.Success;
            // With de-DE, "12,5" parses as 12.5, while "12.5" would read as 125 because '.' is the
            // group separator.
            CultureInfo culture = CultureInfo.CreateSpecificCulture("de-DE");

            if (IsValid)
            {
                // Zeitraum runs from the first day of the from month to the last day of the to
                // month, so 03.2024 to 08.2024 gives 01.03.2024 to 31.08.2024. Missing monthly
                // hours become 0, a missing element becomes Unterstützungsbudget, and a missing
                // minute limit becomes 60. StdGesamt is read without a Success check, so that
                // group has to have matched.
                this.Data = new LöschMitteilungData()
                {
                    MnJahr = match.Groups["MnJahr"].Value,
                    Zeitraum = new ZeitraumType(
                        DateTime.Parse("01." + match.Groups["VonMonat"].Value + "." + match.Groups["VonJahr"].Value, culture),
                        DateTime.Parse("01." + match.Groups["BisMonat"].Value + "." + match.Groups["BisJahr"].Value, culture).LastDayInMonth()
                        ),
                    BeglStdProMonat = match.Groups["BeglStdProMonat"].Success ? decimal.Parse(match.Groups["BeglStdProMonat"].Value, culture) : decimal.Zero,
                    BeglElement = match.Groups["BeglElement"].Success
                        ? match.Groups["BeglElement"].Value == SbbString
                            ? LöschMitteilungData.UnterstuetzungsElementTyp.StabilisierungbetrieblicherBerufsausbildung
                            : LöschMitteilungData.UnterstuetzungsElementTyp.StuetzuFoerderunterricht
                        : LöschMitteilungData.UnterstuetzungsElementTyp.Unterstützungsbudget,
                    StdGesamt = decimal.Parse(match.Groups["StdGesamt"].Value, culture),
                    MinProStunde = match.Groups["MinProStunde"].Success ? int.Parse(match.Groups["MinProStunde"].Value) : 60
                };
            }
        }

        public Boolean IsValid { get; }

        public LöschMitteilungData Data { get; }
    }
}
