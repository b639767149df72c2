/*
 * Loads the embedded ICD-10-GM classification once, in the static constructor, and exposes it as
 * one flat, ordered list of chapters, blocks, categories and their modifier variants. The parser
 * output is walked depth-first: each chapter comes first, then its subclasses sorted by code, each
 * followed by its own descendants, and every category is directly followed by the variants built
 * from its modifiers. Categories read their coding rules, sex and age limits from the class
 * metadata and turn the age codes into both display text and birth-date predicates. Variants take
 * over the category's values, and single-modifier variants override them with any limits their own
 * metadata carries.
 */
namespace Priletra.life.Resources.ClaML.ICD_10_GM;

using FormatedText;
using Enumerationen;
using System;
using System.Collections.Generic;
using System.Linq;

public class Krankheiten {
    /// <summary>
    /// Language key passed with VARIANTE to the parser's indexer to select the class index.
    /// </summary>
    private const string SPRACHE = "de-DE";
    /// <summary>
    /// Variant key used both for the parser's metadata lookup and for the class index.
    /// </summary>
    private const string VARIANTE = "";

    /// <summary>
    /// Krankheit is a category with content, NichtBelegt one without; Variante marks the codes
    /// built from modifiers.
    /// </summary>
    public enum ListItemTyp { Kapitel, Block, Krankheit, Variante, NichtBelegt }
    /// <summary>
    /// Extra coding data shared by categories and their modifier variants, so a variant can copy
    /// any value it does not override.
    /// </summary>
    public interface IKrankheit : IListItem {
        VerwendungDerSchlüsselnummer NachParagraph295 { get; }
        VerwendungDerSchlüsselnummer NachParagraph301 { get; }
        string MortL1Code { get; }
        string MortL2Code { get; }
        string MortL3Code { get; }
        string MortL4Code { get; }
        string MorbLCode { get; }
        Geschlechtsbezug Geschlechtsbezug { get; }
        GeschlechtsbezugFehler GeschlechtsbezugFehler { get; }
        string UntereAltersgrenze { get; }
        string ObereAltersgrenze { get; }
        /// <summary>
        /// Takes a birth date and checks it against DateTime.Today at the moment of the call, not
        /// when the item was built.
        /// </summary>
        Func<DateTime?, bool> ImAltersbezug { get; }
        AltersbezugFehler AltersbezugFehler { get; }
        bool Ansteckend { get; }
        bool Exotisch { get; }
        bool LaborausschlusszifferDesEMBErlaubt { get; }
        bool MitInhaltBelegt { get; }
    }
    /// <summary>
    /// Common shape of every entry in Liste, whatever its level in the hierarchy.
    /// </summary>
    public interface IListItem {
        ListItemTyp Typ { get; }
        bool CanBeSelected { get; }
        string Code { get; }
        string? ParentCode { get; }
        Verwendungstypen? Verwendungsart { get; }
        string KurzName { get; }
        string Bezeichnung { get; }
        Text Beschreibung { get; }
    }
    /// <summary>
    /// A category read from a ClaML class; it also builds the variants its modifiers allow.
    /// </summary>
    public class Kategorie : IKrankheit {
        internal Kategorie(string? BlockCode, ClaMlParser.ClaMlClass Klasse) {
            ParentCode = BlockCode;
            Code = Klasse.Code;
            // A blank usage gives null rather than a parse error; any other text must name a
            // Verwendungstypen member.
            Verwendungsart =
                !string.IsNullOrWhiteSpace(Klasse.Usage)
                    ? Enum.Parse<Verwendungstypen>(Klasse.Usage)
                    : null;
            // Each metadata key must be present with at least one value, and only the first value
            // is used; Enum.Parse throws when the value, with any prefix, does not name an enum
            // member.
            NachParagraph295 = Enum.Parse<VerwendungDerSchlüsselnummer>(Klasse.Meta["Para295"][0]);
            NachParagraph301 = Enum.Parse<VerwendungDerSchlüsselnummer>(Klasse.Meta["Para301"][0]);
            // The prefixes "Geschlecht" and "Fehler" turn the raw metadata value into the enum
            // member name.
            Geschlechtsbezug = Enum.Parse<Geschlechtsbezug>("Geschlecht" + Klasse.Meta["SexCode"][0]);
            GeschlechtsbezugFehler = Enum.Parse<GeschlechtsbezugFehler>("Fehler" + Klasse.Meta["SexReject"][0]);
            AltersbezugFehler = Enum.Parse<AltersbezugFehler>("Fehler" + Klasse.Meta["AgeReject"][0]);
            MortL1Code = Klasse.Meta["MortL1Code"][0];
            MortL2Code = Klasse.Meta["MortL2Code"][0];
            MortL3Code = Klasse.Meta["MortL3Code"][0];
            MortL4Code = Klasse.Meta["MortL4Code"][0];
            MorbLCode = Klasse.Meta["MorbLCode"][0];
            // Only an exact uppercase "J" sets a flag; every other value, lowercase included,
            // gives false.
            Ansteckend = Klasse.Meta["Infectious"][0] == "J";
            Exotisch = Klasse.Meta["Exotic"][0] == "J";
            LaborausschlusszifferDesEMBErlaubt = Klasse.Meta["EBMLabor"][0] == "J";
            MitInhaltBelegt = Klasse.Meta["Content"][0] == "J";
            // Day codes need a number below 365 and year codes a number from 1 to 124. "t028"
            // gives "ab dem 29. Lebenstag", "j012" gives "ab dem 13. Lebensjahr"; any other value
            // throws.
            UntereAltersgrenze = Klasse.Meta["AgeLow"][0] switch {
                "9999"              => $"Irrelevant",
                "t000"              => $"ab Geburt einschließlich Fetalzeit",
                ['t', .. var D] when int.TryParse(D, out var T) && T < 365
                    => $"ab dem {T + 1}. Lebenstag",
                ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                    => $"ab dem {Jahr + 1}. Lebensjahr",
                var Fehler          => throw new Exception("Ungültige Kodierung für AgeLow: " + Fehler),
            };
            // The upper limit text shows the number unchanged: "t027" gives "bis Ende des 27.
            // Lebenstages", "j065" gives "bis Ende des 65. Lebensjahres".
            ObereAltersgrenze = Klasse.Meta["AgeHigh"][0] switch {
                "9999"              => $"Irrelevant",
                "t000"              => $"fetal, vor der Geburt",
                ['t', .. var D] when int.TryParse(D, out var T) && T < 365
                    => $"bis Ende des {T}. Lebenstages",
                ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                    => $"bis Ende des {Jahr}. Lebensjahres",
                var Fehler          => throw new Exception("Ungültige Kodierung für AgeHigh: " + Fehler),
            };
            // Lower-bound predicate. For "j012", birth date plus 12 years must be on or before
            // today, so it passes from the 12th birthday on. A null birth date makes the lifted
            // comparison false, so only the "9999" and "t000" branches accept null.
            var testMinAge = Klasse.Meta["AgeLow"][0] switch {
                "9999" or "t000"    => (_ => true),
                ['t', .. var D] when int.TryParse(D, out var T) && T < 365
                                    => new Func<DateTime?, bool>(Geburtstag =>
                                        Geburtstag?.AddDays(T).Date <= DateTime.Today),
                ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                                    => new Func<DateTime?, bool>(Geburtstag =>
                                        Geburtstag?.AddYears(Jahr).Date <= DateTime.Today),
                var Fehler          => throw new Exception("Ungültige Kodierung für AgeLow: " + Fehler),
            };
            // There is no "t000" case here, so the t-branch handles it with T = 0. Birth date plus
            // 0 days must be on or after today, so only a birth today or in the future passes.
            // "j065" passes until the day before the 66th birthday.
            var testMaxAge = Klasse.Meta["AgeHigh"][0] switch {
                "9999"              => (_ => true),
                ['t', .. var D] when int.TryParse(D, out var T) && T is >= 0 and < 365
                                    => new Func<DateTime?, bool>(Geburtstag =>
                                        Geburtstag?.AddDays(T).Date >= DateTime.Today),
                ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                                    => new Func<DateTime?, bool>(Geburtstag =>
                                        Geburtstag?.AddYears(Jahr + 1).Date > DateTime.Today),
                var Fehler          => throw new Exception("Ungültige Kodierung für AgeHigh: " + Fehler),
            };
            // Both bounds stay in separate delegates so that single-modifier variants can reuse
            // one of them and replace the other.
            ImAltersbezug = Geburtstag =>
                testMinAge(Geburtstag) &&
                testMaxAge(Geburtstag);
            // Text builds the description from the rubrics and also returns the short name and
            // designation through its out parameters; a category passes null where variants pass
            // their parent.
            Beschreibung = new Text(Klasse.Rubriken.ToArray(), out var KN, out var B, null);
            KurzName = KN;
            Bezeichnung = B;
            // The count is null when the class has no modifier dictionary, and both null and zero
            // leave the array empty.
            switch (Klasse.MöglicheModifier?.Count) {
                case null or (<1):
                    MöglicheModifikationen = [];
                    break;
                case 1:
                    // With one modifier group, each of its classes becomes one variant, and the
                    // category's separate bound delegates are handed over as fallbacks.
                    MöglicheModifikationen = (from M in Klasse.MöglicheModifier.Values.Single() select new Modifikation(this, M, testMinAge, testMaxAge)).OfType<IKrankheit>().ToArray();
                    break;
                case 2:
                    var D = Klasse.MöglicheModifier;
                    // Orders the two groups by string comparison of the text after the last
                    // underscore in each key's Code, so Stufen[0] supplies the first appended part
                    // and Stufen[1] the second.
                    var Stufen = (from X in D.OrderBy(X => X.Key.Code.Split('_').Last()) select X.Value).ToArray();
                    // Builds every pair of first and second part, but drops a pair when the
                    // second-part class lists the first part's modifier code and class code,
                    // joined by a single space, under "excludeOnPrecedingModifier".
                    MöglicheModifikationen =
                        (from M4 in Stufen[0]
                         from M5 in Stufen[1]
                         where !M5.Meta.TryGetValue("excludeOnPrecedingModifier", out var Excludes)
                                 || !Excludes.Contains(M4.Modifier.Code + " " + M4.Code)
                         select new Modifikation(this, M4, M5) as IKrankheit).ToArray();
                    break;
                default:
                    // Thrown inside the static constructor, so a third modifier group stops the
                    // whole list from loading.
                    throw new NotImplementedException("Es gibt in ICD-10 aktuell max. 2 Modifikationen.");
            }
        }

        public VerwendungDerSchlüsselnummer NachParagraph295 { get; }
        public VerwendungDerSchlüsselnummer NachParagraph301 { get; }
        public string MortL1Code { get; }
        public string MortL2Code { get; }
        public string MortL3Code { get; }
        public string MortL4Code { get; }
        public string MorbLCode { get; }
        public Geschlechtsbezug Geschlechtsbezug { get; }
        public GeschlechtsbezugFehler GeschlechtsbezugFehler { get; }
        public string UntereAltersgrenze { get; }
        public string ObereAltersgrenze { get; }
        public Func<DateTime?, bool> ImAltersbezug { get; }
        public AltersbezugFehler AltersbezugFehler { get; }
        public bool Ansteckend { get; }
        public bool Exotisch { get; }
        public bool LaborausschlusszifferDesEMBErlaubt { get; }
        public bool MitInhaltBelegt { get; }

        /// <summary>
        /// Selectability and type both follow the Content flag, so categories without content stay
        /// in the list but cannot be chosen.
        /// </summary>
        public ListItemTyp Typ =>
            MitInhaltBelegt ? ListItemTyp.Krankheit : ListItemTyp.NichtBelegt;
        public bool CanBeSelected => MitInhaltBelegt;
        public string KurzName { get; }
        public string Bezeichnung { get; }
        public string Code { get; }
        public string? ParentCode { get; }
        public Verwendungstypen? Verwendungsart { get; }
        public Text Beschreibung { get; }
        public IKrankheit[] MöglicheModifikationen { get; }
    }
    /// <summary>
    /// A grouping of categories; its ParentCode is the code of the chapter or block it sits in,
    /// handed down by Flatten.
    /// </summary>
    public class Block : IListItem {
        internal Block(string BlockCode, ClaMlParser.ClaMlClass Klasse) {
            ParentCode = BlockCode;
            Code = Klasse.Code;
            Verwendungsart =
                !string.IsNullOrWhiteSpace(Klasse.Usage)
                    ? Enum.Parse<Verwendungstypen>(Klasse.Usage)
                    : null;
            Beschreibung = new Text(Klasse.Rubriken.ToArray(), out var KN, out var B, null);
            KurzName = KN;
            Bezeichnung = B;
        }

        public ListItemTyp Typ => ListItemTyp.Block;
        public bool CanBeSelected => false;
        public string KurzName { get; }
        public string Bezeichnung { get; }
        public string Code { get; }
        public string ParentCode { get; }
        public Verwendungstypen? Verwendungsart { get; }
        public Text Beschreibung { get; }
    }
    /// <summary>
    /// Private, so chapters are reachable from outside only as IListItem entries in Liste; a
    /// chapter has no parent.
    /// </summary>
    private class Kapitel : IListItem {
        internal Kapitel(ClaMlParser.ClaMlClass Klasse) {
            Code = Klasse.Code;
            Verwendungsart =
                !string.IsNullOrWhiteSpace(Klasse.Usage)
                    ? Enum.Parse<Verwendungstypen>(Klasse.Usage)
                    : null;
            Beschreibung = new Text(Klasse.Rubriken.ToArray(), out var KN, out var B, null);
            KurzName = KN;
            Bezeichnung = B;
        }

        public ListItemTyp Typ => ListItemTyp.Kapitel;
        public bool CanBeSelected => false;
        public string KurzName { get; }
        public string Bezeichnung { get; }
        public string Code { get; }
        public string? ParentCode => null;
        public Verwendungstypen? Verwendungsart { get; }
        public Text Beschreibung { get; }
    }
    /// <summary>
    /// A coded variant of a category, made either from one modifier class or from a pair of them.
    /// </summary>
    public class Modifikation : IKrankheit {
        internal Modifikation(IKrankheit Parent, ClaMlParser.ClaMlModifierClass Variante, Func<DateTime?, bool> ParentMinAge, Func<DateTime?, bool> ParentMaxAge) {
            ParentCode = Parent.Code;
            // The code is the parent code with the modifier class code appended, without a
            // separator.
            Code = Parent.Code + Variante.Code;
            // The variant's own usage wins, and a blank one falls back to the parent's usage
            // instead of becoming null.
            Verwendungsart =
                string.IsNullOrWhiteSpace(Variante.Usage)
                    ? Parent.Verwendungsart
                    : Enum.Parse<Verwendungstypen>(Variante.Usage);
            // These coding and statistics values cannot be overridden by a modifier and are always
            // the parent's.
            NachParagraph295 = Parent.NachParagraph295;
            NachParagraph301 = Parent.NachParagraph301;
            MortL1Code = Parent.MortL1Code;
            MortL2Code = Parent.MortL2Code;
            MortL3Code = Parent.MortL3Code;
            MortL4Code = Parent.MortL4Code;
            MorbLCode = Parent.MorbLCode;
            Ansteckend = Parent.Ansteckend;
            Exotisch = Parent.Exotisch;
            LaborausschlusszifferDesEMBErlaubt = Parent.LaborausschlusszifferDesEMBErlaubt;
            // Sex and age metadata are optional on a modifier; each present key replaces the
            // parent's value, and each missing key keeps it.
            Geschlechtsbezug =
                Variante.Meta.TryGetValue("SexCode", out var Geschlecht)
                    ? Enum.Parse<Geschlechtsbezug>("Geschlecht" + Geschlecht[0])
                    : Parent.Geschlechtsbezug;
            GeschlechtsbezugFehler =
                Variante.Meta.TryGetValue("SexReject", out var Fehlergruppe)
                    ? Enum.Parse<GeschlechtsbezugFehler>("Fehler" + Fehlergruppe[0])
                    : Parent.GeschlechtsbezugFehler;
            AltersbezugFehler =
                Variante.Meta.TryGetValue("AgeReject", out var AltersFehler)
                    ? Enum.Parse<AltersbezugFehler>("Fehler" + AltersFehler[0])
                    : Parent.AltersbezugFehler;
            // Limit texts follow the same code rules as in Kategorie and are worked out apart from
            // the predicates below.
            UntereAltersgrenze =
                Variante.Meta.TryGetValue("AgeLow", out var AltersbezugMin)
                    ? AltersbezugMin[0] switch {
                        "9999"              => $"Irrelevant",
                        "t000"              => $"ab Geburt einschließlich Fetalzeit",
                        ['t', .. var D] when int.TryParse(D, out var T) && T < 365
                            => $"ab dem {T + 1}. Lebenstag",
                        ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                            => $"ab dem {Jahr + 1}. Lebensjahr",
                        var Fehler          => throw new Exception("Ungültige Kodierung für AgeLow: " + Fehler),
                    }
                    : Parent.UntereAltersgrenze;
            ObereAltersgrenze =
                Variante.Meta.TryGetValue("AgeHigh", out var AltersbezugMax)
                    ? AltersbezugMax[0] switch {
                        "9999"              => $"Irrelevant",
                        "t000"              => $"fetal, vor der Geburt",
                        ['t', .. var D] when int.TryParse(D, out var T) && T < 365
                            => $"bis Ende des {T}. Lebenstages",
                        ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                            => $"bis Ende des {Jahr}. Lebensjahres",
                        var Fehler          => throw new Exception("Ungültige Kodierung für AgeHigh: " + Fehler),
                    }
                    : Parent.ObereAltersgrenze;
            // Four cases: both bounds on the modifier, only the lower, only the upper, or none,
            // which reuses the parent's combined predicate.
            if (Variante.Meta.TryGetValue("AgeLow", out var AgeLow) &&
                Variante.Meta.TryGetValue("AgeHigh", out var AgeHigh)) {
                var testMinAge = AgeLow[0] switch {
                    "9999" or "t000"    => (_ => true),
                    ['t', .. var D] when int.TryParse(D, out var T) && T < 365
                        => new Func<DateTime?, bool>(Geburtstag =>
                            Geburtstag?.AddDays(T).Date <= DateTime.Today),
                    ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                        => new Func<DateTime?, bool>(Geburtstag =>
                            Geburtstag?.AddYears(Jahr).Date <= DateTime.Today),
                    var Fehler          => throw new Exception("Ungültige Kodierung für AgeLow: " + Fehler),
                };
                var testMaxAge = AgeHigh[0] switch {
                    "9999"              => _ => true,
                    ['t', .. var D] when int.TryParse(D, out var T) && T is >= 0 and < 365
                        => new Func<DateTime?, bool>(Geburtstag =>
                            Geburtstag?.AddDays(T).Date >= DateTime.Today),
                    ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                        => new Func<DateTime?, bool>(Geburtstag =>
                            Geburtstag?.AddYears(Jahr + 1).Date > DateTime.Today),
                    var Fehler          => throw new Exception("Ungültige Kodierung für AgeHigh: " + Fehler),
                };
                ImAltersbezug = Geburtstag =>
                    testMinAge(Geburtstag) &&
                    testMaxAge(Geburtstag);
            }
            else if (Variante.Meta.TryGetValue("AgeLow", out var ModifAgeLow)) {
                var testMinAge = ModifAgeLow[0] switch {
                    "9999" or "t000"    => (_ => true),
                    ['t', .. var D] when int.TryParse(D, out var T) && T < 365
                        => new Func<DateTime?, bool>(Geburtstag =>
                            Geburtstag?.AddDays(T).Date <= DateTime.Today),
                    ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                        => new Func<DateTime?, bool>(Geburtstag =>
                            Geburtstag?.AddYears(Jahr).Date <= DateTime.Today),
                    var Fehler          => throw new Exception("Ungültige Kodierung für AgeLow: " + Fehler),
                };
                // ParentMaxAge is used instead of Parent.ImAltersbezug so that the parent's lower
                // bound is not checked together with the modifier's own lower bound.
                ImAltersbezug = Geburtstag => testMinAge(Geburtstag) && ParentMaxAge(Geburtstag);
            }
            else if (Variante.Meta.TryGetValue("AgeHigh", out var ModifAgeHigh)) {
                var testMaxAge = ModifAgeHigh[0] switch {
                    "9999"              => _ => true,
                    ['t', .. var D] when int.TryParse(D, out var T) && T is >= 0 and < 365
                        => new Func<DateTime?, bool>(Geburtstag =>
                            Geburtstag?.AddDays(T).Date >= DateTime.Today),
                    ['j', .. var J] when int.TryParse(J, out var Jahr) && Jahr > 0 && Jahr < 125
                        => new Func<DateTime?, bool>(Geburtstag =>
                            Geburtstag?.AddYears(Jahr + 1).Date > DateTime.Today),
                    var Fehler          => throw new Exception("Ungültige Kodierung für AgeHigh: " + Fehler),
                };
                // Mirrors the case above: the parent's lower bound combined with the modifier's
                // own upper bound.
                ImAltersbezug = Geburtstag => ParentMinAge(Geburtstag) && testMaxAge(Geburtstag);
            }
            else
                ImAltersbezug = Parent.ImAltersbezug;
            // The parent is handed to Text here, unlike in Kategorie, where null is passed.
            Beschreibung = new Text(Variante.Rubriken.ToArray(), out var KN, out var B, Parent);
            KurzName = KN;
            Bezeichnung = B;
        }
        /// <summary>
        /// Builds a variant from two modifier classes; the code gets both parts appended in order.
        /// </summary>
        internal Modifikation(IKrankheit Parent, ClaMlParser.ClaMlModifierClass Stelle4, ClaMlParser.ClaMlModifierClass Stelle5) {
            ParentCode = Parent.Code;
            Code = Parent.Code + Stelle4.Code + Stelle5.Code;
            // The usage of the second part wins over the first, and the first wins over the
            // parent's; blank values fall through.
            Verwendungsart =
                string.IsNullOrWhiteSpace(Stelle5.Usage)
                    ? string.IsNullOrWhiteSpace(Stelle4.Usage)
                        ? Parent.Verwendungsart
                        : Enum.Parse<Verwendungstypen>(Stelle4.Usage)
                    : Enum.Parse<Verwendungstypen>(Stelle5.Usage);
            NachParagraph295 = Parent.NachParagraph295;
            NachParagraph301 = Parent.NachParagraph301;
            MortL1Code = Parent.MortL1Code;
            MortL2Code = Parent.MortL2Code;
            MortL3Code = Parent.MortL3Code;
            MortL4Code = Parent.MortL4Code;
            MorbLCode = Parent.MorbLCode;
            Ansteckend = Parent.Ansteckend;
            Exotisch = Parent.Exotisch;
            LaborausschlusszifferDesEMBErlaubt = Parent.LaborausschlusszifferDesEMBErlaubt;
            // This constructor reads no sex or age metadata from either part, so all such limits
            // and the age predicate are the parent's.
            Geschlechtsbezug = Parent.Geschlechtsbezug;
            GeschlechtsbezugFehler = Parent.GeschlechtsbezugFehler;
            UntereAltersgrenze = Parent.UntereAltersgrenze;
            ObereAltersgrenze = Parent.ObereAltersgrenze;
            AltersbezugFehler = Parent.AltersbezugFehler;
            ImAltersbezug = Parent.ImAltersbezug;
            // The rubrics of both parts are joined, first part first, to build one description.
            Beschreibung = new Text(Stelle4.Rubriken.Concat(Stelle5.Rubriken).ToArray(), out var KN, out var B, Parent);
            KurzName = KN;
            Bezeichnung = B;
        }

        public VerwendungDerSchlüsselnummer NachParagraph295 { get; }
        public VerwendungDerSchlüsselnummer NachParagraph301 { get; }
        public string MortL1Code { get; }
        public string MortL2Code { get; }
        public string MortL3Code { get; }
        public string MortL4Code { get; }
        public string MorbLCode { get; }
        public Geschlechtsbezug Geschlechtsbezug { get; }
        public GeschlechtsbezugFehler GeschlechtsbezugFehler { get; }
        public string UntereAltersgrenze { get; }
        public string ObereAltersgrenze { get; }
        public Func<DateTime?, bool> ImAltersbezug { get; }
        public AltersbezugFehler AltersbezugFehler { get; }
        public bool Ansteckend { get; }
        public bool Exotisch { get; }
        public bool LaborausschlusszifferDesEMBErlaubt { get; }

        /// <summary>
        /// Variants count as having content, so each one is a selectable Variante entry.
        /// </summary>
        public bool MitInhaltBelegt => true;
        public ListItemTyp Typ => ListItemTyp.Variante;
        public bool CanBeSelected => true;
        public string KurzName { get; }
        public string Bezeichnung { get; }
        public string Code { get; }
        public string ParentCode { get; }
        public Verwendungstypen? Verwendungsart { get; }
        public Text Beschreibung { get; }
    }
    /// <summary>
    /// Filled once by the static constructor; consumers see the depth-first order described above.
    /// </summary>
    public static IListItem[] Liste { get; }
    public static Dictionary<string, string> Identifikationsnummern { get; }
    public static string Titel { get; }
    public static string Kurzname { get; }
    public static DateTime? Stand { get; }
    public static string Version { get; }
    public static bool VorabVersion { get; }
    public static string TitelLang { get; }
    public static string Copyright { get; }


    /// <summary>
    /// Any exception thrown here, including a parse error in a category's metadata, surfaces as
    /// TypeInitializationException on first use of the class.
    /// </summary>
    static Krankheiten() {
        string[] ordering;
        // Loads the ClaML schema, the XML base schema and the classification file as embedded
        // resources from the assembly that holds Resources.
        using (var Xsd = typeof(Resources).Assembly.GetManifestResourceStream("Priletra.life.Resources.ClaML.Schemas.ClaML2.0.0.xsd")!)
        using (var XmlBase = typeof(Resources).Assembly.GetManifestResourceStream("Priletra.life.Resources.ClaML.Schemas.xml.xsd")!)
        using (var File = typeof(Resources).Assembly.GetManifestResourceStream("Priletra.life.Resources.ClaML.ICD_10_GM.icd10gm2026syst_claml_20250912.xml")!) {
            var Xml = new ClaMlParser(File, Xsd, XmlBase);
            Identifikationsnummern = Xml.Identifikationsnummern;
            Titel = Xml.Titel;
            Kurzname = Xml.Kurzname;
            Stand = Xml.Stand;
            Version = Xml.Version;
            var Meta = Xml.Meta[VARIANTE];
            // SingleOrDefault throws when a key carries more than one value.
            TitelLang = Meta["titleLong"].SingleOrDefault();
            Copyright = Meta["copyright"].SingleOrDefault();
            // Compares case-insensitively with "true"; a null entry or null value counts as false.
            VorabVersion = (Meta["preliminary"]?.SingleOrDefault()?.ToLower() ?? "false") == "true";
            // Chapter codes in the desired order, separated by spaces.
            ordering = (Meta["TopLevelSort"].SingleOrDefault() ?? string.Empty).Split(' ').ToArray();
            var Index = Xml[VARIANTE, SPRACHE];
            // Only parentless classes are chapters. Array.IndexOf gives -1 for a code not in
            // ordering, so such chapters sort ahead of the listed ones; OrderBy is stable, so
            // among themselves they keep the parser's order. ToArray runs the lazy Flatten query
            // once, so later reads of Liste do not walk the tree again.
            Liste =
                (from Chapter in
                     (from C in Index.Class.Values
                      where C.Parent is null
                      orderby Array.IndexOf(ordering, C.Code)
                      select C)
                 from KMA in (from X in CreateKrankheiten(Chapter)
                              select X)
                              .Concat(Flatten(Chapter.SubClass.Values, Chapter.Code))
                 select KMA).ToArray();
        }
    }
    /// <summary>
    /// Recursive pre-order walk: siblings sorted by Code, each emitting its own items before those
    /// of its subclasses, with its own code passed down as their parent code. The cast to
    /// ClaMlClass throws for any subclass that is not one.
    /// </summary>
    private static IEnumerable<IListItem> Flatten(IEnumerable<ClaMlParser.ClaMlModifier> Items, string Code) =>
        from Item in Items
        orderby Item.Code
        from Krankheiten in
            (from X in CreateKrankheiten((ClaMlParser.ClaMlClass)Item, Code)
             select X as IListItem)
             .Concat(Flatten(Item.SubClass.Values, Item.Code))
        select Krankheiten;
    /// <summary>
    /// Maps a class kind to list items; a category yields itself followed by its variants. Chapters
    /// are called without a code, which is why only the block and category branches rely on the
    /// null-forgiving operator; an unknown kind throws.
    /// </summary>
    private static IEnumerable<IListItem> CreateKrankheiten(ClaMlParser.ClaMlClass Klasse, string? Code = null) =>
        Klasse.Art switch {
            "chapter"   => [new Kapitel(Klasse)],
            "block"     => [new Block(Code!, Klasse)],
            "category"  =>
                new[] { new Kategorie(Code!, Klasse) }
                    .SelectMany(K => (from X in new[] { K }.Concat(K.MöglicheModifikationen) select X as IListItem)),
            _           => throw new NotImplementedException("Unbekannte Klasse für ICD-10")
        };
}
