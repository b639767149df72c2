namespace Raldero.bamf.inge.KursplanungAktualisierenService23 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAktualisierenSchema/2.3")]
    public class KursplanungAktualisierenOutputMessage : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Transaktionsdaten transaktionsdatenField;
        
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
        
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
