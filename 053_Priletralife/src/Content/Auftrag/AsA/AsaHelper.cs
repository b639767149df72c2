/*
 * Parses and formats the text of AsA eM@w messages. It extracts a numbered measure year with its
 * date range, a support duration from a remark, and the fields of a deletion notice, which has a
 * separate pattern for notices from 2024-08 on. It also builds contingent names, remark texts and
 * monthly hour figures. The regexes are static and shared by all calls. GetMnJahr and
 * GetDauerBegleitungsstunden throw on text that does not match, while the deletion notice parser
 * returns a result marked invalid.
 */
using Raldero.Infrastructure;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Priletra.life.Managers.Cases;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Auftrag.Asa
{
    public static partial class AsaHelper
    {
        /// <summary>
        /// The three ContingentState values grouped as not acceptable.
        /// </summary>
        public static ContingentState[] NotAcceptableStatus = new ContingentState[]
        {
            ContingentState.innerRegel,
            ContingentState.limit,
            ContingentState.limitErr,
        };

        public const int UeFaktor = 45;

        /// <summary>eM@w event kinds of an AsA report of support hours and of the agency's answer to it.</summary>
        public const string MeldungLeistungsstundenType = "AsAMeldungBegleitungsstunden";
        public const string ReaktionAufMeldungLeistungsstundenType = "AsAZustimmungMeldungBegleitungsstunden";

        /// <summary>
        /// Matches from the start of the text: digits, a colon and a space, then two ten-character
        /// runs of digits and dots joined by " - ", as in "1: 01.01.2022 - 31.12.2022". Text after
        /// the second date is ignored.
        /// </summary>
        private static readonly Regex MnJahrRegex = new Regex(@"^(?<year>\d*):\s(?<begin>[\d\.]{10})\s-\s(?<end>[\d\.]{10})");

        /// <summary>
        /// Accepts either a plain decimal duration, or one of two fixed factors times a duration,
        /// followed by Stunden or Minuten. Both branches capture into the same Dauer group. The
        /// unit group is captured but never read by the calculation.
        /// </summary>
        private static readonly Regex BegleitungsstundenBemerkungenRexeg = new Regex(@"^Begleitung: Teilnehmer (?:(?<Dauer>\d+?[.,]\d+?)|(?<Faktor>(0[,.]0008|2[,.]8056))\s*\*\s*(?<Dauer>[0-9]+[,.]?[0-9]*))\s(?<unit>Stunden|Minuten)");

        /// <summary>
        /// The two named support elements of a deletion notice ("Stabilisierung Berufsausbildung",
        /// "Stütz- und Förderunterricht").
        /// </summary>
        internal const string ValBeglElementPattern = @"(?:Stabilisierung\sBerufsausbildung|Stütz-\sund\sFörderunterricht)";

        /// <summary>
        /// Older deletion notice layout: measure year, from and to month as MM.yyyy, then monthly
        /// hours after a "£" marker, a lump-sum "pauschal" element, or a total hour figure, plus an
        /// optional minute limit.
        /// </summary>
        private static string ValLöschMitteilungPattern = @"^(?<MnJahr>\d*):\s(?<VonMonat>\d{2})\.(?<VonJahr>\d{4})\s-\s(?<BisMonat>\d{2})\.(?<BisJahr>\d{4}).*(?:" +
                                                   @"£(?<BeglStdProMonat>[\d.,]*)\s\/\sMonat\sfür\s" + AsaHelper.ValBeglElementPattern + @".*\s\/|" +
                                                   @"pauschal\s(?<BeglElement>" + AsaHelper.ValBeglElementPattern + @").*\s(?=(?:Begleitung\sgesamt|Begrenzung)?)|" +
                                                   @"Begleitung\sgesamt:?\s(?<StdGesamt>[\d.,]*)\sStunden.*?)" +
                                                   @"(?:.*?Begrenzung\sauf\s(?<MinProStunde>[\d]*)\sMinuten\sProStunde)?";

        /// <summary>
        /// Notices from 2024-08 on must contain "£45 / " followed by either a named support element
        /// or "Betrieb" and " / Monat ", then the total hours. BeglStdProMonat never exists here,
        /// and BeglElement stays uncaptured for "Betrieb".
        /// </summary>
        private static string ValLöschMitteilungPattern_2024_08 = @"^(?<MnJahr>\d*):\s(?<VonMonat>\d{2})\.(?<VonJahr>\d{4})\s-\s(?<BisMonat>\d{2})\.(?<BisJahr>\d{4}).*" +
                                                                  @"(?:£45\s\/\s((?:(?<BeglElement>" + AsaHelper.ValBeglElementPattern + @")|(?:Betrieb))\s\/\sMonat\s))" +
                                                                  @"Begleitung\sgesamt:\s(?<StdGesamt>[\d.,]*)\sStunden.*?" +
                                                                  @"(?:.*?Begrenzung\sauf\s(?<MinProStunde>[\d]*)\sMinuten\sProStunde)?";

        private static Regex ValLöschMitteilungRegex = new Regex(ValLöschMitteilungPattern);

        private static Regex ValLöschMitteilungRegex_2024_08 = new Regex(ValLöschMitteilungPattern_2024_08);

        /// <summary>
        /// Parses the dates with the "de" culture, so "1: 01.03.2022 - 28.02.2023" gives No 1,
        /// Begin 1 March and End 28 February. An empty year number still matches the regex, but
        /// int.Parse then throws FormatException.
        /// </summary>
        public static AsaMnJahr GetMnJahr(String EmawString)
        {
            var match = MnJahrRegex.Match(EmawString);
            if (!match.Success)
            {
                throw new ArgumentException("The string is in wrong format. Use '1: 01.01.2022 - 31.12.2022'.");
            }

            var culture = CultureInfo.GetCultureInfo("de");

            return new AsaMnJahr()
            {
                No = int.Parse(match.Groups["year"].Value),
                Begin = DateTime.Parse(match.Groups["begin"].Value, culture),
                End = DateTime.Parse(match.Groups["end"].Value, culture)
            };
        }

        /// <summary>
        /// "Begleitung: Teilnehmer 1,5 Stunden" returns 1.5. "… 2,8056 * 30 Minuten" returns 2.8056
        /// × 30 / 60 = 1.4028.
        /// </summary>
        public static double GetDauerBegleitungsstunden(String EmawBemerkungString)
        {
            var match = BegleitungsstundenBemerkungenRexeg.Match(EmawBemerkungString);
            if (!match.Success)
            {
                throw new ArgumentException("Der Text entspricht nicht den Vorgaben im fachlichen Infopaket.");
            }

            var culture = CultureInfo.GetCultureInfo("de");

            var faktorGroup = match.Groups["Faktor"];
            // Under the German culture '.' is a group separator, so "1.5" would parse as 15.
            // Turning it into ',' makes both separators read as a decimal point.
            var dauer = double.Parse(match.Groups["Dauer"].Value.Replace('.', ','), culture);

            if (!faktorGroup.Success)
            {
                return dauer;
            }

            var faktor = double.Parse(faktorGroup.Value.Replace('.', ','), culture);

            return (dauer * faktor) / 60;
        }

        /// <summary>
        /// Von and Bis must both have values. For 15.03.2024 to 20.05.2024 the result is
        /// "Kontingent 3/2024 bis 5/2024", and a range inside one month gives "Kontingent 3/2024".
        /// </summary>
        public static string GenerateTnContingentName(ZeitraumType zeitraum)
        {
            StringBuilder stringBuilder = new StringBuilder("Kontingent ");

            if (zeitraum.Von.Value.FirstDayInMonth() != zeitraum.Bis.Value.FirstDayInMonth())
            {
                stringBuilder.Append($"{zeitraum.Von.Value.Month}/{zeitraum.Von.Value.Year}");
                stringBuilder.Append(" bis ");
                stringBuilder.Append($"{zeitraum.Bis.Value.Month}/{zeitraum.Bis.Value.Year}");
            }
            else
            {
                stringBuilder.Append($"{zeitraum.Von.Value.Month}/{zeitraum.Von.Value.Year}");
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Periods reported equal by == match regardless of the ids. Otherwise both ids must be the
        /// same non-empty Guid, and both periods must be one month long, start in the same calendar
        /// month and overlap.
        /// </summary>
        public static bool MatchesMonthlyContingent(ZeitraumType existingPeriod, Guid? existingCoSachId, ZeitraumType newPeriod, Guid? newCoSachId)
        {
            if (existingPeriod == newPeriod)
            {
                return true;
            }

            if (newCoSachId is not null && newCoSachId != Guid.Empty &&
                newCoSachId == existingCoSachId &&
                existingPeriod != null &&
                newPeriod != null &&
                existingPeriod.IsOneMonth() &&
                newPeriod.IsOneMonth() &&
                existingPeriod.Von.Value.Year == newPeriod.Von.Value.Year &&
                existingPeriod.Von.Value.Month == newPeriod.Von.Value.Month &&
                existingPeriod.Von <= newPeriod.Bis &&
                newPeriod.Von <= existingPeriod.Bis)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A null text yields the parameterless result, which has IsValid false and Data null. The
        /// flag selects which of the two notice patterns is applied.
        /// </summary>
        public static LöschMitteilungValidationResult GetKontingentLöschMitteilungData(bool IsMnAb_2024_08, string EmawText)
        {
            if (EmawText == null)
            {
                return new LöschMitteilungValidationResult();
            }
            else
            {
                return new LöschMitteilungValidationResult(IsMnAb_2024_08 ? ValLöschMitteilungRegex_2024_08.Match(EmawText) : ValLöschMitteilungRegex.Match(EmawText));
            }
        }

        public static string GetBegleitungsstundenBemerkung(double gesamtStunden)
        {
            // Formats with de-DE, so 12.5 becomes "Begleitungsstunden gesamt: 12,5 Std.".
            return "Begleitungsstunden gesamt: " + gesamtStunden.ToString(CultureInfo.CreateSpecificCulture("de-DE")) + " Std.";
        }

        public static int GetMonths(ZeitraumType zeitraum)
        {
            // Caps the count at twelve, so an 18-month range gives 12.
            return Math.Min(zeitraum.GetTotalMonths(), 12);
        }

        /// <summary>
        /// Rounds the monthly share up: 50 hours over 12 months is 4.17, giving "5". monthCount
        /// must be positive, because zero gives a non-finite quotient.
        /// </summary>
        public static string GetStundenzahlMonat(double stunden, int monthCount)
        {
            return $"{(int)Math.Ceiling(stunden / monthCount)}";
        }
    }
}
