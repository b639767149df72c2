/*
 * Holds a postal address whose street line can be read and written either as one combined text or
 * as separate Straße and HausNr values. Writing Strasse splits the text with a regex into both
 * parts, and reading Strasse joins them again. Until the first write, a read with no house number
 * also triggers that split on the stored street. Value comparison exists only through the == and
 * != operators.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

// ReSharper disable once CheckNamespace
namespace Priletra.life.data.ValueTypeClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class AdressenType : CommonValueTypeBase
    {
        

        private string _hausNr;
        private string _ort;
        private string _plz;
        private string _postfach;
        private string _straße;
        private string _zustellzusatz;

        /// <summary>
        /// Stays true until the Strasse setter first runs; until then the getter may split Straße,
        /// and the setter runs even for a value equal to Straße.
        /// </summary>
        private bool TrySettingHnr = true;

        public AdressenType()
        { }

        /// <summary>
        /// HausNr is set first, then the source's combined line passes through the splitting
        /// setter, and last Straße takes the source's raw street text. Reading Adresse.Strasse can
        /// also split the source's own street as a side effect.
        /// </summary>
        public AdressenType(AdressenType Adresse)
        {
            HausNr = Adresse.HausNr;
            Ort = Adresse.Ort;
            Plz = Adresse.Plz;
            Postfach = Adresse.Postfach;
            Strasse = Adresse.Strasse;
            Straße = Adresse.Straße;
            Zustellzusatz = Adresse.Zustellzusatz;
        }

        [NotMapped]
        public string Strasse
        {
            get
            {
                // With no house number yet, a stored street such as "Hauptstraße 5" goes through
                // the setter, leaving Straße "Hauptstraße" and HausNr "5" before the join below.
                if (TrySettingHnr && HausNr == null)
                {
                    if (Straße != null && StrHnrRegex.IsMatch(Straße))
                    {
                        Strasse = Straße;
                    }
                }

                // Null parts join as empty text, so an address without either part gives "" rather
                // than null.
                return (Straße + " " + HausNr).Trim();
            }
            set
            {
                //wenn der Wert anders ist oder der noch nicht getrennt wurde
                if ((value != Straße) || (TrySettingHnr))
                {
                    TrySettingHnr = false;

                    // Null or whitespace text, or text the pattern cannot match, such as one with
                    // an inner line break, ends in clearing both parts.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        //Straße und Hausnummer trennen
                        Match hnr = StrHnrRegex.Match(value);

                        if (hnr.Success)
                        {
                            if (hnr.Groups.Count == 2 || hnr.Groups[2].Success || hnr.Groups[2].Value.Trim().Length <= 16)
                            {
                                // Group 1 is the shortest prefix after which group 2 can run to
                                // the end: a space, a digit, then digits, slashes, hyphens or
                                // fraction characters, then only non-digits. For "Allee des 17.
                                // Mai 5" the try at "17" fails on the final 5, so group 1 is
                                // "Allee des 17. Mai" and group 2 is " 5".
                                Straße = hnr.Groups[1].Value;

                                if (hnr.Groups.Count > 2 && hnr.Groups[2].Success && hnr.Groups[2].Value.Trim().Length <= 16)
                                {
                                    HausNr = hnr.Groups[2].Value.Trim();
                                }
                                else if (!string.IsNullOrWhiteSpace(HausNr))
                                {
                                    //Hausnummer versuchen aus dem Strassentext zu ziehen
                                    int index = value.ToLower().IndexOf(HausNr.Trim().ToLower());
                                    // Example: HausNr "12" and value "Ringweg12b", which has no
                                    // space, so group 2 failed and Straße got the whole text. "12"
                                    // is found at index 7 ignoring case and m is 3, so HausNr
                                    // becomes "12b" and Straße becomes "Ringweg". HausNr keeps at
                                    // most 16 characters.
                                    if (index >= 0)
                                    {
                                        var m = value.Length - index;
                                        if (m <= 16)
                                        {
                                            HausNr = value.Substring(index, m);
                                        }
                                        else
                                        {
                                            HausNr = value.Substring(index, 16);
                                        }
                            
                                        Straße = value.Substring(0, index);
                                    }
                                }

                                Straße = Straße.Trim();
                                if (Straße.Length > 200)
                                {
                                    Straße = Straße.Substring(0, 200).Trim();
                                }

                                return;
                            }
                        }
                    }

                    //alles auf null setzen
                    Straße = null;
                    HausNr = null;
                }
            }
        }

        public override string ToString()
        {
            return ToString(", ");
        }

        /// <summary>
        /// Null when street line, Plz and Ort are all empty; Postfach and Zustellzusatz never
        /// appear. "Hauptstraße 5", "12345" and "Musterstadt" with ", " give "Hauptstraße 5, 12345
        /// Musterstadt"; without Plz the result is "Hauptstraße 5, Musterstadt".
        /// </summary>
        public string ToString(string Delimiter)
        {
            if (string.IsNullOrEmpty(Strasse) && string.IsNullOrEmpty(Plz) && string.IsNullOrEmpty(Ort))
            {
                return null;
            }

            return $"{Strasse}{(string.IsNullOrEmpty(Strasse) ? "" : Delimiter)}{Plz}{(string.IsNullOrEmpty(Plz) ? "" : " ")}{Ort}";
        }

        /// <summary>
        /// Compares the combined street line rather than its parts, plus Ort, Plz, Postfach and
        /// Zustellzusatz; reading Strasse here may first split either operand's street.
        /// </summary>
        public static bool operator ==(AdressenType Address1, AdressenType Address2)
        {
            if (ReferenceEquals(Address1, Address2)) return true;
            if (ReferenceEquals(Address1, null) || ReferenceEquals(Address2, null)) return false;

            return
                (Address1.Ort == Address2.Ort)
                && (Address1.Plz == Address2.Plz)
                && (Address1.Postfach == Address2.Postfach)
                && (Address1.Strasse == Address2.Strasse)
                && (Address1.Zustellzusatz == Address2.Zustellzusatz);
        }

        public static bool operator !=(AdressenType Address1, AdressenType Address2)
        {
            return !(Address1 == Address2);
        }

        /// <summary>
        /// Equals and GetHashCode stay reference-based, as the base class keeps object's versions,
        /// so Equals(object) and hashed collections treat separate instances with equal fields as
        /// different, unlike ==.
        /// </summary>
        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Regex für HNr Analyse
        static private Regex StrHnrRegex = new Regex("^(.*?)(\\s[0-9][0-9/\\-⅛¼⅓⅜½⅝⅔¾⅞]*[^0-9]*)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        [DataMember]
        public string HausNr
        {
            get => _hausNr;
            set
            {
                if (value == _hausNr) return;
                _hausNr = value;
                RaisePropertyChanged();
                // The combined line depends on HausNr, so its change is announced as well.
                RaisePropertyChanged(nameof(Strasse));
            }
        }

        [DataMember]
        public string Ort
        {
            get => _ort;
            set
            {
                if (value == _ort) return;
                _ort = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Plz
        {
            get => _plz;
            set
            {
                if (value == _plz) return;
                _plz = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Postfach
        {
            get => _postfach;
            set
            {
                if (value == _postfach) return;
                _postfach = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Straße
        {
            get => _straße;
            set
            {
                if (value == _straße) return;
                _straße = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(Strasse));
            }
        }

        [DataMember]
        public string Zustellzusatz
        {
            get => _zustellzusatz;
            set
            {
                if (value == _zustellzusatz) return;
                _zustellzusatz = value;
                RaisePropertyChanged();
            }
        }
    }
}
