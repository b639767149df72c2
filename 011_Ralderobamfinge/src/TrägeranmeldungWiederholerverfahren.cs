using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.bamf.inge;

[GeneratedCode("System.Xml", "4.8.9032.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/TraegeranmeldungWiederholerverfahren/2.3")]
public class TrägeranmeldungWiederholerverfahren
{

    private Data.KursträgerIdentifikation traegerField;

    private System.DateTime anmeldedatumField;

    private bool angabeKiBeField;

    private bool angabeKiBeFieldSpecified;

    private bool angabeEinschraenkungField;

    private bool angabeEinschraenkungFieldSpecified;

    private Data.TeilnahmeEinschränkung[] teilnahmeEinschraenkungField;

    [XmlElement(Order = 0)]
    public Data.KursträgerIdentifikation traeger
    {
        get => traegerField;
        set => traegerField = value;
    }

    [XmlElement(DataType = "date", Order = 1)]
    public System.DateTime anmeldedatum
    {
        get => anmeldedatumField;
        set => anmeldedatumField = value;
    }

    [XmlElement(Order = 2)]
    public bool angabeKiBe
    {
        get => angabeKiBeField;
        set => angabeKiBeField = value;
    }

    [XmlIgnore()]
    public bool angabeKiBeSpecified
    {
        get => angabeKiBeFieldSpecified;
        set => angabeKiBeFieldSpecified = value;
    }

    [XmlElement(Order = 3)]
    public bool angabeEinschraenkung
    {
        get => angabeEinschraenkungField;
        set => angabeEinschraenkungField = value;
    }

    [XmlIgnore()]
    public bool angabeEinschraenkungSpecified
    {
        get => angabeEinschraenkungFieldSpecified;
        set => angabeEinschraenkungFieldSpecified = value;
    }

    [XmlElement("teilnahmeEinschraenkung", Order = 4)]
    public Data.TeilnahmeEinschränkung[] teilnahmeEinschraenkung
    {
        get => teilnahmeEinschraenkungField;
        set => teilnahmeEinschraenkungField = value;
    }
}
