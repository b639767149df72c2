using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.bamf.inge;

[GeneratedCode("System.Xml", "4.7.3056.0")]
[Serializable]
[DesignerCategory("code")]
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Abschnitt/2.0")]
[DebuggerStepThrough]
public class Abschnitt : INotifyPropertyChanged
{

    private string kursabschnittField;

    private System.DateTime beginnField;

    private System.DateTime endeField;

    [XmlElement(Order = 0)]
    public string kursabschnitt
    {
        get => kursabschnittField;
        set
        {
            kursabschnittField = value;
            RaisePropertyChanged("kursabschnitt");
        }
    }

    [XmlElement(DataType = "date", Order = 1)]
    public System.DateTime beginn
    {
        get => beginnField;
        set
        {
            beginnField = value;
            RaisePropertyChanged("beginn");
        }
    }

    [XmlElement(DataType = "date", Order = 2)]
    public System.DateTime ende
    {
        get => endeField;
        set
        {
            endeField = value;
            RaisePropertyChanged("ende");
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected void RaisePropertyChanged(string propertyName)
    {
        var propertyChanged = PropertyChanged;
        if (propertyChanged != null)
        {
            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
