/*
 * Represents a placeholder whose value the user types in while a document is created, set up from
 * up to three parameters. InitializeParameter takes the field name from the first parameter and
 * maps the second to an EingabeTokenTyp with a default format. It passes the remaining parameters
 * to DetermineAdditionalParameter, which refines the format or builds a choice list through
 * CreateAuswahl. Evaluation is left to the Tokenizer: the three-parameter GetValue asks it for
 * data supplied from outside, and ToString refuses to produce text because no input exists yet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Raldero.Infrastructure.Helpers;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Ermöglicht Benutzereingaben beim Erstellen eines Dokuments.
    /// </summary>
    [DataType("Benutzereingabe")]
    [Description("Ermöglicht die Benutzereingabe von Daten beim Erstellen eines Dokuments\r\nEinsatz: #Eingabe(Feldbezeichnung), #Eingabe(Feldbezeichnung;Datentyp), #Eingabe(Feldbezeichnung;Datentyp;Format), #Eingabe(Feldbezeichnung;Datentyp;Auswahlliste)\r\nz.B. #Eingabe(Unterichtsbeginn;Uhrzeit;HHMM)")]
    public class EingabeToken : TokenBase, IStringParameter3<TokenBase>
    {
        #region Constructors

        public EingabeToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Matches one value enclosed in straight or German quotation marks, with optional
        /// whitespace around it and an optional trailing comma; the Param group holds the text
        /// between the marks.
        /// </summary>
        private const string AuswahlRegExPattern = "(?:\\s*[\"„“](?<Param>[^\"„“]*)[\"„“]\\s*),?";
        /// <summary>
        /// These public fields are set only by InitializeParameter and its helpers: FeldName labels
        /// the input, DatenTyp and Format describe it, ComboItems lists choices and BoolParameters
        /// holds the yes/no labels.
        /// </summary>
        public string FeldName;
        public EingabeTokenTyp DatenTyp;
        public string[] BoolParameters;
        public string Format;
        public string[] ComboItems;
        /// <summary>
        /// Built on first use by CreateAuswahl and reused afterwards.
        /// </summary>
        private Regex AuswahlRegEx;
        #endregion

        #region Methods

        [DontShowInReport]
        public override string PrimaryTokenname => "Eingabe";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.None;
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        /// <summary>
        /// Gets a value indicating whether this token is the root of a token tree.
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => true;

        public override Task LoadData(object ID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Evaluates synchronously by blocking on EvaluateValue.
        /// </summary>
        object IStringParameter0.GetValue()
        {
            return AsyncHelper.RunSync(() => this.EvaluateValue(null, 1));
        }
        /// <summary>
        /// All three parameters are ignored here; the Tokenizer receives this token's type and
        /// instance and returns the token to use.
        /// </summary>
        public TokenBase GetValue(string Param1, string Param2, string Param3) 
        {
            return Tokenizer.RequestExternTokenData(GetType(), this);
        }

        /// <summary>
        /// A null Parameter leaves every field at its default; otherwise the first entry always
        /// becomes FeldName.
        /// </summary>
        internal override void InitializeParameter()
        {
            if (Parameter == null)
            {
                return;
            }
            FeldName = Parameter[0];
            if (this.Parameter.Length > 1)
            {
                // Datentyp bestimmen
                DetermineFieldDataType(Parameter[1]);
            }

            if (this.Parameter.Length > 2)
            {
                // zusätzliche Parameter bestimmen
                DetermineAdditionalParameter(Parameter.Skip(2).ToArray());
            }
        }

        private void DetermineFieldDataType(string DataTypeParameter)
        {
            // An empty or null type keeps DatenTyp at its current value, and any name not
            // recognised falls back to Text. The comparison runs through ToLower, so "JaNein" and
            // "janein" give the same type.
            if (!string.IsNullOrEmpty(DataTypeParameter))
            {
                // um verschiedene Schreibweisen besser zu erkennen
                switch (DataTypeParameter.ToLower())
                {
                    // Date and time types get a default format, which a third parameter may
                    // replace later.
                    case "datum":
                        DatenTyp = EingabeTokenTyp.Datum;
                        Format = ("TTMMJJJJ");
                        break;
                    case "uhrzeit":
                        DatenTyp = EingabeTokenTyp.Uhrzeit;
                        Format = ("HHMM");
                        break;
                    case "auswahl":
                        DatenTyp = EingabeTokenTyp.Auswahl;
                        break;
                    case "auswahlfest":
                        DatenTyp = EingabeTokenTyp.AuswahlFest;
                        break;
                    case "mehrfachauswahl":
                        DatenTyp = EingabeTokenTyp.Mehrfachauswahl;
                        break;
                    case "janein":
                        DatenTyp = EingabeTokenTyp.JaNein;
                        break;

                    default:
                        DatenTyp = EingabeTokenTyp.Text;
                        break;
                }
            }
        }

        private void DetermineAdditionalParameter(string[] additionalParameter)
        {
            // Only the first additional parameter is read; any further ones are ignored.
            switch (DatenTyp)
            {
                case EingabeTokenTyp.Datum:
                    // Date formats are matched after trimming and upper-casing; anything else,
                    // including null, goes back to TTMMJJJJ.
                    switch (additionalParameter[0]?.Trim().ToUpper())
                    {
                        case "TTMMJJ":
                            Format = "TTMMJJ";
                            break;
                        case "JJJJMMTT":
                            Format = "JJJJMMTT";
                            break;
                        case "JJMMTT":
                            Format = "JJMMTT";
                            break;
                        case "TMMJ":
                            Format = "TMMJ";
                            break;
                        case "TMJ":
                            Format = "TMJ";
                            break;
                        default:
                            Format = "TTMMJJJJ";
                            break;
                    }
                    break;
                case EingabeTokenTyp.Uhrzeit:
                    string s1 = additionalParameter[0]?.Trim().ToUpper();
                    // TTMMJJ is the only alternative accepted for a time field; every other value
                    // gives HHMM.
                    if (s1 == "TTMMJJ")
                    {
                        Format = "TTMMJJ";
                    }
                    else
                    {
                        Format = "HHMM";
                    }
                    break;
                case EingabeTokenTyp.Auswahl:
                case EingabeTokenTyp.AuswahlFest:
                case EingabeTokenTyp.Mehrfachauswahl:
                    // The parameter is wrapped in quotes so that an unquoted list still forms one
                    // match. Example: A|B|C becomes "A|B|C", which gives one match, and splitting
                    // it on the pipe yields A, B and C.
                    ComboItems = CreateAuswahl("\"" + additionalParameter[0] + "\"");
                    break;
                case EingabeTokenTyp.JaNein:
                    var s3 = CreateAuswahl("\"" + additionalParameter[0] + "\"");
                    // unvollständige Angabe korrigieren
                    this.BoolParameters = s3?.Length >= 2 ? s3 : null;
                    break;                
                // Text and any other type drop their additional parameters and stay Text.
                default:
                    DatenTyp = EingabeTokenTyp.Text;
                    break;
            }
        }

        private string[] CreateAuswahl(string additionalParameter)
        {
            if (AuswahlRegEx is null)
            {
                AuswahlRegEx = new Regex(AuswahlRegExPattern,
                RegexOptions.Compiled | RegexOptions.Singleline);
            }

            var AuswahlMatches = AuswahlRegEx.Matches(additionalParameter);
            List<string> result;
            // A single match is split on the pipe character, while several matches each add their
            // Param text unchanged. A null parameter wrapped in quotes gives one empty match and
            // so a single empty entry.
            switch (AuswahlMatches.Count)
            {
                case 0:
                    return Array.Empty<string>();
                case 1:
                    var s = AuswahlMatches[0].Groups["Param"].Value;
                    return s.Split('|');
                default:
                    result = new List<string>(AuswahlMatches.Count);
                    foreach (Match Match in AuswahlMatches)
                    {
                        result.Add(Match.Groups["Param"].Value);
                    }

                    return result.ToArray();
            }
        }
        public override string ToString()
        {
            // With SuppressExceptions set, the placeholder renders as null; otherwise asking for
            // its text before any input exists throws.
            if (Tokenizer?.SuppressExceptions ?? false)
            {
                return null;
            }
            throw new ArgumentException("Die Werte des Eingabe-Platzhalter können erst nach einer Benutzereingabe ausgewertet werden.");
        }    
        #endregion
    }
}
