namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/ModulplanungDaten/1.0")]
    public partial class ModulplanungDaten : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string kursabschnittField;
        
        private System.DateTime beginnField;
        
        private System.DateTime endeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursabschnitt {
            get {
                return this.kursabschnittField;
            }
            set {
                this.kursabschnittField = value;
                this.RaisePropertyChanged("kursabschnitt");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime beginn {
            get {
                return this.beginnField;
            }
            set {
                this.beginnField = value;
                this.RaisePropertyChanged("beginn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime ende {
            get {
                return this.endeField;
            }
            set {
                this.endeField = value;
                this.RaisePropertyChanged("ende");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
