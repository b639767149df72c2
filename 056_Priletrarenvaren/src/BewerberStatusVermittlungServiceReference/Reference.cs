namespace Priletra.renvaren.BewerberStatusVermittlungServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="findFremdsystemIdsForUpdatedEntitiesResponse", WrapperNamespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/", IsWrapped=true)]
    public class
        findFremdsystemIdsForUpdatedEntitiesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[]
            @return;

        public findFremdsystemIdsForUpdatedEntitiesResponse() {
        }

        public findFremdsystemIdsForUpdatedEntitiesResponse(string[]
                                                                @return) {
            this.@return = @return;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="constraintsResponse", WrapperNamespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/", IsWrapped=true)]
    public class
        constraintsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public constraintDTO[]
            @return;

        public constraintsResponse() {
        }

        public constraintsResponse(
            constraintDTO[] @return) {
            this.@return = @return;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="listResponse", WrapperNamespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/", IsWrapped=true)]
    public class
        listResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bewerberstatusvermittlung.webservice.lola.renvaren.de/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bewerberStatusVermittlungDTO[] @return;

        public listResponse() {
        }

        public listResponse(
            bewerberStatusVermittlungDTO[] @return) {
            this.@return = @return;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class
        BewerberStatusVermittlungWebServicePortTypeClient
        : System.ServiceModel.ClientBase<BewerberStatusVermittlungWebServicePortType>,
          BewerberStatusVermittlungWebServicePortType {
        public BewerberStatusVermittlungWebServicePortTypeClient() {
        }

        public BewerberStatusVermittlungWebServicePortTypeClient(
            System.ServiceModel.Channels.Binding binding,
            System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress) {}

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        listStatusUpdatedSinceResponse Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.listStatusUpdatedSince(listStatusUpdatedSince request) {
            return base.Channel.listStatusUpdatedSince(request);
        }

        public bewerberStatusVermittlungDTO[] listStatusUpdatedSince(
            string username, string password,
            System.DateTime statusUpdatedSince) {
            listStatusUpdatedSince
                inValue =
                new
                    listStatusUpdatedSince();
            inValue.username = username;
            inValue.password = password;
            inValue.statusUpdatedSince = statusUpdatedSince;
            listStatusUpdatedSinceResponse retVal =
                    ((BewerberStatusVermittlungWebServicePortType) (this)).
                    listStatusUpdatedSince(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        System.Threading.Tasks.Task<listStatusUpdatedSinceResponse> Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.listStatusUpdatedSinceAsync(listStatusUpdatedSince request) {
            return base.Channel.listStatusUpdatedSinceAsync(request);
        }

        public System.Threading.Tasks.Task<listStatusUpdatedSinceResponse> listStatusUpdatedSinceAsync(
            string username, string password,
            System.DateTime statusUpdatedSince) {
            listStatusUpdatedSince
                inValue =
                new
                    listStatusUpdatedSince();
            inValue.username = username;
            inValue.password = password;
            inValue.statusUpdatedSince = statusUpdatedSince;
            return ((BewerberStatusVermittlungWebServicePortType) (this)).
                listStatusUpdatedSinceAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        findFremdsystemIdsForUpdatedEntitiesResponse Priletra.renvaren.
            BewerberStatusVermittlungServiceReference.
            BewerberStatusVermittlungWebServicePortType.
            findFremdsystemIdsForUpdatedEntities(
                 findFremdsystemIdsForUpdatedEntities request) {
            return base.Channel.findFremdsystemIdsForUpdatedEntities(request);
        }

        public string[] findFremdsystemIdsForUpdatedEntities(string username,
                                                             string password,
                                                             System.DateTime von,
                                                             System.DateTime bis) {
            findFremdsystemIdsForUpdatedEntities inValue =
                new
                    findFremdsystemIdsForUpdatedEntities();
            inValue.username = username;
            inValue.password = password;
            inValue.von = von;
            inValue.bis = bis;
            findFremdsystemIdsForUpdatedEntitiesResponse retVal =
                ((BewerberStatusVermittlungWebServicePortType) (this)).
                findFremdsystemIdsForUpdatedEntities(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        System.Threading.Tasks.Task<findFremdsystemIdsForUpdatedEntitiesResponse> Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.findFremdsystemIdsForUpdatedEntitiesAsync(findFremdsystemIdsForUpdatedEntities request) {
            return
                base.Channel.findFremdsystemIdsForUpdatedEntitiesAsync(request);
        }

        public System.Threading.Tasks.Task<findFremdsystemIdsForUpdatedEntitiesResponse> findFremdsystemIdsForUpdatedEntitiesAsync(
            string username, string password, System.DateTime von,
            System.DateTime bis) {
            findFremdsystemIdsForUpdatedEntities inValue =
                new
                    findFremdsystemIdsForUpdatedEntities();
            inValue.username = username;
            inValue.password = password;
            inValue.von = von;
            inValue.bis = bis;
            return ((BewerberStatusVermittlungWebServicePortType) (this)).
                findFremdsystemIdsForUpdatedEntitiesAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        constraintsResponse
            Priletra.renvaren.BewerberStatusVermittlungServiceReference.
            BewerberStatusVermittlungWebServicePortType.constraints(
                 constraints
                 request) {
            return base.Channel.constraints(request);
        }

        public constraintDTO[] constraints(
            string username,
            string password) {
            constraints inValue =
                new
                    constraints();
            inValue.username = username;
            inValue.password = password;
            constraintsResponse
                retVal =
                    ((BewerberStatusVermittlungWebServicePortType) (this)).
                    constraints(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        System.Threading.Tasks.Task<constraintsResponse> Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.constraintsAsync(constraints request) {
            return base.Channel.constraintsAsync(request);
        }

        public System.Threading.Tasks.Task<constraintsResponse> constraintsAsync(
            string username, string password) {
            constraints inValue =
                new
                    constraints();
            inValue.username = username;
            inValue.password = password;
            return
                ((BewerberStatusVermittlungWebServicePortType) (this)).
                    constraintsAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        deleteResponse Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.delete(delete request) {
            return base.Channel.delete(request);
        }

        public void delete(string username, string password,
                           string bewerberFremdsystemId) {
            delete inValue =
                new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            deleteResponse
                retVal =
                    ((BewerberStatusVermittlungWebServicePortType) (this)).
                    delete(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        System.Threading.Tasks.Task<deleteResponse> Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.deleteAsync(delete request) {
            return base.Channel.deleteAsync(request);
        }

        public System.Threading.Tasks.Task<deleteResponse> deleteAsync(
            string username, string password,
            string bewerberFremdsystemId) {
            delete inValue =
                new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            return
                ((BewerberStatusVermittlungWebServicePortType) (this)).
                    deleteAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        readResponse Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.read(read request) {
            return base.Channel.read(request);
        }

        public bewerberStatusVermittlungDTO read(string username, string password,
                                              string
                                                  bewerberFremdsystemId) {
            read inValue =
                new read();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            readResponse retVal =
                ((BewerberStatusVermittlungWebServicePortType) (this)).read(
                    inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        System.Threading.Tasks.Task<readResponse> Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.readAsync(read request) {
            return base.Channel.readAsync(request);
        }

        public System.Threading.Tasks.Task<readResponse> readAsync(
            string username, string password,
            string bewerberFremdsystemId) {
            read inValue =
                new read();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            return
                ((BewerberStatusVermittlungWebServicePortType) (this)).
                    readAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        listResponse Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.list(list request) {
            return base.Channel.list(request);
        }

        public bewerberStatusVermittlungDTO[] list(
            string username,
            string password) {
            list inValue =
                new list();
            inValue.username = username;
            inValue.password = password;
            listResponse retVal =
                ((BewerberStatusVermittlungWebServicePortType) (this)).list(
                    inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        System.Threading.Tasks.Task<listResponse> Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.listAsync(list request) {
            return base.Channel.listAsync(request);
        }

        public System.Threading.Tasks.Task<listResponse> listAsync(
            string username,
            string password) {
            list inValue =
                new list();
            inValue.username = username;
            inValue.password = password;
            return
                ((BewerberStatusVermittlungWebServicePortType) (this)).
                    listAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        createOrUpdateResponse
            Priletra.renvaren.BewerberStatusVermittlungServiceReference.
            BewerberStatusVermittlungWebServicePortType.createOrUpdate(
                 createOrUpdate
                 request) {
            return base.Channel.createOrUpdate(request);
        }

        public bool createOrUpdate(string username, string password,
                                   bewerberStatusVermittlungDTO
                                       bewerberStatusVermittlungDTO) {
            createOrUpdate
                inValue =
                new
                    createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberStatusVermittlungDTO =
                bewerberStatusVermittlungDTO;
            createOrUpdateResponse
                retVal =
                    ((BewerberStatusVermittlungWebServicePortType) (this)).
                    createOrUpdate(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.
                                                            EditorBrowsableState
                                                            .Advanced)]
        System.Threading.Tasks.Task<createOrUpdateResponse> Priletra.renvaren.BewerberStatusVermittlungServiceReference.BewerberStatusVermittlungWebServicePortType.createOrUpdateAsync(createOrUpdate request) {
            return base.Channel.createOrUpdateAsync(request);
        }

        public System.Threading.Tasks.Task<createOrUpdateResponse> createOrUpdateAsync(
            string username, string password,
            bewerberStatusVermittlungDTO bewerberStatusVermittlungDTO) {
            createOrUpdate
                inValue =
                new
                    createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberStatusVermittlungDTO =
                bewerberStatusVermittlungDTO;
            return ((BewerberStatusVermittlungWebServicePortType) (this)).
                createOrUpdateAsync(inValue);
        }
    }
}
