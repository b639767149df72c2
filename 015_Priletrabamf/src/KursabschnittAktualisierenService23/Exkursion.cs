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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Exkursion/2.3")]
public class Exkursion : INotifyPropertyChanged
{
    private DateTime datumField;

    private string zielField;

    [XmlElement(DataType = "date", Order = 0)]
    public DateTime datum
    {
        get
        {
            return datumField;
        }
        set
        {
            datumField = value;
            RaisePropertyChanged("datum");
        }
    }

    [XmlElement(Order = 1)]
    public string ziel
    {
        get
        {
            return zielField;
        }
        set
        {
            zielField = value;
            RaisePropertyChanged("ziel");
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
