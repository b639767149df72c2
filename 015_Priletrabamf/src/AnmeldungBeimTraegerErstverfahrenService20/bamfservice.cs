#pragma warning disable 1591

namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Personendaten/2.0")]
    public class Personendaten : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string familiennameField;
        
        private string vornameField;
        
        private string geburtsdatumField;
        
        private string geschlechtField;
        
        private Adresse wohnadresseField;
        
        private Adresse postadresseField;
        
        private string geburtsortField;
        
        private Staat[] staatsangehoerigkeitField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string familienname {
            get {
                return this.familiennameField;
            }
            set {
                this.familiennameField = value;
                this.RaisePropertyChanged("familienname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
                this.RaisePropertyChanged("vorname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
                this.RaisePropertyChanged("geburtsdatum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
                this.RaisePropertyChanged("geschlecht");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Adresse wohnadresse {
            get {
                return this.wohnadresseField;
            }
            set {
                this.wohnadresseField = value;
                this.RaisePropertyChanged("wohnadresse");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Adresse postadresse {
            get {
                return this.postadresseField;
            }
            set {
                this.postadresseField = value;
                this.RaisePropertyChanged("postadresse");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string geburtsort {
            get {
                return this.geburtsortField;
            }
            set {
                this.geburtsortField = value;
                this.RaisePropertyChanged("geburtsort");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit", Order=7)]
        public Staat[] staatsangehoerigkeit {
            get {
                return this.staatsangehoerigkeitField;
            }
            set {
                this.staatsangehoerigkeitField = value;
                this.RaisePropertyChanged("staatsangehoerigkeit");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerIdentifikation/2.0")]
    public class TeilnehmerIdentifikation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string aktenzeichenField;
        
        private string geburtsdatumField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen {
            get {
                return this.aktenzeichenField;
            }
            set {
                this.aktenzeichenField = value;
                this.RaisePropertyChanged("aktenzeichen");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
                this.RaisePropertyChanged("geburtsdatum");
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

namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerErstverfahren_teilnehmerAnmeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0", IsWrapped=true)]
    public class teilnehmerAnmeldenRequest : object {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0", Order=0)]
        public AnmeldungBeimTraegerErstverfahrenInputMessage teilnehmerErstverfahren;
        
        public teilnehmerAnmeldenRequest() {
        }
        
        public teilnehmerAnmeldenRequest(AnmeldungBeimTraegerErstverfahrenInputMessage teilnehmerErstverfahren) {
            this.teilnehmerErstverfahren = teilnehmerErstverfahren;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerErstverfahren_teilnehmerAnmeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0", IsWrapped=true)]
    public class teilnehmerAnmeldenResponse : object {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahrenSchema/2.0", Order=0)]
        public AnmeldungBeimTraegerErstverfahrenOutputMessage result;
        
        public teilnehmerAnmeldenResponse() {
        }
        
        public teilnehmerAnmeldenResponse(AnmeldungBeimTraegerErstverfahrenOutputMessage result) {
            this.result = result;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AnmeldungBeimTraegerErstverfahrenClient : System.ServiceModel.ClientBase<Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren>, Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren {

        /// <remarks/>
        public AnmeldungBeimTraegerErstverfahrenClient() {
        }
        
        /// <remarks/>
        public AnmeldungBeimTraegerErstverfahrenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenResponse Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren.teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest request) {
            return base.Channel.teilnehmerAnmelden(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenResponse AnmeldungBeimTraegerErstverfahrenService20_AnmeldungBeimTraegerErstverfahren_teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest request) {
            return ((Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren)(this)).teilnehmerAnmelden(request);
        }
        
        /// <remarks/>
        public Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahrenOutputMessage teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahrenInputMessage teilnehmerErstverfahren) {
            Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest inValue = new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest();
            inValue.teilnehmerErstverfahren = teilnehmerErstverfahren;
            Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenResponse retVal = ((Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren)(this)).teilnehmerAnmelden(inValue);
            return retVal.result;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenResponse> Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren.teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest request) {
            return base.Channel.teilnehmerAnmeldenAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenResponse> AnmeldungBeimTraegerErstverfahrenService20_AnmeldungBeimTraegerErstverfahren_teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest request) {
            return ((Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren)(this)).teilnehmerAnmeldenAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahrenInputMessage teilnehmerErstverfahren) {
            Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest inValue = new Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest();
            inValue.teilnehmerErstverfahren = teilnehmerErstverfahren;
            return ((Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren)(this)).teilnehmerAnmeldenAsync(inValue);
        }
    }
}
#pragma warning restore 1591
