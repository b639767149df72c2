using BezeichnungTyp = Priletra.emaw.Core.emaw214.BezeichnungTyp;
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Xml;

namespace Priletra.emaw.Core.emaw212
    {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class MassnahmereferenzTyp : BAReferenzTyp
        {
        private string _Text;
        private string _Quelle;
        private string _Tv;

        private const string AANrTyp = "[0-9][0-9][0-9]";
        private const string QuelleTyp = @"\d";
        private const string LfdNrTyp = @"\d+";
        private const string MassnahmeJahrTyp = @"\d{2}";
        private const string TeilverfahrenTyp = @"\d{2}";
        private const string ObsoleteSimplePattern = @"^(?<AANr>" + AANrTyp + ")/" +
            "(?<LfdNr>" + LfdNrTyp + ")/" +
            "(?<MnJahr>" + MassnahmeJahrTyp + ")" +
            "$";

        private const string ObsoleteEnhancedPattern = @"^(?<AANr>" + AANrTyp + ")/" +
            "(?<LfdNr>" + LfdNrTyp + ")/" +
            "(?<Quelle>" + QuelleTyp + ")/" +
            "(?<MnJahr>" + MassnahmeJahrTyp + ")" +
            "$";

        private const string ActualPattern = @"^(?<AANr>" + AANrTyp + ")/" +
            "(?<LfdNr>" + LfdNrTyp + ")/" +
            "(?<MnJahr>" + MassnahmeJahrTyp + ")/" +
            "(?<Quelle>" + QuelleTyp + ")" +
            "$";

        private const string ActualFullPattern = @"^(?<AANr>" + AANrTyp + ")/" +
            "(?<LfdNr>" + LfdNrTyp + ")/" +
            "(?<MnJahr>" + MassnahmeJahrTyp + ")/" +
            "(?<Quelle>" + QuelleTyp + ")/" +
            "(?<Tv>" + TeilverfahrenTyp + ")" +
            "$";

        private static Regex ObsoleteSimpleRegEx = null;
        private static Regex ObsoleteEnhancedRegEx = null;
        private static Regex ActualRegEx = null;
        private static Regex ActualFullRegEx = null;

        public MassnahmereferenzTyp()
            {
            }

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
            // Validiert die Mnr und füllt aamt/lfdnr/Quelle mit Werten
            if (_Text is null)
                {
                throw new System.ArgumentException("Die Maßnahmenummer ist leer (NULL) und kann deshalb nicht validiert werden.");
                }
            if (ActualFullRegEx is null)
                {
                ActualFullRegEx = new Regex(ActualFullPattern, RegexOptions.Compiled);
                }
            Match m = ActualFullRegEx.Match(_Text);
            if (m.Success)
                {
                _Tv = m.Groups["Tv"].Value;
                }
            else
                {
                if (ActualRegEx is null)
                    {
                    ActualRegEx = new Regex(ActualPattern, RegexOptions.Compiled);
                    }
                m = ActualRegEx.Match(_Text);
                if (!m.Success)
                    {
                    if (ObsoleteEnhancedRegEx is null)
                        {
                        ObsoleteEnhancedRegEx = new Regex(ObsoleteEnhancedPattern, RegexOptions.Compiled);
                        }
                    m = ObsoleteEnhancedRegEx.Match(_Text);
                    if (!m.Success)
                        {
                        if (ObsoleteSimpleRegEx is null)
                            {
                            ObsoleteSimpleRegEx = new Regex(ObsoleteSimplePattern, RegexOptions.Compiled);
                            }
                        m = ObsoleteSimpleRegEx.Match(_Text);
                        if (!m.Success)
                            {
                            throw new System.ArgumentException("Die Maßnahmereferenznummer stimmt nicht mit dem vorgegebenen Format (AA-Nr./lfd. Nr./Jahr/Quelle/Teilverfahren) überein.");
                            }
                        quelle = _Quelle is not null ? _Quelle : "1";
                        }
                    }
                }

            arbeitsamtsnummer = m.Groups["AANr"].Value;
            lfdnr = m.Groups["LfdNr"].Value;
            jahr = m.Groups["MnJahr"].Value;
            if (m.Groups["Quelle"].Success)
                {
                quelle = m.Groups["Quelle"].Value;
                }
            else
                {
                quelle = _Quelle is not null ? _Quelle : "1";
                }
            }

        private string jahrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string jahr
            {
            get
                {
                return this.jahrField;
                }
            set
                {
                this.jahrField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class OrtTyp
        {
        public override string ToString()
            {

            string s = "";

            if (this.plz is not null)
                {
                s += this.plz + " ";
                }
            if (this.postort is not null)
                {
                s += this.postort;
                }
            return s.Trim();

            }

        private string plzField;

        private string postortField;

        public OrtTyp()
            {
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string plz
            {
            get
                {
                return this.plzField;
                }
            set
                {
                this.plzField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string postort
            {
            get
                {
                return this.postortField;
                }
            set
                {
                this.postortField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    [System.Xml.Serialization.XmlRootAttribute("emaw", Namespace = "http://ba.emaw.types", IsNullable = false)]
    public class EmawTyp
        {
        private string versionField;

        private DatenaustauschTyp datenField;

        private EreignisTyp ereignisField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string version
            {
            get
                {
                return this.versionField;
                }
            set
                {
                this.versionField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatenaustauschTyp daten
            {
            get
                {
                return this.datenField;
                }
            set
                {
                this.datenField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public EreignisTyp ereignis
            {
            get
                {
                return this.ereignisField;
                }
            set
                {
                this.ereignisField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class DatenaustauschTyp
        {
        private TraegerTyp traegerField;

        private MassnahmeTyp massnahmeField;

        private KundeTyp kundeField;

        private string verfahrenszweigField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public TraegerTyp traeger
            {
            get
                {
                return this.traegerField;
                }
            set
                {
                this.traegerField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public MassnahmeTyp massnahme
            {
            get
                {
                return this.massnahmeField;
                }
            set
                {
                this.massnahmeField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public KundeTyp kunde
            {
            get
                {
                return this.kundeField;
                }
            set
                {
                this.kundeField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string verfahrenszweig
            {
            get
                {
                return this.verfahrenszweigField;
                }
            set
                {
                this.verfahrenszweigField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TraegerTyp
        {
        private TraegerreferenzTyp traegernummerField;

        private string tcosachidField;

        private BezeichnungTyp bezeichnungField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public TraegerreferenzTyp traegernummer
            {
            get
                {
                return this.traegernummerField;
                }
            set
                {
                this.traegernummerField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string tcosachid
            {
            get
                {
                return this.tcosachidField;
                }
            set
                {
                this.tcosachidField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public BezeichnungTyp bezeichnung
            {
            get
                {
                return this.bezeichnungField;
                }
            set
                {
                this.bezeichnungField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TraegerreferenzTyp : BAReferenzTyp
        {
        public TraegerreferenzTyp()
            {
            }

        public TraegerreferenzTyp(string TraegerNr)
            {
            string[] _AANrArray;
            _AANrArray = TraegerNr.Trim().Split('/');
            if (_AANrArray.Length == 3 | _AANrArray.Length == 4)
                {
                this.arbeitsamtsnummer = _AANrArray[0];
                this.lfdnr = _AANrArray[1];
                this.quelle = _AANrArray[2];
                }
            else
                {
                throw new Exception("Die Trägernummer (" + TraegerNr + ") hat das falsche Format. Sie muss im Format AANr/lfd.Nr./Quelle sein.");
                }
            }

        public override string ToString()
            {
            return base.ToString();
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AuszahlungSummenTyp
        {
        private string summetntField;

        private VorkommaNachkommaTyp summetnstundenField;

        private VorkommaNachkommaTyp summemkpField;

        private VorkommaNachkommaTyp summemaeField;

        private VorkommaNachkommaTyp summefkField;

        private VorkommaNachkommaTyp summegesamtField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string summetnt
            {
            get
                {
                return this.summetntField;
                }
            set
                {
                this.summetntField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public VorkommaNachkommaTyp summetnstunden
            {
            get
                {
                return this.summetnstundenField;
                }
            set
                {
                this.summetnstundenField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public VorkommaNachkommaTyp summemkp
            {
            get
                {
                return this.summemkpField;
                }
            set
                {
                this.summemkpField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public VorkommaNachkommaTyp summemae
            {
            get
                {
                return this.summemaeField;
                }
            set
                {
                this.summemaeField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public VorkommaNachkommaTyp summefk
            {
            get
                {
                return this.summefkField;
                }
            set
                {
                this.summefkField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public VorkommaNachkommaTyp summegesamt
            {
            get
                {
                return this.summegesamtField;
                }
            set
                {
                this.summegesamtField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class VorkommaNachkommaTyp
        {
        private string vorkommaField;

        private string nachkommaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string vorkomma
            {
            get
                {
                return this.vorkommaField;
                }
            set
                {
                this.vorkommaField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string nachkomma
            {
            get
                {
                return this.nachkommaField;
                }
            set
                {
                this.nachkommaField = value;
                }
            }

        public VorkommaNachkommaTyp()
            {
            }

        public VorkommaNachkommaTyp(VorkommaNachkommaTyp Value)
            {
            this.vorkomma = Value.vorkomma;
            this.nachkomma = Value.nachkomma;
            }

        public VorkommaNachkommaTyp(decimal Value)
            {
            Value = Math.Round(Value, 2);
            vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
            nachkomma = Math.Max(0, Math.Floor((Value * 100) % 100)).ToString("00");
            }

        public VorkommaNachkommaTyp(double Value)
            {
            Value = Math.Round(Value, 2);
            vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
            nachkomma = Math.Max(0, Math.Round(((Value * 100) % 100))).ToString("00");
            }

        public override string ToString()
            {
            return vorkomma + "," + (nachkomma.Length == 0 ? "00" : nachkomma.Length == 1 ? "0" + nachkomma : nachkomma);
            }

        public decimal ToDecimal()
            {
            return decimal.Parse(ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TeilnehmerAuszahlungTyp
        {
        private string nameField;

        private string vornameField;

        private string kundennummerField;

        private string cosachidField;

        private string tntField;

        private VorkommaNachkommaTyp tnstundenField;

        private VorkommaNachkommaTyp mkpField;

        private VorkommaNachkommaTyp maeField;

        private VorkommaNachkommaTyp fkField;

        private VorkommaNachkommaTyp gesamtField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string name
            {
            get
                {
                return this.nameField;
                }
            set
                {
                this.nameField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string vorname
            {
            get
                {
                return this.vornameField;
                }
            set
                {
                this.vornameField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string kundennummer
            {
            get
                {
                return this.kundennummerField;
                }
            set
                {
                this.kundennummerField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string cosachid
            {
            get
                {
                return this.cosachidField;
                }
            set
                {
                this.cosachidField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 4)]
        public string tnt
            {
            get
                {
                return this.tntField;
                }
            set
                {
                this.tntField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public VorkommaNachkommaTyp tnstunden
            {
            get
                {
                return this.tnstundenField;
                }
            set
                {
                this.tnstundenField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public VorkommaNachkommaTyp mkp
            {
            get
                {
                return this.mkpField;
                }
            set
                {
                this.mkpField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public VorkommaNachkommaTyp mae
            {
            get
                {
                return this.maeField;
                }
            set
                {
                this.maeField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public VorkommaNachkommaTyp fk
            {
            get
                {
                return this.fkField;
                }
            set
                {
                this.fkField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public VorkommaNachkommaTyp gesamt
            {
            get
                {
                return this.gesamtField;
                }
            set
                {
                this.gesamtField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class KuendigungTyp
        {
        private DatumTyp kuendigungamField;

        private DatumTyp kuendigungzumField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumTyp kuendigungam
            {
            get
                {
                return this.kuendigungamField;
                }
            set
                {
                this.kuendigungamField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp kuendigungzum
            {
            get
                {
                return this.kuendigungzumField;
                }
            set
                {
                this.kuendigungzumField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class WochentagFehlzeitenTyp
        {
        private WochentagTyp tagkurzField;

        private string tagField;

        private WochentagFehlzeitenTypTyp typField;

        private KalendertagAnwesenheitZusatzTyp zusatzField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public WochentagTyp tagkurz
            {
            get
                {
                return this.tagkurzField;
                }
            set
                {
                this.tagkurzField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 1)]
        public string tag
            {
            get
                {
                return this.tagField;
                }
            set
                {
                this.tagField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public WochentagFehlzeitenTypTyp typ
            {
            get
                {
                return this.typField;
                }
            set
                {
                this.typField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public KalendertagAnwesenheitZusatzTyp zusatz
            {
            get
                {
                return this.zusatzField;
                }
            set
                {
                this.zusatzField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class KalendertagAnwesenheitZusatzTyp
        {
        private DatumTyp erstbescheinigungbisField;

        private DatumTyp folgebescheinigungbisField;

        private DatumTyp kindkrankbisField;

        private string namekindField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public DatumTyp erstbescheinigungbis
            {
            get
                {
                return this.erstbescheinigungbisField;
                }
            set
                {
                this.erstbescheinigungbisField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public DatumTyp folgebescheinigungbis
            {
            get
                {
                return this.folgebescheinigungbisField;
                }
            set
                {
                this.folgebescheinigungbisField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public DatumTyp kindkrankbis
            {
            get
                {
                return this.kindkrankbisField;
                }
            set
                {
                this.kindkrankbisField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string namekind
            {
            get
                {
                return this.namekindField;
                }
            set
                {
                this.namekindField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class FehlzeitKalenderwochenTyp
        {
        private string jahrField;

        private string kalenderwocheField;

        private WochentagFehlzeitenTyp[] kalendertagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string jahr
            {
            get
                {
                return this.jahrField;
                }
            set
                {
                this.jahrField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 1)]
        public string kalenderwoche
            {
            get
                {
                return this.kalenderwocheField;
                }
            set
                {
                this.kalenderwocheField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kalendertag", Order = 2)]
        public WochentagFehlzeitenTyp[] kalendertag
            {
            get
                {
                return this.kalendertagField;
                }
            set
                {
                this.kalendertagField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AnwesenheitMonat30Typ
        {
        private AnwesenheitTagTyp[] tagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tag", Order = 0)]
        public AnwesenheitTagTyp[] tag
            {
            get
                {
                return this.tagField;
                }
            set
                {
                this.tagField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AnwesenheitTagTyp
        {
        private AnwesenheitAuspraegungTyp auspraegungField;

        private AbwesenheitGrundDetailTyp detailField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public AnwesenheitAuspraegungTyp auspraegung
            {
            get
                {
                return this.auspraegungField;
                }
            set
                {
                this.auspraegungField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public AbwesenheitGrundDetailTyp detail
            {
            get
                {
                return this.detailField;
                }
            set
                {
                this.detailField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AbwesenheitGrundDetailTyp
        {
        private System.DateTime erstbescheinigungbisField;

        private bool erstbescheinigungbisFieldSpecified;

        private System.DateTime folgebescheinigungbisField;

        private bool folgebescheinigungbisFieldSpecified;

        private System.DateTime kindkrankbisField;

        private bool kindkrankbisFieldSpecified;

        private string namekindField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 0)]
        public System.DateTime erstbescheinigungbis
            {
            get
                {
                return this.erstbescheinigungbisField;
                }
            set
                {
                this.erstbescheinigungbisField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool erstbescheinigungbisSpecified
            {
            get
                {
                return this.erstbescheinigungbisFieldSpecified;
                }
            set
                {
                this.erstbescheinigungbisFieldSpecified = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 1)]
        public System.DateTime folgebescheinigungbis
            {
            get
                {
                return this.folgebescheinigungbisField;
                }
            set
                {
                this.folgebescheinigungbisField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool folgebescheinigungbisSpecified
            {
            get
                {
                return this.folgebescheinigungbisFieldSpecified;
                }
            set
                {
                this.folgebescheinigungbisFieldSpecified = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 2)]
        public System.DateTime kindkrankbis
            {
            get
                {
                return this.kindkrankbisField;
                }
            set
                {
                this.kindkrankbisField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kindkrankbisSpecified
            {
            get
                {
                return this.kindkrankbisFieldSpecified;
                }
            set
                {
                this.kindkrankbisFieldSpecified = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string namekind
            {
            get
                {
                return this.namekindField;
                }
            set
                {
                this.namekindField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AnwesenheitMonat28Oder29Typ
        {
        private AnwesenheitTagTyp[] tagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tag", Order = 0)]
        public AnwesenheitTagTyp[] tag
            {
            get
                {
                return this.tagField;
                }
            set
                {
                this.tagField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AnwesenheitMonat31Typ
        {
        private AnwesenheitTagTyp[] tagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tag", Order = 0)]
        public AnwesenheitTagTyp[] tag
            {
            get
                {
                return this.tagField;
                }
            set
                {
                this.tagField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KalendertagPlanungTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class KalenderTagBasisTyp
        {
        private string tagField;

        private string typField;

        private KalendertagAnwesenheitZusatzTyp zusatzField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string tag
            {
            get
                {
                return this.tagField;
                }
            set
                {
                this.tagField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string typ
            {
            get
                {
                return this.typField;
                }
            set
                {
                this.typField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public KalendertagAnwesenheitZusatzTyp zusatz
            {
            get
                {
                return this.zusatzField;
                }
            set
                {
                this.zusatzField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class KalendertagPlanungTyp : KalenderTagBasisTyp
        {
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlanungsKalenderMonatTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class KalenderMonatBasisTyp
        {
        private string jahrField;

        private string monatField;

        private KalenderTagBasisTyp[] kalendertagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 0)]
        public string jahr
            {
            get
                {
                return this.jahrField;
                }
            set
                {
                this.jahrField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 1)]
        public string monat
            {
            get
                {
                return this.monatField;
                }
            set
                {
                this.monatField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kalendertag", Order = 2)]
        public KalenderTagBasisTyp[] kalendertag
            {
            get
                {
                return this.kalendertagField;
                }
            set
                {
                this.kalendertagField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class PlanungsKalenderMonatTyp : KalenderMonatBasisTyp
        {
        }
    }
