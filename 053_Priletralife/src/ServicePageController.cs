/*
 * Sits between the service page and the service data client. Each method gets a fresh client from
 * IdentityManager, builds a ServiceOrder request from a ServiceEntryViewModel or passes ids
 * through, and hands back the client's result. Task-returning methods can be awaited. The async
 * void methods return at their first await and deliver results only through a callback, or not at
 * all, and exceptions thrown in them do not reach the caller's try/catch.
 */
using Raldero.connect.core;
using Raldero.connect.core.Clients;
using Raldero.connect.core.DataModels;
using Priletra.life.Identity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Priletra.life;

public class ServicePageController
{
    /// <summary>
    /// Creates a new client on every call, so the controller keeps no connection state between
    /// calls.
    /// </summary>
    QlServiceDataClient GetNewDataClient()
        => IdentityManager.GetServiceDataClient();

    /// <summary>
    /// Sends the type id, custom page version, description, name and permission level; the callback
    /// receives the nullable int that PostOrderAsync returns.
    /// </summary>
    public async void CreateOrderAsync(ServiceEntryViewModel OrderModel, Action<int?> CallBack)
    {
        ServiceOrder Orderrequest = new()
        {
            OrderType = OrderModel.OrderType.Id,
            CustomPageVersionId = OrderModel.CustomPageVersion,
            PageDescription = OrderModel.PageDescription,
            Name = OrderModel.Name,
            PermissionLevel = (int)OrderModel.PermissionLevel
        };

        CallBack(await GetNewDataClient().PostOrderAsync(IdentityManager.ClientId, Orderrequest));
    }
    /// <summary>
    /// Passes Id.HasValue, so an unsaved order whose record Id was 0 sends false and a stored order
    /// sends true.
    /// </summary>
    public async Task<ServiceOrderConditionDetailModel> LoadRequestInfoAsync(ServiceEntryViewModel OrderModel)
        => await GetNewDataClient().GetRequestInfoAsync
        (
            IdentityManager.ClientId,
            OrderModel.OrderType.Id ,
            OrderModel.Id.HasValue
        );

    /// <summary>
    /// Only the change reason, description and name are sent; Id.Value throws
    /// InvalidOperationException when Id is null, so this and the calls below that use Id.Value
    /// need a stored order.
    /// </summary>
    public async void UpdateOrderAsync(ServiceEntryViewModel OrderModel, Action<bool> CallBack)
    {
        ServiceOrder Orderrequest = new()
        {
            ChangeReason = OrderModel.ChangeReason,
            PageDescription = OrderModel.PageDescription,
            Name = OrderModel.Name
        };

        CallBack(await GetNewDataClient().UpdateOrderAsync(OrderModel.Id.Value, Orderrequest));
    }
    public async Task<ServiceOrderConditionDetailModel> CanUpdateOrderAsync(ServiceEntryViewModel OrderModel)
        => await GetNewDataClient().GetCanUpdateOrderAsync(OrderModel.Id.Value);

    public async void CancelOrderAsync(ServiceEntryViewModel OrderModel, Action<bool> CallBack)
        => CallBack(await GetNewDataClient().CancelOrderAsync(OrderModel.Id.Value));
    public async Task<ServiceOrderConditionDetailModel> CanCancelOrderAsync(ServiceEntryViewModel OrderModel)
        => await GetNewDataClient().GetCanCancelOrderAsync(OrderModel.Id.Value);

    /// <summary>
    /// Sends the running application's version string along with the order type id.
    /// </summary>
    public async void LoadPageConfigByOrderTypeAsync(ServiceOrderTypes RequestType, Action<ServiceOrderCustomPage> CallBack)
        => CallBack(await GetNewDataClient().GetOrderTypeConfigAsync(RequestType.Id, App.Info.Version.ToString()));

    public async Task<IEnumerable<ServiceOrderTypes>> LoadOrderTypesAsync(ServiceOrderPermissionLevels PermissionLevel)
        => await GetNewDataClient().GetOrderTypesAsync(PermissionLevel);

    public async Task<IEnumerable<ServiceOrderStates>> LoadOrderStatesAsync()
        => await GetNewDataClient().GetOrderStatesAsync();

    public async Task<int[]> LoadActiveStateIdsAsync()
        => await GetNewDataClient().GetActiveStateIdsAsync();

    /// <summary>
    /// Each returned order goes through the ServiceEntryViewModel constructor, so its preconditions
    /// hold for every order; ToArray builds all of them before the task completes.
    /// </summary>
    public async Task<IEnumerable<ServiceEntryViewModel>> LoadEntriesAsync(
        int ClientId,
        IEnumerable<ServiceOrderTypes> AvailableOrderTypes,
        IEnumerable<ServiceOrderStates> OrderStates,
        int[] ActiveIds,
        ServiceOrderPermissionLevels PermissionLevel)
        => (await GetNewDataClient()
            .GetOrdersAsync(ClientId, PermissionLevel))
            .Select(x => new ServiceEntryViewModel(x, AvailableOrderTypes, OrderStates, ActiveIds))
            .ToArray();

    public async Task<string> LoadPageDescriptionAsync(int OrderId)
        => await GetNewDataClient().GetPageDescriptionAsync(OrderId);

    public async Task<string> LoadProtocolTextAsync(int OrderId)
        => await GetNewDataClient().GetProtocolTextAsync(OrderId);

    /// <summary>
    /// This method and the three below await the client call but pass nothing back, so callers get
    /// no signal when they finish.
    /// </summary>
    public async void EditOrderAsync(int OrderId, string ChangeReason)
        => await GetNewDataClient().GetEditOrderAsync(OrderId, ChangeReason);

    public async void BlockOrderAsync(int OrderId, string ChangeReason)
        => await GetNewDataClient().GetBlockOrderAsync(OrderId, ChangeReason);

    public async void FinishOrderAsync(int OrderId, string ChangeReason)
        => await GetNewDataClient().GetFinishOrderAsync(OrderId, ChangeReason);

    /// <summary>
    /// Unlike CancelOrderAsync, this calls GetCancelOrderAsync and passes a change reason along
    /// with the id.
    /// </summary>
    public async void CancelOrderNsupAsync(int OrderId, string ChangeReason)
        => await GetNewDataClient().GetCancelOrderAsync(OrderId, ChangeReason);
}
