using Microsoft.OData.Client;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Validation;
using Raldero.connect.core.Clients.Extensions;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Text;
using System.Xml;
using _edm = Microsoft.OData.Edm;

namespace Raldero.connect.core.Clients
{
    public partial class QlDataClient : DataServiceContext, IDisposable 
    {
        /// <summary>
        /// Gibt eine leere Liste von Emaw-Entries zurueck 
        /// </summary>
        /// <param name="Query"></param>
        /// <returns></returns>
        public IEnumerable<emaw.Types.EmawEntry> GetEmawEntries(emaw.Types.EmawQuery Query)
        {
            return new emaw.Types.EmawEntry[0];
        }

        #region Event-Handling

        public delegate void WebRequestEventHandler(object sender, WebRequestEventArgs e);
        public event WebRequestEventHandler? WebRequestStartedEvent;
        public event WebRequestEventHandler? WebRequestEndedEvent;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="QlDataClient"/>-Klasse.
        /// </summary>
        /// <param name="AccessToken">Liefert das Zugriffstoken fuer den OData-Dienst.</param>
        public QlDataClient(Func<string> AccessToken, string? ApiAuth = null, string? SourceIdent = null)
            : base(new Uri(ServiceUrlManager.ODataUrl))
        {
            this.BuildingRequest += BuildingRequestEventHandler;
            this.SendingRequest2 += SendingODataRequest;
            this.ReceivingResponse += ReceivingODataResponse;
            this.AccessToken = AccessToken;

            this.MergeOption = Microsoft.OData.Client.MergeOption.OverwriteChanges;

            this.EntityParameterSendOption = EntityParameterSendOption.SendOnlySetProperties;

            this.SaveChangesDefaultOptions = SaveChangesOptions.BatchWithIndependentOperations;

            this.ApiAuth = ApiAuth;
            this.SourceIdent = SourceIdent;

            this.Logger.Debug("New instance for ServiceUrl " + ServiceUrlManager.ODataUrl + " created");
        }

        // Receiving response from OData-Service 
        private void ReceivingODataResponse(object? sender, ReceivingResponseEventArgs e)
        {
            this.Logger.Debug($"Receiving data response: HTTP Code {e.ResponseMessage.StatusCode}");

            var _responseMessage = e.ResponseMessage;

            var respSetCookieHeader = _responseMessage.GetHeader("Set-Cookie");
            this.Logger.Debug("ReceivingODataResponse-CookieHeader: " + respSetCookieHeader);

            if (_responseMessage is HttpWebResponseMessage _response)
            {
                this.RaiseWebRequestEndedEvent(null);
            }
            else
            {
                this.RaiseWebRequestEndedEvent(null);
            }
        }

        // Sending request to OData-Service 
        private void SendingODataRequest(object? sender, SendingRequest2EventArgs e)
        {
            this.Logger.Debug($"Sending data request: {e.RequestMessage.Method} {e.RequestMessage.Url}");

            var _requestMessage = e.RequestMessage;

            if (_requestMessage is HttpClientRequestMessage _request)
            {
                this.RaiseWebRequestStartedEvent(_request.Url);
            }
            else
            {
                this.RaiseWebRequestStartedEvent(_requestMessage.Url);
            }
        }

        private void RaiseWebRequestStartedEvent(Uri? WebUri)
        {
            if (this.WebRequestStartedEvent != null)
                this.WebRequestStartedEvent(this, new WebRequestEventArgs(WebUri));
        }

        private void RaiseWebRequestEndedEvent(Uri? WebUri)
        {
            if (this.WebRequestEndedEvent != null)
                this.WebRequestEndedEvent(this, new WebRequestEventArgs(WebUri));
        }


        #endregion

        #region Eigenschaften
        /// <summary>
        /// Ruft die Funktion ab, die das Zugriffstoken liefert, oder legt sie fest.
        /// </summary>
        public Func<string> AccessToken { get; set; }

        internal NLog.Logger Logger
        {
            get
            {
                if (_Logger is not null)
                    return _Logger;
                else
                    return _Logger = NLog.LogManager.GetLogger("QlDataClient");
            }
        }

        #endregion


        /// <summary>
        /// There are no comments for Textbausteine in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToTextbausteine(Textbausteine textbausteine)
        {
            base.AddObject("Textbausteine", textbausteine);
        }
        /// <summary>
        /// There are no comments for Textbausteinfilter in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToTextbausteinfilter(Textbausteinfilter textbausteinfilter)
        {
            base.AddObject("Textbausteinfilter", textbausteinfilter);
        }
        /// <summary>
        /// There are no comments for TextbausteinfilterReg in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToTextbausteinfilterReg(TextbausteinfilterReg textbausteinfilterReg)
        {
            base.AddObject("TextbausteinfilterReg", textbausteinfilterReg);
        }
        /// <summary>
        /// There are no comments for ZeugnisseEintraege in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZeugnisseEintraege(ZeugnisseEintraege zeugnisseEintraege)
        {
            base.AddObject("ZeugnisseEintraege", zeugnisseEintraege);
        }
        /// <summary>
        /// There are no comments for ZeugnisseFaecher in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZeugnisseFaecher(ZeugnisseFaecher zeugnisseFaecher)
        {
            base.AddObject("ZeugnisseFaecher", zeugnisseFaecher);
        }
        /// <summary>
        /// There are no comments for ZeugnisseVorlagen in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZeugnisseVorlagen(ZeugnisseVorlagen zeugnisseVorlagen)
        {
            base.AddObject("ZeugnisseVorlagen", zeugnisseVorlagen);
        }
        /// <summary>
        /// There are no comments for ZeugnisseVorlagenEintraege in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZeugnisseVorlagenEintraege(ZeugnisseVorlagenEintraege zeugnisseVorlagenEintraege)
        {
            base.AddObject("ZeugnisseVorlagenEintraege", zeugnisseVorlagenEintraege);
        }
        /// <summary>
        /// There are no comments for Zielvereinbarungen in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZielvereinbarungen(Zielvereinbarungen zielvereinbarungen)
        {
            base.AddObject("Zielvereinbarungen", zielvereinbarungen);
        }
        /// <summary>
        /// There are no comments for ZielvereinbarungenAufgaben in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZielvereinbarungenAufgaben(ZielvereinbarungenAufgaben zielvereinbarungenAufgaben)
        {
            base.AddObject("ZielvereinbarungenAufgaben", zielvereinbarungenAufgaben);
        }
        /// <summary>
        /// There are no comments for ZielvereinbarungenFoerderbedarf in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZielvereinbarungenFoerderbedarf(ZielvereinbarungenFoerderbedarf zielvereinbarungenFoerderbedarf)
        {
            base.AddObject("ZielvereinbarungenFoerderbedarf", zielvereinbarungenFoerderbedarf);
        }
        /// <summary>
        /// There are no comments for ZielvereinbarungenInhalte in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZielvereinbarungenInhalte(ZielvereinbarungenInhalte zielvereinbarungenInhalte)
        {
            base.AddObject("ZielvereinbarungenInhalte", zielvereinbarungenInhalte);
        }
        /// <summary>
        /// There are no comments for ZuschlagNichtErhaltenGruende in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZuschlagNichtErhaltenGruende(ZuschlagNichtErhaltenGruende zuschlagNichtErhaltenGruende)
        {
            base.AddObject("ZuschlagNichtErhaltenGruende", zuschlagNichtErhaltenGruende);
        }
        /// <summary>
        /// There are no comments for Zustaendigkeiten in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZustaendigkeiten(Zustaendigkeiten zustaendigkeiten)
        {
            base.AddObject("Zustaendigkeiten", zustaendigkeiten);
        }
        /// <summary>
        /// There are no comments for ZustaendigkeitenBase in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToZustaendigkeitenBase(ZustaendigkeitenBase zustaendigkeitenBase)
        {
            base.AddObject("ZustaendigkeitenBase", zustaendigkeitenBase);
        }
        /// <summary>
        /// There are no comments for GetLeistungenByGroupIdResult in the schema.
        /// </summary>
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual void AddToGetLeistungenByGroupIdResult(GetLeistungenByGroupIdResultTypedViewRow getLeistungenByGroupIdResultTypedViewRow)
        {
            base.AddObject("GetLeistungenByGroupIdResult", getLeistungenByGroupIdResultTypedViewRow);
        }

        #region Ereignishandler
        private void BuildingRequestEventHandler(object? sender, BuildingRequestEventArgs e)
        {
            if (AccessToken == null)
                throw new ArgumentNullException(nameof(AccessToken));

            e.Headers.Add("Authorization", "Bearer " + AccessToken());
            e.Headers.Add("X-Source", SourceIdent);
            if (ApiAuth is not null)
            {
                e.Headers.Add("X-Priletra.life.ApiAuth", ApiAuth);
            }

            if (!string.IsNullOrEmpty(WebProxyHandler.RouteIdCookieName))
                e.Headers.Add("Set-Cookie", $"{WebProxyHandler.RouteIdCookieName}={WebProxyHandler.RouteIdCookieContent}; path=/; httponly; secure; SameSite=None");
        }
        #endregion

        #region SaveChangesAsync
        /// <summary>
        /// Speichert die Aenderungen und gibt die Antwort des Dienstes als <see cref="QlDataResponse"/> zurueck.
        /// </summary>
        /// <returns></returns>
        public async Task<QlDataResponse> SaveChangesAsync()
        {
            DataServiceResponse response = await base.SaveChangesAsync();
            return new QlDataResponse(response);
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            this.WebRequestStartedEvent = null;
            this.WebRequestEndedEvent = null;
        }
        #endregion

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private abstract class GeneratedEdmModel
        {
            [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private const string filePath = "DataAccessServiceCsdl.xml";

            [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private static IEdmModel ParsedModel = LoadModelFromString();

            [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public static IEdmModel GetInstance()
            {
                return ParsedModel;
            }

            [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private static IEdmModel LoadModelFromString()
            {
                using (XmlReader reader = CreateXmlReader())
                {
                    if (!CsdlReader.TryParse(reader, false, out IEdmModel edmModel, out IEnumerable<EdmError> errors))
                    {
                        StringBuilder errorMessages = new StringBuilder();
                        foreach (EdmError error in errors)
                        {
                            errorMessages.Append(error.ErrorMessage);
                            errorMessages.Append("; ");
                        }
                        throw new InvalidOperationException(errorMessages.ToString());
                    }
                    return edmModel;
                }
            }

            [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private static XmlReader CreateXmlReader(string edmxToParse)
            {
                return XmlReader.Create(new StringReader(edmxToParse));
            }

            [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private static XmlReader CreateXmlReader()
            {
                try
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    string resourcePath = assembly.GetManifestResourceNames().Single(name => name.EndsWith(filePath));
                    Stream? resourceStream = assembly.GetManifestResourceStream(resourcePath);
                    return XmlReader.Create(new StreamReader(resourceStream!));
                }
                catch (XmlException e)
                {
                    throw new XmlException("Failed to create an XmlReader from the stream. Check if the resource exists.", e);
                }
            }
        }
    }
}
