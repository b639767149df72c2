namespace Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20 {
    
    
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
        public Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren;
        
        public teilnehmerAnmeldenRequest() {
        }
        
        public teilnehmerAnmeldenRequest(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) {
            this.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.0", IsWrapped=true)]
    public class teilnehmerAnmeldenResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahrenSchema/2.0", Order=0)]
        public Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage result;
        
        public teilnehmerAnmeldenResponse() {
        }
        
        public teilnehmerAnmeldenResponse(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage result) {
            this.result = result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AnmeldungBeimTraegerWiederholerverfahrenClient : System.ServiceModel.ClientBase<Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren>, Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren {
        
        public AnmeldungBeimTraegerWiederholerverfahrenClient() {
        }
        
        public AnmeldungBeimTraegerWiederholerverfahrenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren.teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request) {
            return base.Channel.teilnehmerAnmelden(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse AnmeldungBeimTraegerWiederholerverfahrenService20_AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request) {
            return ((Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmelden(request);
        }
        
        public Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungbeimTraegerWiederholerverfahrenOutputMessage teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) {
            Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest inValue = new Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest();
            inValue.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren;
            Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse retVal = ((Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmelden(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse> Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren.teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request) {
            return base.Channel.teilnehmerAnmeldenAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse> AnmeldungBeimTraegerWiederholerverfahrenService20_AnmeldungBeimTraegerWiederholerverfahren_teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request) {
            return ((Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmeldenAsync(request);
        }
        
        public System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenInputMessage teilnehmerWiederholerverfahren) {
            Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest inValue = new Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest();
            inValue.teilnehmerWiederholerverfahren = teilnehmerWiederholerverfahren;
            return ((Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahren)(this)).teilnehmerAnmeldenAsync(inValue);
        }
    }
}
