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
public class KursabschnittOutputMessage : INotifyPropertyChanged
{
    private Transaktionsdaten transaktionsdatenField;

    [XmlElement(Order = 0)]
    public Transaktionsdaten transaktionsdaten
    {
        get
        {
            return transaktionsdatenField;
        }
        set
        {
            transaktionsdatenField = value;
            RaisePropertyChanged("transaktionsdaten");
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
