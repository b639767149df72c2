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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Meldung/2.0")]
public class Meldung : INotifyPropertyChanged
{
    private string kennungField;

    private string meldungField;

    private string beschreibungField;

    private long sequenzField;

    [XmlElement(Order = 0)]
    public string kennung
    {
        get
        {
            return kennungField;
        }
        set
        {
            kennungField = value;
            RaisePropertyChanged("kennung");
        }
    }

    [XmlElement(Order = 1)]
    public string? meldung
    {
        get
        {
            return meldungField;
        }
        set
        {
            meldungField = value;
            RaisePropertyChanged("meldung");
        }
    }

    [XmlElement(Order = 2)]
    public string? beschreibung
    {
        get
        {
            return beschreibungField;
        }
        set
        {
            beschreibungField = value;
            RaisePropertyChanged("beschreibung");
        }
    }

    [XmlElement(Order = 3)]
    public long sequenz
    {
        get
        {
            return sequenzField;
        }
        set
        {
            sequenzField = value;
            RaisePropertyChanged("sequenz");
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
