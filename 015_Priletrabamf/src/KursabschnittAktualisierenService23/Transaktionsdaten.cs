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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Transaktionsdaten/2.0")]
public class Transaktionsdaten : INotifyPropertyChanged
{
    private string kennungField;

    private Meldung[] meldungField;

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

    [XmlElement("meldung", Order = 1)]
    public Meldung[] meldung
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
