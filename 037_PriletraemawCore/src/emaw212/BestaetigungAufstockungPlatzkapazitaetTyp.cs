namespace Priletra.emaw.Core.emaw212;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class BestaetigungAufstockungPlatzkapazitaetTyp : EreignismitBezugTyp {
    
    private DatumsbereichTyp fuerzeitraumvonbisField;
    
    private string gesamtanzahlneuField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public DatumsbereichTyp fuerzeitraumvonbis {
        get {
            return this.fuerzeitraumvonbisField;
        }
        set {
            this.fuerzeitraumvonbisField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
    public string gesamtanzahlneu {
        get {
            return this.gesamtanzahlneuField;
        }
        set {
            this.gesamtanzahlneuField = value;
        }
    }
}
