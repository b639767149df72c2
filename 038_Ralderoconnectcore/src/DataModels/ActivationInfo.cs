/*
 * Data contract listing an activation's databases, with the inherited error fields; Databases
 * starts as an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels {
    
    [DataContract]
    public class ActivationInfo : ContractBase {
        [DataMember]
        public List<DatabaseInfo> Databases { get; set; } = new List<DatabaseInfo>();
    }

}
