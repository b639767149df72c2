using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace Priletra.life.emawUi
{
    public class EreignisBemerkung
    {
        private static readonly Regex BemerkungRegEx = new Regex(@"(?<Direction>\<?-\>?) (?<Datum>[0-3][0-9]\.[0-1][0-9]\.[0-9]{4}) - (?<Ereignisname>[^\[]+)\[(?<EreignisID>[0-9A-f]{8}-[0-9A-f]{4}-[0-9A-f]{4}-[0-9A-f]{4}-[0-9A-f]{12})\] \((?:(?:Verarbeitet)|(?:Gesendet))(?<Verarbeitungen> am [^\)]*)\): [\r\n]+(?<Bemerkungen>[^\u001d]*)\u001d", RegexOptions.Compiled);
        public string EreignisName { get; private set; }
        public Guid EreignisID
        {
            get; private set;
        }
        public DateTime EreignisDatum { get; private set; }
        public EmawMessageDirection Direction { get; private set; }
        public String Bemerkungen { get; private set; }
        public List<Tuple<DateTime, String>> Verarbeitet { get; private set; }

        public EreignisBemerkung(String EreignisStr)
        {
            // If nothing matches, the groups are empty: direction Unknown, empty name, Guid.Empty,
            // DateTime.MinValue, an empty stamp list and empty remarks.
            var spGr = BemerkungRegEx.Match(EreignisStr);
            string d = spGr.Groups["Direction"].Value;
            if ("->".Equals(d))
            {
                Direction = EmawMessageDirection.Sended;
            }
            else if ("<-".Equals(d))
            {
                Direction = EmawMessageDirection.Received;
            }
            else
            {
                Direction = EmawMessageDirection.Unknown;
            }
            EreignisName = spGr.Groups["Ereignisname"].Value;
            Guid ereignisID;
            Guid.TryParse(spGr.Groups["EreignisID"].Value, out ereignisID);
            EreignisID = ereignisID;
            DateTime ereignisDateTime;
            // The date is always dd.MM.yyyy, whatever the current culture.
            DateTime.TryParseExact(spGr.Groups["Datum"].Value, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out ereignisDateTime);
            EreignisDatum = ereignisDateTime;
            // Each piece has the form " am dd.MM.yyyy HH:mm von XY". Substring(4,16) skips " am "
            // and takes the time stamp, and the acronym starts at 25 (4 + 16 + " von "). A comma
            // inside an acronym would split a stamp, and a malformed stamp makes ParseExact throw.
            Verarbeitet = spGr.Groups["Verarbeitungen"].Value.Split(',').Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => new Tuple<DateTime, string>(DateTime.ParseExact(x.Substring(4,16), "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture), x.Substring(25, x.Length - 25))).ToList();
            Bemerkungen = spGr.Groups["Bemerkungen"].Value;
        }
        /// <summary>
        /// Builds a new entry stamped with the current time and the current user's acronym.
        /// </summary>
        public EreignisBemerkung(Guid ID, string Name, DateTime Datum, EmawMessageDirection Richtung, String Bemerkungen)
        {
            EreignisID = ID;
            EreignisName = Name;
            Direction = Richtung;
            EreignisDatum = Datum;
            this.Bemerkungen = Bemerkungen;
            Verarbeitet = new List<Tuple<DateTime, string>>();
            Verarbeitet.Add(new Tuple<DateTime, string>(DateTime.Now, MainModule.ActUser.Acronym));
        }

        /// <summary>
        /// Writes the format the regex reads. Unknown is written as "-", and any direction other
        /// than Sended is labelled "Verarbeitet". The stamps are joined with ", am ", so that
        /// splitting on ',' gives back pieces that start with " am ".
        /// </summary>
        public override string ToString()
        {
            string Verarbeitungen = Verarbeitet
                .Aggregate(new StringBuilder(), (sb, s) =>
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", am ");
                    }
                    sb.Append(s.Item1.ToString("dd.MM.yyyy HH:mm"));
                    sb.Append(" von ");
                    sb.Append(s.Item2);
                    return sb;
                }, sb => sb.ToString());
            return $"{(Direction== EmawMessageDirection.Sended? "->":Direction == EmawMessageDirection.Received? "<-":"-")} {EreignisDatum:dd.MM.yyyy} - {EreignisName}[{EreignisID}] ({(Direction == EmawMessageDirection.Sended ? "Gesendet" : "Verarbeitet")} am {Verarbeitungen}): {Environment.NewLine}{Bemerkungen}\u001d";
        }

        public static EreignisBemerkungCollection Parse(String value)
            => new EreignisBemerkungCollection(value);
    }
    public class EreignisBemerkungCollection : IEnumerable<EreignisBemerkung>
    {
        readonly List<EreignisBemerkung> Ereignisse;
        /// <summary>
        /// A new ID adds an entry. A known ID only gets a stamp with Kürzel, or else the current
        /// user's acronym, and the name, date and remarks passed in are ignored. Returns the
        /// collection so calls can be chained.
        /// </summary>
        public EreignisBemerkungCollection Add(Guid ID, string Name, DateTime Datum, EmawMessageDirection Richtung,
            String Bemerkungen, string Kürzel = null)
        {
            var ereig = Ereignisse.FirstOrDefault(x => x.EreignisID == ID);
            if (ereig == null)
            {
                Ereignisse.Add(new EreignisBemerkung(ID, Name, Datum, Richtung, Bemerkungen));
            }
            else
            {
                ereig.Verarbeitet.Add(new Tuple<DateTime, string>(DateTime.Now, Kürzel ?? MainModule.ActUser.Acronym));
            }
            return this;
        }

        public EreignisBemerkungCollection(String Bemerkungen)
        {
            // Null is read as empty. OrderBy is stable, so entries with the same date keep their
            // stored order.
            Ereignisse = (Bemerkungen??"").Split('\u001e').Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => new EreignisBemerkung(x)).OrderBy(x => x.EreignisDatum).ToList();
        }

        public IEnumerator<EreignisBemerkung> GetEnumerator()
        {
            return Ereignisse.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Ereignisse.GetEnumerator();
        }
        public override string ToString()
        {
            return Ereignisse.Aggregate(new StringBuilder(), (sb,s)=>
            {
                if (sb.Length > 0)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append(Environment.NewLine);
                    sb.Append('\u001e');
                }
                sb.Append(s);
            return sb;
            }, sb => sb.ToString());
        }
    }
}
