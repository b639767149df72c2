using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priletra.renvaren.MobilitätServiceReference
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "listResponse", WrapperNamespace = "http://mobilitaet.webservice.lola.renvaren.de/", IsWrapped = true)]
    public class listResponse
    {
        [MessageBodyMember(Namespace = "http://mobilitaet.webservice.lola.renvaren.de/", Order = 0)]
        [System.Xml.Serialization.XmlElement("return", Form = XmlSchemaForm.Unqualified)]
        public mobilitaetDTO[] @return;

        public listResponse()
        {
        }

        public listResponse(mobilitaetDTO[] @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class MobilitaetWebServicePortTypeClient : ClientBase<MobilitaetWebServicePortType>, MobilitaetWebServicePortType
    {
        public MobilitaetWebServicePortTypeClient() : base()
        {
        }

        public MobilitaetWebServicePortTypeClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        readResponse MobilitaetWebServicePortType.read(read request)
        {
            return Channel.read(request);
        }

        public mobilitaetDTO read(string username, string password, string bewerberFremdsystemId)
        {
            read inValue = new read();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            readResponse retVal = ((MobilitaetWebServicePortType) this).read(inValue);
            return retVal.@return;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<readResponse> MobilitaetWebServicePortType.readAsync(read request)
        {
            return Channel.readAsync(request);
        }

        public System.Threading.Tasks.Task<readResponse> readAsync(string username, string password, string bewerberFremdsystemId)
        {
            read inValue = new read();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            return ((MobilitaetWebServicePortType) this).readAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        deleteResponse MobilitaetWebServicePortType.delete(delete request)
        {
            return Channel.delete(request);
        }

        public void delete(string username, string password, string bewerberFremdsystemId)
        {
            delete inValue = new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            deleteResponse retVal = ((MobilitaetWebServicePortType) this).delete(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deleteResponse> MobilitaetWebServicePortType.deleteAsync(delete request)
        {
            return Channel.deleteAsync(request);
        }

        public System.Threading.Tasks.Task<deleteResponse> deleteAsync(string username, string password, string bewerberFremdsystemId)
        {
            delete inValue = new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            return ((MobilitaetWebServicePortType) this).deleteAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        createOrUpdateResponse MobilitaetWebServicePortType.createOrUpdate(createOrUpdate request)
        {
            return Channel.createOrUpdate(request);
        }

        public bool createOrUpdate(string username, string password, mobilitaetDTO stellengesuchDTO)
        {
            createOrUpdate inValue = new createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.stellengesuchDTO = stellengesuchDTO;
            createOrUpdateResponse retVal = ((MobilitaetWebServicePortType) this).createOrUpdate(inValue);
            return retVal.@return;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<createOrUpdateResponse> MobilitaetWebServicePortType.createOrUpdateAsync(createOrUpdate request)
        {
            return Channel.createOrUpdateAsync(request);
        }

        public System.Threading.Tasks.Task<createOrUpdateResponse> createOrUpdateAsync(string username, string password, mobilitaetDTO stellengesuchDTO)
        {
            createOrUpdate inValue = new createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.stellengesuchDTO = stellengesuchDTO;
            return ((MobilitaetWebServicePortType) this).createOrUpdateAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        constraintsResponse MobilitaetWebServicePortType.constraints(constraints request)
        {
            return Channel.constraints(request);
        }

        public constraintDTO[] constraints(string username, string password)
        {
            constraints inValue = new constraints();
            inValue.username = username;
            inValue.password = password;
            constraintsResponse retVal = ((MobilitaetWebServicePortType) this).constraints(inValue);
            return retVal.@return;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<constraintsResponse> MobilitaetWebServicePortType.constraintsAsync(constraints request)
        {
            return Channel.constraintsAsync(request);
        }

        public System.Threading.Tasks.Task<constraintsResponse> constraintsAsync(string username, string password)
        {
            constraints inValue = new constraints();
            inValue.username = username;
            inValue.password = password;
            return ((MobilitaetWebServicePortType) this).constraintsAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        listResponse MobilitaetWebServicePortType.list(list request)
        {
            return Channel.list(request);
        }

        public mobilitaetDTO[] list(string username, string password)
        {
            list inValue = new list();
            inValue.username = username;
            inValue.password = password;
            listResponse retVal = ((MobilitaetWebServicePortType) this).list(inValue);
            return retVal.@return;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<listResponse> MobilitaetWebServicePortType.listAsync(list request)
        {
            return Channel.listAsync(request);
        }

        public System.Threading.Tasks.Task<listResponse> listAsync(string username, string password)
        {
            list inValue = new list();
            inValue.username = username;
            inValue.password = password;
            return ((MobilitaetWebServicePortType) this).listAsync(inValue);
        }
    }
}
