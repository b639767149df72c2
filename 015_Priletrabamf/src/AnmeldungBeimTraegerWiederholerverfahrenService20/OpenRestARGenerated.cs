namespace Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20 {
    
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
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
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerIdentifikation/2.0")]
    public class TeilnehmerIdentifikation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string aktenzeichenField;
        
        private string geburtsdatumField;
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.0", IsWrapped=true)]
    public class teilnehmerAnmeldenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.0", Order=0)]
        public Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren;
        
        public teilnehmerAnmeldenRequest() {
        }
        
        public teilnehmerAnmeldenRequest(Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) {
            this.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.0", IsWrapped=true)]
    public class teilnehmerAnmeldenResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.0", Order=0)]
        public Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage result;
        
        public teilnehmerAnmeldenResponse() {
        }
        
        public teilnehmerAnmeldenResponse(Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage result) {
            this.result = result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AnmeldungBeimTraegerWiederholerverfahrenClient : System.ServiceModel.ClientBase<Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren>, Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren {
        
        public AnmeldungBeimTraegerWiederholerverfahrenClient() {
        }
        
        public AnmeldungBeimTraegerWiederholerverfahrenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren.teilnehmerAnmelden(Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request) {
            return base.Channel.teilnehmerAnmelden(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse AnmeldungBeimTraegerWiederholerverfahrenService20_AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmelden(Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request) {
            return ((Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmelden(request);
        }
        
        public Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage teilnehmerAnmelden(Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) {
            Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest inValue = new Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest();
            inValue.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren;
            Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse retVal = ((Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmelden(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse> Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren.teilnehmerAnmeldenAsync(Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request) {
            return base.Channel.teilnehmerAnmeldenAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Threading.Tasks.Task<Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse> AnmeldungBeimTraegerWiederholerverfahrenService20_AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenAsync(Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request) {
            return ((Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmeldenAsync(request);
        }
        
        public System.Threading.Tasks.Task<Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) {
            Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest inValue = new Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest();
            inValue.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren;
            return ((Priletra.bamf.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmeldenAsync(inValue);
        }
    }
}
