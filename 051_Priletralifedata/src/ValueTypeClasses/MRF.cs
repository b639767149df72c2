/*
 * Parses and formats two slash-separated reference numbers. MRF holds an AA number, a running
 * number, a two-digit year, a source digit and an optional two-digit Teilverfahren. TRF holds an
 * AA number, a running number, a source digit and an optional Verfahrenszweig. In both classes,
 * assigning the write-only Text property stores the string and immediately calls Validate, which
 * matches it against regular expressions and writes the numeric parts through the property
 * setters. ToString turns the parts back into text, while the equality operators, Equals and
 * GetHashCode compare only the numeric parts and leave the suffix out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>
    /// The DataContract with IsReference lets the serializer keep object identity; only the four
    /// numeric parts are data members, so Text and the Teilverfahren are not carried by the
    /// contract.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class MRF : CommonValueTypeBase
    {
        #region Attributes
        /// <summary>
        /// Last string given to Text and the input Validate parses; it is null until Text is first
        /// set, and Validate then throws ArgumentException.
        /// </summary>
        private string _Text;
        /// <summary>
        /// Teilverfahren suffix, set only by the five-part pattern in Validate, the copy
        /// constructor or SetTeilverfahren; ToString prints it only when it is neither null nor
        /// empty.
        /// </summary>
        private string _Tv;
        /// <summary>
        /// Building blocks: the AA number has exactly three digits, the source one digit, the
        /// running number one or more digits, and the year and Teilverfahren exactly two digits
        /// each.
        /// </summary>
        private const string AANrTyp = @"[0-9][0-9][0-9]";
        private const string QuelleTyp = @"\d";
        private const string LfdNrTyp = @"\d+";
        private const string MassnahmeJahrTyp = @"\d{2}";
        private const string TeilverfahrenTyp = @"\d{2}";
        /// <summary>
        /// Legacy three-part form without a source, e.g. "123/45/21"; Validate tries it last and
        /// then assumes source 1.
        /// </summary>
        private const string ObsoleteSimplePattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")$";
        /// <summary>
        /// Legacy four-part form with the source before the year, e.g. "123/45/2/21"; the named
        /// groups let Validate read both orders the same way.
        /// </summary>
        private const string ObsoleteEnhancedPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<Quelle>" + QuelleTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")$";
        /// <summary>
        /// Current four-part form with the year before the source, e.g. "123/45/21/2".
        /// </summary>
        private const string ActualPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")/(?<Quelle>" + QuelleTyp + @")$";
        /// <summary>
        /// Current form plus Teilverfahren, e.g. "123/45/21/2/07"; it is tried first because the
        /// anchored four-part patterns would reject the extra segment.
        /// </summary>
        private const string ActualFullPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")/(?<Quelle>" + QuelleTyp + @")/(?<Tv>" + TeilverfahrenTyp + @")$";
        /// <summary>
        /// Compiled regexes shared by all instances; Validate creates each one the first time its
        /// fallback is reached, so patterns that are never needed are never compiled.
        /// </summary>
        private static Regex ObsoleteSimpleRegEx;
        private static Regex ObsoleteEnhancedRegEx;
        private static Regex ActualRegEx;
        private static Regex ActualFullRegEx;
        /// <summary>
        /// Backing fields for the parsed parts; null means the part has not been set.
        /// </summary>
        private int? _aaNr;
        private int? _jahr;
        private int? _lfdNr;
        private int? _quelle;
        #endregion

        #region Constructors
        public MRF()
        {
        }

        /// <summary>
        /// Parses through the Text setter, so an invalid string makes the constructor throw
        /// ArgumentException.
        /// </summary>
        public MRF(string mrfText)
        {
            this.Text = mrfText;
        }

        /// <summary>
        /// Copies the four numeric parts from Item and attaches the given Teilverfahren instead of
        /// Item's; _Text stays null, so calling Validate on the copy throws.
        /// </summary>
        public MRF(MRF Item, string Tv)
        {
            this.AANr = Item.AANr;
            this.Jahr = Item.Jahr;
            this.LfdNr = Item.LfdNr;
            this.Quelle = Item.Quelle;
            this._Tv = Tv;
        }
        #endregion

        #region Properties
        [System.Runtime.Serialization.DataMember()]
        public int? AANr
        {
            get
            {
                return this._aaNr;
            }
            set
            {
                // Equal only when both hold the same value or both are null; checking HasValue
                // keeps null and 0 distinct, so switching between them still raises a
                // notification. The other setters use the same check.
                if ((this._aaNr.GetValueOrDefault() == value.GetValueOrDefault()
                            && (this._aaNr.HasValue == value.HasValue)))
                {
                    return;
                }
                this._aaNr = value;
                this.RaisePropertyChanged("AANr");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? Jahr
        {
            get
            {
                return this._jahr;
            }
            set
            {
                if ((this._jahr.GetValueOrDefault() == value.GetValueOrDefault()
                            && (this._jahr.HasValue == value.HasValue)))
                {
                    return;
                }
                this._jahr = value;
                this.RaisePropertyChanged("Jahr");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? LfdNr
        {
            get
            {
                return this._lfdNr;
            }
            set
            {
                if ((this._lfdNr.GetValueOrDefault() == value.GetValueOrDefault()
                            && (this._lfdNr.HasValue == value.HasValue)))
                {
                    return;
                }
                this._lfdNr = value;
                this.RaisePropertyChanged("LfdNr");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? Quelle
        {
            get
            {
                return this._quelle;
            }
            set
            {
                if ((this._quelle.GetValueOrDefault() == value.GetValueOrDefault()
                            && (this._quelle.HasValue == value.HasValue)))
                {
                    return;
                }
                this._quelle = value;
                this.RaisePropertyChanged("Quelle");
            }
        }

        /// <summary>
        /// Read-only from outside; change it with SetTeilverfahren or by setting Text to a
        /// five-part value.
        /// </summary>
        public string Tv => this._Tv;

        /// <summary>
        /// Write-only with no getter, so the raw input cannot be read back, only rebuilt through
        /// ToString.
        /// </summary>
        public string Text
        {
            set
            {
                // Stored before validating, so a failing Validate still leaves the new string in
                // _Text while the parsed parts keep their earlier values.
                this._Text = value;
                this.Validate();
            }
        }
        #endregion

        #region String related
        /// <summary>
        /// Uses the current order and pads AANr to three digits and Jahr to two, so missing values
        /// print as 000 or 00. A null LfdNr or Quelle becomes an empty segment because string.Join
        /// treats null as empty: AANr 7, LfdNr null, Jahr 5, Quelle null gives "007//05/".
        /// </summary>
        public override string ToString()
        {
            string[] parts;
            // The Teilverfahren becomes a fifth segment only when present, e.g. "123/45/21/2/07".
            if (!string.IsNullOrEmpty(this._Tv))
            {
                parts = new[]
                {
                    this.AANr.GetValueOrDefault().ToString("000"),
                    this.LfdNr?.ToString(),
                    this.Jahr.GetValueOrDefault().ToString("00"),
                    this.Quelle?.ToString(),
                    this._Tv
                };
            }
            else
            {
                parts = new[]
                {
                    this.AANr.GetValueOrDefault().ToString("000"),
                    this.LfdNr?.ToString(),
                    this.Jahr.GetValueOrDefault().ToString("00"),
                    this.Quelle?.ToString()
                };
            }

            return string.Join("/", parts);
        }

        /// <summary>
        /// Only the last group of cases pads numbers; the others print raw values, and null parts
        /// become empty text in interpolation. For example, AANr 7, LfdNr 45, Jahr 5 gives "7/45/5"
        /// for Simple.
        /// </summary>
        public string ToString(MrfFormat Format)
        {
            string returnValue;
            switch (Format)
            {
                case MrfFormat.Simple:
                    returnValue = $"{AANr}/{LfdNr}/{Jahr}";
                    break;
                case MrfFormat.Default:
                    // Always five segments, so a missing Teilverfahren leaves a trailing slash,
                    // e.g. "123/45/21/2/".
                    returnValue = $"{AANr}/{LfdNr}/{Jahr}/{Quelle}/{_Tv}";
                    break;
                case MrfFormat.Classic:
                    // Source before year, the same order the legacy enhanced pattern accepts.
                    returnValue = $"{AANr}/{LfdNr}/{Quelle}/{Jahr}";
                    break;
                case MrfFormat.EMAW:
                case MrfFormat.MrfInteger:
                    returnValue = $"{AANr}/{LfdNr}/{Jahr}/{Quelle}";
                    break;
                case MrfFormat.Lang:
                case MrfFormat.VollStellen:
                case MrfFormat.MrfnrOnly:
                case MrfFormat.Ohne:
                case MrfFormat.Maßnahme:
                case MrfFormat.Mit2stelligemJahr:
                case MrfFormat.CompleteWithDash:
                    // Padded like ToString(), but never includes the Teilverfahren.
                    returnValue = $"{AANr.GetValueOrDefault():000}/{LfdNr}/{Jahr.GetValueOrDefault():00}/{Quelle}";
                    break;
                default:
                    // Any value outside the listed enum members throws.
                    throw new ArgumentOutOfRangeException(nameof(Format), Format, null);
            }
            return returnValue;
        }



        /// <summary>
        /// Same text as ToString(), which already includes the Teilverfahren when it is set.
        /// </summary>
        public string ToStringExtended()
        {
            return this.ToString();
        }

        /// <summary>
        /// Tries the patterns from most to least specific: five-part current, four-part current,
        /// four-part legacy, three-part legacy. The first match wins. Only when none matches is
        /// ArgumentException thrown, and that happens before any part is changed.
        /// </summary>
        public void Validate()
        {
            if (this._Text == null)
            {
                throw new ArgumentException("Die Maßnahmenummer ist leer (NULL) und kann deshalb nicht validiert werden.");
            }

            if (ActualFullRegEx == null)
            {
                ActualFullRegEx = new Regex(ActualFullPattern, RegexOptions.Compiled);
            }

            var mrfMatch = MRF.ActualFullRegEx.Match(this._Text);

            if (mrfMatch.Success)
            {
                // Only this branch assigns _Tv; on the other paths it keeps whatever value it
                // already had.
                this._Tv = mrfMatch.Groups["Tv"].Value;
            }
            else
            {
                if (ActualRegEx == null)
                {
                    ActualRegEx = new Regex(ActualPattern, RegexOptions.Compiled);
                }

                mrfMatch = MRF.ActualRegEx.Match(this._Text);

                if (!mrfMatch.Success)
                {
                    if (ObsoleteEnhancedRegEx == null)
                    {
                        ObsoleteEnhancedRegEx = new Regex(ObsoleteEnhancedPattern, RegexOptions.Compiled);
                    }

                    mrfMatch = MRF.ObsoleteEnhancedRegEx.Match(this._Text);

                    if (!mrfMatch.Success)
                    {
                        if (ObsoleteSimpleRegEx == null)
                        {
                            ObsoleteSimpleRegEx = new Regex(ObsoleteSimplePattern, RegexOptions.Compiled);
                        }

                        mrfMatch = MRF.ObsoleteSimpleRegEx.Match(this._Text);

                        if (!mrfMatch.Success)
                        {
                            throw new ArgumentException("Die Maßnahmereferenznummer stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Jahr/Quelle/Teilverfahren) überein.");
                        }
                        // The three-part legacy form has no source group, so the source defaults
                        // to 1, and the Quelle check below leaves it alone.
                        this.Quelle = 1;
                    }
                }
            }

            // Parts are written through the setters, so only changed values notify. The running
            // number has no digit limit in its pattern, so a value beyond int range makes
            // int.Parse throw OverflowException after AANr has already been updated.
            this.AANr = int.Parse(mrfMatch.Groups["AANr"].Value);
            this.LfdNr = int.Parse(mrfMatch.Groups["LfdNr"].Value);
            this.Jahr = int.Parse(mrfMatch.Groups["MnJahr"].Value);
            // The Quelle group fails only in the three-part form, where the default set above
            // applies.
            if (mrfMatch.Groups["Quelle"].Success)
            {
                this.Quelle = int.Parse(mrfMatch.Groups["Quelle"].Value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Value equality on AANr, LfdNr, Quelle and Jahr, ignoring the Teilverfahren, so
        /// "123/45/21/2/07" equals "123/45/21/2". The lifted == on int? treats two nulls as equal.
        /// </summary>
        public static bool operator ==(MRF MRF1, MRF MRF2)
        {
            // Checking references first also makes two null operands equal.
            if (ReferenceEquals(MRF1, MRF2))
            {
                return true;
            }

            if (MRF1 is null || MRF2 is null)
            {
                return false;
            }


            if ((MRF1.AANr == MRF2.AANr) && (MRF1.LfdNr == MRF2.LfdNr) && (MRF1.Quelle == MRF2.Quelle) && (MRF1.Jahr == MRF2.Jahr))
            {
                return true;
            }

            return false;
        }


        public static bool operator !=(MRF MRF1, MRF MRF2)
        {
            if (MRF1 == MRF2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Anything that is not an MRF, including null, is unequal; otherwise the operator decides.
        /// </summary>
        public override bool Equals(object o)
        {
            var mrf = o as MRF;

            if (mrf is null)
            {
                return false;
            }

            return this == mrf;
        }
        /// <summary>
        /// XORs the same four parts that equality compares, so equal objects hash alike; .Value
        /// throws InvalidOperationException when any part is null.
        /// </summary>
        public override int GetHashCode()
        {
            return AANr.Value ^ LfdNr.Value ^ Quelle.Value ^ Jahr.Value;
        }




        /// <summary>
        /// Replaces the Teilverfahren without re-validating and accepts any string, including null.
        /// </summary>
        public void SetTeilverfahren(string Tv)
        {
            this._Tv = Tv;
        }
        #endregion
    }
    /// <summary>
    /// TRF value object: AA number, running number and source, plus an optional Verfahrenszweig
    /// that is neither a data member nor part of equality.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class TRF : CommonValueTypeBase
    {
        #region Attributes
        /// <summary>
        /// Last string given to Text, which Validate matches and then splits.
        /// </summary>
        private string _Text;
        private string _VZ;
        private int? _aaNr;
        private int? _lfdNr;
        private int? _quelle;
        #endregion

        #region Constructors
        /// <summary>
        /// Parses immediately through Text and throws ArgumentException for a malformed string.
        /// </summary>
        public TRF(string trfText) {
        this.Text = trfText; }

        /// <summary>
        /// Copies all four parts including Verfahrenszweig, unlike the MRF copy constructor, which
        /// replaces the suffix.
        /// </summary>
        public TRF(TRF Item) {
        this.AANr = Item.AANr;
        this.Verfahrenszweig = Item.Verfahrenszweig;
        this.LfdNr = Item.LfdNr;
        this.Quelle = Item.Quelle; }

        public TRF()
        {
        }
        #endregion

        #region Properties
        [System.Runtime.Serialization.DataMember()]
        public int? AANr
        {
            get
            {
                return this._aaNr;
            }
            set
            {
                if ((this._aaNr.GetValueOrDefault() == value.GetValueOrDefault()
                            && (this._aaNr.HasValue == value.HasValue)))
                {
                    return;
                }
                this._aaNr = value;
                this.RaisePropertyChanged("AANr");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? LfdNr
        {
            get
            {
                return this._lfdNr;
            }
            set
            {
                if ((this._lfdNr.GetValueOrDefault() == value.GetValueOrDefault()
                            && (this._lfdNr.HasValue == value.HasValue)))
                {
                    return;
                }
                this._lfdNr = value;
                this.RaisePropertyChanged("LfdNr");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? Quelle
        {
            get
            {
                return this._quelle;
            }
            set
            {
                if ((this._quelle.GetValueOrDefault() == value.GetValueOrDefault()
                            && (this._quelle.HasValue == value.HasValue)))
                {
                    return;
                }
                this._quelle = value;
                this.RaisePropertyChanged("Quelle");
            }
        }
        /// <summary>
        /// Plain field access without change notification, and excluded from database mapping by
        /// NotMapped.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped()]
        public string Verfahrenszweig
        {
            get => this._VZ;
            set => this._VZ = value;
        }

        public string Text
        {
            set
            {
                this._Text = value;
                this.Validate();
            }
        }
        #endregion

        #region String related
        /// <summary>
        /// Returns null rather than a partial string when any part is missing; only AANr is
        /// zero-padded, e.g. AANr 7, LfdNr 45, Quelle 2 gives "007/45/2".
        /// </summary>
        public override string ToString()
        {
            if (this.AANr == null || this.LfdNr == null || this.Quelle == null)
            {
                return null;
            }

            return this.AANr.Value.ToString(@"000") + "/" + this.LfdNr.ToString() + "/" + this.Quelle.ToString();
        }

        /// <summary>
        /// Null when the base string or Verfahrenszweig is null. After Validate reads a string
        /// without a Verfahrenszweig, it is empty, so the result ends in a slash, e.g. "007/45/2/".
        /// </summary>
        public string ToStringExtended()
        {
            if (this.ToString() == null || this.Verfahrenszweig == null)
            {
                return null;
            }

            // Otherwise return extended string ;
            return this.ToString() + "/" + this.Verfahrenszweig;
        }

        /// <summary>
        /// Builds both regexes anew on each call and checks the input against both before using the
        /// split elements.
        /// </summary>
        public void Validate()
        {
            var mrfElements = this._Text.Split('/');

            /*
             * // The TRF string is made up of the pattern: ;
             * 1) AA-Nr. - exactly 3 digits ;
             * 2) LfdNr - maximum 9 digits ;
             * 3) Quelle - exactly 1 digits ;
             * 4) VZ - exactly 2 digits ;
             * The first three are mendatory and fourth is optional (may be omitted in certain circumstances) ;
             */
            var patternWithoutVz = @"^[0-9]{3}/[0-9]{1,9}/[0-9]{1}/?$";
            // The optional trailing slash in the first pattern lets "123/45/2/" pass as well; its
            // split has an empty fourth element, which is ignored because only the second pattern
            // reads element 3.
            var patternWithVz = @"^[0-9]{3}/[0-9]{1,9}/[0-9]{1}/[0-9]{2}$";

            var trfRegExWithoutVZ = new Regex(patternWithoutVz);
            var trfRegExWithVZ = new Regex(patternWithVz);

            // Both patterns are anchored and differ in their last part, so at most one of them
            // matches a given string.
            var trfMatchesWithoutVZ = trfRegExWithoutVZ.IsMatch(this._Text);
            var trfMatchesWithVZ = trfRegExWithVZ.IsMatch(this._Text);

            if (!trfMatchesWithoutVZ && !trfMatchesWithVZ)
            {
                throw new ArgumentException(@"Die Trägerreferenznummer " + this._Text + @" stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Quelle oder AA-Nr./lfd. Nr./Quelle[/Verfahrenszweig]) überein.");
            }

            // The running number is capped at nine digits, and 999999999 fits in int, so these
            // parses cannot overflow.
            this.AANr = int.Parse(mrfElements[0]);
            this.LfdNr = int.Parse(mrfElements[1]);
            this.Quelle = int.Parse(mrfElements[2]);


            if (trfMatchesWithVZ)
            {
                this.Verfahrenszweig = mrfElements[3];
            }
            else
            {
                // Empty rather than null, so ToStringExtended still returns a string after parsing
                // a value without a Verfahrenszweig.
                this.Verfahrenszweig = string.Empty;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Compares AANr, LfdNr and Quelle only, ignoring Verfahrenszweig, so "123/45/2/07" equals
        /// "123/45/2".
        /// </summary>
        public static bool operator ==(TRF TRF1, TRF TRF2)
        {
            if (ReferenceEquals(TRF1, TRF2))
            {
                return true;
            }

            if (TRF1 is null || TRF2 is null)
            {
                return false;
            }


            if ((TRF1.AANr == TRF2.AANr) && (TRF1.LfdNr == TRF2.LfdNr) && (TRF1.Quelle == TRF2.Quelle))
            {
                return true;
            }

            return false;
        }


        public static bool operator !=(TRF TRF1, TRF TRF2)
        {
            if (TRF1 == TRF2)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object o)
        {
            var trf = o as TRF;

            if (trf is null)
            {
                return false;
            }

            return this == trf;
        }
        /// <summary>
        /// Same XOR scheme as MRF without the year; .Value throws InvalidOperationException if any
        /// part is null, as on an object built by the parameterless constructor.
        /// </summary>
        public override int GetHashCode()
        {
            return AANr.Value ^ LfdNr.Value ^ Quelle.Value;
        }
        #endregion
    }
}
