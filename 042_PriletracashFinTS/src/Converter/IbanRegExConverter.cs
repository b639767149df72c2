/*
 * Picks a regular expression describing the space-grouped form of an IBAN, based on the IBAN's
 * first two characters, for use as a one-way WPF value converter. The static constructor fills a
 * table of per-country block templates and then creates the shared instance exposed by Instance.
 * Convert has three outcomes. "DE" gets a fixed digits-only pattern. A code found in the table
 * gets a pattern built from the lengths of that template's blocks. Anything else, including null,
 * short or blank input, gets a generic default pattern. ConvertBack is not supported.
 */
using System.Globalization;
using System.Windows.Data;

namespace Priletra.cash.fints.Converter
{
    /// <summary>
    /// Holds no per-instance state, so the single shared Instance can serve every binding; all
    /// lookup data is static.
    /// </summary>
    public class IbanRegExConverter : IValueConverter
    {
        /// <summary>
        /// Keys are two-letter country codes; each value is "blocks;name". Convert reads only the
        /// part before the semicolon and uses only the length of each space-separated block, never
        /// its letters, so the padded name after the semicolon has no effect.
        /// </summary>
        private static Dictionary<string, string> IbanRegExTemplateDictionary;

        /// <summary>
        /// Created once at the end of the static constructor and returned unchanged by Instance.
        /// </summary>
        private static IbanRegExConverter instance;

        /// <summary>
        /// Matches two capital letters and two digits, then two 4-character blocks, one block of 3
        /// or 4, up to four blocks of 1 to 4, and an optional block of 1 or 2, each block preceded
        /// by a single space; the pattern carries no ^ or $ anchors.
        /// </summary>
        private const string DefaultIbanRegEx = @"([A-Z]{2}[0-9]{2})( [0-9A-Z]{4}){2}( [0-9A-Z]{3,4})( [0-9A-Z]{1,4}){0,4}( [0-9A-Z]{1,2}){0,1}";

        /// <summary>
        /// Digits only after the country code and check digits: four blocks of 4 and one of 2, each
        /// preceded by a space, for 22 characters without spaces.
        /// </summary>
        private const string DE_IbanRegEx = @"([A-Z]{2}[0-9]{2})( [0-9]{4}){4}( [0-9]{2})";


        /// <summary>
        /// Runs before the first access to any static member, so the table is complete before
        /// Instance is handed out or Convert runs.
        /// </summary>
        static IbanRegExConverter()
        {
            IbanRegExTemplateDictionary = new Dictionary<string, string>
            {
                { "AD", "bbbb ssss kkkk kkkk kkkk;Andorra                                                      " },
                { "AE", "bbbk kkkk kkkk kkkk kkk;Vereinigte Arabische Emirate                                  " },
                { "AL", "bbbs sssK kkkk kkkk kkkk kkkk;Albanien                                                " },
                { "AO", "bbbb ssss kkkk kkkk kkkK K;Angola                                                     " },
                { "AT", "bbbb bkkk kkkk kkkk;Österreich                                                        " },
                { "AZ", "bbbb kkkk kkkk kkkk kkkk kkkk;Aserbaidschan                                           " },
                { "BA", "bbbs sskk kkkk kkKK;Bosnien und Herzegowina                                           " },
                { "BE", "bbbk kkkk kkKK;Belgien                                                                " },
                { "BF", "bbbb bsss sskk kkkk kkkk kKK;Burkina Faso                                             " },
                { "BG", "bbbb ssss ddkk kkkk kk;Bulgarien                                                      " },
                { "BH", "bbbb kkkk kkkk kkkk kk;Bahrain                                                        " },
                { "BI", "kkkk kkkk kkkk;Burundi                                                                " },
                { "BJ", "bbbb bsss sskk kkkk kkkk kkKK;Benin                                                   " },
                { "BR", "bbbb bbbb ssss skkk kkkk kkkk k;Brasilien                                             " },
                { "BY", "ssss bbbb kkkk kkkk kkkk kkkk;Weißrussland                                            " },
                { "CF", "bbbb bsss sskk kkkk kkkk kKK;Zentralafrikanische Republik                             " },
                { "CG", "bbbb bsss sskk kkkk kkkk kKK;Kongo (Brazzaville)                                      " },
                { "CH", "bbbb bkkk kkkk kkkk k;Schweiz                                                         " },
                { "CI", "bbbb bsss sskk kkkk kkkk kkKK;Côte d’Ivoire (Elfenbeinküste)                          " },
                { "CM", "bbbb bsss sskk kkkk kkkk kKK;Kamerun                                                  " },
                { "CR", "0kkk kkkk kkkk kkkk kk;Costa Rica                                                     " },
                { "CV", "bbbb ssss kkkk kkkk kkkK K;Kap Verde                                                  " },
                { "CY", "bbbs ssss kkkk kkkk kkkk kkkk;Zypern                                                  " },
                { "CZ", "bbbb kkkk kkkk kkkk kkkk;Tschechien                                                   " },
                { "DE", "bbbb bbbb kkkk kkkk kk;Deutschland                                                    " },
                { "DK", "bbbb kkkk kkkk kK;Dänemark                                                            " },
                { "DO", "bbbb kkkk kkkk kkkk kkkk kkkk;Dominikanische Republik                                 " },
                { "DZ", "bbbs ssss kkkk kkkk kkKK;Algerien                                                     " },
                { "EE", "bbkk kkkk kkkk kkkK;Estland                                                           " },
                { "EG", "kkkk kkkk kkkk kkkk kkkk kkk;Ägypten                                                  " },
                { "ES", "bbbb ssss KKkk kkkk kkkk;Spanien                                                      " },
                { "FI", "bbbb bbkk kkkk kK;Finnland                                                            " },
                { "FO", "bbbb kkkk kkkk kK;Färöer                                                              " },
                { "FR", "bbbb bsss sskk kkkk kkkk kKK;Frankreich                                               " },
                { "GA", "bbbb bsss sskk kkkk kkkk kKK;Gabun                                                    " },
                { "GB", "bbbb ssss sskk kkkk kk;Vereinigtes Königreich                                         " },
                { "GE", "bbkk kkkk kkkk kkkk kk;Georgien                                                       " },
                { "GI", "bbbb kkkk kkkk kkkk kkk;Gibraltar                                                     " },
                { "GL", "bbbb kkkk kkkk kK;Grönland                                                            " },
                { "GR", "bbbs sssk kkkk kkkk kkkk kkk;Griechenland                                             " },
                { "GT", "bbbb kkkk kkkk kkkk kkkk kkkk;Guatemala                                               " },
                { "HR", "bbbb bbbk kkkk kkkk k;Kroatien                                                        " },
                { "HU", "bbbs sssK kkkk kkkk kkkk kkkK;Ungarn                                                  " },
                { "IE", "bbbb ssss sskk kkkk kk;Irland                                                         " },
                { "IL", "bbbs sskk kkkk kkkk kkk;Israel                                                        " },
                { "IQ", "bbbb sssk kkkk kkkk kkk;Irak                                                          " },
                { "IR", "kkkk kkkk kkkk kkkk kkkk kk;Iran                                                      " },
                { "IS", "bbbb sskk kkkk XXXX XXXX XX;Island                                                    " },
                { "IT", "Kbbb bbss sssk kkkk kkkk kkk;Italien                                                  " },
                { "JO", "bbbb ssss kkkk kkkk kkkk kkkk kk;Jordanien                                            " },
                { "KW", "bbbb kkkk kkkk kkkk kkkk kkkk kk;Kuwait                                               " },
                { "KZ", "bbbk kkkk kkkk kkkk;Kasachstan                                                        " },
                { "LB", "bbbb kkkk kkkk kkkk kkkk kkkk;Libanon                                                 " },
                { "LC", "ssss bbbb kkkk kkkk kkkk kkkk kkkk;St. Lucia                                          " },
                { "LI", "bbbb bkkk kkkk kkkk k;Liechtenstein                                                   " },
                { "LT", "bbbb bkkk kkkk kkkk;Litauen                                                           " },
                { "LU", "bbbk kkkk kkkk kkkk;Luxemburg                                                         " },
                { "LV", "bbbb kkkk kkkk kkkk k;Lettland                                                        " },
                { "MC", "bbbb bsss sskk kkkk kkkk kKK;Monaco                                                   " },
                { "MD", "bbkk kkkk kkkk kkkk kkkk;Moldau                                                       " },
                { "ME", "bbbk kkkk kkkk kkkk KK;Montenegro                                                     " },
                { "MG", "bbbb bsss sskk kkkk kkkk kKK;Madagaskar                                               " },
                { "MK", "bbbk kkkk kkkk kKK;Nordmazedonien                                                     " },
                { "ML", "bbbb bsss sskk kkkk kkkk kkKK;Mali                                                    " },
                { "MR", "bbbb bsss sskk kkkk kkkk kKK;Mauretanien                                              " },
                { "MT", "bbbb ssss skkk kkkk kkkk kkkk kkk;Malta                                               " },
                { "MU", "bbbb bbss kkkk kkkk kkkk kkkK KK;Mauritius                                            " },
                { "MZ", "bbbb ssss kkkk kkkk kkkK K;Mosambik                                                   " },
                { "NL", "bbbb kkkk kkkk kk;Niederlande                                                         " },
                { "NO", "bbbb kkkk kkK;Norwegen                                                                " },
                { "PK", "bbbb rrkk kkkk kkkk kkkk;Pakistan                                                     " },
                { "PL", "bbbs sssK kkkk kkkk kkkk kkkk;Polen                                                   " },
                { "PS", "bbbb rrrr rrrr rkkk kkkk kkkk k;Palästinensische Autonomiegebiete                     " },
                { "PT", "bbbb ssss kkkk kkkk kkkK K;Portugal                                                   " },
                { "QA", "bbbb kkkk kkkk kkkk kkkk kkkk k;Katar                                                 " },
                { "RO", "bbbb kkkk kkkk kkkk kkkk;Rumänien                                                     " },
                { "RS", "bbbk kkkk kkkk kkkk KK;Serbien                                                        " },
                { "SA", "bbkk kkkk kkkk kkkk kkkk;Saudi-Arabien                                                " },
                { "SC", "bbbb bbbb kkkk kkkk kkkk kkkk XXX;Seychellen                                          " },
                { "SE", "bbbk kkkk kkkk kkkk kkkK;Schweden                                                     " },
                { "SI", "bbss skkk kkkk kKK;Slowenien                                                          " },
                { "SK", "bbbb ssss sskk kkkk kkkk;Slowakei                                                     " },
                { "SM", "Kbbb bbss sssk kkkk kkkk kkk;San Marino                                               " },
                { "SN", "bbbb bsss sskk kkkk kkkk kkKK;Senegal                                                 " },
                { "ST", "bbbb ssss kkkk kkkk kkkK K;São Tomé und Príncipe                                      " },
                { "SV", "ssss bbbb kkkk kkkk kkkk kkkk;El Salvador                                             " },
                { "TL", "bbbk kkkk kkkk kkkk kKK;Osttimor                                                      " },
                { "TN", "bbss skkk kkkk kkkk kkKK;Tunesien                                                     " },
                { "TR", "bbbb brkk kkkk kkkk kkkk kk;Türkei                                                    " },
                { "UA", "bbbb bbkk kkkk kkkk kkkk kkkk k;Ukraine                                               " },
                { "VA", "bbbk kkkk kkkk kkkk kkkk kk;Vatikanstadt                                              " },
                { "VG", "bbbb kkkk kkkk kkkk kkkk;Britische Jungferninseln                                     " },
                { "XK", "bbbb kkkk kkkk kkkk;Kosovo                                                            " }
            };

            instance = new IbanRegExConverter();
        }

        public static IbanRegExConverter Instance => instance;

        /// <summary>
        /// value is turned into text with ToString, so any object is accepted. The first two
        /// characters pick the pattern, and targetType, parameter and culture are not read.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var iban = value?.ToString();
            string phl;
            // For a null iban the lifted comparison null > 1 is false, so null, "" and
            // one-character strings all leave phl null and take the default pattern below.
            if (!(iban?.Length > 1))
            {
                phl = null;
            }
            else
            {
                // The two characters are taken exactly as given, with no trimming or upper-casing,
                // so "de89..." or a leading space will not match "DE" or any table key.
                phl = iban?.Substring(0, 2);
            }
            var countryCode = phl;
            // Also catches strings of two or more characters that are entirely whitespace.
            if (string.IsNullOrWhiteSpace(iban) || countryCode == null)
            {
                return DefaultIbanRegEx;
            }

            // Checked before the table, so the "DE" table entry never shapes the result; German
            // IBANs get the fixed digits-only pattern instead.
            if (countryCode == "DE")
            {
                return DE_IbanRegEx;
            }

            string xtemplate;

            // The dictionary uses the default case-sensitive string comparer, so only upper-case
            // codes are found.
            if (IbanRegExTemplateDictionary.TryGetValue(countryCode, out xtemplate))
            {
                // Every table-built pattern starts with the same country-and-check-digit group as
                // the two fixed patterns.
                var regEx = @"([A-Z]{2}[0-9]{2})";
                var templateBlocks = xtemplate.Split(';')[0];
                var elements = templateBlocks.Split(' ');

                foreach (var element in elements)
                {
                    // In the interpolated verbatim string, "{{" and "}}" give literal braces
                    // around the inserted length. For "AT" the blocks "bbbb bkkk kkkk kkkk" give
                    // four "( [0-9A-Z]{4})" groups after the prefix, and "NO" ("bbbb kkkk kkK")
                    // gives lengths 4, 4 and 3.
                    regEx += $@"( [0-9A-Z]{{{element.Length}}})";
                }
                return regEx;
            }

            // Codes absent from the table, such as "US", fall back to the generic pattern rather
            // than failing.
            return DefaultIbanRegEx;
        }

        /// <summary>
        /// One-way only: calling this from a TwoWay or OneWayToSource binding throws
        /// NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
