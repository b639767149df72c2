// Gap: the eXTra 1.3 transport message (request, response, error report) and its web service
// client, written from LbrService, which wraps the LBR form into a request, sends it and reads the
// first flag of the report.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

namespace Ql.XRepo.Extra.extra13
{
    /// <summary>
    /// XmlEnum makes XmlSerializer write the version attribute as "1.3" instead of the member name.
    /// </summary>
    public enum SupportedVersionsType { [XmlEnum("1.3")] Item13 }

    public class ClassifiableIDType
    {
        /// <summary>
        /// The @ prefix escapes the keyword. XmlAttribute fixes the attribute name as class.
        /// </summary>
        [XmlAttribute("class")] public string @class { get; set; }
        [XmlText] public string Value { get; set; }
    }

    public class TextType
    {
        [XmlText] public string Value { get; set; }
    }

    public class SenderType
    {
        /// <summary>
        /// The element is qualified with the components namespace, not with the enclosing request
        /// or response namespace.
        /// </summary>
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ClassifiableIDType SenderID { get; set; }
    }

    public class ReceiverType
    {
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ClassifiableIDType ReceiverID { get; set; }
    }

    /// <summary>
    /// XmlType puts the child elements of this type into the components namespace.
    /// </summary>
    [XmlType(Namespace = "http://www.extra-standard.de/namespace/components/1")]
    public class RequestDetailsType
    {
        public ClassifiableIDType RequestID { get; set; }
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Follows the XmlSerializer Specified pattern: TimeStamp is written only when this is
        /// true, and it is set on deserialization when the element is present.
        /// </summary>
        [XmlIgnore] public bool TimeStampSpecified { get; set; }
        public string Procedure { get; set; }
        public string DataType { get; set; }
        public string Scenario { get; set; }
    }

    public class Base64CharSequenceType
    {
        /// <summary>
        /// The bytes are written as base64 text content.
        /// </summary>
        [XmlText(DataType = "base64Binary")] public byte[] Value { get; set; }
    }

    [XmlType(Namespace = "http://www.extra-standard.de/namespace/components/1")]
    public class DataType
    {
        /// <summary>
        /// The typed XmlElement maps a Base64CharSequenceType in Item to the element
        /// Base64CharSequence. Any other object type cannot be serialized.
        /// </summary>
        [XmlElement("Base64CharSequence", typeof(Base64CharSequenceType))] public object Item { get; set; }
    }

    public class TransportRequestHeaderType
    {
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public SenderType Sender { get; set; }
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ReceiverType Receiver { get; set; }
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public RequestDetailsType RequestDetails { get; set; }
    }

    public class TransportRequestBodyType
    {
        /// <summary>
        /// Each item must be a DataType and is written as a Data element in the components
        /// namespace.
        /// </summary>
        [XmlElement("Data", typeof(DataType), Namespace = "http://www.extra-standard.de/namespace/components/1")] public object[] Items { get; set; }
    }

    /// <summary>
    /// The request root is Transport in the request namespace. The response type uses the same
    /// local name in a different namespace, so the two cannot be confused.
    /// </summary>
    [XmlRoot("Transport", Namespace = "http://www.extra-standard.de/namespace/request/1")]
    [XmlType(Namespace = "http://www.extra-standard.de/namespace/request/1")]
    public class TransportRequestType
    {
        public TransportRequestHeaderType TransportHeader { get; set; }
        public TransportRequestBodyType TransportBody { get; set; }
        /// <summary>
        /// Written as version="1.3" because of the enum's XmlEnum.
        /// </summary>
        [XmlAttribute] public SupportedVersionsType version { get; set; }
        [XmlAttribute] public string profile { get; set; }
    }

    /// <summary>One result of the receiver: its code (E00 received, E84, E99 ...) and text.</summary>
    public class FlagType
    {
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ClassifiableIDType Code { get; set; }
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public TextType Text { get; set; }
        /// <summary>
        /// Written as an attribute on Flag. Its values are kept as plain strings.
        /// </summary>
        [XmlAttribute] public string weight { get; set; }
    }

    public class ReportType
    {
        /// <summary>
        /// Without a wrapping element, each FlagType becomes one Flag element directly under
        /// Report.
        /// </summary>
        [XmlElement("Flag", Namespace = "http://www.extra-standard.de/namespace/components/1")] public FlagType[] Flag { get; set; }
        /// <summary>
        /// Kept as a string, as received.
        /// </summary>
        [XmlAttribute] public string highestWeight { get; set; }
    }

    public class ResponseDetailsType
    {
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ClassifiableIDType ResponseID { get; set; }
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ReportType Report { get; set; }
    }

    public class TransportResponseHeaderType
    {
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ResponseDetailsType ResponseDetails { get; set; }
    }

    /// <summary>
    /// Response root: Transport in the response namespace.
    /// </summary>
    [XmlRoot("Transport", Namespace = "http://www.extra-standard.de/namespace/response/1")]
    [XmlType(Namespace = "http://www.extra-standard.de/namespace/response/1")]
    public class TransportResponseType
    {
        public TransportResponseHeaderType TransportHeader { get; set; }
        [XmlAttribute] public SupportedVersionsType version { get; set; }
        [XmlAttribute] public string profile { get; set; }
    }

    /// <summary>The error the receiver reports instead of a response (the fault detail).</summary>
    [XmlRoot("ExtraError", Namespace = "http://www.extra-standard.de/namespace/response/1")]
    public class ExtraErrorType
    {
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ReportType Report { get; set; }
    }

    /// <summary>The SOAP body of a request: the eXTra Transport element itself, not wrapped in the operation.</summary>
    [MessageContract(IsWrapped = false)]
    public class executeRequest
    {
        public executeRequest() { }
        public executeRequest(TransportRequestType Transport) { this.Transport = Transport; }
        /// <summary>
        /// With IsWrapped false, Transport is the SOAP body element itself, serialized in the
        /// request namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.extra-standard.de/namespace/request/1", Order = 0)] public TransportRequestType Transport;
    }

    /// <summary>The SOAP body of a reply: the eXTra Transport element of the response namespace.</summary>
    [MessageContract(IsWrapped = false)]
    public class executeResponse
    {
        /// <summary>
        /// The reply body is read as the response-namespace Transport element.
        /// </summary>
        [MessageBodyMember(Namespace = "http://www.extra-standard.de/namespace/response/1", Order = 0)] public TransportResponseType Transport;
    }

    [ServiceContract(Namespace = "http://www.extra-standard.de/namespace/service/1")]
    [XmlSerializerFormat(SupportFaults = true)]
    public interface IExtra
    {
        /// <summary>
        /// An empty Action and the ReplyAction "*" leave the SOAP action empty and accept a reply
        /// with any action. Faults are read as the service-namespace ExtraErrorType.
        /// </summary>
        [OperationContract(Action = "", ReplyAction = "*")]
        [FaultContract(typeof(service.ExtraErrorType), Action = "", Name = "ExtraError")]
        executeResponse execute(executeRequest request);
    }

    /// <summary>Client of the eXTra web service: one call sends a transport request.</summary>
    public class ExtraClient : ClientBase<IExtra>, IExtra
    {
        /// <summary>
        /// Binding and address are supplied by the caller. Nothing about the endpoint is fixed
        /// here.
        /// </summary>
        public ExtraClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        /// <summary>
        /// Explicit implementation: the message contract call goes straight to the WCF channel.
        /// </summary>
        executeResponse IExtra.execute(executeRequest request) => Channel.execute(request);

        /// <summary>
        /// Wraps a bare TransportRequestType in executeRequest and unwraps the reply's Transport,
        /// so callers work only with the eXTra types.
        /// </summary>
        public TransportResponseType execute(TransportRequestType request) => ((IExtra)this).execute(new executeRequest(request)).Transport;
    }
}

namespace Ql.XRepo.Extra.extra13.service
{
    /// <summary>The fault detail as the service contract declares it.</summary>
    [XmlRoot("ExtraError", Namespace = "http://www.extra-standard.de/namespace/service/1")]
    public class ExtraErrorType
    {
        /// <summary>
        /// Report stays in the components namespace, while the root is in the service namespace
        /// that the FaultContract names.
        /// </summary>
        [XmlElement(Namespace = "http://www.extra-standard.de/namespace/components/1")] public ReportType Report { get; set; }
    }
}
