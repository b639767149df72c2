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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Kursunterbrechung/2.0")]
public class Kursunterbrechung : INotifyPropertyChanged
{
    private DateTime vonField;

    private DateTime bisField;

    private string? grundField;

    [XmlElement(DataType = "date", Order = 0)]
    public DateTime von
    {
        get
        {
            return vonField;
        }
        set
        {
            vonField = value;
            RaisePropertyChanged("von");
        }
    }

    [XmlElement(DataType = "date", Order = 1)]
    public DateTime bis
    {
        get
        {
            return bisField;
        }
        set
        {
            bisField = value;
            RaisePropertyChanged("bis");
        }
    }

    [XmlElement(Order = 2)]
    public string grund
    {
        get
        {
            return grundField;
        }
        set
        {
            grundField = value;
            RaisePropertyChanged("grund");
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
