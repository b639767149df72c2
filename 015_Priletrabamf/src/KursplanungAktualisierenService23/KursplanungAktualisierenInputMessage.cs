namespace Raldero.bamf.inge.KursplanungAktualisierenService23 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class KursplanungAktualisierenInputMessage : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Transaktionssteuerung transaktionssteuerungField;
        
        private KursIdentifikation kursField;
        
        private Kursplanung kursplanungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung {
            get {
                return this.transaktionssteuerungField;
            }
            set {
                this.transaktionssteuerungField = value;
                this.RaisePropertyChanged("transaktionssteuerung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursIdentifikation kurs {
            get {
                return this.kursField;
            }
            set {
                this.kursField = value;
                this.RaisePropertyChanged("kurs");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Kursplanung kursplanung {
            get {
                return this.kursplanungField;
            }
            set {
                this.kursplanungField = value;
                this.RaisePropertyChanged("kursplanung");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
