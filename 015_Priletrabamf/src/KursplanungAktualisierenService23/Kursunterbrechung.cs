namespace Raldero.bamf.inge.KursplanungAktualisierenService23 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Kursunterbrechung/2.0")]
    public class Kursunterbrechung : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime vonField;
        
        private System.DateTime bisField;
        
        private string grundField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
                this.RaisePropertyChanged("von");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
                this.RaisePropertyChanged("bis");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
                this.RaisePropertyChanged("grund");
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
