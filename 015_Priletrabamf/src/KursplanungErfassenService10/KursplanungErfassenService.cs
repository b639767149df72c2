using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.KursplanungErfassenService10
{
    /// <summary>
    ///  Eingabenachricht der Transaktion KursplanungErfassen V1.0
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/1.0")]
    public class KursplanungErfassenInputMessage : INotifyPropertyChanged
    {

        private Transaktionssteuerung transaktionssteuerungField;

        private KursplanungDaten kursplanungField;

        private string grundNachtraeglichErfasstField;

        [XmlElement(Order = 0)]
        public Transaktionssteuerung transaktionssteuerung
        {
            get
            {
                return this.transaktionssteuerungField;
            }
            set
            {
                this.transaktionssteuerungField = value;
                this.RaisePropertyChanged("transaktionssteuerung");
            }
        }

        [XmlElement(Order = 1)]
        public KursplanungDaten kursplanung
        {
            get
            {
                return this.kursplanungField;
            }
            set
            {
                this.kursplanungField = value;
                this.RaisePropertyChanged("kursplanung");
            }
        }

        [XmlElement(Order = 2)]
        public string grundNachtraeglichErfasst
        {
            get
            {
                return this.grundNachtraeglichErfasstField;
            }
            set
            {
                this.grundNachtraeglichErfasstField = value;
                this.RaisePropertyChanged("grundNachtraeglichErfasst");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Standardelemente einer BAMF-InGe-Transaktion in Vers. 1.0 zur Steuerung
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Transaktionssteuerung/1.0")]
    public class Transaktionssteuerung : INotifyPropertyChanged
    {

        private string benutzerField;

        private string mandantField;

        private string fortzusetzendeTransaktionField;

        private bool nurSynchronField;

        private bool nurSynchronFieldSpecified;

        private bool nurValidierenField;

        private bool nurValidierenFieldSpecified;

        [XmlElement(Order = 0)]
        public string benutzer
        {
            get
            {
                return this.benutzerField;
            }
            set
            {
                this.benutzerField = value;
                this.RaisePropertyChanged("benutzer");
            }
        }

        [XmlElement(Order = 1)]
        public string mandant
        {
            get
            {
                return this.mandantField;
            }
            set
            {
                this.mandantField = value;
                this.RaisePropertyChanged("mandant");
            }
        }

        [XmlElement(Order = 2)]
        public string fortzusetzendeTransaktion
        {
            get
            {
                return this.fortzusetzendeTransaktionField;
            }
            set
            {
                this.fortzusetzendeTransaktionField = value;
                this.RaisePropertyChanged("fortzusetzendeTransaktion");
            }
        }

        [XmlElement(Order = 3)]
        public bool nurSynchron
        {
            get
            {
                return this.nurSynchronField;
            }
            set
            {
                this.nurSynchronField = value;
                this.RaisePropertyChanged("nurSynchron");
            }
        }

        [XmlIgnore()]
        public bool nurSynchronSpecified
        {
            get
            {
                return this.nurSynchronFieldSpecified;
            }
            set
            {
                this.nurSynchronFieldSpecified = value;
                this.RaisePropertyChanged("nurSynchronSpecified");
            }
        }

        [XmlElement(Order = 4)]
        public bool nurValidieren
        {
            get
            {
                return this.nurValidierenField;
            }
            set
            {
                this.nurValidierenField = value;
                this.RaisePropertyChanged("nurValidieren");
            }
        }

        [XmlIgnore()]
        public bool nurValidierenSpecified
        {
            get
            {
                return this.nurValidierenFieldSpecified;
            }
            set
            {
                this.nurValidierenFieldSpecified = value;
                this.RaisePropertyChanged("nurValidierenSpecified");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Allgemeine Meldungsstruktur
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Meldung/1.0")]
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
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
                this.RaisePropertyChanged("kennung");
            }
        }

        [XmlElement(Order = 1)]
        public string meldung
        {
            get
            {
                return this.meldungField;
            }
            set
            {
                this.meldungField = value;
                this.RaisePropertyChanged("meldung");
            }
        }

        [XmlElement(Order = 2)]
        public string beschreibung
        {
            get
            {
                return this.beschreibungField;
            }
            set
            {
                this.beschreibungField = value;
                this.RaisePropertyChanged("beschreibung");
            }
        }

        [XmlElement(Order = 3)]
        public long sequenz
        {
            get
            {
                return this.sequenzField;
            }
            set
            {
                this.sequenzField = value;
                this.RaisePropertyChanged("sequenz");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    ///  Transaktionsdaten in Vers. 1.0 zur Ausgabe
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://bamf.bund.de/InGeOnline/Transaktionsdaten/1.0")]
    public class Transaktionsdaten : INotifyPropertyChanged
    {

        private string kennungField;

        private Meldung[] meldungField;

        [XmlElement(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
                this.RaisePropertyChanged("kennung");
            }
        }

        [XmlElement("meldung", Order = 1)]
        public Meldung[] meldung
        {
            get
            {
                return this.meldungField;
            }
            set
            {
                this.meldungField = value;
                this.RaisePropertyChanged("meldung");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
