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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursortAenderung/2.0")]
public class KursortAenderung : INotifyPropertyChanged
{
    private DateTime gueltigAbField;

    private KursortIdentifikation kursortField;

    [XmlElement(DataType = "date", Order = 0)]
    public DateTime gueltigAb
    {
        get
        {
            return gueltigAbField;
        }
        set
        {
            gueltigAbField = value;
            RaisePropertyChanged("gueltigAb");
        }
    }

    [XmlElement(Order = 1)]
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
