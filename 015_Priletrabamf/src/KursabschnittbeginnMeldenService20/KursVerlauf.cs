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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursVerlauf/2.0")]
public class KursVerlauf : INotifyPropertyChanged
{
    private KursortIdentifikation kursortField;

    private Abschnitt[] abschnittPlanungField;

    private Unterrichtszeit[] unterrichtszeitenField;

    private Kursunterbrechung[] unterbrechungenField;

    private bool unterbrechungInSchulferienField;

    private bool unterbrechungInSchulferienFieldSpecified;

    private TeilnehmerIdentifikation[] teilnehmerField;

    private int maximaleAnzahlTNField;

    [XmlElement(Order = 0)]
    public KursortIdentifikation kursort
    {
        get
        {
            return kursortField;
        }
        set
        {
            kursortField = value;
            RaisePropertyChanged("kursort");
        }
    }

    [XmlElement("abschnittPlanung", Order = 1)]
    public Abschnitt[] abschnittPlanung
    {
        get
        {
            return abschnittPlanungField;
        }
        set
        {
            abschnittPlanungField = value;
            RaisePropertyChanged("abschnittPlanung");
        }
    }

    [XmlElement("unterrichtszeiten", Order = 2)]
    public Unterrichtszeit[] unterrichtszeiten
    {
        get
        {
            return unterrichtszeitenField;
        }
        set
        {
            unterrichtszeitenField = value;
            RaisePropertyChanged("unterrichtszeiten");
        }
    }

    [XmlElement("unterbrechungen", Order = 3)]
    public Kursunterbrechung[] unterbrechungen
    {
        get
        {
            return unterbrechungenField;
        }
        set
        {
            unterbrechungenField = value;
            RaisePropertyChanged("unterbrechungen");
        }
    }

    [XmlElement(Order = 4)]
    public bool unterbrechungInSchulferien
    {
        get
        {
            return unterbrechungInSchulferienField;
        }
        set
        {
            unterbrechungInSchulferienField = value;
            RaisePropertyChanged("unterbrechungInSchulferien");
        }
    }

    [XmlIgnore]
    public bool unterbrechungInSchulferienSpecified
    {
        get
        {
            return unterbrechungInSchulferienFieldSpecified;
        }
        set
        {
            unterbrechungInSchulferienFieldSpecified = value;
            RaisePropertyChanged("unterbrechungInSchulferienSpecified");
        }
    }

    [XmlElement("teilnehmer", Order = 5)]
    public TeilnehmerIdentifikation[] teilnehmer
    {
        get
        {
            return teilnehmerField;
        }
        set
        {
            teilnehmerField = value;
            RaisePropertyChanged("teilnehmer");
        }
    }

    [XmlElement(Order = 6)]
    public int maximaleAnzahlTN
    {
        get
        {
            return maximaleAnzahlTNField;
        }
        set
        {
            maximaleAnzahlTNField = value;
            RaisePropertyChanged("maximaleAnzahlTN");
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
