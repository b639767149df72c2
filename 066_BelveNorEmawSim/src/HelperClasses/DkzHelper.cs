/*
 * Generates random job or training titles together with their code for simulated data.
 * LoadBerufeAsync must finish first: it reads a pipe-separated name table into a dictionary keyed
 * by ID, then parses the XML job list into the shared _Tätigkeiten array. During that load,
 * GetBezeichnungen fills in missing male and female forms, either from the table or by splitting
 * slash forms such as "Lehrer/in" with TryParseGeschlecht. GetRandomTätigkeit and
 * GetRandomAusbildung then draw one entry of kind "t" or "a" and choose the form by gender and
 * length.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Resources;
using System.Xml.Linq;
using Raldero.Types.Enums;

namespace BelveNor.EmawSim.HelperClasses
{
    internal static class DkzHelper
    {
        /// <summary>
        /// Column positions in each pipe-separated line of the name table, used as array indexes. A
        /// line therefore needs at least 13 fields, or the index lookups throw.
        /// </summary>
        private enum BSyEnum
        {
            ID,
            codenr,
            obercodenr,
            kurz_neutral,
            kurz_maskulin,
            kurz_feminin,
            lang_neutral,
            lang_maskulin,
            lang_feminin,
            obergruppe_id,
            kurz_art,
            lang_art,
            entry_art,
        }

        /// <summary>
        /// Tried in order by TryParseGeschlecht, and the first match wins. The named groups capture
        /// an optional prefix, optional leading words in male and female form (a1/a2, pm/pw), the
        /// male term m with its stem, the female term w and a trailing suffix.
        /// </summary>
        private static readonly Regex[] ParseGeschlechtRegExs = new Regex[]
        {
            new Regex(@"^(?<prefix>[^\/]*[ \/,]+)??(?<a1>(?<pm>[^\/]*?)(er)?(?<pm_end>[ \/]))?(?<m>(?<stamm>[^ \/]*?)(e|arzt|bauer|pfleger|bauer|koch|mann|man|er|en|ent)?) *\/ *((?<a2>\k<pm>(?<pw>|e|in))[ \/])?(?<w>(\k<stamm> ?in|\k<stamm>innen|Frau \k<stamm>|\k<stamm>ärztin|\k<stamm>bäuerin|\k<stamm>köchin|\k<stamm>schwester|\k<stamm>frau|\k<stamm>dame|\k<stamm>woman|\k<stamm>erin|\k<stamm>e|in|innen|-frau|-in|-innen|\k<stamm>))(?<suffix>[^A-zäöüß].*?)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase),
            new Regex(@"^(?<prefix>[^\/]*[ \/,]+)??(?<m>(?<stamm>[^ \/]*?)(?<stamm2>[^ \/]*?)(e|er|en)?) *\/ *?(?<w>((\k<stamm>|-)\k<stamm2> ?in|(\k<stamm>|-)\k<stamm2>innen|(\k<stamm>|-)\k<stamm2>erin))(?<suffix>[^A-zäöüß].*?)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase) ,
            new Regex(@"^(?<prefix>[^\/]*[ \/,]+)??(?<a1>(?<pm>[^\/]*?)(er)?( (?<pm2>[^\/]*?)(er)?)?(?<pm_end>[ \/]| und | - ))?(?<m>(?<stamm>[^ \/]*?)(e|arzt|bauer|pfleger|bauer|koch|mann|man|er|en|ent)? *(?<m_suffix>[^\/]*?)) *\/ *((?<a2>\k<pm>(?<pw>|e|in)( \k<pm2>(?<pw2>|e|in))?)([ \/]| und | - ))?(?<w>(\k<stamm> ?in|\k<stamm>innen|Frau \k<stamm>|\k<stamm>ärztin|\k<stamm>bäuerin|\k<stamm>köchin|\k<stamm>schwester|\k<stamm>frau|\k<stamm>dame|\k<stamm>woman|\k<stamm>erin|\k<stamm>e|in|innen|-frau|-in|-innen|\k<stamm>) *?\k<m_suffix>)(?<suffix>((?<![A-zäöüß])|[^A-zäöüß]).*?)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase) ,
        };

        private struct Tätigkeit
        {
            public string Id;
            public string Art;
            public string Code;
            public string LangNeutral;
            public string KurzNeutral;
            public string LangFeminin;
            public string KurzFeminin;
            public string LangMaskulin;
            public string KurzMaskulin;
            public DateTime? GültigVon;
            public DateTime? GültigBis;
        }

        /// <summary>
        /// Null until LoadBerufeAsync completes. Before that, GetRandomBeruf fails on the null
        /// source.
        /// </summary>
        private static Tätigkeit[] _Tätigkeiten;

        private static readonly Random Rnd = new Random();

        public static void GetRandomTätigkeit(out string bezeichnung, out string dkz, Geschlecht? geschlecht, int maxLengthBezeichnung = 0)
        {
            GetRandomBeruf(out bezeichnung, out dkz, geschlecht, "t", maxLengthBezeichnung);
        }

        public static void GetRandomAusbildung(out string bezeichnung, out string dkz, Geschlecht? geschlecht, int maxLengthBezeichnung = 0)
        {
            GetRandomBeruf(out bezeichnung, out dkz, geschlecht, "a", maxLengthBezeichnung);
        }

        /// <summary>
        /// Falls back to a synthetic 13-slot row when the ID is not in the table: only ID,
        /// kurz_neutral and lang_neutral are set, the last two to the XML title. Its entry_art is
        /// null, so Art becomes "", and the caller's "t"/"a" filter drops such entries.
        /// </summary>
        private static void GetBezeichnungen(Dictionary<string, string[]> nameDict, string id, string Bezeichnung, out string kurzNeutral, out string kurzMaskulin, out string kurzFeminin, out string langNeutral, out string langMaskulin, out string langFeminin, out string Art)
        {
            string[] arr;
            if (nameDict.ContainsKey(id))
            {
                arr = nameDict[id];
            }
            else
            {
                arr = new string[]{id, null, null, Bezeichnung, null, null, Bezeichnung, null, null, null, null, null, null};
            }
            Art = Or(arr[(int)DkzHelper.BSyEnum.entry_art], "");
            kurzNeutral = arr[(int)DkzHelper.BSyEnum.kurz_neutral];
            // Parsing happens only when a stored form is blank, and a stored non-blank form always
            // takes precedence over the parsed one.
            if (string.IsNullOrWhiteSpace(arr[(int)DkzHelper.BSyEnum.kurz_maskulin]) || string.IsNullOrWhiteSpace(arr[(int)DkzHelper.BSyEnum.kurz_feminin]))
            {
                (string son1, string son2) = TryParseGeschlecht(kurzNeutral);
                kurzMaskulin = Or(arr[(int)DkzHelper.BSyEnum.kurz_maskulin], son1);
                kurzFeminin = Or(arr[(int)DkzHelper.BSyEnum.kurz_feminin], son2);
            }
            else
            {
                kurzMaskulin = arr[(int)DkzHelper.BSyEnum.kurz_maskulin];
                kurzFeminin = arr[(int)DkzHelper.BSyEnum.kurz_feminin];
            }
            langNeutral = arr[(int)DkzHelper.BSyEnum.lang_neutral];
            if (string.IsNullOrWhiteSpace(arr[(int)DkzHelper.BSyEnum.lang_maskulin]) || string.IsNullOrWhiteSpace(arr[(int)DkzHelper.BSyEnum.lang_feminin]))
            {
                // When long and short neutral titles are identical, the short gendered forms are
                // reused instead of parsing the same text again.
                if (langNeutral == kurzNeutral)
                {
                    langMaskulin = Or(arr[(int)DkzHelper.BSyEnum.lang_maskulin], kurzMaskulin);
                    langFeminin = Or(arr[(int)DkzHelper.BSyEnum.lang_feminin], kurzFeminin);
                }
                else
                {
                    (string son1, string son2) = TryParseGeschlecht(langNeutral);
                    langMaskulin = Or(arr[(int)DkzHelper.BSyEnum.lang_maskulin], son1);
                    langFeminin = Or(arr[(int)DkzHelper.BSyEnum.lang_feminin], son2);
                }
            }
            else
            {
                langMaskulin = arr[(int)DkzHelper.BSyEnum.lang_maskulin];
                langFeminin = arr[(int)DkzHelper.BSyEnum.lang_feminin];
            }
        }

        /// <summary>
        /// With no entry of the requested kind, Rnd.Next(0) returns 0 and First throws. Null gender
        /// and Divers select the neutral form, Männlich selects the male form, and any other value
        /// selects the female form.
        /// </summary>
        private static void GetRandomBeruf(out string bezeichnung, out string dkz, Geschlecht? geschlecht, string art, int maxLengthBezeichnung)
        {
            int tc = _Tätigkeiten.Count<Tätigkeit>(t => t.Art == art);
            Tätigkeit tä = _Tätigkeiten.Where<Tätigkeit>(t => t.Art == art).Skip<Tätigkeit>(DkzHelper.Rnd.Next(tc)).First<Tätigkeit>();
            bezeichnung = (geschlecht is null || geschlecht == Raldero.Types.Enums.Geschlecht.Divers ? tä.LangNeutral : (geschlecht == Raldero.Types.Enums.Geschlecht.Männlich ? tä.LangMaskulin : tä.LangFeminin));
            // Length handling first switches to the short form. For example, with a maximum of 20,
            // a 35-character long title is replaced by its short title.
            if (maxLengthBezeichnung > 0 && bezeichnung.Length > maxLengthBezeichnung)
            {
                bezeichnung = geschlecht is null || geschlecht == Raldero.Types.Enums.Geschlecht.Divers ? tä.KurzNeutral : (geschlecht == Raldero.Types.Enums.Geschlecht.Männlich ? tä.KurzMaskulin : tä.KurzFeminin);
            }
            // If even the short form is too long, it is cut to the maximum length.
            if (maxLengthBezeichnung > 0 && bezeichnung.Length > maxLengthBezeichnung)
            {
                bezeichnung = bezeichnung.Trim().Substring(0, maxLengthBezeichnung);
            }
            dkz = tä.Code;
        }

        /// <summary>
        /// Runs in two phases, because the XML projection reads the name dictionary built in the
        /// first phase.
        /// </summary>
        public static async Task LoadBerufeAsync(CancellationToken CancellationToken)
        {
            Dictionary<string, string[]> nameDict = new Dictionary<string, string[]>();
            StreamResourceInfo qq = Application.GetResourceStream(new Uri("pack://application:,,,/Priletra.life.Resources;component/BA/B_SY.txt", UriKind.Absolute));
            if (qq != null)
            {
                using (StreamReader NameReader = new StreamReader(qq.Stream, Encoding.UTF8))
                {
                    // Cancellation stops reading early and leaves the dictionary partial. Later
                    // lookups then use the synthetic fallback row, and those entries are filtered
                    // out.
                    while (!NameReader.EndOfStream && !CancellationToken.IsCancellationRequested)
                    {
                        var line = await NameReader.ReadLineAsync();
                        if (line is not null)
                        {
                            string[] parts = line.Split('|', StringSplitOptions.None);
                            // The first field is the key. A repeated ID makes Add throw.
                            nameDict.Add(parts[0], parts);
                        }
                    }
                }
            }
            var uri = new Uri("pack://application:,,,/Priletra.life.Resources;component/BA/DKZ_alle_Berufe_gueltig_ungueltig.xml", UriKind.Absolute);
            StreamResourceInfo info = Application.GetResourceStream(uri);
            if (info != null)
            {
                var doc = await HelperFunctions.DoOrCancel(() => XElement.Load(info.Stream, LoadOptions.None), CancellationToken, (XElement)null);
                // When the load yields null, the method returns and any previous _Tätigkeiten
                // stays in place.
                if (doc is null) return;
                // Parallel projection only reads nameDict, so sharing it across threads is fine.
                // The result order is not preserved, which the random pick does not depend on.
                _Tätigkeiten = doc.Descendants("beruf").AsParallel().Select(beruf =>
                {
                    string id = beruf.Attribute("id")?.Value;
                    // Drops the first two characters of codenr. A missing attribute gives a null
                    // code, and a value shorter than two characters throws.
                    string code = beruf.Attribute("codenr")?.Value.Substring(2);
                    string bezeichnung = beruf.Attribute("bezeichnung")?.Value;
                    DateTime vdatum;
                    // Missing or unparsable dates become null. Parsing uses the current culture.
                    DateTime? gültigVon = DateTime.TryParse(beruf.Attribute("gueltigVon")?.Value, out vdatum) ? vdatum : (DateTime?)null;
                    DateTime bdatum;
                    DateTime? gültigBis = DateTime.TryParse(beruf.Attribute("gueltigBis")?.Value, out bdatum) ? bdatum : (DateTime?)null;
                    GetBezeichnungen(nameDict, id, bezeichnung, out string kurzNeutral, out string kurzMaskulin, out string kurzFeminin, out string langNeutral, out string langMaskulin, out string langFeminin, out string Art);
                    return new Tätigkeit() { Id = id, Art = Art, Code = code, KurzNeutral = kurzNeutral, KurzMaskulin = kurzMaskulin, KurzFeminin = kurzFeminin, LangNeutral = langNeutral, LangMaskulin = langMaskulin, LangFeminin = langFeminin, GültigVon = gültigVon, GültigBis = gültigBis };
                }).Where(t => t.Art == "t" || t.Art == "a").ToArray();
            }
        }

        /// <summary>
        /// Returns the input unchanged as both forms when it has no slash, starts with "Berufe ",
        /// or no pattern matches. For "Lehrer/in", the first pattern gives stamm "Lehr", m "Lehrer"
        /// and w "in", so the result is ("Lehrer", "Lehrerin").
        /// </summary>
        private static (string son1, string son2) TryParseGeschlecht(string Neutral)
        {
            string son1 = Neutral; string son2 = Neutral;
            if (Neutral.Contains("/") && !Neutral.StartsWith("Berufe "))
            {
                foreach (Regex r in ParseGeschlechtRegExs)
                {
                    Match m1 = r.Match(Neutral);
                    if (m1.Success)
                    {
                        string prefix = m1.Groups["prefix"].Value;
                        string stamm = m1.Groups["stamm"].Value;
                        string a1 = m1.Groups["a1"].Value;
                        string a2 = "";
                        // The female form of the leading words is rebuilt only when both the male
                        // and female leading words matched. Otherwise a2 stays empty, so the
                        // female result carries no leading words.
                        if (m1.Groups["a1"].Success && m1.Groups["a2"].Success)
                        {
                            a2 = m1.Groups["pm"].Value + m1.Groups["pw"].Value + (m1.Groups["pm2"].Success ? " " + m1.Groups["pm2"].Value + m1.Groups["pw2"].Value : "") + m1.Groups["pm_end"].Value;
                        }
                        string m = m1.Groups["m"].Value;
                        string w = m1.Groups["w"].Value == "frau" ? m1.Groups["m"].Value.Replace("mann", "frau")
                                   : (m1.Groups["w"].Value == "in" || m1.Groups["w"].Value == "innen") ? m1.Groups["m"].Value + m1.Groups["w"].Value
                                   : m1.Groups["w"].Value.StartsWith("-") ? stamm + m1.Groups["w"].Value.Substring(1) // Falls die Endung mit - beginnt, soll der Stamm durch ersetzt werden. Sohn/-tochter => Sohn/Tochter
                                   : m1.Groups["w"].Value;
                        m = prefix + a1 + m;
                        w = prefix + a2 + w;
                        string suffix = m1.Groups["suffix"].Value;
                        // A suffix that itself contains a slash is split recursively, and each
                        // part is appended to the matching gendered half.
                        if (suffix.Contains("/"))
                        {
                            (son1, son2) = TryParseGeschlecht(m1.Groups["suffix"].Value);
                            son1 = m + son1;
                            son2 = w + son2;
                            break;
                        }
                        else
                        {
                            son1 = m + suffix;
                            son2 = w + suffix;
                            break;
                        }
                    }
                }
            }
            return (son1, son2);
        }

        /// <summary>
        /// Treats null, empty and whitespace-only values alike as missing.
        /// </summary>
        private static string Or(string ifNotEmpty, string ifFirstEmpty)
        {
            if (!string.IsNullOrWhiteSpace(ifNotEmpty)) return ifNotEmpty;
            return ifFirstEmpty;
        }
    }
}
