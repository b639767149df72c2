namespace Raldero.bamf.inge.KursplanungAuskunftService10 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Meldung/1.0")]
    public class Meldung : object, System.ComponentModel.INotifyPropertyChanged {
    
        private string kennungField;
    
        private string meldungField;
    
        private string beschreibungField;
    
        private long sequenzField;
    
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
                this.RaisePropertyChanged("kennung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string meldung {
            get {
                return this.meldungField;
            }
            set {
                this.meldungField = value;
                this.RaisePropertyChanged("meldung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
                this.RaisePropertyChanged("beschreibung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz {
            get {
                return this.sequenzField;
            }
            set {
                this.sequenzField = value;
                this.RaisePropertyChanged("sequenz");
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
