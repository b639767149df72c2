namespace Priletra.renvaren.WeitereInformationenServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://weitereinformationen.webservice.lola.renvaren.de/")]
    public partial class CreateOrUpdateValidationException : System.ComponentModel.INotifyPropertyChanged {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://weitereinformationen.webservice.lola.renvaren.de/")]
    public partial class weitereInformationenDTO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string bewerberFremdsystemIdField;
        
        private string[] ignorierteFelderField;
        
        private string homepageField;
        
        private string projektErfahrungField;
        
        private fuehrungserfahrungJahre fuehrungsErfahrungInJahrenField;
        
        private bool fuehrungsErfahrungInJahrenFieldSpecified;
        
        private fuehrungserfahrungAnzahlMitarbeiter hoechstZahlUnterstellterMitarbeiterField;
        
        private bool hoechstZahlUnterstellterMitarbeiterFieldSpecified;
        
        private string sonstigeInformationenField;
        
        private string hobbiesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string bewerberFremdsystemId {
            get {
                return this.bewerberFremdsystemIdField;
            }
            set {
                this.bewerberFremdsystemIdField = value;
                this.RaisePropertyChanged("bewerberFremdsystemId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ignorierteFelder", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=1)]
        public string[] ignorierteFelder {
            get {
                return this.ignorierteFelderField;
            }
            set {
                this.ignorierteFelderField = value;
                this.RaisePropertyChanged("ignorierteFelder");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string homepage {
            get {
                return this.homepageField;
            }
            set {
                this.homepageField = value;
                this.RaisePropertyChanged("homepage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string projektErfahrung {
            get {
                return this.projektErfahrungField;
            }
            set {
                this.projektErfahrungField = value;
                this.RaisePropertyChanged("projektErfahrung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public fuehrungserfahrungJahre fuehrungsErfahrungInJahren {
            get {
                return this.fuehrungsErfahrungInJahrenField;
            }
            set {
                this.fuehrungsErfahrungInJahrenField = value;
                this.RaisePropertyChanged("fuehrungsErfahrungInJahren");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fuehrungsErfahrungInJahrenSpecified {
            get {
                return this.fuehrungsErfahrungInJahrenFieldSpecified;
            }
            set {
                this.fuehrungsErfahrungInJahrenFieldSpecified = value;
                this.RaisePropertyChanged("fuehrungsErfahrungInJahrenSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public fuehrungserfahrungAnzahlMitarbeiter hoechstZahlUnterstellterMitarbeiter {
            get {
                return this.hoechstZahlUnterstellterMitarbeiterField;
            }
            set {
                this.hoechstZahlUnterstellterMitarbeiterField = value;
                this.RaisePropertyChanged("hoechstZahlUnterstellterMitarbeiter");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hoechstZahlUnterstellterMitarbeiterSpecified {
            get {
                return this.hoechstZahlUnterstellterMitarbeiterFieldSpecified;
            }
            set {
                this.hoechstZahlUnterstellterMitarbeiterFieldSpecified = value;
                this.RaisePropertyChanged("hoechstZahlUnterstellterMitarbeiterSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string sonstigeInformationen {
            get {
                return this.sonstigeInformationenField;
            }
            set {
                this.sonstigeInformationenField = value;
                this.RaisePropertyChanged("sonstigeInformationen");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string hobbies {
            get {
                return this.hobbiesField;
            }
            set {
                this.hobbiesField = value;
                this.RaisePropertyChanged("hobbies");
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
    [System.ServiceModel.MessageContractAttribute(WrapperName="listResponse", WrapperNamespace="http://weitereinformationen.webservice.lola.renvaren.de/", IsWrapped=true)]
    public partial class listResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://weitereinformationen.webservice.lola.renvaren.de/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Priletra.renvaren.WeitereInformationenServiceReference.weitereInformationenDTO[] @return;
        
        public listResponse() {
        }
        
        public listResponse(Priletra.renvaren.WeitereInformationenServiceReference.weitereInformationenDTO[] @return) {
            this.@return = @return;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://weitereinformationen.webservice.lola.renvaren.de/")]
    public partial class constraintDTO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string fieldNameField;
        
        private string[] constraintListField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string fieldName {
            get {
                return this.fieldNameField;
            }
            set {
                this.fieldNameField = value;
                this.RaisePropertyChanged("fieldName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("constraintList", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=1)]
        public string[] constraintList {
            get {
                return this.constraintListField;
            }
            set {
                this.constraintListField = value;
                this.RaisePropertyChanged("constraintList");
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
    [System.ServiceModel.MessageContractAttribute(WrapperName="constraintsResponse", WrapperNamespace="http://weitereinformationen.webservice.lola.renvaren.de/", IsWrapped=true)]
    public partial class constraintsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://weitereinformationen.webservice.lola.renvaren.de/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Priletra.renvaren.WeitereInformationenServiceReference.constraintDTO[] @return;
        
        public constraintsResponse() {
        }
        
        public constraintsResponse(Priletra.renvaren.WeitereInformationenServiceReference.constraintDTO[] @return) {
            this.@return = @return;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class WeitereInformationenWebServicePortTypeClient : System.ServiceModel.ClientBase<Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType>, Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType {
        
        public WeitereInformationenWebServicePortTypeClient() {
        }
        
        public WeitereInformationenWebServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Priletra.renvaren.WeitereInformationenServiceReference.deleteResponse Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.delete(Priletra.renvaren.WeitereInformationenServiceReference.delete request) {
            return base.Channel.delete(request);
        }
        
        public void delete(string username, string password, string bewerberFremdsystemId) {
            Priletra.renvaren.WeitereInformationenServiceReference.delete inValue = new Priletra.renvaren.WeitereInformationenServiceReference.delete();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            Priletra.renvaren.WeitereInformationenServiceReference.deleteResponse retVal = ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).delete(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.deleteResponse> Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.deleteAsync(Priletra.renvaren.WeitereInformationenServiceReference.delete request) {
            return base.Channel.deleteAsync(request);
        }
        
        public System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.deleteResponse> deleteAsync(string username, string password, string bewerberFremdsystemId) {
            Priletra.renvaren.WeitereInformationenServiceReference.delete inValue = new Priletra.renvaren.WeitereInformationenServiceReference.delete();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            return ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).deleteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Priletra.renvaren.WeitereInformationenServiceReference.readResponse Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.read(Priletra.renvaren.WeitereInformationenServiceReference.read request) {
            return base.Channel.read(request);
        }
        
        public Priletra.renvaren.WeitereInformationenServiceReference.weitereInformationenDTO read(string username, string password, string bewerberFremdsystemId) {
            Priletra.renvaren.WeitereInformationenServiceReference.read inValue = new Priletra.renvaren.WeitereInformationenServiceReference.read();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            Priletra.renvaren.WeitereInformationenServiceReference.readResponse retVal = ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).read(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.readResponse> Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.readAsync(Priletra.renvaren.WeitereInformationenServiceReference.read request) {
            return base.Channel.readAsync(request);
        }
        
        public System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.readResponse> readAsync(string username, string password, string bewerberFremdsystemId) {
            Priletra.renvaren.WeitereInformationenServiceReference.read inValue = new Priletra.renvaren.WeitereInformationenServiceReference.read();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            return ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).readAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Priletra.renvaren.WeitereInformationenServiceReference.listResponse Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.list(Priletra.renvaren.WeitereInformationenServiceReference.list request) {
            return base.Channel.list(request);
        }
        
        public Priletra.renvaren.WeitereInformationenServiceReference.weitereInformationenDTO[] list(string username, string password) {
            Priletra.renvaren.WeitereInformationenServiceReference.list inValue = new Priletra.renvaren.WeitereInformationenServiceReference.list();
            inValue.username = username;
            inValue.password = password;
            Priletra.renvaren.WeitereInformationenServiceReference.listResponse retVal = ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).list(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.listResponse> Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.listAsync(Priletra.renvaren.WeitereInformationenServiceReference.list request) {
            return base.Channel.listAsync(request);
        }
        
        public System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.listResponse> listAsync(string username, string password) {
            Priletra.renvaren.WeitereInformationenServiceReference.list inValue = new Priletra.renvaren.WeitereInformationenServiceReference.list();
            inValue.username = username;
            inValue.password = password;
            return ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).listAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdateResponse Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.createOrUpdate(Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdate request) {
            return base.Channel.createOrUpdate(request);
        }
        
        public bool createOrUpdate(string username, string password, Priletra.renvaren.WeitereInformationenServiceReference.weitereInformationenDTO weitereInformationenDTO) {
            Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdate inValue = new Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.weitereInformationenDTO = weitereInformationenDTO;
            Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdateResponse retVal = ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).createOrUpdate(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdateResponse> Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.createOrUpdateAsync(Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdate request) {
            return base.Channel.createOrUpdateAsync(request);
        }
        
        public System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdateResponse> createOrUpdateAsync(string username, string password, Priletra.renvaren.WeitereInformationenServiceReference.weitereInformationenDTO weitereInformationenDTO) {
            Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdate inValue = new Priletra.renvaren.WeitereInformationenServiceReference.createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.weitereInformationenDTO = weitereInformationenDTO;
            return ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).createOrUpdateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Priletra.renvaren.WeitereInformationenServiceReference.constraintsResponse Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.constraints(Priletra.renvaren.WeitereInformationenServiceReference.constraints request) {
            return base.Channel.constraints(request);
        }
        
        public Priletra.renvaren.WeitereInformationenServiceReference.constraintDTO[] constraints(string username, string password) {
            Priletra.renvaren.WeitereInformationenServiceReference.constraints inValue = new Priletra.renvaren.WeitereInformationenServiceReference.constraints();
            inValue.username = username;
            inValue.password = password;
            Priletra.renvaren.WeitereInformationenServiceReference.constraintsResponse retVal = ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).constraints(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.constraintsResponse> Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType.constraintsAsync(Priletra.renvaren.WeitereInformationenServiceReference.constraints request) {
            return base.Channel.constraintsAsync(request);
        }
        
        public System.Threading.Tasks.Task<Priletra.renvaren.WeitereInformationenServiceReference.constraintsResponse> constraintsAsync(string username, string password) {
            Priletra.renvaren.WeitereInformationenServiceReference.constraints inValue = new Priletra.renvaren.WeitereInformationenServiceReference.constraints();
            inValue.username = username;
            inValue.password = password;
            return ((Priletra.renvaren.WeitereInformationenServiceReference.WeitereInformationenWebServicePortType)(this)).constraintsAsync(inValue);
        }
    }
}
