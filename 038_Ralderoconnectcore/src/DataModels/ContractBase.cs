/*
 * Common base of the data contracts, carrying an error flag and message; Exception has no
 * DataMember attribute, so the data contract serializer leaves it out.
 */
using System;
using System.Runtime.Serialization;

namespace Raldero.connect.core.DataModels {

    [DataContract]
    public abstract class ContractBase {
        bool isError;
        string errorMessage;

        [DataMember]
        public bool IsError { get => isError; set => isError = value; }

        [DataMember]
        public string ErrorMessage { get => errorMessage; set => errorMessage = value; }
        public Exception Exception { get; set; }
    }

}
