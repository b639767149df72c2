/*
 * Shared base for the input messages: the constructor selects the newest contract version already
 * valid in the chosen environment, builds the service address and creates a client of the type
 * that version names, and the Transaktionssteuerung property supplies the transaction control that
 * each Send implementation copies into its request. Construction order matters, because
 * CreateClient reads the Version and AddressPrefix set before it.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;
using Raldero.bamf.inge.OutputMessages;

namespace Raldero.bamf.inge.InputMessages;

public abstract class InputMessageBase
{
    #region Global

    [XmlIgnore] private const string PrefixTest = "https://services.test.migra.bamf.de/InGeOnline/traeger/";

    [XmlIgnore] private const string PrefixProductive = "https://services.migra.bamf.de/InGeOnline/traeger/";

    [XmlIgnore] public IngeHistoryType Version;
    internal bool UseTestEnvironment;

    /// <summary>
    /// Held as object because the client type differs per version; subclasses cast it back in their
    /// Send methods.
    /// </summary>
    [XmlIgnore] internal object Client;

    [XmlIgnore] protected string AddressPrefix = "";
    
    [XmlIgnore] public abstract string EndpointAddress { get; }

    /// <summary>
    /// This method sends the request to the service.
    /// </summary>
    /// <param name="InputMessage">The generated input message used for serialization and debugging.</param>
    /// <param name="OriginalOutputMessage">The result from the service.</param>
    public abstract OutputMessageBase Send(out object InputMessage, out object OriginalOutputMessage);

    public InputMessageBase()
    {
    }

    /// <param name="UseTestEnvironment">Determines whether to use the test address prefix.</param>
    /// <param name="Username">The sender's ID that has been assigned to you as a user name.</param>
    /// <param name="Password">The sender's password for InGe.</param>
    public InputMessageBase(bool UseTestEnvironment, string Username, string Password)
    {
        this.UseTestEnvironment = UseTestEnvironment;
        DetermineVersion();
        // INGE_URL (e.g. https://127.0.0.1:5001/InGeOnline/traeger/) replaces both prefixes, for a local stand-in.
        AddressPrefix = Environment.GetEnvironmentVariable("INGE_URL") ?? (UseTestEnvironment ? PrefixTest : PrefixProductive);

        CreateClient(Username, Password);
    }

    internal void DetermineVersion()
    {
        var MessageType = GetType();
        // Sorts newest first by the date for the active environment, then takes the first entry
        // for this runtime type whose date is on or before today; with entries for 1.0, 2.0 and
        // 2.3 where only 2.3 starts after today, 2.0 is chosen.
        Version = Raldero.bamf.inge.Version.IngeHistory
            .OrderByDescending(y => UseTestEnvironment ? y.ValidFromTest : y.ValidFromProductive)
            .FirstOrDefault(x => (UseTestEnvironment && x.ValidFromTest <= DateTime.Now.Date ||
                                  !UseTestEnvironment && x.ValidFromProductive <= DateTime.Now.Date) &&
                                 x.MessageType == MessageType);
        
        // No match means no version of this message is valid yet in that environment; throwing
        // here also keeps CreateClient from running with a null Version.
        if (Version == null)
        {
            throw new NotSupportedException(
                $"Das aufgerufene Verfahren darf in der {(UseTestEnvironment ? "Testumgebung" : "Produktivumgebung")} noch nicht verwendet werden.");
        }
    }

    #endregion

    #region Transaktionssteuerung

    private Data.Transaktionssteuerung transaktionssteuerungField;

    [XmlElementAttribute(Order = 0)]
    public Data.Transaktionssteuerung Transaktionssteuerung
    {
        get { return transaktionssteuerungField; }
        set { transaktionssteuerungField = value; }
    }

    #endregion

    #region ChannelFactory
    
    /// <summary>
    /// Username and password travel in the SOAP security header over HTTPS, and no negotiation or
    /// security session is set up, so each request carries its own credentials.
    /// </summary>
    protected CustomBinding GetChannelCustomBinding()
    {
        var wsHttpBinding = new WSHttpBinding()
        {
            Security =
            {
                Mode = SecurityMode.TransportWithMessageCredential
            }
        };
        wsHttpBinding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
        wsHttpBinding.Security.Message.NegotiateServiceCredential = false;
        wsHttpBinding.Security.Message.EstablishSecurityContext = false;
        var binding = ((Binding)wsHttpBinding);

        BindingElementCollection bindingElements = binding.CreateBindingElements();

        // Adjusted after conversion to binding elements: the security header omits its timestamp,
        // and messages use SOAP 1.1 instead of the WSHttpBinding default.
        bindingElements.Find<SecurityBindingElement>().IncludeTimestamp = false;
        bindingElements.Find<TextMessageEncodingBindingElement>().MessageVersion =
            MessageVersion.Soap11;

        return new CustomBinding(bindingElements);
    }

    #endregion

    #region ClientCreation

    private void CreateClient(string Username, string Password)
    {
        var endpointAddress = AddressPrefix + EndpointAddress + Version.Version.ToString(2) + "?WSDL";

        // Calls the client type's constructor taking a Binding and an EndpointAddress; a type
        // without such a constructor makes Activator throw MissingMethodException.
        Client = Activator.CreateInstance(Version.ClientDataType,
            [ GetChannelCustomBinding(), new EndpointAddress(endpointAddress)]);

        // Read by reflection because Client is typed as object; the credentials are set here,
        // before any call opens the channel.
        var ClientCredentialsProperty = Version.ClientDataType.GetProperty("ClientCredentials");
        var clientCredentials =
            (System.ServiceModel.Description.ClientCredentials)ClientCredentialsProperty.GetValue(Client);
        clientCredentials.UserName.UserName = Username;
        clientCredentials.UserName.Password = Password;
    }
    #endregion
}
