namespace Priletra.renvaren.BeraterServiceReference
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="listResponse", WrapperNamespace="http://berater.webservice.lola.renvaren.de/", IsWrapped=true)]
    public class listResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://berater.webservice.lola.renvaren.de/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public beraterDTO[] @return;
        
        public listResponse() {
        }
        
        public listResponse(beraterDTO[] @return) {
            this.@return = @return;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BeraterWebServicePortTypeClient : System.ServiceModel.ClientBase<BeraterWebServicePortType>, BeraterWebServicePortType {
        public BeraterWebServicePortTypeClient() {
        }
        
        public BeraterWebServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        readResponse BeraterWebServicePortType.read(read request) {
            return base.Channel.read(request);
        }

        public beraterDTO read(string username, string password, string id) {
            read inValue = new read();
            inValue.username = username;
            inValue.password = password;
            inValue.id = id;
            readResponse retVal = ((BeraterWebServicePortType)(this)).read(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<readResponse> BeraterWebServicePortType.readAsync(read request) {
            return base.Channel.readAsync(request);
        }

        public System.Threading.Tasks.Task<readResponse> readAsync(string username, string password, string id) {
            read inValue = new read();
            inValue.username = username;
            inValue.password = password;
            inValue.id = id;
            return ((BeraterWebServicePortType)(this)).readAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        constraintsResponse BeraterWebServicePortType.constraints(constraints request) {
            return base.Channel.constraints(request);
        }

        public constraintDTO[] constraints(string username, string password) {
            constraints inValue = new constraints();
            inValue.username = username;
            inValue.password = password;
            constraintsResponse retVal = ((BeraterWebServicePortType)(this)).constraints(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<constraintsResponse> BeraterWebServicePortType.constraintsAsync(constraints request) {
            return base.Channel.constraintsAsync(request);
        }

        public System.Threading.Tasks.Task<constraintsResponse> constraintsAsync(string username, string password) {
            constraints inValue = new constraints();
            inValue.username = username;
            inValue.password = password;
            return ((BeraterWebServicePortType)(this)).constraintsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        existUsersResponse BeraterWebServicePortType.existUsers(existUsers request) {
            return base.Channel.existUsers(request);
        }

        public string[] existUsers(string[] usernames) {
            existUsers inValue = new existUsers();
            inValue.usernames = usernames;
            existUsersResponse retVal = ((BeraterWebServicePortType)(this)).existUsers(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<existUsersResponse> BeraterWebServicePortType.existUsersAsync(existUsers request) {
            return base.Channel.existUsersAsync(request);
        }

        public System.Threading.Tasks.Task<existUsersResponse> existUsersAsync(string[] usernames) {
            existUsers inValue = new existUsers();
            inValue.usernames = usernames;
            return ((BeraterWebServicePortType)(this)).existUsersAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        createOrUpdateResponse BeraterWebServicePortType.createOrUpdate(createOrUpdate request) {
            return base.Channel.createOrUpdate(request);
        }

        public bool createOrUpdate(string username, string password, beraterDTO berater) {
            createOrUpdate inValue = new createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.berater = berater;
            createOrUpdateResponse retVal = ((BeraterWebServicePortType)(this)).createOrUpdate(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<createOrUpdateResponse> BeraterWebServicePortType.createOrUpdateAsync(createOrUpdate request) {
            return base.Channel.createOrUpdateAsync(request);
        }

        public System.Threading.Tasks.Task<createOrUpdateResponse> createOrUpdateAsync(string username, string password, beraterDTO berater) {
            createOrUpdate inValue = new createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.berater = berater;
            return ((BeraterWebServicePortType)(this)).createOrUpdateAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        passwortAendernResponse BeraterWebServicePortType.passwortAendern(passwortAendern request) {
            return base.Channel.passwortAendern(request);
        }

        public void passwortAendern(string username, string password, beraterDTO berater) {
            passwortAendern inValue = new passwortAendern();
            inValue.username = username;
            inValue.password = password;
            inValue.berater = berater;
            passwortAendernResponse retVal = ((BeraterWebServicePortType)(this)).passwortAendern(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<passwortAendernResponse> BeraterWebServicePortType.passwortAendernAsync(passwortAendern request) {
            return base.Channel.passwortAendernAsync(request);
        }

        public System.Threading.Tasks.Task<passwortAendernResponse> passwortAendernAsync(string username, string password, beraterDTO berater) {
            passwortAendern inValue = new passwortAendern();
            inValue.username = username;
            inValue.password = password;
            inValue.berater = berater;
            return ((BeraterWebServicePortType)(this)).passwortAendernAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        listResponse BeraterWebServicePortType.list(list request) {
            return base.Channel.list(request);
        }

        public beraterDTO[] list(string username, string password) {
            list inValue = new list();
            inValue.username = username;
            inValue.password = password;
            listResponse retVal = ((BeraterWebServicePortType)(this)).list(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<listResponse> BeraterWebServicePortType.listAsync(list request) {
            return base.Channel.listAsync(request);
        }

        public System.Threading.Tasks.Task<listResponse> listAsync(string username, string password) {
            list inValue = new list();
            inValue.username = username;
            inValue.password = password;
            return ((BeraterWebServicePortType)(this)).listAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteResponse BeraterWebServicePortType.delete(delete request) {
            return base.Channel.delete(request);
        }

        public void delete(string username, string password, string id) {
            delete inValue = new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.id = id;
            deleteResponse retVal = ((BeraterWebServicePortType)(this)).delete(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deleteResponse> BeraterWebServicePortType.deleteAsync(delete request) {
            return base.Channel.deleteAsync(request);
        }

        public System.Threading.Tasks.Task<deleteResponse> deleteAsync(string username, string password, string id) {
            delete inValue = new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.id = id;
            return ((BeraterWebServicePortType)(this)).deleteAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        undeleteResponse BeraterWebServicePortType.undelete(undelete request) {
            return base.Channel.undelete(request);
        }

        public void undelete(string username, string password, string id) {
            undelete inValue = new undelete();
            inValue.username = username;
            inValue.password = password;
            inValue.id = id;
            undeleteResponse retVal = ((BeraterWebServicePortType)(this)).undelete(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<undeleteResponse> BeraterWebServicePortType.undeleteAsync(undelete request) {
            return base.Channel.undeleteAsync(request);
        }

        public System.Threading.Tasks.Task<undeleteResponse> undeleteAsync(string username, string password, string id) {
            undelete inValue = new undelete();
            inValue.username = username;
            inValue.password = password;
            inValue.id = id;
            return ((BeraterWebServicePortType)(this)).undeleteAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        existsResponse BeraterWebServicePortType.exists(exists request) {
            return base.Channel.exists(request);
        }

        public bool exists(string username) {
            exists inValue = new exists();
            inValue.username = username;
            existsResponse retVal = ((BeraterWebServicePortType)(this)).exists(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<existsResponse> BeraterWebServicePortType.existsAsync(exists request) {
            return base.Channel.existsAsync(request);
        }

        public System.Threading.Tasks.Task<existsResponse> existsAsync(string username) {
            exists inValue = new exists();
            inValue.username = username;
            return ((BeraterWebServicePortType)(this)).existsAsync(inValue);
        }
    }
}
