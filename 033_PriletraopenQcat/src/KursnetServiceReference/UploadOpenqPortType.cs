// The service contract of the KURSNET upload service (UploadOpenq, an Axis2 service) and its message
// wrappers, in the shape svcutil generates, for UploadOpenqPortTypeClient and the types in UploadOpenqType.cs.
namespace Priletra.openQcat.KursnetServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.apache.org/axis2", ConfigurationName="KursnetServiceReference.UploadOpenqPortType")]
    public interface UploadOpenqPortType {

        [System.ServiceModel.OperationContractAttribute(Action="urn:download", ReplyAction="urn:downloadResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        downloadResponse1 download(downloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:download", ReplyAction="urn:downloadResponse")]
        System.Threading.Tasks.Task<downloadResponse1> downloadAsync(downloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:testAccess", ReplyAction="urn:testAccessResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        testAccessResponse1 testAccess(testAccessRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:testAccess", ReplyAction="urn:testAccessResponse")]
        System.Threading.Tasks.Task<testAccessResponse1> testAccessAsync(testAccessRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:upload", ReplyAction="urn:uploadResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        uploadResponse1 upload(uploadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="urn:upload", ReplyAction="urn:uploadResponse")]
        System.Threading.Tasks.Task<uploadResponse1> uploadAsync(uploadRequest request);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.apache.org/axis2/xsd")]
    public partial class testAccessResponse {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string @return { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.apache.org/axis2/xsd")]
    public partial class uploadResponse {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string @return { get; set; }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class downloadRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.apache.org/axis2/xsd", Order=0)]
        public download download;

        public downloadRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class downloadResponse1 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.apache.org/axis2/xsd", Order=0)]
        public downloadResponse downloadResponse;

        public downloadResponse1() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="testAccess", WrapperNamespace="http://ws.apache.org/axis2/xsd", IsWrapped=true)]
    public partial class testAccessRequest {

        public testAccessRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class testAccessResponse1 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.apache.org/axis2/xsd", Order=0)]
        public testAccessResponse testAccessResponse;

        public testAccessResponse1() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class uploadRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.apache.org/axis2/xsd", Order=0)]
        public upload upload;

        public uploadRequest() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class uploadResponse1 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.apache.org/axis2/xsd", Order=0)]
        public uploadResponse uploadResponse;

        public uploadResponse1() {
        }
    }
}
