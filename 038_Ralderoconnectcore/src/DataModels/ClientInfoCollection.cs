/*
 * Serializable list of ClientInfo; the array constructor stores the array as Datalist, while the
 * parameterless one leaves Datalist null.
 */
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels {
    
    [DataContract]
    public class ClientInfoCollection : ContractCollectionBase<ClientInfo> {
        public ClientInfoCollection() {
        }

        public ClientInfoCollection(ClientInfo[] clientInfo) {
            Datalist = clientInfo;
        }
    }

}
