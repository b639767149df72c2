/*
 * Loads a semicolon-separated list of first names and surnames once from Resourcen/Namen.csv,
 * which sits next to the entry assembly, and serves random picks from it. GetRandomName pairs a
 * first name with a surname that, in nine draws out of ten, shares its LandId or Gebiet.
 * NameToLatin folds accented and special Latin letters to plain ASCII spellings and drops anything
 * that is not a letter or digit. NameToGender and CreateSvNummer both pass names through
 * NameToLatin first. NameToGender guesses a Geschlecht from the last letters of the name, and
 * CreateSvNummer builds an 11-character code and appends a digit-sum check digit from
 * CalcPrüfziffer. Each random-pick method calls Initialize before it reads the shared list or its
 * counts.
 */
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace BelveNor.EmawSim.HelperClasses
{
    /// <summary>
    /// All members are static, so the loaded names, the counts and the random generator are shared
    /// by every caller in the process.
    /// </summary>
    public static class NameHelper
    {
        /// <summary>
        /// Built from the directory of the entry assembly's file, so the CSV must be in a Resourcen
        /// folder beside the executable. The value is computed when the class is first initialized,
        /// and the null-forgiving operator means an entry assembly has to exist at that point.
        /// </summary>
        private static readonly string NameFile = Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location) + @"/Resourcen/Namen.csv";

        /// <summary>
        /// One parsed CSV row. Typ holds the name-kind flags and Name holds the text. LandId and
        /// Gebiet come from the first two numeric columns, and GetRandomName uses them to match a
        /// surname to a first name.
        /// </summary>
        private class NameClass
        {
            public NameType Typ;
            public string Name;
            public int LandId;
            public int Gebiet;
        }

        /// <summary>
        /// These are bit flags, so a row whose Typ is 3 sets both bits and serves both as a first
        /// name and as a surname. Every filter therefore tests its bit with &amp; rather than ==.
        /// </summary>
        [Flags]
        enum NameType : short
        {
            Vorname = 1,
            Nachname = 2
        }

        /// <summary>
        /// Lock object that guards the one-time load in Initialize.
        /// </summary>
        private static readonly object NamenSync = new();
        /// <summary>
        /// Null until Initialize has read the whole file. The non-null value is also the "loaded"
        /// marker that Initialize checks both before and inside the lock.
        /// </summary>
        private static IEnumerable<NameClass> _Namen = null!;

        /// <summary>
        /// These counts hold the number of rows carrying each bit. The pick methods use them as the
        /// exclusive upper bound for Rng.Next, so each must equal what the matching Where filter
        /// yields.
        /// </summary>
        private static int _NachnamenCount;
        private static int _VornamenCount;

        /// <summary>
        /// One shared generator for every random pick in this class.
        /// </summary>
        private static readonly Random Rng = new();


        /// <summary>
        /// Reads the CSV into _Namen on first use, using double-checked locking. If reading or
        /// parsing throws, the exception leaves _Namen null, so the next call repeats the whole
        /// load.
        /// </summary>
        private static void Initialize()
        {
            // Fast path once the data is loaded, so a pick does not take the lock every time.
            if (_Namen is not null)
                return;
            lock (NamenSync)
            {
                // Checks again because another thread may have finished the load while this one
                // waited for the lock.
                if (_Namen is not null)
                    return;

                var namen = new List<NameClass>();

                // Decoded as UTF-8 so that accented names reach NameToLatin intact. The using
                // declaration closes the file when the lock block ends.
                using var sr = new StreamReader(NameFile, new UTF8Encoding(false));

                while (!sr.EndOfStream)
                {
                    // The fields are LandId;Gebiet;Typ;Name in that order. A name that contains a
                    // semicolon adds a field to its row.
                    var line = sr.ReadLine()?.Split(';');
                    // Rows without exactly four fields, such as blank lines (one field), are
                    // skipped. A four-field row with a non-numeric value in one of its first three
                    // columns makes int.Parse throw, which aborts the whole load.
                    if (line is null || line.Length != 4)
                        continue;

                    // Typ is cast straight from the parsed integer, so other values are kept as
                    // they are. A row whose Typ has neither bit set, for example 4, is loaded but
                    // never picked.
                    namen.Add(new NameClass
                    {
                        LandId = int.Parse(line[0]),
                        Gebiet = int.Parse(line[1]),
                        Typ = (NameType)int.Parse(line[2]),
                        Name = line[3],
                    });
                }

                // Assigned only after the read loop has filled the list completely.
                _Namen = namen;

                // These counts use the same bit tests as the Where filters in the pick methods, so
                // a Skip index drawn from Rng.Next(count) lands on an existing row whenever the
                // count is above zero. When the count is zero, Rng.Next(0) returns 0 and First
                // throws InvalidOperationException.
                _VornamenCount = _Namen.Count(n => (n.Typ & NameType.Vorname) > 0);
                _NachnamenCount = _Namen.Count(n => (n.Typ & NameType.Nachname) > 0);
            }
        }

        /// <summary>
        /// Returns a uniformly chosen first name. Skip walks past a random number of matching rows
        /// in file order and First takes the next one, so each call scans the list up to the chosen
        /// position.
        /// </summary>
        public static string GetRandomVorname()
        {
            Initialize();
            return _Namen
                .Where(n => (n.Typ & NameType.Vorname) > 0)
                .Skip(Rng.Next(_VornamenCount))
                .First().Name;
        }

        /// <summary>
        /// Same walk as in GetRandomVorname, but over rows that carry the Nachname bit and bounded
        /// by _NachnamenCount.
        /// </summary>
        public static string GetRandomNachname()
        {
            Initialize();
            return _Namen
                .Where(n => (n.Typ & NameType.Nachname) > 0)
                .Skip(Rng.Next(_NachnamenCount))
                .First().Name;
        }

        /// <summary>
        /// Transliterates each character on its own and joins the pieces, so the output can be
        /// longer than the input. Example: "Müller-Åberg" becomes M, "ue", l, l, e, r, the hyphen
        /// is dropped, then "A", b, e, r, g, giving "MuellerAberg".
        /// </summary>
        public static string NameToLatin(string name)
        {
            // Joins the per-character strings into the result. An empty name gives an empty
            // string.
            return string.Join(string.Empty, name.Select(c =>
            {
                // FormKC folds compatibility forms such as full-width letters into their standard
                // letters, and only the first char of the result is kept. Each char is normalized
                // alone, so a decomposed accent (a base letter followed by a combining mark) ends
                // up as the bare base letter, because the mark is dropped below.
                var cn = $"{c}".Normalize(NormalizationForm.FormKC).First();
                // Upper-case and lower-case sets are checked separately so that case is kept: "Ç"
                // gives "C" and "ç" gives "c".
                if ("ÀÁÂÃÅĀĂĄ".Contains(cn))
                    return "A";
                if ("àáâãåāăą".Contains(cn))
                    return "a";
                // These letters get a two-letter e-spelling instead of a bare vowel, so "Ä"
                // becomes "Ae" while "Å" from the set above becomes just "A".
                if ("ÄÆǞ".Contains(cn))
                    return "Ae";
                if ("äæǟ".Contains(cn))
                    return "ae";
                if ("ƂƁ".Contains(cn))
                    return "B";
                if ("ƀƃƅƄ".Contains(cn))
                    return "b";
                if ("ÇĆĈĊČƆƇ".Contains(cn))
                    return "C";
                if ("çćĉċčƈ".Contains(cn))
                    return "c";
                if ("ĎÐƉƊƋ".Contains(cn))
                    return "D";
                if ("ðđďƌ".Contains(cn))
                    return "d";
                if ("ÈÉÊËĒĔĖĘĚƎƐ".Contains(cn))
                    return "E";
                if ("èéêëēĕėęě".Contains(cn))
                    return "e";
                if ("Ƒ".Contains(cn))
                    return "f";
                if ("ƒ".Contains(cn))
                    return "f";
                if ("ĜĞĠĢƓ".Contains(cn))
                    return "G";
                if ("ĝğġģ".Contains(cn))
                    return "g";
                if ("ĤĦ".Contains(cn))
                    return "H";
                if ("ĥħ".Contains(cn))
                    return "h";
                if ("ÌÍÎÏĨĪĬĮİ".Contains(cn))
                    return "I";
                if ("ìíîïĩīĭįı".Contains(cn))
                    return "i";
                if ("Ĳ".Contains(cn))
                    return "Ij";
                if ("ĳ".Contains(cn))
                    return "ij";
                if ("Ĵ".Contains(cn))
                    return "J";
                if ("ĵ".Contains(cn))
                    return "j";
                if ("Ķ".Contains(cn))
                    return "K";
                if ("ķĸ".Contains(cn))
                    return "k";
                if ("ĹĻĽĿŁ".Contains(cn))
                    return "L";
                if ("ĺļľŀł".Contains(cn))
                    return "l";
                if ("ÑŃŅŇŊ".Contains(cn))
                    return "N";
                if ("ńņňŉŋ".Contains(cn))
                    return "n";
                // Ö, Œ and Ő also become "Oe", while Ø stays in the plain "O" set below.
                if ("ÖŒŐ".Contains(cn))
                    return "Oe";
                if ("öœő".Contains(cn))
                    return "oe";
                if ("ÒÓÔÕØŌŎ".Contains(cn))
                    return "O";
                if ("òóôõøōŏ".Contains(cn))
                    return "o";
                if ("Þ".Contains(cn))
                    return "P";
                if ("þ".Contains(cn))
                    return "p";
                if ("ŔŖŘ".Contains(cn))
                    return "R";
                if ("ŕŗř".Contains(cn))
                    return "r";
                if ("ŚŜŞŠ".Contains(cn))
                    return "S";
                if ("śŝşš".Contains(cn))
                    return "s";
                if ("ŢŤŦ".Contains(cn))
                    return "T";
                if ("ţťŧ".Contains(cn))
                    return "t";
                // Ü and Ű become "Ue", while Ù, Ú, Û and the others below become plain "U".
                if ("ÜŰ".Contains(cn))
                    return "Ue";
                if ("üű".Contains(cn))
                    return "ue";
                if ("ÙÚÛŨŪŬŮŲ".Contains(cn))
                    return "U";
                if ("ùúûũūŭůų".Contains(cn))
                    return "u";
                if ("Ŵ".Contains(cn))
                    return "W";
                if ("ŵ".Contains(cn))
                    return "w";
                if ("ÝŸŶ".Contains(cn))
                    return "Y";
                if ("ýÿŷ".Contains(cn))
                    return "y";
                if ("ŹŻŽ".Contains(cn))
                    return "Z";
                if ("źżž".Contains(cn))
                    return "z";
                // There is no upper-case branch for this one, so it always becomes lower-case
                // "ss".
                if ("ß".Contains(cn))
                    return "ss";
                // Letters and digits not listed above pass through unchanged, including plain
                // ASCII and letters of other scripts; for example "ω" stays "ω".
                if (char.IsLetterOrDigit(cn))
                    return cn.ToString();
                // Everything else is removed, including spaces, hyphens, apostrophes, combining
                // marks and punctuation, so "O'Neil" becomes "ONeil".
                return string.Empty;
            }).ToArray());
        }

        /// <summary>
        /// Guesses a Geschlecht from the ending of the name with a decision tree over its last one
        /// to five letters. The first level switches on the final letter and deeper levels look at
        /// the letters before it. Some final letters fall back to Männlich when no rule matches,
        /// and others fall through to Ungeprüft.
        /// </summary>
        public static Geschlecht NameToGender(string name)
        {
            // NameToLatin plus ToLower turns "Jürgen" into "juergen", and reversing it gives
            // "negreuj", so n[0] is the last letter, n[1] the one before it, and so on. The caller
            // must pass a name that keeps at least one letter or digit after NameToLatin;
            // otherwise the array is empty and n[0] throws IndexOutOfRangeException.
            var n = NameToLatin(name).ToLower().Reverse().ToArray();

            // Every deeper index read is guarded by a Length test, so a short name drops to the
            // default of its branch instead of reading past the end.
            switch (n[0])
            {
                // Any name ending in a, such as "Anna", is Weiblich without further checks.
                case 'a':
                    return Geschlecht.Weiblich;
                // These final letters always give Männlich, as in "Jakob" or "Hans"; x is not
                // among them, so "Max" ends as Ungeprüft.
                case 'b':
                case 'c':
                case 'f':
                case 'g':
                case 'j':
                case 'k':
                case 'm':
                case 's':
                case 'z':
                    return Geschlecht.Männlich;
                // Ending d is Männlich by default, as in "Konrad". The patterns below override
                // that: "Sigrid" reversed is "dirgis", so n[1]='i', n[2]='r' and n[3]='g' return
                // Weiblich.
                case 'd':
                    if (n.Length > 1)
                    {
                        switch (n[1])
                        {
                            case 'i':
                                if (n.Length > 3 && n[2] == 'e' && n[3] == 'h')
                                    return Geschlecht.Weiblich;
                                if (n.Length > 3 && n[2] == 'r' && (n[3] == 'g' || n[3] == 'u' || n[3] == 't'))
                                    return Geschlecht.Weiblich;
                                break;
                            case 'r':
                                if (n.Length > 3 && n[2] == 'a' && n[3] == 'g')
                                    return Geschlecht.Weiblich;

                                break;
                            case 'u':
                                if (n.Length > 3 && n[2] == 'a' && n[3] == 'r')
                                    return Geschlecht.Weiblich;
                                // Any ending "rud" is Weiblich, as in "Gertrud": its reverse
                                // "durtreg" has n[1]='u' and n[2]='r'.
                                if (n.Length > 2 && n[2] == 'r')
                                    return Geschlecht.Weiblich;
                                break;
                        }
                    }

                    // A d-ending that matches no pattern, including a name that is only "d", is
                    // Männlich.
                    return Geschlecht.Männlich;
                // Names ending in e have the most detailed rules. Unlike the d, h, n, o, p and r
                // branches, an e-ending that matches no rule reaches the break below and returns
                // Ungeprüft; "Rene" ("ener", with n[1]='n') is an example.
                case 'e':
                    if (n.Length > 1)
                    {
                        switch (n[1])
                        {
                            case 'a':
                                if (n.Length > 2)
                                {
                                    if (n[2] == 'd')
                                        return Geschlecht.Männlich;
                                    if (n[2] == 'h')
                                        return Geschlecht.Weiblich;
                                    if (n[2] == 'n')
                                        return Geschlecht.Weiblich;
                                }

                                break;
                            case 'b':
                                if (n.Length > 2)
                                {
                                    if (n[2] == 'a')
                                        return Geschlecht.Weiblich;
                                    if (n[2] == 'i' || n[2] == 'm' || n[2] == 'o' || n[2] == 'y')
                                        return Geschlecht.Männlich;
                                }

                                break;
                            case 'c':
                                if (n.Length > 2)
                                {
                                    if (n[2] == 'a')
                                    {
                                        if (n.Length > 3 && n[3] == 'f')
                                            return Geschlecht.Männlich;
                                        if (n.Length > 4 && n[3] == 'r')
                                            if (n[4] == 'g')
                                                return Geschlecht.Weiblich;
                                            else if (n[4] == 'o')
                                                return Geschlecht.Männlich;
                                    }
                                    else if (n[2] == 'i')
                                    {
                                        if (n.Length > 3)
                                            if (n[3] == 'l' || n[3] == 'n')
                                                return Geschlecht.Weiblich;
                                    }
                                    else if (n[2] == 'n')
                                        return Geschlecht.Männlich;
                                    else if (n[2] == 'l' || n[2] == 'y')
                                        return Geschlecht.Weiblich;
                                }

                                break;
                            case 'd':
                                // Any ending "de", such as "Hilde", is Weiblich.
                                return Geschlecht.Weiblich;
                            case 'e':
                                if (n.Length > 2 && (n[2] == 'd' || n[2] == 'r'))
                                    return Geschlecht.Weiblich;
                                else if (n.Length > 2 && n[2] == 'm')
                                    return Geschlecht.Männlich;
                                break;
                            case 'f':
                            case 'i':
                            case 't':
                            case 'u':
                            case 'v':
                            case 'z':
                                return Geschlecht.Weiblich;
                            case 'g':
                                if (n.Length > 2)
                                {
                                    if (n[2] == 'l' || n[2] == 'r')
                                        return Geschlecht.Männlich;
                                }

                                if (n.Length > 2 && n[2] == 'n')
                                    return Geschlecht.Weiblich;

                                break;
                            case 'j':
                            case 'p':
                            case 'w':
                            case 'y':
                                return Geschlecht.Männlich;
                            case 'k':
                                // Ending "ke" is Weiblich unless the two letters before it form
                                // one of the listed pairs. "Heike" ("ekieh") gives Weiblich and
                                // "Jake" ("ekaj", n[2]='a', n[3]='j') gives Männlich. A
                                // three-letter name such as "Ike" skips the pair test and is
                                // Weiblich.
                                if (n.Length > 3)
                                {
                                    if ((n[2] == 'a' && n[3] == 'j')
                                        || (n[2] == 'i' && n[3] == 'm')
                                        || (n[2] == 'u' && (n[3] == 'l' || n[3] == 's')))
                                        return Geschlecht.Männlich;
                                }

                                return Geschlecht.Weiblich;
                            case 'l':
                                if (n.Length > 3 && n[2] == 'l' && n[3] == 'e')
                                    return Geschlecht.Weiblich;
                                break;
                            case 'm':
                                if (n.Length > 3 && n[2] == 'o' && n[3] == 'r')
                                    return Geschlecht.Männlich;
                                break;
                            case 'o':
                                if (n.Length > 2 && n[2] == 'j')
                                    return Geschlecht.Männlich;
                                return Geschlecht.Weiblich;
                            case 'r':
                                if (n.Length > 2)
                                {
                                    switch (n[2])
                                    {
                                        case 'a':
                                        case 'i':
                                        case 'u':
                                            return Geschlecht.Weiblich;
                                        case 'd':
                                        case 'f':
                                        case 'm':
                                        case 't':
                                            return Geschlecht.Männlich;
                                        case 'o':
                                            if (n.Length > 3)
                                            {
                                                if (n[3] == 'l')
                                                    return Geschlecht.Weiblich;
                                                if (n[3] == 'd' || n[3] == 'h' || n[3] == 't')
                                                    return Geschlecht.Männlich;
                                            }

                                            break;
                                        case 'r':
                                            if (n.Length > 3)
                                                if (n[3] == 'e')
                                                    return Geschlecht.Männlich;
                                            break;
                                    }
                                }

                                break;
                            case 's':
                                if (n.Length > 2)
                                {
                                    if (n[2] == 'e' || n[2] == 'i' || n[2] == 'l' || n[2] == 'r')
                                        return Geschlecht.Weiblich;
                                }

                                if (n.Length > 3 && n[2] == 's')
                                    if (n[3] == 'a' || n[3] == 'o')
                                        return Geschlecht.Männlich;

                                break;
                        }
                    }

                    // Reached by e-endings that match no rule; it leaves the switch, so the method
                    // returns Ungeprüft.
                    break;
                // Ending h is Männlich by default. "Sarah" ("haras") reaches n[1]='a', n[2]='r'
                // and is Weiblich, while "Noah" ("haon") reaches n[2]='o' and is Männlich.
                case 'h':
                    if (n.Length > 1)
                    {
                        if (n[1] == 'c' || n[1] == 'p' || n[1] == 's')
                            return Geschlecht.Männlich;
                        if (n[1] == 't')
                            return Geschlecht.Weiblich;

                        if (n.Length > 2 && n[1] == 'a')
                        {
                            switch (n[2])
                            {
                                case 'a':
                                case 'b':
                                case 'e':
                                case 'f':
                                case 'i':
                                case 'k':
                                case 'm':
                                case 'n':
                                case 'r':
                                case 'y':
                                    return Geschlecht.Weiblich;
                                case 'j':
                                case 'l':
                                case 'o':
                                case 'p':
                                    return Geschlecht.Männlich;
                                case 'z':
                                    if (n.Length > 3)
                                    {
                                        if (n[3] == 'i')
                                            return Geschlecht.Weiblich;
                                        if (n[3] == 'a')
                                            return Geschlecht.Männlich;
                                    }

                                    break;
                            }
                        }
                    }

                    return Geschlecht.Männlich;
                // Ending i has no default. A combination that is not listed, such as "Henri"
                // ("irneh", n[1]='r'), falls through to Ungeprüft.
                case 'i':
                    if (n.Length > 1)
                    {
                        if (n[1] == 'g' || n[1] == 'j' || n[1] == 'w')
                            return Geschlecht.Männlich;
                        if (n[1] == 't')
                            return Geschlecht.Weiblich;
                        // The tests that need n[2] are all inside this guard, so a two-letter name
                        // like "Ai" ("ia") gets only the g, j, w and t checks and ends as
                        // Ungeprüft.
                        if (n.Length > 2)
                        {
                            if (n[1] == 'a')
                            {
                                switch (n[2])
                                {
                                    case 'b':
                                    case 'c':
                                        return Geschlecht.Weiblich;
                                    case 'd':
                                    case 'f':
                                    case 'h':
                                    case 'j':
                                    case 'l':
                                    case 's':
                                    case 't':
                                        return Geschlecht.Männlich;
                                }
                            }
                            else if (n[1] == 'b')
                            {
                                switch (n[2])
                                {
                                    case 'a':
                                    case 'm':
                                        return Geschlecht.Weiblich;
                                    case 'h':
                                    case 'o':
                                    case 'r':
                                        return Geschlecht.Männlich;
                                }
                            }
                            else if (n[1] == 'd')
                            {
                                switch (n[2])
                                {
                                    case 'a':
                                    case 'b':
                                    case 'h':
                                    case 'm':
                                    case 'e':
                                        return Geschlecht.Männlich;
                                    case 'i':
                                    case 'n':
                                    case 'o':
                                        return Geschlecht.Weiblich;
                                }
                            }
                            else if (n[1] == 'm')
                            {
                                switch (n[2])
                                {
                                    case 'a':
                                        return Geschlecht.Männlich;
                                    case 'e':
                                    case 'm':
                                    case 'o':
                                    case 'u':
                                        return Geschlecht.Weiblich;
                                }
                            }
                            else if (n[1] == 'e' && n[2] == 'm')
                                return Geschlecht.Weiblich;
                        }
                    }

                    break;
                case 'l':
                    if (n.Length > 1)
                    {
                        if (n[1] == 's' || n[1] == 't')
                            return Geschlecht.Weiblich;
                        if (n[1] == 'o' || n[1] == 'p' || n[1] == 'r' || n[1] == 'u')
                            return Geschlecht.Männlich;
                        // Every pattern below needs at least four letters, so a three-letter name
                        // such as "Mel" ("lem") is Ungeprüft. A longer name with the same n[2],
                        // such as "Samuel" ("leumas", n[2]='u'), is decided as Männlich.
                        if (n.Length > 3)
                        {
                            if (n[1] == 'a')
                            {
                                switch (n[2])
                                {
                                    case 'c':
                                    case 'd':
                                    case 'h':
                                    case 'z':
                                        return Geschlecht.Männlich;
                                    case 'e':
                                    case 'w':
                                        return Geschlecht.Weiblich;
                                    case 'm':
                                        // A name of exactly four letters ending "amal", such as
                                        // "Amal" ("lama"), is Weiblich. Longer names ending
                                        // "jamal" or "jemal" are Männlich.
                                        if (n.Length == 4 && n[3] == 'a')
                                            return Geschlecht.Weiblich;
                                        if (n.Length > 4 && (n[3] == 'a' || n[3] == 'e') && n[4] == 'j')
                                            return Geschlecht.Männlich;
                                        break;
                                    case 'r':
                                        if (n.Length > 3 && n[3] == 'a')
                                            return Geschlecht.Weiblich;
                                        if (n.Length > 3 && n[3] == 'u')
                                            return Geschlecht.Männlich;
                                        break;
                                    case 's':
                                        if (n.Length > 3 && n[3] == 'i')
                                            return Geschlecht.Männlich;
                                        break;
                                }
                            }
                            else if (n[1] == 'e')
                            {
                                switch (n[2])
                                {
                                    case 'a':
                                    case 'c':
                                    case 'd':
                                    case 'g':
                                    case 'k':
                                    case 'l':
                                    case 'n':
                                    case 'o':
                                    case 'p':
                                    case 's':
                                    case 'u':
                                    case 'v':
                                    case 'w':
                                    case 'x':
                                    case 'y':
                                        return Geschlecht.Männlich;
                                    case 't':
                                    case 'z':
                                        return Geschlecht.Weiblich;
                                    case 'b':
                                        // For the ending "abel" the length decides: "Abel",
                                        // exactly four letters, is Männlich, while the longer
                                        // "Isabel" ("lebasi") is Weiblich.
                                        if (n.Length > 3 && n[3] == 'a')
                                        {
                                            if (n.Length > 4)
                                                return Geschlecht.Weiblich;
                                            return Geschlecht.Männlich;
                                        }

                                        break;
                                    case 'h':
                                        if (n.Length > 3)
                                        {
                                            if (n[3] == 'a' || n[3] == 't')
                                                return Geschlecht.Weiblich;
                                            if (n[3] == 'c')
                                                return Geschlecht.Männlich;
                                        }

                                        break;
                                    case 'i':
                                        if (n.Length > 3)
                                        {
                                            if (n[3] == 'n' || n[3] == 't')
                                                return Geschlecht.Männlich;
                                            if (n[3] == 'd')
                                                return Geschlecht.Weiblich;
                                        }

                                        break;
                                }
                            }
                            else if (n[1] == 'i')
                            {
                                switch (n[2])
                                {
                                    case 'd':
                                        return Geschlecht.Weiblich;
                                    case 'a':
                                        if (n.Length > 3)
                                        {
                                            if (n[3] == 'n' || n[3] == 'h')
                                                return Geschlecht.Männlich;
                                            if (n[3] == 'g')
                                                return Geschlecht.Weiblich;
                                        }

                                        break;
                                    case 'b':
                                    case 'e':
                                    case 'g':
                                    case 'h':
                                    case 'k':
                                    case 'l':
                                    case 'm':
                                        return Geschlecht.Männlich;
                                }
                            }
                        }
                    }

                    break;
                // Ending n is Männlich unless the long condition matches one of the listed
                // endings. "Kristin" ("nitsirk", n[1]='i', n[2]='t', n[3]='s') and "Jasmin"
                // ("nimsaj") are Weiblich. "Benjamin" ("nimajneb", n[4]='j' rather than 'y') and
                // "Jürgen" ("negreuj") are Männlich.
                case 'n':
                    if (n.Length > 2 &&
                        ((n[1] == 'y' && n[2] == 'l') ||
                        (n[1] == 'o' && n[2] == 'n') ||
                        (n.Length > 3 && n[1] == 'e' && n[2] == 'r' && n[3] == 'a') ||
                        (n[1] == 'i' && (n[2] == 'r'
                                         || n[2] == 's'
                                         || n[2] == 'u'
                                         || (n.Length > 4 && n[2] == 'l' && n[3] == 'o' && n[4] == 'r')
                                         || (n.Length > 3 && ((n[2] == 't' && n[3] == 's') || (n[2] == 'm' && (n[3] == 'e' || n[3] == 's' || (n.Length > 4 && n[3] == 'a' && n[4] == 'y')))))))))
                        return Geschlecht.Weiblich;
                    return Geschlecht.Männlich;
                // Ending o is Männlich except for the endings "ako", "eko" and "kiko".
                case 'o':
                    if (n.Length > 2 && n[1] == 'k')
                        if (n[2] == 'a' || n[2] == 'e' || (n.Length > 3 && n[2] == 'i' && n[3] == 'k'))
                            return Geschlecht.Weiblich;
                    return Geschlecht.Männlich;
                case 'p':
                    if (n.Length > 2 && n[1] == 'e' && n[2] == 'n')
                        return Geschlecht.Weiblich;
                    return Geschlecht.Männlich;
                // Ending r is Männlich except for the endings "fer", "mber" and "sther", as in
                // "Esther".
                case 'r':
                    if (n.Length > 2 && n[1] == 'e' && (n[2] == 'f' || (n.Length > 3 && n[2] == 'b' && n[3] == 'm') || (n.Length > 4 && n[2] == 'h' && n[3] == 't' && n[4] == 's')))
                        return Geschlecht.Weiblich;
                    return Geschlecht.Männlich;
                // Ending t is Männlich only after r or s, as in "Ernst"; every other t-ending is
                // Ungeprüft.
                case 't':
                    if (n.Length > 1 && (n[1] == 'r' || n[1] == 's'))
                        return Geschlecht.Männlich;
                    break;
                case 'v':
                    if (n.Length > 1)
                    {
                        if (n[1] == 'a' || n[1] == 'e' || n[1] == 'o')
                            return Geschlecht.Männlich;
                        if (n[1] == 'i')
                            return Geschlecht.Weiblich;
                    }

                    break;
                case 'w':
                    if (n.Length > 1 && n[1] == 'e')
                        return Geschlecht.Männlich;
                    break;
                // Ending y has no default, so a second-to-last letter that is not listed gives
                // Ungeprüft.
                case 'y':
                    if (n.Length > 1)
                    {
                        switch (n[1])
                        {
                            case 'c':
                            case 'k':
                            case 'l':
                            case 'm':
                            case 'n':
                                return Geschlecht.Weiblich;
                            case 'o':
                            case 'r':
                                return Geschlecht.Männlich;
                            case 'e':
                                if (n.Length > 2 && n[2] == 'c')
                                    return Geschlecht.Weiblich;
                                return Geschlecht.Männlich;
                            case 'd':
                                // Endings in "ndy" are split by length. A four-letter name
                                // starting with a, such as "Andy" ("ydna"), is Männlich, and any
                                // other, such as "Cindy" ("ydnic"), is Weiblich. A "dy" ending
                                // without an n before the d is Ungeprüft.
                                if (n.Length > 2 && n[2] == 'n')
                                    if (n.Length == 4 && n[3] == 'a')
                                        return Geschlecht.Männlich;
                                    else
                                        return Geschlecht.Weiblich;
                                break;
                        }
                    }

                    break;
            }

            // Reached for final letters that have no case, such as q, u, x or a digit, and from
            // every branch that ends in break.
            return Geschlecht.Ungeprüft;
        }

        /// <summary>
        /// Returns a first name and a surname drawn together, so that the surname usually comes
        /// from the same LandId or Gebiet as the first name.
        /// </summary>
        public static void GetRandomName(out string Vorname, out string Nachname)
        {
            Initialize();
            // Keeps the whole chosen row, not just its Name, because its LandId and Gebiet drive
            // the surname filter below.
            var vorname = _Namen
                .Where(n => (n.Typ & NameType.Vorname) > 0)
                .Skip(Rng.Next(_VornamenCount))
                .First();
            // zufall runs from 0 to 9. Values 0–5 (60 %) restrict surnames to the first name's
            // LandId, 6–8 (30 %) restrict them to its Gebiet, and 9 (10 %) leaves every surname
            // eligible.
            var zufall = Rng.Next(10);
            // AsQueryable lets the conditional Where calls below keep the same variable type. The
            // query still runs over the list in memory, and both Count and the Skip/First pick
            // enumerate it.
            var nachnamen = _Namen
                .Where(n => (n.Typ & NameType.Nachname) > 0)
                .AsQueryable();
            // The data needs at least one surname for every LandId and Gebiet that a first name
            // uses. With no match, Count is 0, Rng.Next(0) returns 0 and First throws
            // InvalidOperationException.
            if (zufall < 6)
                nachnamen = nachnamen
                    .Where(n => (n.Typ & NameType.Nachname) > 0 && n.LandId == vorname.LandId);
            else if (zufall < 9)
                nachnamen = nachnamen
                    .Where(n => (n.Typ & NameType.Nachname) > 0 && n.Gebiet == vorname.Gebiet);

            Vorname = vorname.Name;
            // Unlike the first-name pick, the bound comes from counting the filtered query,
            // because the cached _NachnamenCount covers all surnames.
            Nachname = nachnamen
                .Skip(Rng.Next(nachnamen.Count()))
                .First().Name;
        }

        /// <summary>
        /// Builds an 11-character code from "99", the birth date as ddMMyy and the upper-cased
        /// first letter of the transliterated birth name. It then adds "49" for Männlich or "99"
        /// for any other value, including null, and appends the check digit from CalcPrüfziffer.
        /// </summary>
        internal static string CreateSvNummer(DateTime Geburtsdatum, string? Geburtsname, Geschlecht? Geschlecht)
        {
            // Appending "X" keeps the transliterated string non-empty, so [0] cannot fail. A null
            // name gives "XX", a name whose characters are all dropped gives "X", and "Öhler"
            // gives "OehlerX", whose first character after ToUpper is 'O'.
            var cName = NameToLatin($"{Geburtsname ?? "X"}X").ToUpper()[0];
            // Example: a Geburtsdatum that formats as "050390", birth name "Öhler" and Männlich
            // give "99" + "050390" + 'O' + "49" = "99050390O49". The letter always lands at index
            // 8, which CalcPrüfziffer relies on.
            var svNr = "99" + Geburtsdatum.ToString("ddMMyy") + cName + (Geschlecht == Raldero.Types.Enums.Geschlecht.Männlich ? "49" : "99");
            // For the example above this returns "99050390O491".
            return svNr + CalcPrüfziffer(svNr);
        }
        /// <summary>
        /// Twelve multipliers for eleven characters, because the letter at index 8 uses two of
        /// them: one for each decimal digit of its alphabet position.
        /// </summary>
        private static readonly int[] PrüfsummenMultiplikatoren = { 2, 1, 2, 5, 7, 1, 2, 1, 2, 1, 2, 1 };
        /// <summary>
        /// Sums the decimal digits of each weighted character and returns the last digit of that
        /// sum. It reads exactly indices 0–10, so rvNr must have at least 11 characters, with
        /// digits everywhere except index 8.
        /// </summary>
        private static int CalcPrüfziffer(string rvNr)
        {
            // mi walks PrüfsummenMultiplikatoren separately from i, because the letter step uses
            // two entries.
            int mi = 0;
            int iQuersumme = 0;
            for (var i = 0; i <= 10; i++)
            {
                int c;
                if (i == 8)
                {
                    // For an ASCII letter, its code % 32 gives the alphabet position whatever the
                    // case: 'O' is 79, and 79 % 32 = 15.
                    c = (rvNr[i] % 32);
                    // The tens digit is weighted by the entry at mi and the units digit by the
                    // next one. The factor 100 moves the tens product into the hundreds place, so
                    // the two products never share a decimal digit and the loop below adds them
                    // separately. For 15 this gives 1*2*100 + 5*1 = 205, whose digit sum is 7.
                    c = (c / 10) * PrüfsummenMultiplikatoren[mi] * 100 + (c % 10) * PrüfsummenMultiplikatoren[mi + 1];
                    // Together with the increment at the end of the loop this advances mi by two
                    // for the letter, so index 9 uses multiplier entry 10 and index 10 uses entry
                    // 11.
                    mi++;
                }
                else
                    c = (rvNr[i] - '0') * PrüfsummenMultiplikatoren[mi];

                // Adds the decimal digits of the product, so 9 * 2 = 18 adds 1 + 8 = 9. A zero
                // product adds nothing.
                while (c > 0)
                {
                    iQuersumme += c % 10;
                    c /= 10;
                }
                mi++;
            }
            // Worked through for "99050390O49": the weighted digit sums for indices 0–7 are 9, 9,
            // 0, 7, 0, 3, 9 and 0, totalling 37. The letter adds 7 (44), '4'*2 adds 8 (52) and
            // '9'*1 adds 9 (61), so the check digit is 1.
            return iQuersumme % 10;
        }
    }
}
