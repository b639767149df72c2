/*
 * Holds what every input message shares: the Transaktionssteuerung block, the service version
 * chosen for the current environment and today's date, and a WCF client built for that version.
 * The three-argument constructor runs in a fixed order: it stores the environment flag, picks the
 * version, sets the address prefix and then creates the client, since each step reads what the one
 * before set. Derived classes supply EndpointAddress and implement Send, which casts Client to the
 * generated client type matching Version.
 */
using Priletra.bamf.Data;
using Priletra.bamf.OutputMessages;
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml.Serialization;

namespace Priletra.bamf.InputMessages
{
    /// <summary>
    /// Das Eingabedokument einer Nachricht.
    /// </summary>
    public abstract class InputMessageBase
    {
        [XmlIgnore]
        public IngeHistoryType Version;

        internal bool UseTestEnvironment;

        [XmlIgnore]
        internal object Client;

        private Priletra.bamf.Data.Transaktionssteuerung transaktionssteuerungField;

        [XmlIgnore]
        private const string PrefixTest = @"https://services.test.migra.bamf.de/InGeOnline/traeger/";

        [XmlIgnore]
        private const string PrefixProductive = @"https://services.migra.bamf.de/InGeOnline/traeger/";

        [XmlIgnore]
        public abstract string EndpointAddress { get; }

        ///<summary>
        ///Mit dieser Methode wird die InputMessage an den Endpunkt gesendet und die OutputMessage entgegen genommen.
        ///Die Wrapping-Klassen der InputMessage und der OutputMessage werden online generiert, jedoch nach ihrer genauen Version unterschieden.
        ///</summary>
        public abstract OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage);

        /// <summary>
        /// Das Präfix für die Adresse lässt sich wie folgt festlegen: <br/>
        /// https://services.test.migra.bamf.de/InGeOnline/traeger/ oder https://services.migra.bamf.de/InGeOnline/traeger/. <br/>
        /// </summary>
        [XmlIgnore]
        protected string AddressPrefix = "";

        /// <summary>
        /// For XmlSerializer only; Version, AddressPrefix and Client stay unset, so such an
        /// instance cannot send.
        /// </summary>
        public InputMessageBase()
        {

        }
        public InputMessageBase(bool UseTestEnvironment, string Username, string Password)
        {
            this.UseTestEnvironment = UseTestEnvironment;
            DetermineVersion();
            AddressPrefix = UseTestEnvironment ? PrefixTest : PrefixProductive;
            CreateClient(Username, Password);
        }
        internal void DetermineVersion()
        {
            Type MessageType = GetType();
            // Sorts all history entries newest first by the environment's valid-from date, keeps
            // entries already valid today for this runtime type, and takes the first. If entries
            // for 2.0 and 2.3 exist but only 2.0's productive date has passed, 2.0 is chosen in
            // production.
            Version = Priletra.bamf.Version.IngeHistory.OrderByDescending(y => UseTestEnvironment ? y.ValidFromTest : y.ValidFromProductive)
                .Where(x => (UseTestEnvironment && x.ValidFromTest <= DateTime.Now.Date || !UseTestEnvironment && x.ValidFromProductive <= DateTime.Now.Date) && x.MessageType == MessageType).FirstOrDefault();
            // No matching entry means this message type may not be used yet in the chosen
            // environment.
            if (Version == null)
            {
                throw new NotSupportedException("Das aufgerufene Verfahren darf in der " + (UseTestEnvironment ? "Testumgebung" : "Produktivumgebung") +" noch nicht verwendet werden.");
            }
        }


        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public Priletra.bamf.Data.Transaktionssteuerung Transaktionssteuerung
        {
            get
            {
                return this.transaktionssteuerungField;
            }
            set
            {
                this.transaktionssteuerungField = value;
            }
        }

        /// <summary>
        /// Builds the binding as a CustomBinding because IncludeTimestamp and the SOAP 1.1 message
        /// version cannot be set on WSHttpBinding itself. The result is HTTPS with a username token
        /// in each message, with no credential negotiation and no security session.
        /// </summary>
        protected System.ServiceModel.Channels.CustomBinding GetChannelCustomBinding()
        {
            WSHttpBinding b = new WSHttpBinding();
            b.Security.Mode = SecurityMode.TransportWithMessageCredential;
            b.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            b.Security.Message.NegotiateServiceCredential = false;
            b.Security.Message.EstablishSecurityContext = false;
            BindingElementCollection e = b.CreateBindingElements();
            e.Find<SecurityBindingElement>().IncludeTimestamp = false;
            e.Find<TextMessageEncodingBindingElement>().MessageVersion = System.ServiceModel.Channels.MessageVersion.Soap11;
            return new System.ServiceModel.Channels.CustomBinding(e);
        }
        private void CreateClient(string Username, string Password)
        {
            // The address is built from the prefix, the endpoint path, the two-part version such
            // as "2.3", and "?WSDL".
            string Link = AddressPrefix + EndpointAddress + Version.Version.ToString(2) + "?WSDL";
            // The client is created by reflection, so ClientDataType must have a public
            // constructor taking a Binding and an EndpointAddress.
            Client = Activator.CreateInstance(Version.ClientDataType, new object[] { GetChannelCustomBinding(), new EndpointAddress(Link) }, null);
            // The property is looked up by name on the generated type; the username and password
            // are stored on the client's credentials and sent with every call.
            var kk = Version.ClientDataType.GetProperty("ClientCredentials");
            ClientCredentials clientCredentials = (ClientCredentials)kk.GetValue(Client, null);
            clientCredentials.UserName.UserName = Username;
            clientCredentials.UserName.Password = Password;
        }
    }
}
