namespace Priletra.emaw.Core.emaw216;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AGHAnmeldungTyp : EreignisMitReaktionTyp {
    
    private AnmeldedatenAGHTyp anmeldedatenField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AGHAnmeldung;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public AnmeldedatenAGHTyp anmeldedaten {
        get {
            return this.anmeldedatenField;
        }
        set {
            this.anmeldedatenField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AGHNichtantrittVonTraegerTyp : EreignisMitReaktionTyp {
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AGHNichtantrittVonTraeger;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AGHZusageTraegerTyp : EreignisMitReaktionTyp {
    
    private DatumsbereichTyp foerderdauerField;
    
    private DatumsbereichTyp foerderdauerneuField;
    
    private VorkommaNachkommaTyp individuellewochenstundenField;
    
    private VorkommaNachkommaTyp individuellewochenstundenneuField;
    
    private KundeZeitverteilungTyp zeitverteilungField;
    
    private KundeZeitverteilungTyp zeitverteilungneuField;
    
    private bool zeitverteilungneuFieldSpecified;
    
    private ArbeitszeitFormTyp arbeitszeitformField;
    
    private bool arbeitszeitformFieldSpecified;
    
    private ArbeitszeitFormTyp arbeitszeitformneuField;
    
    private bool arbeitszeitformneuFieldSpecified;
    
    private ZeitbereichTyp regelmaessigearbeitszeitField;
    
    private ZeitbereichTyp regelmaessigearbeitszeitneuField;
    
    private WochentagTyp[] regelmaessigearbeitstageField;
    
    private WochentagTyp[] regelmaessigearbeitstageneuField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AGHZusageTraeger;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public DatumsbereichTyp foerderdauer {
        get {
            return this.foerderdauerField;
        }
        set {
            this.foerderdauerField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("foerderdauer-neu", Order = 1)]
    public DatumsbereichTyp foerderdauerneu {
        get {
            return this.foerderdauerneuField;
        }
        set {
            this.foerderdauerneuField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public VorkommaNachkommaTyp individuellewochenstunden {
        get {
            return this.individuellewochenstundenField;
        }
        set {
            this.individuellewochenstundenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("individuellewochenstunden-neu", Order = 3)]
    public VorkommaNachkommaTyp individuellewochenstundenneu {
        get {
            return this.individuellewochenstundenneuField;
        }
        set {
            this.individuellewochenstundenneuField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public KundeZeitverteilungTyp zeitverteilung {
        get {
            return this.zeitverteilungField;
        }
        set {
            this.zeitverteilungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("zeitverteilung-neu", Order = 5)]
    public KundeZeitverteilungTyp zeitverteilungneu {
        get {
            return this.zeitverteilungneuField;
        }
        set {
            this.zeitverteilungneuField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool zeitverteilungneuSpecified {
        get {
            return this.zeitverteilungneuFieldSpecified;
        }
        set {
            this.zeitverteilungneuFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public ArbeitszeitFormTyp arbeitszeitform {
        get {
            return this.arbeitszeitformField;
        }
        set {
            this.arbeitszeitformField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool arbeitszeitformSpecified {
        get {
            return this.arbeitszeitformFieldSpecified;
        }
        set {
            this.arbeitszeitformFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("arbeitszeitform-neu", Order = 7)]
    public ArbeitszeitFormTyp arbeitszeitformneu {
        get {
            return this.arbeitszeitformneuField;
        }
        set {
            this.arbeitszeitformneuField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool arbeitszeitformneuSpecified {
        get {
            return this.arbeitszeitformneuFieldSpecified;
        }
        set {
            this.arbeitszeitformneuFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
    public ZeitbereichTyp regelmaessigearbeitszeit {
        get {
            return this.regelmaessigearbeitszeitField;
        }
        set {
            this.regelmaessigearbeitszeitField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("regelmaessigearbeitszeit-neu", Order = 9)]
    public ZeitbereichTyp regelmaessigearbeitszeitneu {
        get {
            return this.regelmaessigearbeitszeitneuField;
        }
        set {
            this.regelmaessigearbeitszeitneuField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Order = 10)]
    [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable = false)]
    public WochentagTyp[] regelmaessigearbeitstage {
        get {
            return this.regelmaessigearbeitstageField;
        }
        set {
            this.regelmaessigearbeitstageField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute("regelmaessigearbeitstage-neu", Order = 11)]
    [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable = false)]
    public WochentagTyp[] regelmaessigearbeitstageneu {
        get {
            return this.regelmaessigearbeitstageneuField;
        }
        set {
            this.regelmaessigearbeitstageneuField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AnmeldungKontaktTyp : EreignisMitReaktionTyp {
    
    private KundeKontaktdatenTyp kundendatenField;
    
    private KontaktTyp ansprechpartnerbaField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AnmeldungKontakt;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public KundeKontaktdatenTyp kundendaten {
        get {
            return this.kundendatenField;
        }
        set {
            this.kundendatenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public KontaktTyp ansprechpartnerba {
        get {
            return this.ansprechpartnerbaField;
        }
        set {
            this.ansprechpartnerbaField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AsAAblehnungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
    
    private string begruendungField;
    
    private EreignisTyp ereignisField;
    
    private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;
    
    private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
    
    private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;
    
    private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;
    
    private bool stabilisierungberufaufstockungreduzierungFieldSpecified;
    
    private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;
    
    private AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierungField;
    
    private bool unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
    
    private VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahlField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AsAAblehnungAenderungStundenanzahl;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string begruendung {
        get {
            return this.begruendungField;
        }
        set {
            this.begruendungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public EreignisTyp ereignis {
        get {
            return this.ereignisField;
        }
        set {
            this.ereignisField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
        get {
            return this.stuetzfoerderunterrichtaufstockungreduzierungField;
        }
        set {
            this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
        get {
            return this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
        }
        set {
            this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
        get {
            return this.stuetzfoerderunterrichtstundenanzahlField;
        }
        set {
            this.stuetzfoerderunterrichtstundenanzahlField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
        get {
            return this.stabilisierungberufaufstockungreduzierungField;
        }
        set {
            this.stabilisierungberufaufstockungreduzierungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool stabilisierungberufaufstockungreduzierungSpecified {
        get {
            return this.stabilisierungberufaufstockungreduzierungFieldSpecified;
        }
        set {
            this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
        get {
            return this.stabilisierungberufstundenanzahlField;
        }
        set {
            this.stabilisierungberufstundenanzahlField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierung {
        get {
            return this.unterstuetzungsbudgetaufstockungreduzierungField;
        }
        set {
            this.unterstuetzungsbudgetaufstockungreduzierungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool unterstuetzungsbudgetaufstockungreduzierungSpecified {
        get {
            return this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
        }
        set {
            this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
    public VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahl {
        get {
            return this.unterstuetzungsbudgetstundenanzahlField;
        }
        set {
            this.unterstuetzungsbudgetstundenanzahlField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AsAAblehnungMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
    
    private string begruendungField;
    
    private EreignisTyp ereignisField;
    
    private string cosachidField;
    
    private BegleitungsstundenMonatTyp begleitungsmonatvonField;
    
    private BegleitungsstundenMonatTyp begleitungsmonatbisField;
    
    private string begleitungsstundenmonatField;
    
    private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AsAAblehnungMeldungBegleitungsstunden;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string begruendung {
        get {
            return this.begruendungField;
        }
        set {
            this.begruendungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public EreignisTyp ereignis {
        get {
            return this.ereignisField;
        }
        set {
            this.ereignisField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public string cosachid {
        get {
            return this.cosachidField;
        }
        set {
            this.cosachidField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public BegleitungsstundenMonatTyp begleitungsmonatvon {
        get {
            return this.begleitungsmonatvonField;
        }
        set {
            this.begleitungsmonatvonField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public BegleitungsstundenMonatTyp begleitungsmonatbis {
        get {
            return this.begleitungsmonatbisField;
        }
        set {
            this.begleitungsmonatbisField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 5)]
    public string begleitungsstundenmonat {
        get {
            return this.begleitungsstundenmonatField;
        }
        set {
            this.begleitungsstundenmonatField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
        get {
            return this.unterstuetzungsbudgetgesamtField;
        }
        set {
            this.unterstuetzungsbudgetgesamtField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AsAAenderungStundenFoerderdauerTyp : EreignisMitReaktionTyp {
    
    private BegleitungsstundenMonatTyp begleitungsmonatvonField;
    
    private BegleitungsstundenMonatTyp begleitungsmonatbisField;
    
    private UnterstuetzungsElementTyp elementField;
    
    private bool elementFieldSpecified;
    
    private string stundenzahlmonatField;
    
    private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AsAAenderungStundenFoerderdauer;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public BegleitungsstundenMonatTyp begleitungsmonatvon {
        get {
            return this.begleitungsmonatvonField;
        }
        set {
            this.begleitungsmonatvonField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public BegleitungsstundenMonatTyp begleitungsmonatbis {
        get {
            return this.begleitungsmonatbisField;
        }
        set {
            this.begleitungsmonatbisField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public UnterstuetzungsElementTyp element {
        get {
            return this.elementField;
        }
        set {
            this.elementField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool elementSpecified {
        get {
            return this.elementFieldSpecified;
        }
        set {
            this.elementFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 3)]
    public string stundenzahlmonat {
        get {
            return this.stundenzahlmonatField;
        }
        set {
            this.stundenzahlmonatField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
        get {
            return this.unterstuetzungsbudgetgesamtField;
        }
        set {
            this.unterstuetzungsbudgetgesamtField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AsAMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
    
    private string cosachidField;
    
    private string mnjahrField;
    
    private BegleitungsstundenMonatTyp begleitungsmonatvonField;
    
    private BegleitungsstundenMonatTyp begleitungsmonatbisField;
    
    private UnterstuetzungsElementTyp begleitungselementField;
    
    private bool begleitungselementFieldSpecified;
    
    private string begleitungsstundenmonatField;
    
    private VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamtField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AsAMeldungBegleitungsstunden;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string cosachid {
        get {
            return this.cosachidField;
        }
        set {
            this.cosachidField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public string mnjahr {
        get {
            return this.mnjahrField;
        }
        set {
            this.mnjahrField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public BegleitungsstundenMonatTyp begleitungsmonatvon {
        get {
            return this.begleitungsmonatvonField;
        }
        set {
            this.begleitungsmonatvonField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public BegleitungsstundenMonatTyp begleitungsmonatbis {
        get {
            return this.begleitungsmonatbisField;
        }
        set {
            this.begleitungsmonatbisField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public UnterstuetzungsElementTyp begleitungselement {
        get {
            return this.begleitungselementField;
        }
        set {
            this.begleitungselementField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool begleitungselementSpecified {
        get {
            return this.begleitungselementFieldSpecified;
        }
        set {
            this.begleitungselementFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 5)]
    public string begleitungsstundenmonat {
        get {
            return this.begleitungsstundenmonatField;
        }
        set {
            this.begleitungsstundenmonatField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public VorkommaNachkomma025SchritteTyp unterstuetzungsbudgetgesamt {
        get {
            return this.unterstuetzungsbudgetgesamtField;
        }
        set {
            this.unterstuetzungsbudgetgesamtField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class AsAMitteilungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
    
    private string stuetzfoerderunterrichtmnjahrField;
    
    private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;
    
    private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
    
    private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;
    
    private string stabilisierungberufmnjahrField;
    
    private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;
    
    private bool stabilisierungberufaufstockungreduzierungFieldSpecified;
    
    private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;
    
    private string unterstuetzungsbudgetmnjahrField;
    
    private AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierungField;
    
    private bool unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
    
    private VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahlField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.AsAMitteilungAenderungStundenanzahl;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string stuetzfoerderunterrichtmnjahr {
        get {
            return this.stuetzfoerderunterrichtmnjahrField;
        }
        set {
            this.stuetzfoerderunterrichtmnjahrField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
        get {
            return this.stuetzfoerderunterrichtaufstockungreduzierungField;
        }
        set {
            this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
        get {
            return this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
        }
        set {
            this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
        get {
            return this.stuetzfoerderunterrichtstundenanzahlField;
        }
        set {
            this.stuetzfoerderunterrichtstundenanzahlField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public string stabilisierungberufmnjahr {
        get {
            return this.stabilisierungberufmnjahrField;
        }
        set {
            this.stabilisierungberufmnjahrField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
        get {
            return this.stabilisierungberufaufstockungreduzierungField;
        }
        set {
            this.stabilisierungberufaufstockungreduzierungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool stabilisierungberufaufstockungreduzierungSpecified {
        get {
            return this.stabilisierungberufaufstockungreduzierungFieldSpecified;
        }
        set {
            this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
        get {
            return this.stabilisierungberufstundenanzahlField;
        }
        set {
            this.stabilisierungberufstundenanzahlField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public string unterstuetzungsbudgetmnjahr {
        get {
            return this.unterstuetzungsbudgetmnjahrField;
        }
        set {
            this.unterstuetzungsbudgetmnjahrField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
    public AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierung {
        get {
            return this.unterstuetzungsbudgetaufstockungreduzierungField;
        }
        set {
            this.unterstuetzungsbudgetaufstockungreduzierungField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool unterstuetzungsbudgetaufstockungreduzierungSpecified {
        get {
            return this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
        }
        set {
            this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
    public VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahl {
        get {
            return this.unterstuetzungsbudgetstundenanzahlField;
        }
        set {
            this.unterstuetzungsbudgetstundenanzahlField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class BeurteilungTyp : EreignisMitReaktionTyp {
    
    private AnlassTyp anlassField;
    
    private DatumsbereichTyp zeitraumField;
    
    private string entscheidungsvorschlagField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.Beurteilung;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public AnlassTyp anlass {
        get {
            return this.anlassField;
        }
        set {
            this.anlassField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public DatumsbereichTyp zeitraum {
        get {
            return this.zeitraumField;
        }
        set {
            this.zeitraumField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public string entscheidungsvorschlag {
        get {
            return this.entscheidungsvorschlagField;
        }
        set {
            this.entscheidungsvorschlagField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class FragebogenESFTyp : EreignisMitReaktionTyp {

    private BooleanStringTyp arbeitssuchendField;

    private BooleanStringTyp bildungField;

    private BooleanStringTyp qualifizierungField;

    private BooleanStringTyp arbeitField;

    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.FragebogenESF;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public BooleanStringTyp arbeitssuchend {
        get {
            return this.arbeitssuchendField;
        }
        set {
            this.arbeitssuchendField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public BooleanStringTyp bildung {
        get {
            return this.bildungField;
        }
        set {
            this.bildungField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public BooleanStringTyp qualifizierung {
        get {
            return this.qualifizierungField;
        }
        set {
            this.qualifizierungField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public BooleanStringTyp arbeit {
        get {
            return this.arbeitField;
        }
        set {
            this.arbeitField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class PhaseIVerlaengerungTyp : EreignisMitReaktionTyp {
    
    private PhaseIGrundTyp grundField;
    
    private System.DateTime bisField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.PhaseIVerlaengerung;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public PhaseIGrundTyp grund {
        get {
            return this.grundField;
        }
        set {
            this.grundField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 1)]
    public System.DateTime bis {
        get {
            return this.bisField;
        }
        set {
            this.bisField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
public partial class VerlaengerungTyp : EreignisMitReaktionTyp {
    
    private GrundTyp grundField;
    
    private DatumTyp bisField;
    
    /// <remarks/>
    public override EreignisArtTyp Art {
        get {
            return EreignisArtTyp.Verlaengerung;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public GrundTyp grund {
        get {
            return this.grundField;
        }
        set {
            this.grundField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public DatumTyp bis {
        get {
            return this.bisField;
        }
        set {
            this.bisField = value;
        }
    }
}
