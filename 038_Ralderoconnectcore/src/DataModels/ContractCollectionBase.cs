/*
 * Generic contract holding a serializable sequence of items in Datalist; T must have a public
 * parameterless constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels {
    
    [DataContract]
    public abstract class ContractCollectionBase<T> : ContractBase where T : new() {
        [DataMember]
        public IEnumerable<T> Datalist { get; set; }
    }

}
