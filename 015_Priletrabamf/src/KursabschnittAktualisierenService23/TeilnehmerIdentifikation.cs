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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/TeilnehmerIdentifikation/2.0")]
public class TeilnehmerIdentifikation : INotifyPropertyChanged
{
    private string aktenzeichenField;

    private string geburtsdatumField;

    [XmlElement(Order = 0)]
    public string? aktenzeichen
    {
        get
        {
            return aktenzeichenField;
        }
        set
        {
            aktenzeichenField = value;
            RaisePropertyChanged("aktenzeichen");
        }
    }

    [XmlElement(Order = 1)]
    public string? geburtsdatum
    {
        get
        {
            return geburtsdatumField;
        }
        set
        {
            geburtsdatumField = value;
            RaisePropertyChanged("geburtsdatum");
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
