/*
 * Print models for competences that turn stored texts into printable output.
 * KompetenzVergleichPrintModel holds current and previous assessment and need texts side by side.
 * Two parallel getters render each pair as a complete RTF document. LuvAufgabePrintModel turns a
 * nullable task status code into German display text, and KompetenzPrintModel carries internal
 * competence data with read-only aliases over its name and enum id. None of the types share state,
 * and each getter result is recomputed from the properties on every read.
 */
namespace Priletra.life.Ziele
{

    public class KompetenzVergleichPrintModel
    {
        public int? EnumId { get; set; }
        public string Kompetenz { get; set; }

        public string VorhFörderbedarf { get; set; }
        public string Einschätzung { get; set; }
        public string VorhEinschätzung { get; set; }
        public string EinschätzungHeader { get; set; }
        public string Förderbedarf { get; set; }
        public string FörderbedarfHeader { get; set; }

        /// <summary>
        /// Builds a complete RTF document (code page 1252, language 1031, Arial) on each read. With
        /// a non-blank Einschätzung it emits four paragraphs: an underlined header at \fs18 (9 pt),
        /// the assessment at \fs22 (11 pt), an underlined need header with \sb120 (6 pt space
        /// before), then the need text. Otherwise it emits only the need text. Every value is
        /// trimmed, so Förderbedarf must be non-null in both branches, and both headers must be
        /// non-null when an assessment exists.
        /// </summary>
        public string FörderbedarfMitEinschätzung
        {
            get
            {
                string rtf = @"{\rtf1\ansi\ansicpg1252\deff0\nouicompat\deflang1031{\fonttbl{\f0\fswiss\fprq2\fcharset0 Arial;}}{\*\generator Priletra.life}\viewkind4\uc1 ";
                if (!string.IsNullOrWhiteSpace(Einschätzung))
                {
                    // Each match of ZieleKompetenzenPage.NewLineRegEx in the trimmed text becomes
                    // the RTF \line control word, a break inside the same paragraph.
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb0\sa40\ul\fs18 " + ZieleKompetenzenPage.NewLineRegEx.Replace(EinschätzungHeader.Trim(), @"\line ") + @"\par";
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb60\sa40\ulnone\fs22 " + ZieleKompetenzenPage.NewLineRegEx.Replace(Einschätzung.Trim(), @"\line ") + @"\par";
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb120\sa40\ul\fs18 " + ZieleKompetenzenPage.NewLineRegEx.Replace(FörderbedarfHeader.Trim(), @"\line ") + @"\par";
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb60\sa40\ulnone\fs22 " + ZieleKompetenzenPage.NewLineRegEx.Replace(Förderbedarf.Trim(), @"\line ") + @"\par";
                }
                else
                {
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb0\sa40\ulnone\fs22 " + ZieleKompetenzenPage.NewLineRegEx.Replace(Förderbedarf.Trim(), @"\line ") + @"\par";
                }


                // Closes the group opened by {\rtf1; without it the braces of the document do not
                // balance.
                rtf += @"}";

                return rtf;
            }
        }


        /// <summary>
        /// Same layout as FörderbedarfMitEinschätzung, built from the previous values and with
        /// headers prefixed "Vorherige"/"Vorheriger". The branch tests the previous assessment
        /// VorhEinschätzung.
        /// </summary>
        public string VorhFörderbedarfMitEinschätzung
        {
            get
            {
                string rtf = @"{\rtf1\ansi\ansicpg1252\deff0\nouicompat\deflang1031{\fonttbl{\f0\fswiss\fprq2\fcharset0 Arial;}}{\*\generator Priletra.life}\viewkind4\uc1 ";
                if (!string.IsNullOrWhiteSpace(VorhEinschätzung))
                {
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb0\sa40\ul\fs18 Vorherige " + ZieleKompetenzenPage.NewLineRegEx.Replace(EinschätzungHeader.Trim(), @"\line ") + @"\par";
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb60\sa40\ulnone\fs22 " + ZieleKompetenzenPage.NewLineRegEx.Replace(VorhEinschätzung.Trim(), @"\line ") + @"\par";
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb120\sa40\ul\fs18 Vorheriger " + ZieleKompetenzenPage.NewLineRegEx.Replace(FörderbedarfHeader.Trim(), @"\line ") + @"\par";
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb60\sa40\ulnone\fs22 " + ZieleKompetenzenPage.NewLineRegEx.Replace(VorhFörderbedarf.Trim(), @"\line ") + @"\par";
                }
                else
                {
                    // Unlike the matching branch of FörderbedarfMitEinschätzung, the lone need
                    // paragraph here still starts with the literal word "Vorheriger " before the
                    // need text.
                    rtf += @"\pard{\*\pn\pnlvlcont\pnf2\pnindent0{\pntxtb\bullet}}\nowidctlpar\sb0\sa40\ulnone\fs22 Vorheriger " + ZieleKompetenzenPage.NewLineRegEx.Replace(VorhFörderbedarf.Trim(), @"\line ") + @"\par";
                }


                rtf += @"}";

                return rtf;
            }
        }

        public bool LuvEmaw { get; set; }
        public bool LuvNichtEmaw { get; set; }

        public IEnumerable<AufgabePrintModel> Aufgaben { get; set; }


    }

    public class LuvAufgabePrintModel
    {
        public int? KompetenzID { get; set; }

        public string KompetenzBez { get; set; }

        public string Aufgabe { get; set; }
        /// <summary>
        /// A public field rather than a property; StatusString reads it on every call.
        /// </summary>
        public int? Status;
        /// <summary>
        /// Maps the status code to German text: null gives "kein Status", 1 to 4 give fixed phrases
        /// (e.g. 2 → "Aufgabe wurde teilweise erfüllt"), and any other value, such as 0 or 5, gives
        /// "unbekannter Status".
        /// </summary>
        public string StatusString
        {
            get
            {
                if (Status == null) { return "kein Status"; }

                switch (Status)
                {
                    case 1:
                        return "Aufgabe wurde erfüllt";
                    case 2:
                        return "Aufgabe wurde teilweise erfüllt";
                    case 3:
                        return "Aufgabe wurde nicht erfüllt";
                    case 4:
                        return "Aufgabe hinfällig";
                    default:
                        return "unbekannter Status";
                }
            }
        }

    }

    /// <summary>
    /// Internal competence record; Header and GetKompetenzText both return Bezeichnung and
    /// BasisKompetenz returns EnumID, so these three add no data of their own.
    /// </summary>
    public class KompetenzPrintModel
    {
        internal int ID;
        internal int? MandantID;
        internal int? EnumID;
        internal string Bezeichnung;
        internal bool Luv;
        internal bool LuvEmaw;
        internal bool IstIndividuell;
        // The participation's rating of the competence (ProfilingTnErgebnisse2), if any.
        internal long? BewertungsId;
        // 0 is the competence's own heading entry; its group is headed by its name.
        internal int ElementId;
        internal string Header => Bezeichnung;
        internal int? BasisKompetenz => EnumID;
        internal string GetKompetenzText() => Bezeichnung;
    }
}
