namespace Raldero.bamf.inge.KursplanungAuskunftService10 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunftSchema/1.0")]
    public class KursplanungAuskunftOutputMessage : object, System.ComponentModel.INotifyPropertyChanged {
    
        private Transaktionsdaten transaktionsdatenField;
    
        private KursplanungDaten kursplanungField;
    
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten {
            get {
                return this.transaktionsdatenField;
            }
            set {
                this.transaktionsdatenField = value;
                this.RaisePropertyChanged("transaktionsdaten");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursplanungDaten kursplanung {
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
