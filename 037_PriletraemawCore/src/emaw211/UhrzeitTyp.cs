namespace Priletra.emaw.Core.emaw211;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class UhrzeitTyp {
    
    private string stundeField;
    
    private string minuteField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string stunde {
        get {
            return this.stundeField;
        }
        set {
            this.stundeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string minute {
        get {
            return this.minuteField;
        }
        set {
            this.minuteField = value;
        }
    }
    
    public UhrzeitTyp () {
    }
    
    public UhrzeitTyp (UhrzeitTyp Zeit) {
        this.stunde = Zeit.stunde;
        this.minute = Zeit.minute;
    }
    
    public UhrzeitTyp (System.DateTime Zeit) {
        this.stunde = Zeit.ToString("HH");
        this.minute = Zeit.ToString("mm");
    }
    
    public override string ToString () {
        return this.stunde + ":" + int.Parse(this.minute).ToString("00") + " Uhr";
    }
    
    public System.DateTime ToDate () {
        return new System.DateTime(2000, 1, 1, int.Parse(this.stunde), int.Parse(this.minute), 0);
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public partial class ZeitbereichTyp {
    
    private UhrzeitTyp zeitvonField;
    
    private UhrzeitTyp zeitbisField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public UhrzeitTyp zeitvon {
        get {
            return this.zeitvonField;
        }
        set {
            this.zeitvonField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public UhrzeitTyp zeitbis {
        get {
            return this.zeitbisField;
        }
        set {
            this.zeitbisField = value;
        }
    }
    
    public ZeitbereichTyp () {
    }
    
    public ZeitbereichTyp (ZeitbereichTyp Bereich) {
        this.zeitvon = new UhrzeitTyp(Bereich.zeitvon);
        this.zeitbis = new UhrzeitTyp(Bereich.zeitbis);
    }
    
    public ZeitbereichTyp (System.DateTime From, System.DateTime To) {
        this.zeitvon = new UhrzeitTyp(From);
        this.zeitbis = new UhrzeitTyp(To);
    }
    
    public override string ToString () {
        return this.zeitvon.ToDate().ToShortTimeString() + "-" + this.zeitbis.ToDate().ToShortTimeString() + " Uhr";
    }
}
