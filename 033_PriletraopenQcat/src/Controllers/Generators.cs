/*
 * Builds the fixed parts of an upload: a catalog header stamped with the current time, an
 * update-catalog wrapper, and a client for the upload web service over an HTTPS binding.
 * CreateClient reads the KURSNET_URL environment variable on each call and otherwise uses the
 * constant endpoint.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using Priletra.openQcat.KursnetServiceReference;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Controllers {
    public class Generators {
        [XmlIgnore()]
        private const string EndpointAddress = @"https://www.kursnet-online.arbeitsagentur.de/onlinekurs/ws-kursnet/UploadOpenq?wsdl";
        [XmlIgnore()]
        internal object Client;

        /// <summary>
        /// Each call builds a new header, so GENERATION_DATE is the local time of that call. The
        /// Specified flags are set because XmlSerializer leaves out the currency and date values
        /// without them.
        /// </summary>
        public static typeHEADER Header() {
            return new typeHEADER() {
                GENERATOR_INFO = "Priletra.life open-Qcat 1.0.0",
                CATALOG = new typeCATALOG() {
                    LANGUAGE = typeLANGUAGES.deu,
                    CATALOG_ID = "<catalog-id>",
                    CATALOG_VERSION = "Vers_KURSNET",
                    CATALOG_NAME = "Priletra.life-Export für Kursnet",
                    GENERATION_DATE = DateTime.Now,
                    CURRENCY = typeCURRENCIES.EUR,
                    CURRENCYSpecified = true,
                    GENERATION_DATESpecified = true
                },
                DOCUMENT_CREATOR = new typeCONTACT() {
                    FIRST_NAME = "Seltania GmbH",
                    LAST_NAME = "Priletra.life",
                    PHONE = "+49.30.12345670",
                    FAX = "+49.30.123456799",
                    ADDRESS = new typeADDRESS() {
                        NAME = "Seltania GmbH",
                        STREET = "Musterstraße 1",
                        ZIP = "12345",
                        CITY = "Musterstadt",
                        URL = "https://www.vendor.example"
                    }
                }
            };
        }

        /// <summary>
        /// New or changed services go under NEW and removals under DELETE. The sequence number is
        /// written as an XML attribute typed integer.
        /// </summary>
        internal static OPENQCATUPDATE_CATALOG UpdateCatalog(string SequenceNumber, typeSERVICE[] ChangedOrAddedServices, typeSERVICE_DELETION[] DeletedServices) {
            return new OPENQCATUPDATE_CATALOG() {
                seq_number = SequenceNumber,
                NEW = ChangedOrAddedServices,
                DELETE = DeletedServices
            };
        }

        /// <summary>
        /// BasicHttpsBinding carries the calls over HTTPS. Only the close timeout, two minutes,
        /// differs from the defaults.
        /// </summary>
        protected static System.ServiceModel.Channels.Binding GetChannelCustomBinding() {
            BasicHttpsBinding Binding = new BasicHttpsBinding() {
                CloseTimeout = new TimeSpan(0, 2, 0)
            };
            return Binding;
        }

        public static UploadOpenqPortTypeClient CreateClient() {
            // The endpoint is the constant address of the portal's upload service; KURSNET_URL replaces it (a local stand-in).
            return new UploadOpenqPortTypeClient(GetChannelCustomBinding(), new System.ServiceModel.EndpointAddress(Environment.GetEnvironmentVariable("KURSNET_URL") ?? EndpointAddress));
        }
    }
}
