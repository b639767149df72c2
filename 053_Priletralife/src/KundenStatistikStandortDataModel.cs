/*
 * Holds one customer location: it turns a raw place name, postal code and street with house number
 * into normalised keys (CompareOrt, PlzNumber, CompareStrasse) and keeps a list of date periods in
 * which the location is valid. The constructor runs ReadOrt first, which checks the place against
 * the static KundenStatistikPlzOrtDataModel.PlzListe table and may replace it, then ReadStrasse,
 * which splits the street text with regexes and builds the street key. AddZeitraum merges new
 * periods into the list, and GültigAm and GetImportantDates query it. Equals treats blank keys as
 * wildcards, and when two locations match it copies the more complete place or street data into
 * the other one, so a comparison can change both objects. TryGetGeoData fills Position through a
 * lookup that shares a caller-supplied cache.
 */
using Priletra.life.Reporting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.life
{
    public class KundenStatistikStandortDataModel : IComparable
    {
        /// <summary>
        /// Validity periods; a null Bis means open-ended. The entries are value types, so Remove
        /// finds an entry by its field values.
        /// </summary>
        private List<KundenStatistikZeitraumDataModel> Zeiträume = new List<KundenStatistikZeitraumDataModel>();

        public string Kunde;
        public string Ort;
        public string Plz;
        /// <summary>
        /// Digits of Plz as a number; 0 means no postal code and is treated as "unknown" by IsEmpty
        /// and Equals.
        /// </summary>
        public int PlzNumber;
        public string Strasse;
        public string HausNr;
        public string Zusatz;
        public KundenStatistikStandortPositionDataModel? Position;

        /// <summary>
        /// Normalised place key; it is written only by ReadOrt and by the copying in Equals, so it
        /// stays null after the parameterless constructor.
        /// </summary>
        private string CompareOrt;
        /// <summary>
        /// Normalised street key such as "hauptstr12" built by ReadStrasse; an empty value means
        /// the street is unknown.
        /// </summary>
        private string CompareStrasse;

        public KundenStatistikStandortDataModel(string Ort, string Plz, string Strasse, string HausNr, string Kunde)
        {
            this.Kunde = Kunde;

            // Null place or postal code becomes an empty string, so ReadOrt never sees null.
            ReadOrt(Ort?.Trim() ?? string.Empty, Plz?.Trim() ?? string.Empty);
            // The house number is appended only when both parts are non-blank and the street text
            // does not already contain it, for example "Hauptstr." and "12" give "Hauptstr. 12";
            // ReadStrasse then splits the text again.
            ReadStrasse(string.IsNullOrWhiteSpace(HausNr) ||string.IsNullOrWhiteSpace(Strasse) || Strasse.Contains(HausNr) ? Strasse : Strasse + " " + HausNr);
        }

        public KundenStatistikStandortDataModel()
        { }

        /// <summary>
        /// Returns each period start and the day after each period end, the days on which GültigAm
        /// can change its result; a period from day 1 to day 31 yields day 1 and day 32, and
        /// duplicates are kept.
        /// </summary>
        public IEnumerable<DateTime> GetImportantDates()
        {
            return Zeiträume.Select(z => z.Von).Concat(Zeiträume.Where(z => z.Bis.HasValue).Select(z => z.Bis.Value.AddDays(1)));

        }

        /// <summary>
        /// Both ends are inclusive; Stichtag is compared as given, including any time of day,
        /// against period bounds stored at midnight.
        /// </summary>
        public bool GültigAm(DateTime Stichtag)
        {
            return Zeiträume.Any(z => z.Von <= Stichtag && (!z.Bis.HasValue || z.Bis.Value >= Stichtag));
        }

        public void AddZeitraum(DateTime Von, DateTime? Bis)
        {
            // Periods are stored as whole days so that overlap checks compare days only.
            Von = Von.Date;
            Bis = Bis?.Date;

            // A period whose start lies after its end is ignored without any error.
            if (!Bis.HasValue || Von <= Bis.Value)
            {
                // Looks for a stored period that contains the new start. The projection to a
                // nullable type makes "nothing found" come out as null rather than as a default
                // struct.
                KundenStatistikZeitraumDataModel? ÜberschneidungVon = Zeiträume.Where(z => z.Von <= Von && (!z.Bis.HasValue || z.Bis.Value >= Von))
                    .Select(z => new KundenStatistikZeitraumDataModel?(z)).DefaultIfEmpty().FirstOrDefault();

                if (ÜberschneidungVon.HasValue)
                {
                    // An open-ended period that already contains the start covers the whole new
                    // period.
                    if (!ÜberschneidungVon.Value.Bis.HasValue)
                    {
                        // Der bestehende Zeitraum endet nicht, kann also nicht weiter verlängert werden
                        return;
                    }

                    if (Bis.HasValue && Bis.Value <= ÜberschneidungVon.Value.Bis.Value)
                    {
                        // keine Änderung notwendig
                        return;
                    }

                    // Extends the covering period to the new end, which may also be null. Example:
                    // stored days 1–10, new days 5–20 gives one period, days 1–20.
                    Zeiträume.Remove(ÜberschneidungVon.Value);
                    Zeiträume.Add(new KundenStatistikZeitraumDataModel(ÜberschneidungVon.Value.Von, Bis));
                    return;
                }

                // Reached only when no stored period contains the new start.
                if (Bis.HasValue)
                {
                    // A stored period that contains the new end is extended backwards. Example:
                    // stored days 10–20, new days 1–15 gives days 1–20.
                    KundenStatistikZeitraumDataModel? ÜberschneidungBis = Zeiträume.Where(z => z.Von <= Bis.Value && (!z.Bis.HasValue || z.Bis.Value >= Bis.Value))
                    .Select(z => new KundenStatistikZeitraumDataModel?(z)).DefaultIfEmpty().FirstOrDefault();

                    if (ÜberschneidungBis.HasValue)
                    {
                        Zeiträume.Remove(ÜberschneidungBis.Value);
                        Zeiträume.Add(new KundenStatistikZeitraumDataModel(Von, ÜberschneidungBis.Value.Bis));
                        return;
                    }

                    // Neither end of the new period lies inside a stored one, so stored periods
                    // fully inside it are removed before it is added. Touching periods, such as
                    // one ending on day 9 and one starting on day 10, remain separate entries.
                    Zeiträume.RemoveAll(z => z.Von >= Von && z.Bis.HasValue && z.Bis.Value <= Bis.Value);

                    Zeiträume.Add(new KundenStatistikZeitraumDataModel(Von, Bis));
                    return;
                }

                // The new period is open-ended and its start is not covered, so every stored
                // period that starts later is dropped because the new one covers it.
                Zeiträume.RemoveAll(z => z.Von > Von);
                Zeiträume.Add(new KundenStatistikZeitraumDataModel(Von, null));
            }
        }

        public void AddZeiträumeVon(KundenStatistikStandortDataModel standort)
        {
            // Copying from itself would modify the list being enumerated in the loop, which makes
            // the list enumerator throw.
            if (standort == this)
            {
                throw new Exception("Kann Zeiträume nicht von sich selbst übernehmen!");
            }

            foreach (KundenStatistikZeitraumDataModel ZeiträumLänger in standort.Zeiträume)
            {
                // Each period goes through AddZeitraum, so it is merged with the periods already
                // stored.
                AddZeitraum(ZeiträumLänger.Von, ZeiträumLänger.Bis);
            }
        }

        public bool HatGültigkeit()
        {
            return Zeiträume.Any();
        }

        public bool IsEmpty()
        {
            // Because && binds tighter than ||, the location counts as empty when place and postal
            // code are both missing, or when the street is missing.
            return string.IsNullOrWhiteSpace(CompareOrt) && PlzNumber == 0 || string.IsNullOrWhiteSpace(CompareStrasse);
        }

        public async Task<KundenStatistikStandortDataModel?> TryGetGeoData(CancellationToken CancelationToken, Dictionary<string, double[]> Cache)
        {
            // Position is overwritten even when the lookup finds nothing.
            Position = await KundenStatistikStandortPositionDataModel.GetPositionByPhoton(this, CancelationToken, Cache);

            if (!Position.HasValue)
            {
                // Returns null when no position was found, otherwise this same instance.
                return null;
            }

            return this;
        }

        /// <summary>
        /// Sort order is place key, then postal code number, then street key, then customer; any
        /// object that is not a location makes this one sort after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is KundenStatistikStandortDataModel otherStandort))
            {
                return 1;
            }

            int Compare;

            Compare = CompareOrt.CompareTo(otherStandort.CompareOrt);

            if (Compare != 0)
            {
                return Compare;
            }

            Compare = PlzNumber.CompareTo(otherStandort.PlzNumber);

            if (Compare != 0)
            {
                return Compare;
            }

            Compare = CompareStrasse.CompareTo(otherStandort.CompareStrasse);

            if (Compare != 0)
            {
                return Compare;
            }

            return Kunde.CompareTo(otherStandort.Kunde);
        }

        public override bool Equals(object? obj)
        {
            if (!(obj is KundenStatistikStandortDataModel otherStandort))
            {
                return false;
            }

            // A different customer never matches, whatever the address.
            if (Kunde != otherStandort.Kunde)
            {
                return false;
            }

            // Place keys decide a mismatch only when both are non-blank, so a blank place matches
            // any place.
            if (!string.IsNullOrWhiteSpace(CompareOrt) && !string.IsNullOrWhiteSpace(otherStandort.CompareOrt) && CompareOrt != otherStandort.CompareOrt)
            {
                return false;
            }

            // Postal codes decide a mismatch only when both are non-zero.
            if (PlzNumber != 0 && otherStandort.PlzNumber != 0 && PlzNumber != otherStandort.PlzNumber)
            {
                return false;
            }


            // Streets match when either key is blank, both keys are equal, or one side has no
            // house number and its key is a prefix of the other, e.g. "hauptstr" and "hauptstr12".
            if (string.IsNullOrWhiteSpace(CompareStrasse) || string.IsNullOrWhiteSpace(otherStandort.CompareStrasse) || 
                CompareStrasse == otherStandort.CompareStrasse || (
                string.IsNullOrEmpty(HausNr) && !string.IsNullOrEmpty(otherStandort.HausNr) && otherStandort.CompareStrasse.StartsWith(CompareStrasse) ||
                string.IsNullOrEmpty(otherStandort.HausNr) && !string.IsNullOrEmpty(HausNr) && CompareStrasse.StartsWith(otherStandort.CompareStrasse)))
            {
                // This side takes the other's place and postal code when its own are blank or
                // equal to the other's, or when it lacks one of them while the other has both.
                if ((string.IsNullOrWhiteSpace(CompareOrt) || !string.IsNullOrWhiteSpace(otherStandort.CompareOrt) && CompareOrt == otherStandort.CompareOrt) && (PlzNumber == 0 || PlzNumber == otherStandort.PlzNumber)
                    || (string.IsNullOrWhiteSpace(CompareOrt) || PlzNumber == 0) && (!string.IsNullOrWhiteSpace(otherStandort.CompareOrt) && otherStandort.PlzNumber != 0))
                {
                    Ort = otherStandort.Ort;
                    Plz = otherStandort.Plz;
                    PlzNumber = otherStandort.PlzNumber;
                    CompareOrt = otherStandort.CompareOrt;
                }
                else if ((string.IsNullOrWhiteSpace(otherStandort.CompareOrt) || !string.IsNullOrWhiteSpace(CompareOrt) && otherStandort.CompareOrt == CompareOrt) && (otherStandort.PlzNumber == 0 || otherStandort.PlzNumber == PlzNumber)
                    || (string.IsNullOrWhiteSpace(otherStandort.CompareOrt) || otherStandort.PlzNumber == 0) && (!string.IsNullOrWhiteSpace(CompareOrt) && PlzNumber != 0))
                {
                    // Mirror case: the other side lacks the data or agrees with it, so it receives
                    // this side's place and postal code.
                    otherStandort.Ort = Ort;
                    otherStandort.Plz = Plz;
                    otherStandort.PlzNumber = PlzNumber;
                    otherStandort.CompareOrt = CompareOrt;
                }

                // A blank street, or one without a house number whose key is a prefix of the
                // other's, is replaced by the other's more complete street.
                if (string.IsNullOrWhiteSpace(CompareStrasse) || string.IsNullOrWhiteSpace(HausNr) && otherStandort.CompareStrasse.StartsWith(CompareStrasse))
                {
                    Strasse = otherStandort.Strasse;
                    HausNr = otherStandort.HausNr;
                    CompareStrasse = otherStandort.CompareStrasse;
                }
                else if (string.IsNullOrWhiteSpace(otherStandort.CompareStrasse) || string.IsNullOrWhiteSpace(otherStandort.HausNr) && CompareStrasse.StartsWith(otherStandort.CompareStrasse))
                {
                    // Mirror case: the other side receives this side's street, house number and
                    // key.
                    otherStandort.Strasse = Strasse;
                    otherStandort.HausNr = HausNr;
                    otherStandort.CompareStrasse = CompareStrasse;
                }

                // The result is true whether or not any data was copied.
                return true;
            }


            return false;
        }

        /// <summary>
        /// The hash uses only the Kunde value. Equals may overwrite the CompareOrt, PlzNumber and
        /// CompareStrasse fields on both objects, and it treats empty fields as matching anything,
        /// so those fields cannot take part in the hash.
        /// </summary>
        public override int GetHashCode()
        {
            // A null customer hashes to 0.
            return UncheckedAdd(Kunde?.GetHashCode() ?? 0);
        }

        public override string ToString()
        {
            // Open-ended periods appear as "start-" with nothing after the dash; dates use the
            // current culture's short date format.
            return Kunde + ": " + Strasse + " " + HausNr + (string.IsNullOrWhiteSpace(Zusatz) ? "" : " " + Zusatz) + ", " + Plz + " " + Ort
                + (!Position.HasValue ? "" : $" ({Position.Value.Latitude}, {Position.Value.Longitude})") + " [" +
                String.Join(";", Zeiträume.Select(z => z.Bis.HasValue ? z.Von.ToShortDateString() + "-" + z.Bis.Value.ToShortDateString() : z.Von.ToShortDateString() + "-")) + "]";
        }

        /// <summary>
        /// Adds in long arithmetic and folds the sum back into the int range after each step, so it
        /// gives the same result as unchecked int addition. Example: int.MaxValue plus 1 is
        /// 2147483648, minus 4294967296 gives int.MinValue. One correction per step is enough
        /// because each summand and each running sum fit into int.
        /// </summary>
        private int UncheckedAdd(params int[] Summanten)
        {
            long sum = 0;

            foreach (int Summant in Summanten)
            {
                sum += Summant;

                if (sum > int.MaxValue)
                {
                    sum -= 4294967296;
                }
                else if (sum < int.MinValue)
                {
                    sum += 4294967296;
                }
            }

            return (int)sum;
        }

        /// <summary>
        /// Returns the candidates from the most specific tier that has any hit: identical keys;
        /// same place and postal code with street keys containing each other; same postal code and
        /// street; same postal code with containment; otherwise all of the same customer. Blank
        /// street keys are excluded from the containment tiers because an empty string is contained
        /// in every key.
        /// </summary>
        public KundenStatistikStandortDataModel[] FilterMostEqual(KundenStatistikStandortDataModel[] Standorte)
        {
            if (Standorte.Any(a => a.Kunde == Kunde && a.CompareOrt == CompareOrt && a.PlzNumber == PlzNumber && a.CompareStrasse == CompareStrasse))
            {
                return Standorte.Where(a => a.Kunde == Kunde && a.CompareOrt == CompareOrt && a.PlzNumber == PlzNumber && a.CompareStrasse == CompareStrasse).ToArray();
            }

            //Enthält die Straßen
            if (Standorte.Any(a => a.Kunde == Kunde && a.CompareOrt == CompareOrt && a.PlzNumber == PlzNumber && !string.IsNullOrWhiteSpace(a.CompareStrasse) && !string.IsNullOrWhiteSpace(CompareStrasse) && (a.CompareStrasse.Contains(CompareStrasse) || CompareStrasse.Contains(a.CompareStrasse))))
            {
                return Standorte.Where(a => a.Kunde == Kunde && a.CompareOrt == CompareOrt && a.PlzNumber == PlzNumber && !string.IsNullOrWhiteSpace(a.CompareStrasse) && !string.IsNullOrWhiteSpace(CompareStrasse) && (a.CompareStrasse.Contains(CompareStrasse) || CompareStrasse.Contains(a.CompareStrasse))).ToArray();
            }


            if (Standorte.Any(a => a.Kunde == Kunde && a.PlzNumber == PlzNumber && a.CompareStrasse == CompareStrasse))
            {
                return Standorte.Where(a => a.Kunde == Kunde && a.PlzNumber == PlzNumber && a.CompareStrasse == CompareStrasse).ToArray();
            }


            if (Standorte.Any(a => a.Kunde == Kunde && a.PlzNumber == PlzNumber && !string.IsNullOrWhiteSpace(a.CompareStrasse) && !string.IsNullOrWhiteSpace(CompareStrasse) && (a.CompareStrasse.Contains(CompareStrasse) || CompareStrasse.Contains(a.CompareStrasse))))
            {
                return Standorte.Where(a => a.Kunde == Kunde && a.PlzNumber == PlzNumber && !string.IsNullOrWhiteSpace(a.CompareStrasse) && !string.IsNullOrWhiteSpace(CompareStrasse) && (a.CompareStrasse.Contains(CompareStrasse) || CompareStrasse.Contains(a.CompareStrasse))).ToArray();
            }

            return Standorte.Where(a => a.Kunde == Kunde).ToArray();
        }

        /// <summary>
        /// Keeps ASCII lower-case letters and digits, lowers ASCII capitals by adding 32, writes
        /// umlauts and ß as two letters, and drops every other character, such as spaces, hyphens
        /// and other accented letters. Example: "Sankt Augustin" becomes "sanktaugustin" and then
        /// "staugustin".
        /// </summary>
        internal static string ToCompareOrt(string Ort)
        {
            StringBuilder sb = new StringBuilder();

            foreach (char c in Ort)
            {
                if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'))
                {
                    sb.Append(c);
                }
                else if (c >= 'A' && c <= 'Z')
                {
                    sb.Append((char)(c + 32));
                }
                else
                {
                    switch (c)
                    {
                        case 'ß': sb.Append("ss"); break;
                        case 'ä':
                        case 'Ä': sb.Append("ae"); break;
                        case 'ö':
                        case 'Ö': sb.Append("oe"); break;
                        case 'ü':
                        case 'Ü': sb.Append("ue"); break;
                    }
                }
            }

            // "sankt" is replaced wherever it occurs in the key, not only at the start.
            return sb.ToString().Replace("sankt","st");
        }

        /// <summary>
        /// Splits street text into the shortest possible street name, an optional house number that
        /// starts with a digit and has at most 16 characters without trailing whitespace, and the
        /// remaining suffix. Example: "Hauptstr. 12" gives "Hauptstr." and "12".
        /// </summary>
        static private Regex StrHnrZusatzRegex = new Regex(@"^(?<Strasse>.*?)(?:\s*(?<HausNr>[0-9](?:[0-9/\-⅛¼⅓⅜½⅝⅔¾⅞A-z\s\\+#~*\[\]{}()&|]{0,14}[0-9/\-⅛¼⅓⅜½⅝⅔¾⅞A-z\\+#~*\[\]{}()&|])?)\s*(?<Zusatz>.*))?$", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);
        /// <summary>
        /// The same house number pattern, anchored, for checking a whole string.
        /// </summary>
        static private Regex HnrRegex = new Regex(@"^[0-9]([0-9/\-⅛¼⅓⅜½⅝⅔¾⅞A-z\s\\+#~*\[\]{}()&|]{0,14}[0-9/\-⅛¼⅓⅜½⅝⅔¾⅞A-z\\+#~*\[\]{}()&|])?$", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches a key that is "ort" with no letters around it; ReadOrt clears such places like
        /// the listed sample names.
        /// </summary>
        static private Regex OrtX = new Regex(@"^[^A-z]*ort[^A-z]*$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Removes underscore runs between a non-digit and a digit, and runs after a digit that are
        /// not followed by a digit or underscore, so "hauptstr_12_" becomes "hauptstr12".
        /// </summary>
        static private Regex Str_Regex = new Regex("(?:(?<![0-9_])_+(?=[0-9]))|(?:(?<=[0-9])_+(?![0-9_]))", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Compares two postal codes digit by digit from the right; each differing digit adds its
        /// difference plus one. Example: 12345 and 12355 differ only in the tens digit, by 1, so
        /// the result is 2; equal codes give 0.
        /// </summary>
        private int QuerSummenDifferenz(int plz1, int plz2)
        {
            int differenz = 0;
            int temp = 0;

            do
            {
                temp = Math.Abs((plz1 % 10) - (plz2 % 10));
                differenz += temp > 0 ? temp + 1 : temp;

                // For the non-negative codes used here this is ordinary integer division by ten.
                plz1 = (int)(plz1 / 10.0);
                plz2 = (int)(plz2 / 10.0);
            } while (plz1 > 0 || plz2 > 0);

            return differenz;
        }

        /// <summary>
        /// parst die Angegebene Plz und die davon abweichenden Ortsnamen zu einer ununterscheidbaren Form
        /// </summary>
        /// <param name="Ort">Ortsname, welche für die Standort einsortierung ausgewertet werden soll</param>
        /// <param name="Plz">Plz welche für die Standort einsortierung ausgewertet werden soll</param>
        private void ReadOrt(string Ort, string Plz)
        {
            CompareOrt = ToCompareOrt(Ort);


            // These sample names and "ort" clear place and postal code, so the location counts as
            // having no place.
            if (CompareOrt == "musterstadt" || CompareOrt == "musterhausen" || CompareOrt == "nimmerland" || OrtX.IsMatch(CompareOrt))
            {
                this.Ort = string.Empty;
                this.Plz = string.Empty;
                this.CompareOrt = string.Empty;
                this.PlzNumber = 0;
                return;
            }

            this.Ort = Ort;

            // Collects only the digit characters, so "D-12345" gives 12345, and a code without
            // digits gives 0.
            int plznr = 0;
            foreach (char c in Plz)
            {
                if (c >= '0' && c <= '9')
                {
                    plznr = plznr * 10 + (c - '0');
                }
            }

            //Wenn Plz und Ort passen, verwende einfach diese Plz 
            if (KundenStatistikPlzOrtDataModel.PlzListe.Any(x => x.Plz == plznr && x.CompareOrt == CompareOrt))
            {
                // Place and code are found together in the table, so the input postal code text is
                // kept unchanged.
                this.Plz = Plz;
                PlzNumber = plznr;
                return;
            }

            //Wenn die Plz eindeutig ist, verwende die ermittelte Plz
            KundenStatistikPlzOrtDataModel? OrtPlz = null;
            // A postal code that appears only once in the table decides the place, even if the
            // given name differs.
            if (KundenStatistikPlzOrtDataModel.PlzListe.Count(x => x.Plz == plznr) == 1)
            {
                OrtPlz = KundenStatistikPlzOrtDataModel.PlzListe.Where(x => x.Plz == plznr).Single();
            }
            //Wenn der Ortsname eindeutig ist, verwende die ermittelte Plz zu diesem Ortsnamen
            else if (KundenStatistikPlzOrtDataModel.PlzListe.Count(x => (plznr == 0 || x.Plz == plznr) && (x.CompareOrt.Contains(CompareOrt) || CompareOrt.Contains(x.CompareOrt))) == 1)
            {
                // Place names that contain each other count as a match; a postal code of 0 allows
                // any code.
                OrtPlz = KundenStatistikPlzOrtDataModel.PlzListe.Where(x => (plznr == 0 || x.Plz == plznr) && (x.CompareOrt.Contains(CompareOrt) || CompareOrt.Contains(x.CompareOrt))).Single();
            }
            //Wenn der Ortsname eindeutig ist, verwende die ermittelte Plz zu diesem Ortsnamen
            else if (KundenStatistikPlzOrtDataModel.PlzListe.Count(x => x.CompareOrt == CompareOrt) == 1)
            {
                OrtPlz = KundenStatistikPlzOrtDataModel.PlzListe.Where(x => x.CompareOrt == CompareOrt).Single();
            }
            else
            {
                // Several or no exact name hits: among entries with the same name, the one whose
                // code is closest by QuerSummenDifferenz wins.
                OrtPlz = KundenStatistikPlzOrtDataModel.PlzListe.Where(x => x.CompareOrt == CompareOrt).OrderBy(x => QuerSummenDifferenz(x.Plz, plznr)).FirstOrDefault();

                if (OrtPlz == null && (plznr != 0 || !string.IsNullOrEmpty(CompareOrt)))
                {
                    //prüfe ob der Ort eindeutig ist, wenn er in den Ortsnamen fehlerhaft geschrieben worden ist
                    string[] Ortsnamen = KundenStatistikPlzOrtDataModel.PlzListe.Where(x => x.CompareOrt.Contains(CompareOrt) || CompareOrt.Contains(x.CompareOrt)).Select(x => x.CompareOrt).Distinct().ToArray();
                    if (Ortsnamen.Length == 1)
                    {
                        // One distinct similar name: the entry under that name with the closest
                        // code is used.
                        OrtPlz = KundenStatistikPlzOrtDataModel.PlzListe.Where(x => x.CompareOrt.Contains(Ortsnamen[0])).OrderBy(x => QuerSummenDifferenz(x.Plz, plznr)).FirstOrDefault();
                    }

                    if (OrtPlz == null)
                    {
                        // Last attempt: entries with a matching code (any code when it is 0) and a
                        // similar name, preferring the name whose length is closest.
                        OrtPlz = KundenStatistikPlzOrtDataModel.PlzListe.Where(x => (plznr == 0 || x.Plz == plznr) && (x.CompareOrt.Contains(CompareOrt) || CompareOrt.Contains(x.CompareOrt))).OrderBy(x => Math.Abs(x.CompareOrt.Length - CompareOrt.Length)).FirstOrDefault();
                    }
                }
            }

            if (OrtPlz != null)
            {
                // A table hit replaces all place fields; the code is written with five digits, so
                // 1067 becomes "01067".
                this.Plz = OrtPlz.Plz.ToString("00000");
                PlzNumber = OrtPlz.Plz;
                this.Ort = OrtPlz.Ort;
                this.CompareOrt = OrtPlz.CompareOrt;
                return;
            }

            // No table entry fits, so the place name and postal code stay as given.
            this.Plz = Plz;
            PlzNumber = plznr;
        }

        /// <summary>
        /// parst die Angegebene Strasse mit und ohne Hausnummer zu einer ununterscheidbaren Form
        /// </summary>
        private void ReadStrasse(string StrasseHnr)
        {
            if (!string.IsNullOrWhiteSpace(StrasseHnr))
            {
                // Every group in the pattern can be empty, so the match always succeeds and the
                // groups are read directly.
                Match m = StrHnrZusatzRegex.Match(StrasseHnr);
                Strasse = m.Groups["Strasse"].Value;

                // When house number and suffix, joined without the whitespace between them, still
                // form a valid house number, the whole is kept as the house number and the suffix
                // is cleared.
                if (HnrRegex.IsMatch(m.Groups["HausNr"].Value + m.Groups["Zusatz"].Value))
                {
                    HausNr = m.Groups["HausNr"].Value + m.Groups["Zusatz"].Value;
                    Zusatz = string.Empty;
                }
                else
                {
                    HausNr = m.Groups["HausNr"].Value;
                    Zusatz = m.Groups["Zusatz"].Value;
                }

                // The street part of the key uses the same character mapping as ToCompareOrt.
                StringBuilder sb = new StringBuilder();
                foreach (char c in Strasse)
                {
                    if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'))
                    {
                        sb.Append(c);
                    }
                    else if (c >= 'A' && c <= 'Z')
                    {
                        sb.Append((char)(c + 32));
                    }
                    else
                    {
                        switch (c)
                        {
                            case 'ß': sb.Append("ss"); break;
                            case 'ä':
                            case 'Ä': sb.Append("ae"); break;
                            case 'ö':
                            // Here Ö becomes "oe", as in ToCompareOrt.
                            case 'Ö': sb.Append("oe"); break;
                            case 'ü':
                            case 'Ü': sb.Append("ue"); break;
                        }
                    }
                }


                // Underscores separate street, house number and suffix; Str_Regex later removes
                // the ones next to digits.
                sb.Append("_");
                foreach (char c in HausNr)
                {
                    if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'))
                    {
                        sb.Append(c);
                    }
                    else if (c >= 'A' && c <= 'Z')
                    {
                        sb.Append((char)(c + 32));
                    }
                    else
                    {
                        switch (c)
                        {
                            // Fractions are spelled out with a leading underscore, so "12½"
                            // becomes "12_1/2" and the key remains "hauptstr12_1/2".
                            case '⅛': sb.Append("_1/8"); break;
                            case '¼': sb.Append("_1/4"); break;
                            case '⅓': sb.Append("_1/3"); break;
                            case '⅜': sb.Append("_3/8"); break;
                            case '½': sb.Append("_1/2"); break;
                            case '⅝': sb.Append("_5/8"); break;
                            case '⅔': sb.Append("_2/3"); break;
                            case '¾': sb.Append("_3/4"); break;
                            case '⅞': sb.Append("_7/8"); break;
                            // Any other character in a house number becomes an underscore, so
                            // "12-14" becomes "12_14".
                            default: sb.Append("_"); break;
                        }
                    }
                }
                sb.Append("_");

                foreach (char c in Zusatz)
                {
                    if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9'))
                    {
                        sb.Append(c);
                    }
                    else if (c >= 'A' && c <= 'Z')
                    {
                        sb.Append((char)(c + 32));
                    }
                    else
                    {
                        switch (c)
                        {
                            case 'ß': sb.Append("ss"); break;
                            case 'ä':
                            case 'Ä': sb.Append("ae"); break;
                            case 'ö':
                            case 'Ö': sb.Append("oe"); break;
                            case 'ü':
                            case 'Ü': sb.Append("ue"); break;
                        }
                    }
                }

                // Abbreviations are applied to the whole key, suffix included; longer forms come
                // first so "grosser" is not cut to "grer". Example: "Große Straße 3" becomes
                // "grstr3".
                CompareStrasse = Str_Regex.Replace(sb.ToString()
                    .Replace("strasse", "str")
                    .Replace("sttrasse", "str")
                    .Replace("grosser", "gr")
                    .Replace("grosse", "gr")
                    .Replace("gross", "gr")
                    .Replace("kleiner", "kl")
                    .Replace("kleine", "kl")
                    .Replace("klein", "kl")
                    .Replace("boulevard", "blv"), "");

                // Removes separators left at either end, such as the trailing one when there is no
                // house number.
                CompareStrasse = CompareStrasse.Trim('_');

                // Collapses underscore runs left by separators with empty parts between them.
                while (CompareStrasse.Contains("__"))
                {
                    CompareStrasse = CompareStrasse.Replace("__", "_");
                }

                // A bare sample street or a bare "Straße" without a house number is cleared;
                // "Musterstraße 5" gives "musterstr5" and is kept.
                if (CompareStrasse == "musterstr" || CompareStrasse == "str")
                {
                    Strasse = string.Empty;
                    HausNr = string.Empty;
                    Zusatz = string.Empty;
                    CompareStrasse = string.Empty;
                }
            }
            else
            {
                // Blank or null input leaves every street field as an empty string, never null.
                Strasse = string.Empty;
                HausNr = string.Empty;
                Zusatz = string.Empty;
                CompareStrasse = string.Empty;
            }
        }
    }
}
