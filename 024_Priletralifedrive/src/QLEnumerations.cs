/*
 * Static helpers and nested types built around a set of enums: filename sanitising, lookups of the
 * BackgroundLoadingModeAttribute on a BackgroundLoadingModes member, and a cached list of
 * InterneBibliotheksarten values marked with the Pay attribute. GetModeDescription and
 * GetModeDelay find the enum member by its integer value and then read the attribute from that
 * member's field through reflection. Pay.Libraries builds its list once under a lock and returns
 * the same array on every later call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Priletra.life.drive
{
    internal static class QLEnumerations
    {
        /// <summary>
        /// Null input gives an empty string. Otherwise double quotes become single quotes,
        /// backslash, slash, colon and pipe become hyphens, and ? * ^ &lt; &gt; are removed. For
        /// example, "Bericht: 1/2?" becomes "Bericht- 1-2".
        /// </summary>
        public static string AsFilenameName(string OriginalString)
        {
            if (OriginalString == null)
            {
                return string.Empty;
            }
            return Regex.Replace(Regex.Replace(OriginalString.Replace("\"", "'"), @"[\\/:|]", "-"), "[?*^<>]", "");
        }

        public static string GetModeDescription(int Value)
        {
            // Single throws if no member has this integer value, so an out-of-range value such as
            // 7 ends in an InvalidOperationException rather than a fallback.
            object mode = Enum.GetValues(typeof(BackgroundLoadingModes)).Cast<object>()
                .Where(d => Convert.ToInt32(d) == Value)
                .Single();
            // GetCustomAttribute returns null for a member without the attribute, which would fail
            // at the Description check. All five members shown carry the attribute.
            var attribute = (BackgroundLoadingModeAttribute)Attribute.GetCustomAttribute(
                typeof(BackgroundLoadingModes).GetField(mode.ToString()),
                typeof(BackgroundLoadingModeAttribute));
            // An empty description falls back to the member name, such as "Off".
            if (!string.IsNullOrEmpty(attribute.Description))
            {
                return attribute.Description;
            }
            return Enum.GetName(typeof(BackgroundLoadingModes), mode);
        }

        /// <summary>
        /// Uses the same lookup as GetModeDescription and throws in the same cases. For example, 2
        /// resolves to Slow and returns 10000.
        /// </summary>
        public static int GetModeDelay(int Value)
        {
            object mode = Enum.GetValues(typeof(BackgroundLoadingModes)).Cast<object>()
                .Where(d => Convert.ToInt32(d) == Value)
                .Single();
            var attribute = (BackgroundLoadingModeAttribute)Attribute.GetCustomAttribute(
                typeof(BackgroundLoadingModes).GetField(mode.ToString()),
                typeof(BackgroundLoadingModeAttribute));
            return attribute.Delay;
        }

        public class Pay : Attribute
        {
            /// <summary>
            /// Stays null until the first read of Libraries, then holds the computed array.
            /// </summary>
            private static IEnumerable<int> _Libraries;
            private static object _LibrariesSync = new object();

            public Pay()
            {
            }

            public static IEnumerable<int> Libraries
            {
                get
                {
                    // The lock lets only one thread build the array, so concurrent first reads do
                    // not each run the reflection query.
                    lock (_LibrariesSync)
                    {
                        if (_Libraries == null)
                        {
                            // Keeps only members whose field carries [Pay]. With the values shown,
                            // TeilnehmerStandardPfade, Emaw, Formularvorlagen, Exportdaten and
                            // StandardAuswertungsdefinitionen are excluded, and None (0) is
                            // included. ToArray fixes the result so the query runs only once.
                            _Libraries = typeof(InterneBibliotheksarten).GetEnumValues()
                                .OfType<InterneBibliotheksarten>()
                                .Select(x => new { Value = x, Field = typeof(InterneBibliotheksarten).GetField(x.ToString()) })
                                .Where(x => x.Field != null && Attribute.IsDefined(x.Field, typeof(Pay)))
                                .Select(x => (int)x.Value)
                                .ToArray();
                        }
                    }
                    return _Libraries;
                }
            }
        }

        /// <summary>
        /// Deriving from DescriptionAttribute means the display text is read through the inherited
        /// Description property, while Delay adds a per-mode number.
        /// </summary>
        public class BackgroundLoadingModeAttribute : DescriptionAttribute
        {
            public int Delay;

            public BackgroundLoadingModeAttribute(string Description, int Delay) : base(Description)
            {
                this.Delay = Delay;
            }
        }

        /// <summary>
        /// The numeric values do not follow the name prefixes: L02_WriteAccess is 12 while
        /// L04_ReadAllAccess is 10, so comparing these values does not match the name order.
        /// </summary>
        public enum AcessLevelPage
        {
            [Description("Kein Zugriff")]
            L00_NoAccess = 0,
            [Description("Eigene Einträge lesen")]
            L01_ReadAccess = 5,
            [Description("Eigene Einträge bearbeiten")]
            L02_WriteAccess = 12,
            [Description("Lesen")]
            L04_ReadAllAccess = 10,
            [Description("Alle Einträge lesen und eigene bearbeiten")]
            L05_WriteReadAllAccess = 15,
            [Description("Bearbeiten")]
            L07_WriteAllAccess = 20,
            [Description("Administrationszugriff")]
            L10_AdminAccess = 30,
        }

        public enum BackgroundLoadingModes
        {
            /// <summary>
            /// GetModeDelay returns the second attribute argument. Off has 0 and Fast has 200, so a
            /// faster mode has the smaller number.
            /// </summary>
            [BackgroundLoadingMode("Aus", 0)]
            Off = 0,
            [BackgroundLoadingMode("Sehr Langsam", 30000)]
            VerySlow = 1,
            [BackgroundLoadingMode("Langsam", 10000)]
            Slow = 2,
            [BackgroundLoadingMode("Normal", 1000)]
            Normal = 3,
            [BackgroundLoadingMode("Schnell", 200)]
            Fast = 4,
        }

        public enum BibliothekFileStatus
        {
            /// <summary>
            /// Each description packs two parts separated by '|': display text first, then a pack
            /// URI to an image.
            /// </summary>
            [Description("Die Datei ist auf dem Server und kann zum bearbeiten geladen werden|/Priletra.life;component/Images/document.png")]
            CheckedIn = 0,
            [Description("Die Datei wird gerade bearbeitet|/Priletra.life;component/Images/document_edit.png")]
            CheckedOut = 1,
        }

        /// <summary>
        /// Values skip 10 and jump from 24 to 99. Adding or removing [Pay] on a member changes what
        /// Pay.Libraries returns.
        /// </summary>
        public enum InterneBibliotheksarten
        {
            [Pay]
            None = 0,
            [Pay]
            Mitarbeiter = 1,
            [Pay]
            Teilnehmer = 2,
            TeilnehmerStandardPfade = 3,
            [Pay]
            Ausschreibungen = 4,
            [Pay]
            Angebote = 5,
            [Pay]
            Aufträge = 6,
            [Pay]
            Auswertungsdefinitionen = 7,
            [Pay]
            TeamBoard = 8,
            Emaw = 9,
            [Pay]
            MitarbeiterPostfach = 11,
            [Pay]
            TeamPostfach = 12,
            [Pay]
            AUBescheinigungen = 13,
            [Pay]
            Berichte = 14,
            [Pay]
            Bamf = 15,
            [Pay]
            ReportingImages = 16,
            [Pay]
            Teilnehmerverlauf = 17,
            Formularvorlagen = 18,
            [Pay]
            Formulare = 19,
            [Pay]
            ElfiAufgaben = 20,
            [Pay]
            Verträge = 21,
            [Pay]
            Rechnungen = 22,
            Exportdaten = 23,
            [Pay]
            Kontoauszüge = 24,
            StandardAuswertungsdefinitionen = 99,
        }

        /// <summary>
        /// Values 0 and 1 describe active accounts, values 2 to 4 describe locked ones, and 5 marks
        /// a pending release.
        /// </summary>
        public enum LockReason
        {
            [Description("Aktiv")]
            Aktiv = 0,
            [Description("Aktiv - Automatisch")]
            AktivAuto = 1,
            [Description("Durch Admin gesperrt")]
            AdminLock = 2,
            [Description("Gesperrt - Automatisch")]
            AutoLock = 3,
            [Description("Gesperrt - Fehlgeschlagene Logins")]
            FaildPasswordLock = 4,
            [Description("Freigabe ausstehend")]
            Waiting = 5,
        }

        public enum ObjectTypen
        {
            Page = 0,
            Command = 10,
            Kontakt = 20,
            Teilnehmer = 30,
        }

        public enum Teilnahmestatus
        {
            [Description("Aktiv")]
            Aktiv = 0,
            [Description("Inaktiv")]
            Inaktiv = 1,
            [Description("Abgebrochen")]
            Abgebrochen = 2,
            [Description("Beendet")]
            Beendet = 3,
            [Description("Wartet")]
            Wartet = 4,
        }
    }
}
