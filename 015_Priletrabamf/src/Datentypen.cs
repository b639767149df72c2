using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Xml.Serialization;
using Priletra.bamf.Data;

namespace Priletra.bamf
{
    [GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/Abschnitt/2.0")]
    public partial class Abschnitt : INotifyPropertyChanged
    {

        private string kursabschnittField;

        private System.DateTime beginnField;

        private System.DateTime endeField;

        [XmlElementAttribute(Order = 0)]
        public string kursabschnitt
        {
            get
            {
                return this.kursabschnittField;
            }
            set
            {
                this.kursabschnittField = value;
                this.RaisePropertyChanged("kursabschnitt");
            }
        }

        [XmlElementAttribute(DataType = "date", Order = 1)]
        public System.DateTime beginn
        {
            get
            {
                return this.beginnField;
            }
            set
            {
                this.beginnField = value;
                this.RaisePropertyChanged("beginn");
            }
        }

        [XmlElementAttribute(DataType = "date", Order = 2)]
        public System.DateTime ende
        {
            get
            {
                return this.endeField;
            }
            set
            {
                this.endeField = value;
                this.RaisePropertyChanged("ende");
            }
        }


        /// Ereignis, das ausgeloest werden soll, wenn eine Eigenschaft geaendert wird.

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// Hilfsmethode zum Ausloesen des Ereignisses PropertyChanged.

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

    }


    [Serializable()]
    [DebuggerStepThrough()]
    [XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/Exkursion/2.3")]
    public partial class Exkursion
    {
        private System.DateTime datumField;

        private string zielField;

        [XmlElementAttribute(DataType = "date", Order = 0)]
        public System.DateTime datum
        {
            get
            {
                return this.datumField;
            }
            set
            {
                this.datumField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string ziel
        {
            get
            {
                return this.zielField;
            }
            set
            {
                this.zielField = value;
            }
        }
    }


    public partial class Meldung
    {
        private string kennungField;

        private string meldungField;

        private string beschreibungField;

        private long sequenzField;

        [XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string meldung
        {
            get
            {
                return this.meldungField;
            }
            set
            {
                this.meldungField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public string beschreibung
        {
            get
            {
                return this.beschreibungField;
            }
            set
            {
                this.beschreibungField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public long sequenz
        {
            get
            {
                return this.sequenzField;
            }
            set
            {
                this.sequenzField = value;
            }
        }
    }


    public partial class Transaktionsdaten
    {
        private string kennungField;

        private Meldung[] meldungField;

        [XmlElementAttribute(Order = 0)]
        public string kennung
        {
            get
            {
                return this.kennungField;
            }
            set
            {
                this.kennungField = value;
            }
        }

        [XmlElementAttribute("meldung", Order = 1)]
        public Meldung[] meldung
        {
            get
            {
                return this.meldungField;
            }
            set
            {
                this.meldungField = value;
            }
        }
    }


    [GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/TraegeranmeldungWiederholerverfahren/2.3")]
    public partial class TrägeranmeldungWiederholerverfahren
    {

        private KursträgerIdentifikation traegerField;

        private System.DateTime anmeldedatumField;

        private bool angabeKiBeField;

        private bool angabeKiBeFieldSpecified;

        private bool angabeEinschraenkungField;

        private bool angabeEinschraenkungFieldSpecified;

        private TeilnahmeEinschränkung[] teilnahmeEinschraenkungField;

        [XmlElementAttribute(Order = 0)]
        public KursträgerIdentifikation traeger
        {
            get
            {
                return this.traegerField;
            }
            set
            {
                this.traegerField = value;
            }
        }

        [XmlElementAttribute(DataType = "date", Order = 1)]
        public System.DateTime anmeldedatum
        {
            get
            {
                return this.anmeldedatumField;
            }
            set
            {
                this.anmeldedatumField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public bool angabeKiBe
        {
            get
            {
                return this.angabeKiBeField;
            }
            set
            {
                this.angabeKiBeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool angabeKiBeSpecified
        {
            get
            {
                return this.angabeKiBeFieldSpecified;
            }
            set
            {
                this.angabeKiBeFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public bool angabeEinschraenkung
        {
            get
            {
                return this.angabeEinschraenkungField;
            }
            set
            {
                this.angabeEinschraenkungField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool angabeEinschraenkungSpecified
        {
            get
            {
                return this.angabeEinschraenkungFieldSpecified;
            }
            set
            {
                this.angabeEinschraenkungFieldSpecified = value;
            }
        }

        [XmlElementAttribute("teilnahmeEinschraenkung", Order = 4)]
        public TeilnahmeEinschränkung[] teilnahmeEinschraenkung
        {
            get
            {
                return this.teilnahmeEinschraenkungField;
            }
            set
            {
                this.teilnahmeEinschraenkungField = value;
            }
        }
    }
}
