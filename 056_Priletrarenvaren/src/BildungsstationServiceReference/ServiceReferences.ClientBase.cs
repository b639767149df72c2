namespace Priletra.renvaren.BildungsstationServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BildungsStationWebServicePortTypeClient : System.ServiceModel.ClientBase<BildungsStationWebServicePortType>, BildungsStationWebServicePortType {
        
        public BildungsStationWebServicePortTypeClient() {
        }
        
        public BildungsStationWebServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        createOrUpdateListResponse Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.createOrUpdateList(createOrUpdateList request) {
            return base.Channel.createOrUpdateList(request);
        }
        
        public int createOrUpdateList(string username, string password, bildungsStationDTO[] bildungsStationDTOs) {
            createOrUpdateList inValue = new createOrUpdateList();
            inValue.username = username;
            inValue.password = password;
            inValue.bildungsStationDTOs = bildungsStationDTOs;
            createOrUpdateListResponse retVal = ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).createOrUpdateList(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<createOrUpdateListResponse> Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.createOrUpdateListAsync(createOrUpdateList request) {
            return base.Channel.createOrUpdateListAsync(request);
        }
        
        public System.Threading.Tasks.Task<createOrUpdateListResponse> createOrUpdateListAsync(string username, string password, bildungsStationDTO[] bildungsStationDTOs) {
            createOrUpdateList inValue = new createOrUpdateList();
            inValue.username = username;
            inValue.password = password;
            inValue.bildungsStationDTOs = bildungsStationDTOs;
            return ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).createOrUpdateListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        listResponse Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.list(list request) {
            return base.Channel.list(request);
        }
        
        public bildungsStationDTO[] list(string username, string password, string bewerberFremdsystemId) {
            list inValue = new list();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            listResponse retVal = ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).list(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<listResponse> Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.listAsync(list request) {
            return base.Channel.listAsync(request);
        }
        
        public System.Threading.Tasks.Task<listResponse> listAsync(string username, string password, string bewerberFremdsystemId) {
            list inValue = new list();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            return ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).listAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        createOrUpdateResponse Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.createOrUpdate(createOrUpdate request) {
            return base.Channel.createOrUpdate(request);
        }
        
        public bool createOrUpdate(string username, string password, bildungsStationDTO bildungsStationDTO) {
            createOrUpdate inValue = new createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.bildungsStationDTO = bildungsStationDTO;
            createOrUpdateResponse retVal = ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).createOrUpdate(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<createOrUpdateResponse> Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.createOrUpdateAsync(createOrUpdate request) {
            return base.Channel.createOrUpdateAsync(request);
        }
        
        public System.Threading.Tasks.Task<createOrUpdateResponse> createOrUpdateAsync(string username, string password, bildungsStationDTO bildungsStationDTO) {
            createOrUpdate inValue = new createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.bildungsStationDTO = bildungsStationDTO;
            return ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).createOrUpdateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        constraintsResponse Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.constraints(constraints request) {
            return base.Channel.constraints(request);
        }
        
        public constraintDTO[] constraints(string username, string password) {
            constraints inValue = new constraints();
            inValue.username = username;
            inValue.password = password;
            constraintsResponse retVal = ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).constraints(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<constraintsResponse> Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.constraintsAsync(constraints request) {
            return base.Channel.constraintsAsync(request);
        }
        
        public System.Threading.Tasks.Task<constraintsResponse> constraintsAsync(string username, string password) {
            constraints inValue = new constraints();
            inValue.username = username;
            inValue.password = password;
            return ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).constraintsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteResponse Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.delete(delete request) {
            return base.Channel.delete(request);
        }
        
        public void delete(string username, string password, string interneId) {
            delete inValue = new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.interneId = interneId;
            deleteResponse retVal = ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).delete(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deleteResponse> Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType.deleteAsync(delete request) {
            return base.Channel.deleteAsync(request);
        }
        
        public System.Threading.Tasks.Task<deleteResponse> deleteAsync(string username, string password, string interneId) {
            delete inValue = new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.interneId = interneId;
            return ((Priletra.renvaren.BildungsstationServiceReference.BildungsStationWebServicePortType)(this)).deleteAsync(inValue);
        }
    }
}

namespace Priletra.renvaren.BewerberStatusVermittlungServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/")]
    public class CreateOrUpdateValidationException : object, System.ComponentModel.INotifyPropertyChanged {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/")]
    public class constraintDTO : object, System.ComponentModel.INotifyPropertyChanged {
        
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

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
