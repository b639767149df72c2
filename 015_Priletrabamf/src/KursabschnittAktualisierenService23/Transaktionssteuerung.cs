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
[XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Transaktionssteuerung/2.0")]
public class Transaktionssteuerung : INotifyPropertyChanged
{
    private string herstellerField;

    private string produktField;

    private string versionField;

    private string benutzerField;

    private string mandantField;

    private string fortzusetzendeTransaktionField;

    private bool nurSynchronField;

    private bool nurSynchronFieldSpecified;

    private bool nurValidierenField;

    private bool nurValidierenFieldSpecified;

    [XmlElement(Order = 0)]
    public string hersteller
    {
        get
        {
            return herstellerField;
        }
        set
        {
            herstellerField = value;
            RaisePropertyChanged("hersteller");
        }
    }

    [XmlElement(Order = 1)]
    public string produkt
    {
        get
        {
            return produktField;
        }
        set
        {
            produktField = value;
            RaisePropertyChanged("produkt");
        }
    }

    [XmlElement(Order = 2)]
    public string version
    {
        get
        {
            return versionField;
        }
        set
        {
            versionField = value;
            RaisePropertyChanged("version");
        }
    }

    [XmlElement(Order = 3)]
    public string benutzer
    {
        get
        {
            return benutzerField;
        }
        set
        {
            benutzerField = value;
            RaisePropertyChanged("benutzer");
        }
    }

    [XmlElement(Order = 4)]
    public string mandant
    {
        get
        {
            return mandantField;
        }
        set
        {
            mandantField = value;
            RaisePropertyChanged("mandant");
        }
    }

    [XmlElement(Order = 5)]
    public string? fortzusetzendeTransaktion
    {
        get
        {
            return fortzusetzendeTransaktionField;
        }
        set
        {
            fortzusetzendeTransaktionField = value;
            RaisePropertyChanged("fortzusetzendeTransaktion");
        }
    }

    [XmlElement(Order = 6)]
    public bool nurSynchron
    {
        get
        {
            return nurSynchronField;
        }
        set
        {
            nurSynchronField = value;
            RaisePropertyChanged("nurSynchron");
        }
    }

    [XmlIgnore]
    public bool nurSynchronSpecified
    {
        get
        {
            return nurSynchronFieldSpecified;
        }
        set
        {
            nurSynchronFieldSpecified = value;
            RaisePropertyChanged("nurSynchronSpecified");
        }
    }

    [XmlElement(Order = 7)]
    public bool nurValidieren
    {
        get
        {
            return nurValidierenField;
        }
        set
        {
            nurValidierenField = value;
            RaisePropertyChanged("nurValidieren");
        }
    }

    [XmlIgnore]
    public bool nurValidierenSpecified
    {
        get
        {
            return nurValidierenFieldSpecified;
        }
        set
        {
            nurValidierenFieldSpecified = value;
            RaisePropertyChanged("nurValidierenSpecified");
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
