/*
 * Base data contract for a message tied to a customer database and user. It identifies the
 * message, activation, database and sender with contact details, and it carries a title, a text, a
 * comment and a Properties string. All of these are plain strings with no checks, and the
 * inherited IsError and ErrorMessage are serialized with them.
 */
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels {

    [DataContract]
    public abstract class CustomerMessageBase : ContractBase {

        public CustomerMessageBase() {
        }

        [DataMember]
        public string MessageGuid { get; set; }

        [DataMember]
        public string ActivationNo { get; set; }

        [DataMember]
        public string DbName { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string LoginName { get; set; }

        [DataMember]
        public string EMail { get; set; }

        [DataMember]
        public string Phone { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Properties { get; set; }
    }

}
