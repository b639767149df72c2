using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priletra.life.Identity;

namespace Priletra.life
{
    /// <summary>
    /// The online document management of the current client: the library bound to no category, its
    /// root folder and first-level folders, and the client it belongs to.
    /// </summary>
    internal static class Dokumentenverwaltung
    {
        public static TreeNode Root => new OnlineDokumentenBibliothek("Dokumentenverwaltung", MainModule.DbConnectionString).DirectoryRootTreeNode;
        public static List<DirectoryEntryDirectory> ChildDirectorys => Root.GetChildDirectorys();
        public static (int ID, string Bezeichnung) Tenant => (IdentityManager.ClientId, IdentityManager.ClientName);
    }

    /// <summary>
    /// The local document store of this installation (the document management workspace), with one
    /// folder per tenant.
    /// </summary>
    internal sealed class TgTenantStore
    {
        public static TgTenantStore Instance { get; } = new();
        public string InboxStore => App.Settings.DocManagerWorkspace;

        /// <summary>Characters not allowed in a file name become "_".</summary>
        public static string ReplaceInvalidChars(string Name)
            => new(Name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray());
    }

    /// <summary>The connection of the signed-in user; its tenant is the customer account.</summary>
    internal sealed class MasterConnector
    {
        public static MasterConnector Current { get; } = new();
        public string TenantName => IdentityManager.User?.CustomerName;
    }
}
