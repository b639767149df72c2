/*
 * Holds a person's name parts (Anrede, Titel, Vorname, Nachname) and a company's two name lines as
 * serializable value objects whose setters raise a property-changed notification only when the
 * string actually changes. NameType renders its parts in layouts chosen by the nested NameFormat
 * enum. It treats the title "Fall" as a special case that simply joins last and first name, and it
 * sorts by last name and then first name. FirmennameType joins its two lines with a delimiter and
 * falls back to whichever line is not blank.
 */
using System;
using System.ComponentModel;
using System.Linq;





namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>
    /// Copying through the constructor goes through the setters, so each non-null part of the
    /// source raises a notification on the new instance.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class NameType : CommonValueTypeBase, IComparable<NameType>
    {
        #region Attributes
        private string _anrede;
        private string _nachname;
        private string _titel;
        private string _vorname;
        #endregion

        #region Constructors
        public NameType()
        {
        }

        public NameType(NameType Name)
        {
            this.Anrede = Name.Anrede;
            this.Titel = Name.Titel;
            this.Vorname = Name.Vorname;
            this.Nachname = Name.Nachname;
        }
        #endregion

        #region Properties
        [System.Runtime.Serialization.DataMember()]
        public string Anrede
        {
            get
            {
                return this._anrede;
            }
            set
            {
                // String == is ordinal, so a change in case still counts as a change and notifies;
                // the other setters behave the same way.
                if ((value == this._anrede))
                {
                    return;
                }
                this._anrede = value;
                this.RaisePropertyChanged("Anrede");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Nachname
        {
            get
            {
                return this._nachname;
            }
            set
            {
                if ((value == this._nachname))
                {
                    return;
                }
                this._nachname = value;
                this.RaisePropertyChanged("Nachname");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Titel
        {
            get
            {
                return this._titel;
            }
            set
            {
                if ((value == this._titel))
                {
                    return;
                }
                this._titel = value;
                this.RaisePropertyChanged("Titel");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Vorname
        {
            get
            {
                return this._vorname;
            }
            set
            {
                if ((value == this._vorname))
                {
                    return;
                }
                this._vorname = value;
                this.RaisePropertyChanged("Vorname");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Empty when both names are null or empty. Otherwise title, first and last name are joined
        /// with spaces; a missing part leaves a double space that Replace collapses and Trim cleans
        /// at the ends. For example, Titel "Dr.", Vorname null, Nachname "X" gives "Dr.  X" and
        /// then "Dr. X".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Nachname) && string.IsNullOrEmpty(Vorname)) {
                return "";
            }

            // For the title "Fall", last and first name are concatenated without a separator and
            // the title itself is dropped.
            if (Titel == "Fall") {
                return (Nachname + Vorname).Trim();
            }

            string[] nameParts = [Titel, " ", Vorname, " ", Nachname];
            return string.Concat(nameParts).Replace("  ", " ").Trim();
        }

        /// <summary>
        /// Both guards run before the switch, so empty names and the "Fall" title override every
        /// format.
        /// </summary>
        public string ToString(NameFormat Format)
        {
            if (string.IsNullOrEmpty(Nachname) && string.IsNullOrEmpty(Vorname))
            {
                return "";
            }

            if (Titel == "Fall")
            {
                return string.Concat(this.Nachname, this.Vorname).Trim();
            }

            switch (Format)
            {
                case NameFormat.VornameNachname:
                    {
                        return (Vorname + " " + Nachname).Trim();
                    }
                case NameFormat.NachnameVorname:
                    {
                        {
                            // The outer guard uses IsNullOrEmpty, so names made only of whitespace
                            // reach this check and yield an empty string.
                            if (string.IsNullOrWhiteSpace(Nachname) && string.IsNullOrWhiteSpace(Vorname))
                            {
                                return string.Empty;
                            }
                            // The comma appears only when both names are present, e.g. "X, Y";
                            // otherwise whichever name exists is returned, trimmed.
                            if (!string.IsNullOrWhiteSpace(Nachname))
                            {
                                if (!string.IsNullOrWhiteSpace(Vorname))
                                {
                                    return (Nachname + ", " + Vorname).Trim();
                                }
                                return Nachname.Trim();
                            }
                            else
                            {
                                return Vorname.Trim();
                            }
                        }
                    }
                case NameFormat.NachnameVornameTitel:
                    {
                        {
                            if (string.IsNullOrWhiteSpace(Nachname) && string.IsNullOrWhiteSpace(Vorname))
                            {
                                return string.Empty;
                            }
                            string returnvalue;
                            if (!string.IsNullOrWhiteSpace(Nachname))
                            {
                                if (!string.IsNullOrWhiteSpace(Vorname))
                                {
                                    returnvalue = (Nachname + ", " + Vorname).Trim();
                                }
                                else
                                {
                                    returnvalue = Nachname.Trim();
                                }
                            }
                            else
                            {
                                returnvalue = Vorname.Trim();
                            }

                            // The title is appended in parentheses only when it has non-blank
                            // content, e.g. "X, Y (Dr.)".
                            return returnvalue + (string.IsNullOrWhiteSpace(Titel) ? "" : " (" + Titel.Trim() + ")");
                        }
                    }
                case NameFormat.TitelVornameNachname:
                    {
                        // Same text as the parameterless ToString.
                        return ToString();
                    }
                case NameFormat.AnredeTitelNachname:
                    {
                        // Titel takes the place of Anrede when it is set, so the two never appear
                        // together.
                        return ((string.IsNullOrWhiteSpace(Titel) ? Anrede : Titel) + " " + Nachname).Trim();
                    }
                case NameFormat.AnredeNachname:
                    {
                        return (Anrede + " " + Nachname).Trim();
                    }
                case NameFormat.AnredeVornameNachname:
                    {
                        // The inner Trim removes the gap left by a missing Vorname before Anrede
                        // is prefixed.
                        return (Anrede + " " + (Vorname + " " + Nachname).Trim()).Trim();
                    }
                case NameFormat.Anrede:
                    {
                        return Anrede;
                    }
                case NameFormat.Titel:
                    {
                        return this.Titel;
                    }
                case NameFormat.Vorname:
                    {
                        return this.Vorname;
                    }
                case NameFormat.Nachname:
                    {
                        return this.Nachname;
                    }
                case NameFormat.AnredeTitelVornameNachname:
                    {
                        // Null or blank parts are skipped, so no double spaces appear.
                        return string.Join(" ", (new []{Anrede, Titel, Vorname, Nachname}).Where(x => !string.IsNullOrWhiteSpace(x)));
                    }
                // FirmaName and DirectMailNameForAdultsCompany have no case here and fall through
                // to this branch, returning null.
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Orders by Nachname and then Vorname using culture-sensitive string.Compare, where null
        /// sorts before any string; Anrede and Titel are ignored.
        /// </summary>
        public int CompareTo(NameType otherName)
        {
            int returnValue = string.Compare(Nachname, otherName.Nachname);

            if(returnValue == 0)
            {
                returnValue = string.Compare(Vorname, otherName.Vorname);
            }

            return returnValue;
        }
        #endregion

        #region EnumerationSections
        /// <summary>
        /// Layouts for ToString(NameFormat); each Description attribute gives the display label for
        /// its choice.
        /// </summary>
        public enum NameFormat
        {
            [Description("Vorname Nachname")]
            VornameNachname,
            [Description("Nachname, Vorname")]
            NachnameVorname,
            [Description("Titel Vorname Nachname")]
            TitelVornameNachname,
            [Description("Anrede Nachname")]
            AnredeNachname,
            [Description("Anrede Vorname Nachname")]
            AnredeVornameNachname,
            [Description("Anrede oder Titel Nachname")]
            AnredeTitelNachname,
            [Description("Anrede")]
            Anrede,
            [Description("Titel")]
            Titel,
            [Description("Nachname")]
            Nachname,
            [Description("Vorname")]
            Vorname,
            [Description("Anrede Titel Vorname Nachname")]
            AnredeTitelVornameNachname,
            [Description("Nachname, Vorname (Titel)")]
            NachnameVornameTitel,
            [Description("Firma")]
            FirmaName,
            [Description("Firma (Anschreiben)")]
            DirectMailNameForAdultsCompany
        }
        #endregion
    }

    /// <summary>
    /// Firmenname im Format Firma1 Firma2 bzw. "Firma1"
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class FirmennameType : CommonValueTypeBase
    {
        #region Attributes
        private string _name1; // Firma1;
        private string _name2; // Firma2;
        #endregion

        #region Constructors
        public FirmennameType()
        {
        }

        /// <summary>
        /// Copies both lines through the setters.
        /// </summary>
        public FirmennameType(FirmennameType Firmenname)
        {
            this.Name1 = Firmenname.Name1;
            this.Name2 = Firmenname.Name2;
        }
        #endregion

        #region Properties
        [System.Runtime.Serialization.DataMember()]
        public string Name1
        {
            get
            {
                return this._name1;
            }
            set
            {
                if ((value == this._name1))
                {
                    return;
                }
                this._name1 = value;
                this.RaisePropertyChanged("Name1");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Name2
        {
            get
            {
                return this._name2;
            }
            set
            {
                if ((value == this._name2))
                {
                    return;
                }
                this._name2 = value;
                this.RaisePropertyChanged("Name2");
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// A blank Name2 returns Name1 as is, even if Name1 is null or blank; a blank Name1 returns
        /// Name2. The delimiter is used only when both have content, e.g. "A" and "B" with ", "
        /// give "A, B".
        /// </summary>
        public string ToString(string Delimiter = " ")
        {
            if (string.IsNullOrWhiteSpace(Name2))
            {
                return Name1;
            }
            else if (string.IsNullOrWhiteSpace(Name1))
            {
                return Name2;
            }
            else
            {
                return Name1 + Delimiter + Name2;
            }
        }

        /// <summary>
        /// Passes the delimiter explicitly, because a bare ToString() call here would resolve to
        /// this same parameterless method.
        /// </summary>
        public override string ToString()
        {
            return ToString(" ");
        }
        #endregion
    }
}
