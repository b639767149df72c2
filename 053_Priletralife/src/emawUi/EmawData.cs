/*
 * Turns EMAW XML messages into version-specific data objects and adds the helpers around them:
 * lookups, gender and attendance conversions, input validators, and a tree of processing steps
 * that applies message content. CreateEmawData pulls the version number out of the raw XML with a
 * regex, rewinds the stream and passes it to the matching EmawData2xx class. GetOnlineMessages
 * fetches entries from the server and decodes each one, using base64 plus extraction when
 * compressed and decryption otherwise, then sends it through the same factory. EmawData<T> wraps
 * one schema object and supplies trimming regex validators for input fields. EmawProcess and its
 * subclasses form a tree whose Run walks the children in insertion order, with IsProcessable
 * pushed down from parent to children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using DevExpress.Mvvm;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.connect.core.Clients;
using Raldero.emaw.Types;
using Raldero.Types.Enums;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.FileSystem;
using Priletra.Resources;
using Priletra.Security;

namespace Priletra.life.emawUi
{
    /// <summary>
    /// Stateless helpers; the only shared state is the readonly version list and the compiled
    /// version regex.
    /// </summary>
    public static class EmawData
    {
        /// <summary>
        /// Versions IsValidEmawVersion accepts; they match exactly the six versions for which the
        /// switch in CreateEmawData builds a class.
        /// </summary>
        internal static readonly string[] ValidEmawVersions = { "2.11", "2.12", "2.14", "2.15", "2.16", "2.18" };
        /// <summary>
        /// Matches an opening version tag with or without the ba: prefix and with any attributes,
        /// holding one digit 1–9, a dot and two digits; group 2 carries the value, e.g.
        /// &lt;ba:version x="y"&gt;2.16&lt;/ba:version gives "2.16".
        /// </summary>
        private static readonly Regex VersionExp = new Regex("<(|ba:)version[^>]*>([1-9]\\.[0-9]{2})</(|ba:)version", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// The stream must be seekable: the version lookup reads it to the end and then sets
        /// Position back to 0, so the chosen constructor parses from the start.
        /// </summary>
        public static IEmawData CreateEmawData(Stream xmlData)
        {
            string emawVersion = getEmawVersion(xmlData).Trim();
            const string legacyMessage = "Die EMAW-Version {0} wird nicht mehr unterstützt, da sie veraltet ist.";
            const string invalidVersionMessage = "Version {0} wird von dieser Anwendung noch nicht unterstützt. Prüfen Sie, ob ein Update verfügbar ist. Falls das Problem weiterhin besteht, wenden Sie sich an den Support.";
            // Versions 2.00 to 2.10 are rejected as outdated; any other value without a class,
            // such as 2.13 or 2.17, gets the message asking for an update.
            return emawVersion switch
            {
                "2.00" or "2.10" or "2.01" or "2.02" or "2.03" or "2.04" or "2.05" or "2.06" or "2.07" or "2.08" or "2.09" => throw new NotSupportedException(string.Format(legacyMessage, emawVersion)),
                "2.11" => new EmawData211(xmlData),
                "2.12" => new EmawData212(xmlData),
                "2.14" => new EmawData214(xmlData),
                "2.15" => new EmawData215(xmlData),
                "2.16" => new EmawData216(xmlData),
                "2.18" => new EmawData218(xmlData),
                _ => throw new NotSupportedException(string.Format(invalidVersionMessage, emawVersion))
            };
        }

        /// <summary>
        /// The shared name dictionary holds a tuple per event kind, with display text in Item1 and
        /// this flag in Item2; an unknown kind throws rather than returning a default.
        /// </summary>
        public static bool ArtMitReaktion(string EreignisArt)
        {
            var dictionary = Strings.EmawNamenDictionary;
            return dictionary.ContainsKey(EreignisArt)
                ? dictionary[EreignisArt].Item2
                : throw new NotImplementedException("Die EreignisArt: " + EreignisArt + " ist nicht bekannt.");
        }

        /// <summary>
        /// Uses the same dictionary as ArtMitReaktion, but an unknown kind falls back to the raw
        /// key, so this lookup never throws for a missing entry.
        /// </summary>
        public static string ArtToText(string EreignisArt)
        {
            var dictionary = Strings.EmawNamenDictionary;
            return dictionary.ContainsKey(EreignisArt) ? dictionary[EreignisArt].Item1 : EreignisArt;
        }


        /// <summary>
        /// Compares the extracted version against ValidEmawVersions as is, without the Trim that
        /// CreateEmawData applies; the stream is rewound afterwards.
        /// </summary>
        public static bool IsValidEmawVersion(Stream Stream)
        {
            return ValidEmawVersions.Contains(getEmawVersion(Stream));
        }

        /// <summary>
        /// Collects the XmlEnum name of each AnwesendEmawSchluessel member in the order
        /// GetEnumValues returns them and skips members without that attribute; the array is
        /// rebuilt on every read.
        /// </summary>
        public static string[] AnwesenheitenDisplay
        {
            get
            {
                var attributeNames = new List<string>();
                foreach (var enumValue in typeof(AnwesendEmawSchluessel).GetEnumValues())
                {
                    var fieldInfo = typeof(AnwesendEmawSchluessel).GetField(enumValue.ToString());
                    var attributes = fieldInfo.GetCustomAttributes(typeof(XmlEnumAttribute), false);

                    if (attributes.Length > 0)
                    {
                        var attr = (XmlEnumAttribute)attributes[0];
                        attributeNames.Add(attr.Name);
                    }
                }

                return attributeNames.ToArray();
            }
        }

        /// <summary>
        /// Same as AnwesenheitenDisplay, but over AnwesendEmawPlanSchluessel.
        /// </summary>
        public static string[] AnwesenheitenPlanDisplay
        {
            get
            {
                var attributeNames = new List<string>();
                foreach (var enumValue in typeof(AnwesendEmawPlanSchluessel).GetEnumValues())
                {
                    var fieldInfo = typeof(AnwesendEmawPlanSchluessel).GetField(enumValue.ToString());
                    var attributes = fieldInfo.GetCustomAttributes(typeof(XmlEnumAttribute), false);

                    if (attributes.Length > 0)
                    {
                        var attr = (XmlEnumAttribute)attributes[0];
                        attributeNames.Add(attr.Name);
                    }
                }

                return attributeNames.ToArray();
            }
        }

        /// <summary>
        /// Reverse of GetAnwesenheitenDisplay: finds the first member whose XmlEnum name equals
        /// displayText and returns its Description. A member with XmlEnum "X" and Description "Y"
        /// turns "X" into "Y". No match, or a match without a Description, gives an empty string.
        /// </summary>
        public static string GetAnwesenheitenKey(string displayText)
        {
            foreach (var enumValue in typeof(AnwesendEmawSchluessel).GetEnumValues())
            {
                var fieldInfo = typeof(AnwesendEmawSchluessel).GetField(enumValue.ToString());
                var attributes = fieldInfo.GetCustomAttributes(typeof(XmlEnumAttribute), false);

                if (attributes.Length == 0 || ((XmlEnumAttribute)attributes[0]).Name != displayText) continue;
                var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(AnwesendEmawSchluessel).GetField(enumValue.ToString()), typeof(DescriptionAttribute));
                return attr != null ? attr.Description : "";
            }

            return "";
        }

        /// <summary>
        /// Same lookup over AnwesendEmawPlanSchluessel; pairs with GetPlanAnwesenheitenDisplay.
        /// </summary>
        public static string GetPlanAnwesenheitenKey(string displayText)
        {
            foreach (var enumValue in typeof(AnwesendEmawPlanSchluessel).GetEnumValues())
            {
                var fieldInfo = typeof(AnwesendEmawPlanSchluessel).GetField(enumValue.ToString());
                var attributes = fieldInfo.GetCustomAttributes(typeof(XmlEnumAttribute), false);

                if (attributes.Length == 0 || ((XmlEnumAttribute)attributes[0]).Name != displayText) continue;
                var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(AnwesendEmawPlanSchluessel).GetField(enumValue.ToString()), typeof(DescriptionAttribute));
                return attr != null ? attr.Description : "";
            }

            return "";
        }

        /// <summary>
        /// Reads the Description straight from the given member; a member without one gives an
        /// empty string.
        /// </summary>
        public static string GetAnwesenheitenKey(AnwesendEmawSchluessel key)
        {
            var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(AnwesendEmawSchluessel).GetField(key.ToString()), typeof(DescriptionAttribute));
            return attr != null ? attr.Description : "";
        }

        /// <summary>
        /// Matches the Description and returns the XmlEnum name of the first hit, so with the
        /// example above "Y" gives "X"; null is compared as an empty string.
        /// </summary>
        public static string GetAnwesenheitenDisplay(string keyText)
        {
            keyText ??= "";

            foreach (var enumValue in typeof(AnwesendEmawSchluessel).GetEnumValues())
            {
                var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(AnwesendEmawSchluessel).GetField(enumValue.ToString()), typeof(DescriptionAttribute));
                if (attr == null || attr.Description != keyText) continue;
                var fieldInfo = typeof(AnwesendEmawSchluessel).GetField(enumValue.ToString());
                var attributes = fieldInfo.GetCustomAttributes(typeof(XmlEnumAttribute), false);
                return attributes.Length > 0 ? ((XmlEnumAttribute)attributes[0]).Name : "";
            }

            return "";
        }

        /// <summary>
        /// Same as GetAnwesenheitenDisplay, over AnwesendEmawPlanSchluessel.
        /// </summary>
        public static string GetPlanAnwesenheitenDisplay(string keyText)
        {
            keyText ??= "";

            foreach (var enumValue in typeof(AnwesendEmawPlanSchluessel).GetEnumValues())
            {
                var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(typeof(AnwesendEmawPlanSchluessel).GetField(enumValue.ToString()), typeof(DescriptionAttribute));
                if (attr == null || attr.Description != keyText) continue;
                var fieldInfo = typeof(AnwesendEmawPlanSchluessel).GetField(enumValue.ToString());
                var attributes = fieldInfo.GetCustomAttributes(typeof(XmlEnumAttribute), false);
                return attributes.Length > 0 ? ((XmlEnumAttribute)attributes[0]).Name : "";
            }

            return "";
        }

        /// <summary>
        /// Rewinds before reading in case the caller already consumed the stream, and again
        /// afterwards for the next reader. Disposing a StreamReader also closes its stream, which
        /// the version class still has to read.
        /// </summary>
        private static string getEmawVersion(Stream stream)
        {
            stream.Position = 0;
            string str = getEmawVersion(new StreamReader(stream).ReadToEnd());
            stream.Position = 0L;
            return str;
        }

        /// <summary>
        /// VersionExp has three capture groups, so together with group 0 the count is 4; group 2
        /// holds the version digits. The catch rethrows unchanged.
        /// </summary>
        private static string getEmawVersion(string xmlData)
        {
            try
            {
                var groups = VersionExp.Match(xmlData).Groups;
                return groups.Count == 4 ? groups[2].Value : "ERROR";
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// For support users nothing is fetched; a dialog asks instead. Abort throws
        /// NotSupportedException and ends the operation, while the other button returns an empty
        /// sequence. Every other user gets the server entries.
        /// </summary>
        public static IEnumerable<EmawMessage> GetOnlineMessages(EmawQuery Query)
        {
            if (IdentityManager.User.IsSeltaniaSupport)
            {
                if (Msg.Show("Korrekturprüfung", "Keine Korrektur?", "Der Seltania-Support hat keinen Zugriff auf die API, da keine Anmeldung am Server erfolgt, um sich nicht gegenseitig zu sperren. Die Nachricht nicht erstellt werden, da nicht sichergestellt werden kann, ob es sich um eine zu korrigierende Nachricht handelt.", new MsgCustomButtons()
                {
                    MsgButtons = MsgButtons.OkAbort,
                    Button1Content = "keine Korrektur",
                    Button2Content = "nicht senden",
                }, MsgIcons.Asterisk) == MsgResult.Abort)
                    throw new NotSupportedException("Vorgang abgebrochen.");

                return Array.Empty<EmawMessage>();
            }

            try
            {
                // The async call runs on a thread pool thread while the caller blocks on it, so
                // its continuation does not need the calling thread; the client is disposed once
                // the entries arrive.
                var entries = Task.Run(async () =>
                {
                    using (var client = IdentityManager.GetSpecialDataClient())
                        return await client.GetEmawEntries(Query);
                }).GetAwaiter().GetResult();
                // The projection is deferred: GetEreignis runs when the caller enumerates, which
                // is after this try has exited. Its exceptions therefore reach the caller
                // unwrapped, and each new enumeration decodes the entries again.
                return entries.Select(x => new EmawMessage
                {
                    EreignisID = x.EreignisID,
                    EreignisArt = x.EreignisArt,
                    EreignisDatum = x.EreignisDatum,
                    Ereignis = GetEreignis(x.Data, x.DataCompressed)
                }).Where(x => x.Ereignis != null);
            }
            catch (Exception Exception)
            {
                // Any failure while fetching is wrapped with the original exception as inner
                // exception.
                throw new EmawServerException("Fehler beim Zugriff auf die EMAW-Daten.", Exception);
            }
        }

        /// <summary>
        /// Compressed data is base64-decoded and the XML file extracted from it; otherwise the text
        /// is decrypted and encoded as UTF-8 into a MemoryStream, which is seekable as
        /// CreateEmawData requires.
        /// </summary>
        private static IEmawData GetEreignis(string Data, bool Compressed)
        {
            return CreateEmawData(Compressed ? CompressionHelper.ExtractEmawXmlFile(new MemoryStream(Convert.FromBase64String(Data))) : new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Crypto.Decrypt(Data))));
        }

        /// <summary>
        /// Konvertiert ein Priletra-Geschlecht in das entsprechende EMAW-Geschlecht.
        /// Nullable, weil das Geschlecht beim Absender unbekannt sein kann.
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public static GeschlTyp? GetEmawGeschlecht(Geschlecht? geschlecht)
        {
            if (!geschlecht.HasValue)
                return GeschlTyp.U; // XMl-Schema-Eigenart: Der Enum-Wert "Item4" steht für "unbekannt" 

            // Non-null values map one to one, and GetQlGeschlecht reverses them: Männlich gives M
            // and back Männlich; null gives U, and U with isSpecified true gives null again.
            return geschlecht switch
            {
                Geschlecht.Sonstiges => GeschlTyp.D,
                Geschlecht.Männlich => GeschlTyp.M,
                Geschlecht.Weiblich => GeschlTyp.W,
                Geschlecht.Divers => GeschlTyp.X,
                _ => throw new NotSupportedException("Die Enum ist nicht enthalten."),
            };

        }

        /// <summary>
        /// Konvertiert ein EMAW-Geschlecht in das entsprechende Priletra-Geschlecht.
        /// Nullable, weil das Geschlecht beim Absender unbekannt sein kann.
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public static Geschlecht? GetQlGeschlecht(GeschlTyp emawGeschlecht, bool isSpecified)
        {
            // When isSpecified is false the enum value is ignored and the result is null, the same
            // as for U.
            if (isSpecified == false)
                return null;

            return emawGeschlecht switch
            {
                GeschlTyp.M => Geschlecht.Männlich,
                GeschlTyp.W => Geschlecht.Weiblich,
                GeschlTyp.D => Geschlecht.Sonstiges,
                GeschlTyp.X => Geschlecht.Divers,
                GeschlTyp.U => (Geschlecht?)null, // unbekanntes Geschlecht
                _ => throw new NotSupportedException("Die Enum ist nicht enthalten."),
            };
        }
    }

    public partial class EmawData<T> where T : class
    {
        /// <summary>
        /// Each validator takes NewValue by ref and writes the trimmed value back before matching,
        /// so the caller gets the normalized text even when the check fails; OldValue and
        /// TargetType are not used.
        /// </summary>
        protected static TextPairElement.StringValidate IsGuid = IsGuidFunction;

        /// <summary>
        /// A GUID in 8-4-4-4-12 hex groups, optionally in braces.
        /// </summary>
        private static readonly Regex GuidPattern =
            new("^(\\{){0,1}[0-9a-fA-F]{8}\\-[0-9a-fA-F]{4}\\-[0-9a-fA-F]{4}\\-[0-9a-fA-F]{4}\\-[0-9a-fA-F]{12}(\\}){0,1}$", RegexOptions.Compiled);

        protected static TextPairElement.StringValidate IsPlz = IsPlzFunction;
        /// <summary>
        /// After uppercasing, "d-12345" becomes "D-12345" and matches; "1234" and "12345AB" match
        /// too.
        /// </summary>
        private static readonly Regex PlzPattern = new("^([A-Z]+-)?[0-9]{4,5}([A-Z]{2})?$", RegexOptions.Compiled);
        protected static TextPairElement.StringValidate IsAnyhowFormatedNumber = IsAnyhowFormatedNumberFunction;
        /// <summary>
        /// Accepts any text without ASCII letters, e.g. "+49 (0) 123-45".
        /// </summary>
        private static readonly Regex AnyhowFormatedNumberPattern = new("^[^a-zA-Z]*$", RegexOptions.Compiled);
        protected static TextPairElement.StringValidate IsEmailAddress = IsEmailAddressFunction;
        /// <summary>
        /// The top-level domain must be 2 to 6 letters.
        /// </summary>
        private static readonly Regex EmailAddressPattern = new("^[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+(\\.[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+)*@([a-zA-Z0-9]+(-[a-zA-Z0-9]+)*\\.)+[a-zA-Z]{2,6}$", RegexOptions.Compiled);
        protected static TextPairElement.StringValidate IsRF = IsRFFunction;
        /// <summary>
        /// Three digits, a number, one digit and an optional two-digit part, e.g. "123/4567/8" or
        /// "123/4567/8/01".
        /// </summary>
        private static readonly Regex RFPattern = new("^[0-9]{3}/[0-9]+/[0-9](/[0-9]{2})?$", RegexOptions.Compiled);
        protected static TextPairElement.StringValidate IsVZ = GetIsTeilverfahren;
        /// <summary>
        /// Two digits from "00" to "19".
        /// </summary>
        private static readonly Regex TeilverfahrenRegex = new("^[0-1][0-9]$", RegexOptions.Compiled);
        protected static TextPairElement.StringValidate IsBAKndNr = GetIsBaKdNr;
        /// <summary>
        /// Three digits, one capital letter and six digits, e.g. "123A456789"; input is uppercased
        /// first, so a lowercase letter passes.
        /// </summary>
        private static readonly Regex BaKdNrRegex = new("^[0-9]{3}[A-Z][0-9]{6}$", RegexOptions.Compiled);

        /// <summary>
        /// Dieses Pattern ermittelt die Emaw-Versionsnummer aus dem Namespace des Schema-Typs,
        /// z.B. 216.
        /// </summary>
        protected static Regex EmawTypeVersionRegex = new("\\.emaw(?<version>[0-9]{3})\\.", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// The wrapped schema object, set once by the constructor for derived classes to read.
        /// </summary>
        protected T emaw;

        protected EmawData(T emaw)
        {
            this.emaw = emaw;
        }

        /// <summary>
        /// Returns every postcode entry equal to PostCode; only when there are several are they
        /// ranked against City.
        /// </summary>
        internal PlzModel[] GetNearestPostcode(string PostCode, string City)
        {
            var Ort = PostCode;
            var nearestOrte = Listings.Postleitzahlen.Where(plz => plz.PLZ == Ort).ToArray();
            if (nearestOrte.Count() > 1)
            {
                // Keeps entries whose lowercased place name is within a distance of 20 from City,
                // nearest first; City itself is not lowercased. If none is that close, the result
                // is empty.
                nearestOrte = nearestOrte.Select(plz => (plz, ortdiff: Levenshtein.Default.ComputeDbl(plz.Ort.ToLower(), City))).Where(a => a.ortdiff < 20).OrderBy(a => a.ortdiff).Select(a => a.plz).ToArray();
            }

            return nearestOrte;
        }

        /// <summary>
        /// Null input fails and leaves NewValue null.
        /// </summary>
        private static bool IsGuidFunction(string OldValue, ref string NewValue, Type TargetType)
        {
            if (NewValue == null) return false;
            NewValue = NewValue.Trim();
            return GuidPattern.IsMatch(NewValue);
        }

        private static bool IsPlzFunction(string OldValue, ref string NewValue, Type TargetType)
        {
            if (NewValue == null) return false;
            // Uppercasing before the match lets a lowercase country prefix or suffix pass.
            NewValue = NewValue.Trim().ToUpper();
            return PlzPattern.IsMatch(NewValue);
        }

        private static bool IsAnyhowFormatedNumberFunction(string OldValue, ref string NewValue, Type TargetType)
        {
            if (NewValue == null) return false;
            NewValue = NewValue.Trim();
            return AnyhowFormatedNumberPattern.IsMatch(NewValue);
        }

        private static bool IsEmailAddressFunction(string OldValue, ref string NewValue, Type TargetType)
        {
            if (NewValue == null) return false;
            NewValue = NewValue.Trim();
            return EmailAddressPattern.IsMatch(NewValue);
        }

        private static bool IsRFFunction(string OldValue, ref string NewValue, Type TargetType)
        {
            if (NewValue == null) return false;
            NewValue = NewValue.Trim();
            return RFPattern.IsMatch(NewValue);
        }

        private static bool GetIsTeilverfahren(string OldValue, ref string NewValue, Type TargetType)
        {
            if (NewValue == null) return false;
            NewValue = NewValue.Trim();
            return TeilverfahrenRegex.IsMatch(NewValue);
        }

        private static bool GetIsBaKdNr(string OldValue, ref string NewValue, Type TargetType)
        {
            if (NewValue == null) return false;
            NewValue = NewValue.Trim().ToUpper();
            return BaKdNrRegex.IsMatch(NewValue);
        }
    }

    /// <summary>
    /// Shows a fixed title with a warning icon; the given message is the detail text.
    /// </summary>
    public class EmawException : MsgException
    {
        public EmawException(string Message) : base("Fehler beim Öffnen/Verarbeiten einer EMAW-Nachricht.", Message,
            false, null, MsgIcons.Warning)
        {
        }

        public EmawException(string Message, Exception InnerException) : base(
            "Fehler beim Öffnen/Verarbeiten einer EMAW-Nachricht.", Message, false, InnerException,
            MsgIcons.Warning)
        {
        }
    }

    /// <summary>
    /// One server entry; Ereignis holds the parsed message.
    /// </summary>
    public class EmawMessage
    {
        public Guid? EreignisID { get; set; }
        public string EreignisArt { get; set; }
        public DateTime EreignisDatum { get; set; }
        public IEmawData Ereignis { get; set; }
    }

    /// <summary>
    /// A node in a tree of steps; Run and IsProcessable both work down through Children.
    /// </summary>
    public class EmawProcess : BindableBase
    {
        #region Draw

        internal static Levenshtein Levenshtein = new Levenshtein();

        public List<EmawProcess> Children { get; } = new List<EmawProcess>();

        /// <summary>
        /// Always true by default, so a child runs unless a condition is set.
        /// </summary>
        private Func<bool> condition = () => { return true; };

        /// <summary>
        /// Sets IsProcessable to true through the virtual setter; subclasses see this call before
        /// their own constructor body runs.
        /// </summary>
        public EmawProcess()
        {
            IsProcessable = true;
        }

        public EmawProcess(EmawMessagePage.DataClass Settings) : this()
        {
            this.Settings = Settings;
        }

        public Func<bool> Condition
        {
            get => condition;
            set => condition = value;
        }

        public EmawMessagePage.DataClass Settings { get; set; }
        public string Beschreibung { get; set; }

        public virtual bool IsProcessable
        {
            get => GetValue<bool>();
            set => SetValue(value, IsProcessableChanged);
        }

        /// <summary>
        /// Assigns through each child's setter, so the value spreads through the whole subtree. It
        /// reads IsProcessable through any override, so an entity parent passes on its combined
        /// value, and EmawProcessEntity children count as explicitly set afterwards.
        /// </summary>
        void IsProcessableChanged()
        {
            foreach (var child in Children)
                child.IsProcessable = IsProcessable;

            // Both visibility getters depend on IsProcessable, so bindings must re-read them.
            RaisePropertiesChanged(nameof(OldValueVisibility), nameof(NewValueVisibility));
        }

        public PropertyInfo Property { get; set; }

        public bool HasChildren => Children.Any();

        public EmawProcessFunc<TTuple> AddAction<TTuple>(EmawProcessFunc<TTuple> func) where TTuple : ITuple => AddChild(func);

        public EmawProcessEntity<TEntity> AddEntity<TEntity>(EmawProcessEntity<TEntity> Entity) where TEntity : class => AddChild(Entity);
        public EmawProcessEntities<TEntity> AddEntities<TEntity>(EmawProcessEntities<TEntity> EntityCollection) where TEntity : data.EntityClasses.CommonEntityBase =>
            AddChild(EntityCollection);

        /// <summary>
        /// Returns the same instance so the caller can keep configuring it.
        /// </summary>
        public TProcess AddChild<TProcess>(TProcess process) where TProcess : EmawProcess
        {
            Children.Add(process);
            return process;
        }

        /// <summary>
        /// Gibt true bei Erfolg, false bei keiner Änderung oder nicht erfolgreich.
        /// </summary>
        public virtual bool Run()
        {
            // Children run in order and All stops at the first false. Example: A with a false
            // condition is skipped, B returns false, C never runs, and the result is false. No
            // children gives true; a step that is not processable gives false without running
            // anything.
            return IsProcessable && Children.Where(c => c.Condition()).All(c => c.Run());
        }

        public EmawProcess Parent { get; protected set; }

        public Visibility OldValueVisibility
        {
            // Collapsed whenever the step is not processable, whatever value is stored.
            get => IsProcessable ? GetValue<Visibility>() : Visibility.Collapsed;
            set => SetValue(value);
        }

        public Visibility NewValueVisibility
        {
            get => IsProcessable ? GetValue<Visibility>() : Visibility.Collapsed;
            set => SetValue(value);
        }

        public Thickness Margin { get; protected set; }

        /// <summary>
        /// Here only the direct children are returned and the parameters are ignored.
        /// </summary>
        public virtual IEnumerable<EmawProcess> Flatten(double MarginDiv, bool DefaultDo, double leftMargin = 0.0,
            EmawProcess ParentProcess = null)
        {
            return Children;
        }

        public override string ToString()
        {
            return IsProcessable ? $"TODO: {Beschreibung} ({string.Join("; ", Children.Select(x => x.ToString()))})" : base.ToString();
        }

        #endregion
    }

    public class EmawProcessEntities : EmawProcess
    {
        public string NewValueDesc { get => GetValue<string>(); set => SetValue(value); }
    }

    public class EmawProcessEntities<TEntity> : EmawProcessEntities where TEntity : data.EntityClasses.CommonEntityBase
    {
        public IEnumerable<TEntity> DataObjects { get => GetValue<IEnumerable<TEntity>>(); set => SetValue(value); }
        public TEntity NewValue { get => GetValue<TEntity>(); set => SetValue(value); }

        /// <summary>
        /// A step that is not processable counts as success here and adds nothing. Otherwise
        /// NewValue goes into DataObjects when it is a collection or a DbSet, and nothing is added
        /// for any other sequence; then the children run.
        /// </summary>
        public override bool Run()
        {
            if (!IsProcessable) return true;
            switch (DataObjects)
            {
                case ICollection<TEntity> collection:
                    collection.Add(NewValue);
                    break;
                case Microsoft.EntityFrameworkCore.DbSet<TEntity> dbSet:
                    dbSet.Add(NewValue);
                    break;
            }

            return base.Run();
        }
    }

    /// <summary>
    /// Beinhaltet einen Datenbankobjekteigenschaftswert, welcher einen anderen Wert haben soll. Ist der Wert gleich,
    /// so erstellt das Unterobjekt (primär) keinen Geschäftsvorgang zur Änderung. Um dieses Verhalten der IsAutoProcessable
    /// abzuschwächen, kann IsProcessable explizit gesetzt werden!
    /// </summary>
    public abstract class EmawProcessEntity : EmawProcess
    {
        /// <summary>
        /// Whether IsProcessable was assigned after construction.
        /// </summary>
        private bool isProcessableSet;

        protected EmawProcessEntity()
        {
            // The base constructor has already assigned IsProcessable through this class's
            // override, which set the flag; resetting it makes a new entity follow
            // IsAutoProcessable until a caller sets IsProcessable.
            this.isProcessableSet = false;
        }

        public object OldValue { get => GetValue<object>(); set => SetValue(value); }
        public object NewValue { get => GetValue<object>(); set => SetValue(value); }

        public override bool IsProcessable
        {
            // An entity that was never set explicitly, with OldValue 5 and NewValue 5, is not
            // processable; once set to true, it is processable as long as the stored base value is
            // true.
            get => (this.isProcessableSet || this.IsAutoProcessable) && base.IsProcessable;
            set
            {
                this.isProcessableSet = true;
                base.IsProcessable = value;
            }
        }

        private bool IsAutoProcessable
        {
            get
            {
                // Strings compare ordinally and case-sensitively, so "abc" against "ABC" is
                // processable. Other values use Equals: boxed 5 against 5 is not, null against
                // null is not, and null against "" is.
                if (OldValue is string left && NewValue is string right && string.Compare(left, right, StringComparison.Ordinal) != 0)
                    return true;

                return !Equals(OldValue, NewValue);
            }
        }
    }
}
