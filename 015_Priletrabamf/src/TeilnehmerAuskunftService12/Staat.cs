using System.Xml.Serialization;
using System.ComponentModel;
using System;

namespace Raldero.bamf.inge.TeilnehmerAuskunftService12 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Staat/1.0")]
    public partial class Staat : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codeField;
        
        public string Name
        {
            get
            {
                var codei = 0;
                if (int.TryParse(code, out codei))
                {
                    if (States.ContainsKey(codei))
                    {
                        return States[codei];
                    }
                }

                return code;
            }
        }
        
        public override string ToString()
        {
            return Name;
        }

        static public System.Collections.Generic.Dictionary<int, string> States = new System.Collections.Generic.Dictionary<int, string>()
        {
        };
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("code");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
    }
}
