using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Diagnostics;
using System.ComponentModel;
using System;

namespace Raldero.bamf.inge.KursabschnittbeginnMeldenService20;

[GeneratedCode("System.Xml", "4.7.3190.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Kursabschnittsbeginn/2.0")]
public class Kursabschnittsbeginn : INotifyPropertyChanged
{
    private KursVerlauf kursdurchfuehrungField;

    private KursortAenderung[] kursortAenderungenField;

    private Abschnitt aktuellerKursabschnittField;

    private LehrkraftIdentifikation[] kursleiterField;

    private LehrmittelIdentifikation[] lehrmittelField;

    private int gesamteAnzahlTNField;

    private string vorzeitigesKursendeField;

    [XmlElement(Order = 0)]
    public KursVerlauf kursdurchfuehrung
    {
        get
        {
            return kursdurchfuehrungField;
        }
        set
        {
            kursdurchfuehrungField = value;
            RaisePropertyChanged("kursdurchfuehrung");
        }
    }

    [XmlElement("kursortAenderungen", Order = 1)]
    public KursortAenderung[] kursortAenderungen
    {
        get
        {
            return kursortAenderungenField;
        }
        set
        {
            kursortAenderungenField = value;
            RaisePropertyChanged("kursortAenderungen");
        }
    }

    [XmlElement(Order = 2)]
    public Abschnitt aktuellerKursabschnitt
    {
        get
        {
            return aktuellerKursabschnittField;
        }
        set
        {
            aktuellerKursabschnittField = value;
            RaisePropertyChanged("aktuellerKursabschnitt");
        }
    }

    [XmlElement("kursleiter", Order = 3)]
    public LehrkraftIdentifikation[] kursleiter
    {
        get
        {
            return kursleiterField;
        }
        set
        {
            kursleiterField = value;
            RaisePropertyChanged("kursleiter");
        }
    }

    [XmlElement("lehrmittel", Order = 4)]
    public LehrmittelIdentifikation[] lehrmittel
    {
        get
        {
            return lehrmittelField;
        }
        set
        {
            lehrmittelField = value;
            RaisePropertyChanged("lehrmittel");
        }
    }

    [XmlElement(Order = 5)]
    public int gesamteAnzahlTN
    {
        get
        {
            return gesamteAnzahlTNField;
        }
        set
        {
            gesamteAnzahlTNField = value;
            RaisePropertyChanged("gesamteAnzahlTN");
        }
    }

    [XmlElement(Order = 6)]
    public string? vorzeitigesKursende
    {
        get
        {
            return vorzeitigesKursendeField;
        }
        set
        {
            vorzeitigesKursendeField = value;
            RaisePropertyChanged("vorzeitigesKursende");
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
        if (propertyChanged != null)
        {
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
