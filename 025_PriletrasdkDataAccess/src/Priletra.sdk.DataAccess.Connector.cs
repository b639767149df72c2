/*
 * Holds the web-service base URL and an optional proxy, and fetches the databases for an
 * activation number and secret. GetDatenbanken blocks on GetDatenbankenAsync through
 * SyncAsync.RunSync. The async method sends a GET request with no token, asking for all fields of
 * the named databases. It then attaches this connector to each returned DatenbankAccess, so later
 * requests use its proxy.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net;
using System.Net.Sockets;
using System.Net.Http;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.RequestModels;
using System.Threading.Tasks;
using System.Threading;

namespace Priletra.sdk.DataAccess
{
    /// <summary>
    /// Datenbank-Connector
    /// </summary>
    public class Connector
    {
        /// <summary>
        /// Address of Priletra WebService (Debug)
        /// </summary>
        private const string WebServiceAddressDebug = "https://www.webservice.example/Webservices/Priletra.Webservice.Debug/";
        /// <summary>
        /// Address of Priletra WebService
        /// </summary>
        private const string WebServiceAddressRelease   = "https://www.webservice.example/Webservices/Priletra.Webservice/";

        /// <summary>
        /// Defaults to the release address and is joined directly with the request path in
        /// GetDatenbankenAsync.
        /// </summary>
        public string URL { get; set; } = WebServiceAddressRelease;
        public IWebProxy Proxy { get; set; } = null;

        /// <summary>
        /// Authentifizierung für Datenbanken
        /// </summary>
        public MultiResponseModel<DatenbankAccess> GetDatenbanken(string AktivierungsNo, string AktivierungsSec, IEnumerable<string> Dbnamen = null)
             => SyncAsync.RunSync(() => GetDatenbankenAsync(AktivierungsNo, AktivierungsSec, Dbnamen, default(CancellationToken)));

        /// <summary>
        /// A null Dbnamen is passed unchanged into the request model.
        /// </summary>
        public async Task<MultiResponseModel<DatenbankAccess>> GetDatenbankenAsync(string AktivierungsNo, string AktivierungsSec, IEnumerable<string> Dbnamen, CancellationToken CancelToken)
        {
            Essentials.TryDeserializeResponse(
                await Essentials.ApiRequestAsJson<string>(Proxy, URL + "/sdk/GetDatenbanken", "", Essentials.Method._GET, new DatenbankenVonAktivierungRequestModel()
                {
                    AktivierungsNo = AktivierungsNo,
                    AktivierungsSec = AktivierungsSec,
                    DBnames = Dbnamen,
                    RequestedFields = DatenbankenVonAktivierungRequestModel.Fields.All
                }, CancelToken),
                out MultiResponseModel<DatenbankAccess> Result);

            // Die Proxies müssen auch konfiguriert werden
            if (Result.Count > 0)
            {
                foreach (var item in Result)
                {
                    // Each database keeps a reference to this connector rather than a copy, so
                    // later changes to Proxy are seen through Datenbank.Connector.
                    item.Connector = this;
                }
            }

            return Result;
        }
    }
}
