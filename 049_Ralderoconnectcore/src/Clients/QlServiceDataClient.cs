/*
 * Wraps the service-order endpoints under one base address. Reads go through GetJsonAsync, which
 * throws on any non-success status, and writes go through PostJsonAsync, which hands back the raw
 * response so each caller picks its own failure rule. Create, update and cancel report failure as
 * null or false, the four staff state changes throw, and the two text reads return the body
 * unparsed.
 */
using Raldero.connect.core.DataModels;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Client for the service orders (support and data orders of a customer) on the data access
    /// server; built by QlIdentityClient.CreateQlServiceDataClient with the current access token.
    /// Written from its callers: each member is one call of the service-order page.
    /// </summary>
    public class QlServiceDataClient : BearerHttpClient
    {
        public readonly string ServiceAddress = ServiceUrlManager.DataAccessServerUrl + "/ServiceOrder";
        /// <summary>
        /// Case-insensitive matching lets camelCase server JSON fill the PascalCase model
        /// properties.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions() { PropertyNameCaseInsensitive = true };

        public QlServiceDataClient(string AccessToken) : base(AccessToken)
        {
        }

        /// <summary>
        /// A non-success status throws HttpRequestException before the body is read; a JSON null
        /// body comes back as null.
        /// </summary>
        private async Task<T> GetJsonAsync<T>(string uri)
        {
            var response = await GetAsync($"{ServiceAddress}/{uri}");
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<T>(JsonOptions);
        }

        /// <summary>
        /// Data is serialized with JsonContent's own web defaults rather than JsonOptions, and the
        /// status is left for the caller to check.
        /// </summary>
        private async Task<HttpResponseMessage> PostJsonAsync(string uri, object Data)
            => await PostAsync($"{ServiceAddress}/{uri}", JsonContent.Create(Data));

        /// <summary>
        /// Enum arguments go into the query string as integers; for example, PermissionLevel 2
        /// gives PermissionLevel=2.
        /// </summary>
        public async Task<IEnumerable<ServiceOrder>> GetOrdersAsync(int ClientId, ServiceOrderPermissionLevels PermissionLevel)
            => await GetJsonAsync<ServiceOrder[]>($"orders?ClientId={ClientId}&PermissionLevel={(int)PermissionLevel}");

        public async Task<IEnumerable<ServiceOrderTypes>> GetOrderTypesAsync(ServiceOrderPermissionLevels PermissionLevel)
            => await GetJsonAsync<ServiceOrderTypes[]>($"types?PermissionLevel={(int)PermissionLevel}");

        public async Task<IEnumerable<ServiceOrderStates>> GetOrderStatesAsync()
            => await GetJsonAsync<ServiceOrderStates[]>("states");

        public async Task<int[]> GetActiveStateIdsAsync()
            => await GetJsonAsync<int[]>("states/active");

        /// <summary>
        /// AppVersion is escaped because it is free text placed in the query string; a null
        /// AppVersion makes Uri.EscapeDataString throw.
        /// </summary>
        public async Task<ServiceOrderCustomPage> GetOrderTypeConfigAsync(int OrderTypeId, string AppVersion)
            => await GetJsonAsync<ServiceOrderCustomPage>($"types/{OrderTypeId}/page?AppVersion={Uri.EscapeDataString(AppVersion)}");

        /// <summary>
        /// IsExistingOrder is formatted by string interpolation, so the query carries True or
        /// False.
        /// </summary>
        public async Task<ServiceOrderConditionDetailModel> GetRequestInfoAsync(int ClientId, int OrderTypeId, bool IsExistingOrder)
            => await GetJsonAsync<ServiceOrderConditionDetailModel>($"requestinfo?ClientId={ClientId}&OrderType={OrderTypeId}&IsExistingOrder={IsExistingOrder}");

        /// <summary>
        /// Returns the id of the new order, or null when the server refuses it.
        /// </summary>
        public async Task<int?> PostOrderAsync(int ClientId, ServiceOrder Order)
        {
            var response = await PostJsonAsync($"orders?ClientId={ClientId}", Order);
            if (!response.IsSuccessStatusCode)
                return null;
            // On success the body is the new id as JSON; a literal null body also yields null.
            return await response.Content.ReadFromJsonAsync<int?>(JsonOptions);
        }

        public async Task<bool> UpdateOrderAsync(int OrderId, ServiceOrder Order)
            => (await PostJsonAsync($"orders/{OrderId}", Order)).IsSuccessStatusCode;

        public async Task<ServiceOrderConditionDetailModel> GetCanUpdateOrderAsync(int OrderId)
            => await GetJsonAsync<ServiceOrderConditionDetailModel>($"orders/{OrderId}/canupdate");

        /// <summary>
        /// Posts a null payload; the status alone decides the result.
        /// </summary>
        public async Task<bool> CancelOrderAsync(int OrderId)
            => (await PostJsonAsync($"orders/{OrderId}/cancel", null)).IsSuccessStatusCode;

        public async Task<ServiceOrderConditionDetailModel> GetCanCancelOrderAsync(int OrderId)
            => await GetJsonAsync<ServiceOrderConditionDetailModel>($"orders/{OrderId}/cancancel");

        /// <summary>
        /// GetStringAsync throws on a non-success status and returns the body as plain text without
        /// JSON decoding.
        /// </summary>
        public async Task<string> GetPageDescriptionAsync(int OrderId)
            => await GetStringAsync($"{ServiceAddress}/orders/{OrderId}/pagedescription");

        public async Task<string> GetProtocolTextAsync(int OrderId)
            => await GetStringAsync($"{ServiceAddress}/orders/{OrderId}/protocol");

        /// <summary>
        /// The four state changes of the support staff: each posts the reason for the change.
        /// </summary>
        public Task GetEditOrderAsync(int OrderId, string ChangeReason) => ChangeStateAsync(OrderId, "edit", ChangeReason);
        public Task GetBlockOrderAsync(int OrderId, string ChangeReason) => ChangeStateAsync(OrderId, "block", ChangeReason);
        public Task GetFinishOrderAsync(int OrderId, string ChangeReason) => ChangeStateAsync(OrderId, "finish", ChangeReason);
        /// <summary>
        /// The support cancel uses the route segment cancelnsup, separate from the cancel route
        /// used by CancelOrderAsync.
        /// </summary>
        public Task GetCancelOrderAsync(int OrderId, string ChangeReason) => ChangeStateAsync(OrderId, "cancelnsup", ChangeReason);

        /// <summary>
        /// ChangeReason is sent as a JSON string value, so it arrives quoted and escaped. A failed
        /// status throws instead of returning false.
        /// </summary>
        private async Task ChangeStateAsync(int OrderId, string Action, string ChangeReason)
            => (await PostJsonAsync($"orders/{OrderId}/{Action}", ChangeReason)).EnsureSuccessStatusCode();
    }
}
