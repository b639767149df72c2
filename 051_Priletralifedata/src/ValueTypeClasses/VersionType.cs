using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>
    /// Four-part version number (Major.Minor.Revision.Build) with change notification. Every part
    /// setter also raises FullVersionString, because that string is built from all four parts.
    /// </summary>
    [Serializable, DataContract(IsReference = true)]
    public class VersionType : CommonValueTypeBase, IComparable
    {

        [DataMember()]
        public int Build
        {
            get
            {
                return _build;
            }
            set
            {
                // An unchanged value returns early so no notification is raised. The other three
                // setters follow the same pattern.
                if (value == _build)
                {
                    return;
                }

                _build = value;
                RaisePropertyChanged("Build");
                RaisePropertyChanged("FullVersionString");
            }
        }

        private int _build;
        [DataMember()]
        public int Major
        {
            get
            {
                return _major;
            }
            set
            {
                if (value == _major)
                {
                    return;
                }

                _major = value;
                RaisePropertyChanged("Major");
                RaisePropertyChanged("FullVersionString");
            }
        }

        private int _major;
        [DataMember()]
        public int Minor
        {
            get
            {
                return _minor;
            }
            set
            {
                if (value == _minor)
                {
                    return;
                }

                _minor = value;
                RaisePropertyChanged("Minor");
                RaisePropertyChanged("FullVersionString");
            }
        }

        private int _minor;
        [DataMember()]
        public int Revision
        {
            get
            {
                return _revision;
            }
            set
            {
                if (value == _revision)
                {
                    return;
                }

                _revision = value;
                RaisePropertyChanged("Revision");
                RaisePropertyChanged("FullVersionString");
            }
        }

        private int _revision;

        /// <summary>
        ///   Konstruktor
        /// </summary>
        /// <param name = "Version"></param>
        public VersionType(string Version)
        {
            // Goes through the FullVersionString setter, so parts missing from the text become 0.
            // A null string throws from Regex.Match.
            FullVersionString = Version;
        }

        public VersionType(int Mayor = 0, int Minor = 0, int Revision = 0, int Build = 0)
        {
            this.Major = Mayor;
            this.Minor = Minor;
            this.Revision = Revision;
            this.Build = Build;
        }

        public VersionType()
        {
        }

        /// <summary>
        ///   Gibt die Versionsnummer als Text zurück
        /// </summary>
        /// <returns>Aktuell gesetzte versionsnummer (gegliedert in Punkten und von links nach rechts Major/Minor/Revision/Build)</returns>
        public override string ToString()
        {
            if (Build > 0)
            {
                return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Revision, Build);
            }
            else if (Revision > -1)
            {
                return string.Format("{0}.{1}.{2}", Major, Minor, Revision);
            }
            else
            {
                return string.Format("{0}.{1}", Major, Minor);
            }
        }

        /// <summary>
        /// Not anchored, so the first digit run anywhere in the text is taken: "v1.2 beta" yields
        /// Major 1 and Minor 2. Each later part is captured only if the part before it matched.
        /// Text without digits leaves all groups empty.
        /// </summary>
        private static Regex VersionRegEx = new Regex(@"(?<Major>[0-9]+)(?:\.(?<Minor>[0-9]+)(?:\.(?<Revision>[0-9]+)(?:\.(?<Build>[0-9]+))?)?)?");
        /// <summary>
        ///   Properties für die Versionsnummer
        /// </summary>
        [NotMapped()]
        public string FullVersionString
        {
            get
            {
                return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Revision, Build);
            }

            set
            {
                // Empty groups map to 0. A digit run beyond the int range makes int.Parse throw
                // OverflowException. Parts are assigned one by one, each raising its own
                // notification, so listeners can see intermediate states.
                Match M = VersionRegEx.Match(value);
                Major = string.IsNullOrWhiteSpace(M.Groups["Major"].Value) ? 0 : int.Parse(M.Groups["Major"].Value);
                Minor = string.IsNullOrWhiteSpace(M.Groups["Minor"].Value) ? 0 : int.Parse(M.Groups["Minor"].Value);
                Revision = string.IsNullOrWhiteSpace(M.Groups["Revision"].Value) ? 0 : int.Parse(M.Groups["Revision"].Value);
                Build = string.IsNullOrWhiteSpace(M.Groups["Build"].Value) ? 0 : int.Parse(M.Groups["Build"].Value);
            }
        }

        /// <summary>
        /// System.Version orders its parts Major.Minor.Build.Revision, so its Build goes to
        /// Revision here and its Revision goes to Build. Unset System.Version parts are -1 and are
        /// copied as -1. For example, new Version(1, 2) becomes Revision -1 and Build -1. ToString
        /// prints that as "1.2", but it is not equal to new VersionType(1, 2). A null Version gives
        /// all zeros.
        /// </summary>
        public VersionType(Version version) : this(version?.Major ?? 0, version?.Minor ?? 0, version?.Build ?? 0, version?.Revision ?? 0)
        {
        }

        /// <summary>
        ///   Größer-Als Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist größer als Versin2</returns>
        public static bool operator >(VersionType Version1, VersionType Version2)
        {
            // A null left side is never greater. A null right side makes CompareTo return 1, so
            // any instance is greater than null.
            if (Version1 != null)
            {
                return ((IComparable)Version1).CompareTo(Version2) > 0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///   Kleiner-Als Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist kleiner als Versin2</returns>
        public static bool operator <(VersionType Version1, VersionType Version2)
        {
            // Null sorts below every instance: null < x is true, and null < null is false.
            if (Version1 == null)
            {
                return Version2 != null;
            }
            else
            {
                return ((IComparable)Version1).CompareTo(Version2) < 0;
            }
        }

        /// <summary>
        ///   Größer-Gleich Als Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist größer gleich als Versin2</returns>
        public static bool operator >=(VersionType Version1, VersionType Version2)
        {
            // null >= null is true, and null >= x is false.
            if (Version1 != null)
            {
                return ((IComparable)Version1).CompareTo(Version2) >= 0;
            }
            else
            {
                return Version2 == null;
            }
        }

        /// <summary>
        ///   Kleiner-Gleich Als Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist kleiner gleich als Versin2</returns>
        public static bool operator <=(VersionType Version1, VersionType Version2)
        {
            // A null left side is less than or equal to everything, including null.
            if (Version1 != null)
            {
                return ((IComparable)Version1).CompareTo(Version2) <= 0;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        ///   Gleich-Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist gleich als Versin2</returns>
        public static bool operator ==(VersionType Version1, VersionType Version2)
        {
            // Gleichheit gegeben falls beide "null"
            if (object.ReferenceEquals(Version1, Version2))
            {
                return true;
            }

            // falls "Version1" NULL ist so können sie nicht gleich sein, falls aber Version2 NULL ist können sie auch nicht gleich sein
            if ((object)Version1 == null || (object)Version2 == null)
            {
                return false;
            }

            // Haben beide den gleichen Versionswert sind sie gleich
            return Version1.Build == Version2.Build && Version1.Minor == Version2.Minor && Version1.Revision == Version2.Revision && Version1.Major == Version2.Major;
        }

        /// <summary>
        ///   Ungleich-Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist ungleich als Versin2</returns>
        public static bool operator !=(VersionType Version1, VersionType Version2)
        {
            return !(Version1 == Version2);
        }

        /// <summary>
        ///   Größer-Als Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist größer als Versin2</returns>
        public static bool operator >(Version Version1, VersionType Version2)
        {
            return new VersionType(Version1) > (Version2);
        }

        /// <summary>
        ///   Kleiner-Als Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist kleiner als Versin2</returns>
        public static bool operator <(Version Version1, VersionType Version2)
        {
            return new VersionType(Version1) < (Version2);
        }

        /// <summary>
        ///   Größer-Gleich Als Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist größer gleich als Versin2</returns>
        public static bool operator >=(Version Version1, VersionType Version2)
        {
            return new VersionType(Version1) >= (Version2);
        }

        /// <summary>
        ///   Kleiner-Gleich Als Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist kleiner gleich als Versin2</returns>
        public static bool operator <=(Version Version1, VersionType Version2)
        {
            return new VersionType(Version1) <= (Version2);
        }

        /// <summary>
        ///   Gleich-Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist gleich als Versin2</returns>
        public static bool operator ==(Version Version1, VersionType Version2)
        {
            return new VersionType(Version1) == (Version2);
        }

        /// <summary>
        ///   Ungleich-Prüfung
        /// </summary>
        /// <param name = "Version1"></param>
        /// <param name = "Version2"></param>
        /// <returns>Version1 ist ungleich als Versin2</returns>
        public static bool operator !=(Version Version1, VersionType Version2)
        {
            // Resolves to the mixed Version/VersionType == above.
            return !(Version1 == Version2);
        }

        /// <summary>
        ///   Vergleicht ob das anderes Item auch vom Typ "VersionType" ist und über die entsprechenden Propertie-Werte
        ///   verfügt
        /// </summary>
        /// <param name = "o"></param>
        /// <returns></returns>
        public override bool Equals(object o)
        {
            // A System.Version argument goes through the mixed operator, so Equals can be true
            // across the two types.
            if (o is VersionType O1)
            {
                return O1 == this;
            }
            else if (o is Version O2)
            {
                return O2 == this;
            }
            else if (o is null)
            {
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///   NullVersion
        /// </summary>
        public static VersionType Zero
        {
            get
            {
                // A new instance on every call, so changing the returned object never affects
                // later callers.
                return new VersionType();
            }
        }

        /// <summary>
        ///   Hashcode für eine Version
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Major.GetHashCode() ^ Minor.GetHashCode() ^ Revision.GetHashCode() ^ Build.GetHashCode();
        }

        /// <summary>
        ///   prüft ob der Wert von Version auf 0 gesetzt ist, wenn es zutrifft dann wird True zurückgegeben wenn nicht wird False zurückgegeben
        /// </summary>
        /// <returns></returns>
        public bool IsZeroVersion()
        {
            // True only when all four parts are 0. A System.Version converted with -1 parts does
            // not count.
            return this == Zero;
        }

        #region IComparable Member

        /// <summary>
        ///   Führt einen VersionsVergleich durch
        /// </summary>
        /// <param name = "value"></param>
        /// <returns></returns>
        int IComparable.CompareTo(object value)
        {
            // Null sorts below every instance. Strings are parsed with the same rules as the
            // string constructor.
            if (value is null)
            {
                return 1;
            }
            else if (value is string valueString)
            {
                return ((IComparable)this).CompareTo(new VersionType((string)value));
            }
            else if (value is Version valueVersion)
            {
                return ((IComparable)this).CompareTo(new VersionType(valueVersion));
            }
            else if (value is VersionType valueVersionType)
            {
                int i;
                // Only the sign of the result matters. Significance runs Major, Minor, Revision,
                // Build. The subtraction assumes the parts are small enough for their difference
                // to fit in an int.
                i = Major - valueVersionType.Major;

                if (i != 0)
                {
                    return i;
                }

                i = Minor - valueVersionType.Minor;

                if (i != 0)
                {
                    return i;
                }

                i = Revision - valueVersionType.Revision;

                if (i != 0)
                {
                    return i;
                }

                i = Build - valueVersionType.Build;

                if (i != 0)
                {
                    return i;
                }

                return 0;
            }
            else
            {
                // Any other type throws a plain Exception, not ArgumentException.
                throw new Exception("VersionType kann nicht mit " + value.GetType().FullName + " verglichen werden");
            }
        }

        #endregion
    }
}
