namespace Raldero.bamf.inge.KursplanungAuskunftService10 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungDaten/1.0")]
    public class KursplanungDaten : object, System.ComponentModel.INotifyPropertyChanged {
    
        private Kursdaten kursdatenField;
    
        private TeilnehmerIdentifikation[] teilnehmerField;
    
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Kursdaten kursdaten {
            get {
                return this.kursdatenField;
            }
            set {
                this.kursdatenField = value;
                this.RaisePropertyChanged("kursdaten");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=1)]
        public TeilnehmerIdentifikation[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
                this.RaisePropertyChanged("teilnehmer");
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
