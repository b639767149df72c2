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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursIdentifikation/2.0")]
public class KursIdentifikation : INotifyPropertyChanged
{
    private string kennungField;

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
