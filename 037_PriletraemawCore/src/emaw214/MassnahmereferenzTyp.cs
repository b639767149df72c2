namespace Priletra.emaw.Core.emaw214 {
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Text.RegularExpressions;
   
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MassnahmereferenzTyp : BAReferenzTyp {

        private string _Text;

        private string _Quelle;

        private string _Tv;

        private static Regex ObsoleteSimpleRegEx;

        private static Regex ObsoleteEnhancedRegEx;

        private static Regex ActualRegEx;

        private static Regex ActualFullRegEx;

        private const string AANrTyp = @"[0-9][0-9][0-9]";
        private const string QuelleTyp = @"\d";
        private const string LfdNrTyp = @"\d+";
        private const string MassnahmeJahrTyp = @"\d{2}";
        private const string TeilverfahrenTyp = @"\d{2}";
        private const string ObsoleteSimplePattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")$";
        private const string ObsoleteEnhancedPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<Quelle>" + QuelleTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")$";
        private const string ActualPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")/(?<Quelle>" + QuelleTyp + @")$";
        private const string ActualFullPattern = @"^(?<AANr>" + AANrTyp + @")/(?<LfdNr>" + LfdNrTyp + @")/(?<MnJahr>" + MassnahmeJahrTyp + @")/(?<Quelle>" + QuelleTyp + @")/(?<Tv>" + TeilverfahrenTyp + @")$";
        
        private string jahrField;

        public MassnahmereferenzTyp() { }

        public MassnahmereferenzTyp(string MassnahmeNr)
        {
            _Text = MassnahmeNr;
            Validate();
        }

        public MassnahmereferenzTyp(string MassnahmeNr, string Quelle)
        {
            _Text = MassnahmeNr;
            _Quelle = Quelle;
            Validate();
        }

        public override string ToString()
        {
            return $"{arbeitsamtsnummer}/{lfdnr}/{jahr}/{quelle}";
        }

        public void Validate()
        {
            Match match;
            if (_Text == null)
                throw new System.ArgumentException("Die Maßnahmenummer ist leer (NULL) und kann deshalb nicht validiert werden.");

            // 1. Failfast:      Validate by the most complete pattern, and directly fetch predefined groups if validation succeded
            if (ActualFullRegEx == null)
                ActualFullRegEx = new Regex(ActualFullPattern, RegexOptions.Compiled);
            match = ActualFullRegEx.Match(_Text);
            if (match.Success)
            {
                _Tv = match.Groups["Tv"].Value;
            }
            else
            {
                // 2. Expected:      Validate by the actual pattern, and fetch predefined groups if validation succeded 
                if (ActualRegEx == null)
                    ActualRegEx = new Regex(ActualPattern, RegexOptions.Compiled);
                match = ActualRegEx.Match(_Text);
                if (!match.Success)
                {
                    // 3.1. 2nd hit:   Check for enhanced pattern being used in the past; fetch predefined groups if successfull
                    if (ObsoleteEnhancedRegEx == null)
                        ObsoleteEnhancedRegEx = new Regex(ObsoleteEnhancedPattern, RegexOptions.Compiled);
                    match = ObsoleteEnhancedRegEx.Match(_Text);
                    if (!match.Success)
                    {
                        // 3.2. 3rd hit:   Check for simple pattern being used in the really far past; fetch predefined groups if successfull
                        if (ObsoleteSimpleRegEx == null)
                            ObsoleteSimpleRegEx = new Regex(ObsoleteSimplePattern, RegexOptions.Compiled);
                        match = ObsoleteSimpleRegEx.Match(_Text);
                        if (!match.Success)
                            // 3.3. 4th (=pathological) failure: 
                            throw new System.ArgumentException("Die Maßnahmereferenznummer stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Jahr/Quelle/Teilverfahren) überein.");
                        else
                            quelle = _Quelle ?? "1";
                    }
                }
            }

            arbeitsamtsnummer = match.Groups["AANr"].Value;
            lfdnr = match.Groups["LfdNr"].Value;
            jahr = match.Groups["MnJahr"].Value;
            if (match.Groups["Quelle"].Success)
                quelle = match.Groups["Quelle"].Value;
            else
                quelle = _Quelle ?? "1";
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }
}
