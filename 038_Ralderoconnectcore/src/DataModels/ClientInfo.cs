/*
 * Data contract for one client: name, short name, numeric id and whether the user is admin there;
 * ModelHelper fills only Id and IsUserAdmin from the ClientAccess claim.
 */
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels {
    
    [DataContract]
    public class ClientInfo : ContractBase {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ShortName { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public bool IsUserAdmin { get; set; }
    }

}
