namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class AGHTeilnehmerAnforderungAbrechnungTyp : TnAbrechnungBasisTyp {
    
    private DatumTyp eintrittField;
    
    private DatumTyp austrittField;
    
    private VorkommaNachkommaTyp tnstundenwoechentlichField;
    
    private string kalendertageField;
    
    private VorkommaNachkommaTyp maeprostundeField;
    
    private VorkommaNachkommaTyp fahrkostenindividuellField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public DatumTyp eintritt {
        get {
            return this.eintrittField;
        }
        set {
            this.eintrittField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public DatumTyp austritt {
        get {
            return this.austrittField;
        }
        set {
            this.austrittField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public VorkommaNachkommaTyp tnstundenwoechentlich {
        get {
            return this.tnstundenwoechentlichField;
        }
        set {
            this.tnstundenwoechentlichField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
    public string kalendertage {
        get {
            return this.kalendertageField;
        }
        set {
            this.kalendertageField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public VorkommaNachkommaTyp maeprostunde {
        get {
            return this.maeprostundeField;
        }
        set {
            this.maeprostundeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public VorkommaNachkommaTyp fahrkostenindividuell {
        get {
            return this.fahrkostenindividuellField;
        }
        set {
            this.fahrkostenindividuellField = value;
        }
    }
}
