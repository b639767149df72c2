/*
 * Declares an application version plus paired Begin and Apply methods for core client data,
 * installed products and available products, and an awaitable completion hook.
 */
using Priletra.Setup.Helper.Update;
using System.Text.Json.Nodes;

namespace Raldero.Update.Client.Shell.Models
{
    public interface IUpdateApplication
    {
        Version AppVersion { get; }

        // Core data (client info)
        void BeginLoadCoreData();
        void ApplyCoreData(JsonNode data);

        // Installed products
        void BeginLoadInstalledProducts();
        void ApplyInstalledProducts(IEnumerable<UpdateEntryModel> products);

        // Available products
        void BeginLoadAvailableProducts();
        /// <summary>
        /// Receives the available products together with a separate array of update entries.
        /// </summary>
        void ApplyAvailableProducts(IEnumerable<UpdateEntryModel> products, Priletra.Setup.Helper.Update.UpdateEntryModel[] updates);

        // Completion
        Task LoadingCompleted();
    }
}
