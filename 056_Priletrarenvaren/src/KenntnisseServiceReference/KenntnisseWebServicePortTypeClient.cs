using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace Priletra.renvaren.KenntnisseServiceReference
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class KenntnisseWebServicePortTypeClient : ClientBase<KenntnisseWebServicePortType>, KenntnisseWebServicePortType
    {
        public KenntnisseWebServicePortTypeClient() : base()
        {
        }

        public KenntnisseWebServicePortTypeClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        createOrUpdateResponse KenntnisseWebServicePortType.createOrUpdate(createOrUpdate request)
        {
            return Channel.createOrUpdate(request);
        }

        public bool createOrUpdate(string username, string password, kenntnisDTO kenntnisDTO)
        {
            createOrUpdate inValue = new createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.kenntnisDTO = kenntnisDTO;
            createOrUpdateResponse retVal = ((KenntnisseWebServicePortType) this).createOrUpdate(inValue);
            return retVal.@return;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<createOrUpdateResponse> KenntnisseWebServicePortType.createOrUpdateAsync(createOrUpdate request)
        {
            return Channel.createOrUpdateAsync(request);
        }

        public System.Threading.Tasks.Task<createOrUpdateResponse> createOrUpdateAsync(string username, string password, kenntnisDTO kenntnisDTO)
        {
            createOrUpdate inValue = new createOrUpdate();
            inValue.username = username;
            inValue.password = password;
            inValue.kenntnisDTO = kenntnisDTO;
            return ((KenntnisseWebServicePortType) this).createOrUpdateAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        listResponse KenntnisseWebServicePortType.list(list request)
        {
            return Channel.list(request);
        }

        public kenntnisDTO[] list(string username, string password, string bewerberFremdsystemId)
        {
            list inValue = new list();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            listResponse retVal = ((KenntnisseWebServicePortType) this).list(inValue);
            return retVal.@return;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<listResponse> KenntnisseWebServicePortType.listAsync(list request)
        {
            return Channel.listAsync(request);
        }

        public System.Threading.Tasks.Task<listResponse> listAsync(string username, string password, string bewerberFremdsystemId)
        {
            list inValue = new list();
            inValue.username = username;
            inValue.password = password;
            inValue.bewerberFremdsystemId = bewerberFremdsystemId;
            return ((KenntnisseWebServicePortType) this).listAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        constraintsResponse KenntnisseWebServicePortType.constraints(constraints request)
        {
            return Channel.constraints(request);
        }

        public constraintDTO[] constraints(string username, string password)
        {
            constraints inValue = new constraints();
            inValue.username = username;
            inValue.password = password;
            constraintsResponse retVal = ((KenntnisseWebServicePortType) this).constraints(inValue);
            return retVal.@return;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<constraintsResponse> KenntnisseWebServicePortType.constraintsAsync(constraints request)
        {
            return Channel.constraintsAsync(request);
        }

        public System.Threading.Tasks.Task<constraintsResponse> constraintsAsync(string username, string password)
        {
            constraints inValue = new constraints();
            inValue.username = username;
            inValue.password = password;
            return ((KenntnisseWebServicePortType) this).constraintsAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        deleteResponse KenntnisseWebServicePortType.delete(delete request)
        {
            return Channel.delete(request);
        }

        public void delete(string username, string password, string interneID)
        {
            delete inValue = new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.interneID = interneID;
            deleteResponse retVal = ((KenntnisseWebServicePortType) this).delete(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<deleteResponse> KenntnisseWebServicePortType.deleteAsync(delete request)
        {
            return Channel.deleteAsync(request);
        }

        public System.Threading.Tasks.Task<deleteResponse> deleteAsync(string username, string password, string interneID)
        {
            delete inValue = new delete();
            inValue.username = username;
            inValue.password = password;
            inValue.interneID = interneID;
            return ((KenntnisseWebServicePortType) this).deleteAsync(inValue);
        }
    }
}
