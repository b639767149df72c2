using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Diagnostics;
using System.ComponentModel;
using System;

namespace Raldero.bamf.inge.KursabschnittAktualisierenService23;

[GeneratedCode("System.Xml", "4.8.9032.0")]
[Serializable]
[DebuggerStepThrough]
[DesignerCategory("code")]
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursabschnittAktualisierenSchema/2.3")]
public class KursabschnittInputMessage : INotifyPropertyChanged
{
    private Transaktionssteuerung transaktionssteuerungField;

    private KursIdentifikation kursField;

    private Kursabschnittsbeginn kursabschnittField;

    [XmlElement(Order = 0)]
    public Transaktionssteuerung transaktionssteuerung
    {
        get
        {
            return transaktionssteuerungField;
        }
        set
        {
            transaktionssteuerungField = value;
            RaisePropertyChanged("transaktionssteuerung");
        }
    }

    [XmlElement(Order = 1)]
    public KursIdentifikation kurs
    {
        get
        {
            return kursField;
        }
        set
        {
            kursField = value;
            RaisePropertyChanged("kurs");
        }
    }

    [XmlElement(Order = 2)]
    public Kursabschnittsbeginn kursabschnitt
    {
        get
        {
            return kursabschnittField;
        }
        set
        {
            kursabschnittField = value;
            RaisePropertyChanged("kursabschnitt");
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
