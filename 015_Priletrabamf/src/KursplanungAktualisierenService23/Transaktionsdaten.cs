namespace Raldero.bamf.inge.KursplanungAktualisierenService23 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionsdaten/2.0")]
    public class Transaktionsdaten : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string kennungField;
        
        private Meldung[] meldungField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung {
            get {
                return this.meldungField;
            }
            set {
                this.meldungField = value;
                this.RaisePropertyChanged("meldung");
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
