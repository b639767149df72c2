/*
 * Builds one LBR form request in the eXTra transport format, sends it over a
 * certificate-authenticated WCF SOAP connection and turns the result into an LBRResponse.
 * SendLBRFormular serializes the form to XML, wraps its UTF-8 bytes in a TransportRequestType and
 * picks a client certificate. It then calls the service and maps either the returned report or a
 * fault's error report to a return code and text. Connection and other exceptions are turned into
 * a response with their message instead of being thrown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Serialization;
using System.Windows;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography.Xml;
using Priletra.life.data.EntityClasses;
using Priletra.Resources;
using Priletra.life.Enums;
using Priletra.life.Enumerations;
using Priletra.life.Models.Utils;
using Priletra.life.Tools;
using Priletra.life.Models;
using Ql.LLCloud.LLCloudService;
using Priletra.life.ActionHelpers.Personen;
using Raldero.Infrastructure;
using Raldero.bamf.inge.er;
using Ql.XRepo.Extra.extra13;
using System.Linq;
using System.Security.Authentication;
using System.Net;
using System.ComponentModel.DataAnnotations;
using Ql.XRepo.Extra.extra13.LBR;
using DataType = Ql.XRepo.Extra.extra13.DataType;

namespace Priletra.life.Extra
{
    public static class LbrService
    {
        private const SupportedVersionsType Version = SupportedVersionsType.Item13;
        /// <summary>
        /// The profile, procedure, data type and scenario URIs are written into the request header
        /// and identify the LBR request-with-acknowledgement exchange.
        /// </summary>
        private const string Profilierung = "http://www.extra-standard.de/profile/LBR/1.3";
        private const string Fachverfahren = "http://www.extra-standard.de/procedures/LBR";
        private const string Anwendungsfall = "http://www.extra-standard.de/datatypes/AnfrageLBR";
        private const string Kommunikationsbeziehung = "http://www.extra-standard.de/scenario/request-with-acknowledgement";

        /// <summary>
        /// The positive values equal the numeric part of the service's flag codes, such as E84
        /// giving 84. The negative values mark local outcomes that have no matching service code.
        /// </summary>
        public enum LBRReturnCodes
        {
            [Description("Kein Fehlercode")]
            KeinCode = -2,
            [Description("Unbekannter Fehlercode")]
            Unbekannt = -1,
            [Description("Sendung erfolgreich empfangen")]
            E00 = 0,
            [Description("Fehlercode 84: Beim Aufruf des Fachdienstes ist ein unerwarteter Fehler aufgetreten.")]
            E84 = 84,
            [Description("Fehlercode 99: Beim Empfang der Daten wurde ein Fehler festgestellt. Die Daten konnten nicht korrekt bei der DRV gespeichert werden.")]
            E99 = 99
        }

        /// <summary>
        /// Result handed back to the caller. ReturnCode starts as KeinCode until a flag code or a
        /// caught exception sets it.
        /// </summary>
        public class LBRResponse
        {
            public LBRReturnCodes ReturnCode { get; set; } = LBRReturnCodes.KeinCode;
            public String ErrorText { get; set; }
            public Exception Exception { get; set; }
        }

        /// <summary>
        /// SenderID and RequestID go into the transport header, AdminID selects the signing
        /// certificate and TnName is only passed to the certificate-use log. The method returns
        /// null instead of an LBRResponse when no certificate can be found.
        /// </summary>
        public static LBRResponse SendLBRFormular(string SenderID, string RequestID, int AdminID, string TnName, LBRFORM Formular)
        {
            string xml;
            using (MemoryStream memstream = new MemoryStream())
            {
                // Forces the XML root element name to LBRFORM, whatever root the type itself would
                // produce.
                XmlRootAttribute xmlRoot = new XmlRootAttribute("LBRFORM");
                XmlSerializer serializer = new XmlSerializer(typeof(LBRFORM), xmlRoot);
                serializer.Serialize(memstream, Formular);
                memstream.Flush();
                // Rewinds the stream so the reader starts at the beginning of the serialized
                // document rather than at its end.
                memstream.Position = 0;
                xml = new StreamReader(memstream).ReadToEnd();
            }
            var request = new TransportRequestType()
            {
                version = SupportedVersionsType.Item13,
                profile = Profilierung,
                TransportHeader = new TransportRequestHeaderType()
                {
                    Sender = new SenderType()
                    {
                        SenderID = new ClassifiableIDType()
                        {
                            Value = SenderID
                        }
                    },
                    Receiver = new ReceiverType()
                    {
                        ReceiverID = new ClassifiableIDType()
                        {
                            Value = App.ClientDbSettings.LbrKennungDSRV
                        }
                    },
                    RequestDetails = new RequestDetailsType()
                    {
                        RequestID = new ClassifiableIDType()
                        {
                            Value = RequestID
                        },
                        TimeStamp = DateTime.Now.ToUniversalTime(),
                        TimeStampSpecified = true,
                        Procedure = Fachverfahren,
                        DataType = Anwendungsfall,
                        Scenario = Kommunikationsbeziehung
                    }
                },

                TransportBody = new TransportRequestBodyType()
                {
                    Items = new object[] { new DataType()
                    {
                        // The form travels as bytes: the XML string is encoded back to UTF-8 and
                        // placed as the single item of the body.
                        Item = new Base64CharSequenceType()
                        {
                            Value = Encoding.UTF8.GetBytes(xml)
                        }
                    } }
                }
            };
            // response holds a normal reply and error holds a fault's detail. At most one of them
            // is set, and both feed the flag evaluation after the try block.
            LBRResponse FormularResponse = new LBRResponse();
            TransportResponseType response = null;
            ExtraErrorType error = null;
            try
            {
                Signature sig = new Signature();
                X509Certificate2 cert = null;

                Priletra.life.data.EntityClasses.Certificates certrecord;
                // Certificate order: a stored certificate for this admin is tried first, then the
                // external certificate. If both fail, the method ends with null before any
                // connection is made.
                certrecord = sig.GetCertificateForLBRAutosignature(AdminID);

                if (certrecord != null)
                    cert = sig.GetInternCertificate(certrecord);
                if (cert is null)
                    cert = sig.GetExternCertificate();
                if (cert is null)
                    return null;

                // Only a certificate taken from a stored record is logged, because the log entry
                // needs that record's UserID.
                if (certrecord != null)
                {
                    sig.LogCertificateUse(certrecord.UserID, null, TnName);
                }

                // A client database setting chooses between the test server address and the
                // productive one.
                EndpointAddress endpointAddress = new EndpointAddress(new Uri(App.ClientDbSettings.EnableLbrTestEnvironment ? App.DbSettings.LbrTestServerAddress : App.DbSettings.LbrProductiveServerAddress));
                WSHttpBinding binding = new WSHttpBinding(SecurityMode.Transport);
                // Allows replies of up to 10 * 1024 * 1024 bytes.
                binding.MaxReceivedMessageSize = 10485760;
                // The selected certificate is presented as the TLS client credential.
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
                // Damit wcf keine UTF8-Signatur im Body sendet, wird ein Custom-Encoding verwendet ohne UTF8-Encoding
                BindingElementCollection cec = binding.CreateBindingElements();
                cec.RemoveAll<TextMessageEncodingBindingElement>();
                // Index 0 places the ISO-8859-1, SOAP 1.1 text encoder ahead of the remaining
                // elements, which keeps the transport element last in the stack.
                cec.Insert(0, new CustomTextMessageBindingElement("ISO-8859-1", "text/xml", MessageVersion.Soap11));
                ExtraClient client = new ExtraClient(new CustomBinding(cec), endpointAddress);
                client.ClientCredentials.ClientCertificate.Certificate = cert;
                response = client.execute(request);
            }
            catch (FaultException<global::Ql.XRepo.Extra.extra13.service.ExtraErrorType> ex)
            {
                // The fault detail arrives as the service-namespace ExtraErrorType. Serializing it
                // and reading it back in the same XML namespace turns it into the other
                // ExtraErrorType, whose Report has the same ReportType as a normal response.
                XmlSerializer xs = new XmlSerializer(typeof(global::Ql.XRepo.Extra.extra13.service.ExtraErrorType), "http://www.extra-standard.de/namespace/response/1");
                using (MemoryStream memstream = new MemoryStream())
                {
                    xs.Serialize(memstream, ex.Detail);
                    memstream.Flush();
                    memstream.Position = 0;

                    // After deserialization, error carries the fault report; the code and text are
                    // taken from it below.
                    XmlSerializer errorSerializer = new XmlSerializer(typeof(ExtraErrorType), "http://www.extra-standard.de/namespace/response/1");
                    error = (ExtraErrorType)errorSerializer.Deserialize(memstream);
                }
            }
            catch (System.ServiceModel.Security.SecurityNegotiationException ex)
            {
                // Security and protocol failures get a message about a rejected certificate, with
                // the original message appended as HTML.
                FormularResponse.ReturnCode = LBRReturnCodes.Unbekannt;
                FormularResponse.ErrorText = $"Die sichere Verbindung zur DRV konnte nicht aufgebaut werden. Möglicherweise wurde das verwendete Zertifikat abgelehnt.<br /><br /><u>Fehlertext:</u><br />{ex.Message}";
                FormularResponse.Exception = ex;
            }
            catch (System.ServiceModel.ProtocolException ex)
            {
                FormularResponse.ReturnCode = LBRReturnCodes.Unbekannt;
                FormularResponse.ErrorText = $"Die Verbindung zur DRV konnte nicht aufgebaut werden. Möglicherweise wurde das verwendete Zertifikat abgelehnt.<br /><br /><u>Fehlertext:</u><br />{ex.Message}";
                FormularResponse.Exception = ex;
            }
            catch (Exception ex)
            {
                FormularResponse.ReturnCode = LBRReturnCodes.Unbekannt;
                FormularResponse.ErrorText = $"Unerwarteter Fehler ({ex.GetType()}):<br />{ex.Message}";
                FormularResponse.Exception = ex;
            }
            finally
            {
                // Clears any process-wide server certificate validation callback after each call,
                // whether it succeeded or failed.
                ServicePointManager.ServerCertificateValidationCallback = null;
            }
            // A fault report takes precedence over a normal response report. Only the first flag
            // of the report is evaluated.
            ReportType report = error?.Report ?? response?.TransportHeader?.ResponseDetails?.Report;
            FlagType f = report?.Flag?.FirstOrDefault();

            var code = f?.Code?.Value;
            switch (code)
            {
                case "E00":
                    FormularResponse.ReturnCode = LBRReturnCodes.E00;
                    FormularResponse.ErrorText = f.Text.Value;
                    break;
                case "E99":
                    FormularResponse.ReturnCode = LBRReturnCodes.E99;
                    FormularResponse.ErrorText = f.Text.Value;
                    break;
                case "E84":
                    FormularResponse.ReturnCode = LBRReturnCodes.E84;
                    FormularResponse.ErrorText = f.Text.Value;
                    break;
                // No code at all: when an exception was caught, its return code and text stay in
                // place. Otherwise the result is KeinCode with a fixed message. A caught
                // FaultException does not set Exception, so a fault report without a flag also
                // ends here as KeinCode.
                case "" or null:
                    if (FormularResponse.Exception is not null)
                        //FormularResponse.ErrorText is already set
                        break;

                    FormularResponse.ReturnCode = LBRReturnCodes.KeinCode;
                    FormularResponse.ErrorText = "Es wurde weder ein Fehlercode noch ein Fehlertext zurückgegeben";
                    break;
                default:
                    FormularResponse.ReturnCode = LBRReturnCodes.Unbekannt;
                    // An unrecognised code is kept visible by combining it with the flag text on
                    // two lines.
                    FormularResponse.ErrorText = $"{code}{Environment.NewLine}{f?.Text.Value}";
                    break;
            }
            return FormularResponse;
        }
    }
}
