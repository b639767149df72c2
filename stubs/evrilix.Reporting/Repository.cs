// Stand-in for the report engine "evrilix.Reporting" (List & Label), not served here: the project repository
// contract that the ad-hoc designer (034) stores projects in, with its item, item types, the item descriptor
// (names per language) and the import helper that creates a new, empty project item.
namespace evrilix.Reporting.Repository
{
    public interface IRepository
    {
        bool ContainsItem(string itemId);
        RepositoryItem GetItem(string itemId);
        void LoadItem(string itemId, Stream destination, CancellationToken cancellationToken);
        void CreateOrUpdateItem(RepositoryItem item, string userIdentification, Stream sourceStream);
    }

    public class RepositoryItem(string internalId, string descriptor, string type, DateTime lastModificationUtc)
    {
        const string Prefix = "repository://";

        public string InternalID { get; } = internalId;
        public string Descriptor { get; set; } = descriptor;
        public string Type { get; } = type;
        public DateTime LastModificationUTC { get; set; } = lastModificationUtc;
        public bool IsEmpty { get; set; }

        public static string NewItemId() => Prefix + Guid.NewGuid().ToString("B");

        /// <summary>An item id is "repository://" followed by a GUID in braces.</summary>
        public static bool IsValidItemId(string itemId)
            => itemId != null && itemId.StartsWith(Prefix) && Guid.TryParseExact(itemId[Prefix.Length..], "B", out _);
    }

    public static class RepositoryItemType
    {
        public const string ProjectList = "LST";
        public const string ProjectLabel = "LBL";
        public const string ProjectCard = "CRD";
        public const string Image = "IMG";
        public const string Drilldown = "DRILLDOWN";

        public static bool IsProjectType(string type, bool includeDrilldown)
            => type is ProjectList or ProjectLabel or ProjectCard || (includeDrilldown && type == Drilldown);

        public static string FromProjectType(LlProject projectType) => projectType switch
        {
            LlProject.Label => ProjectLabel,
            LlProject.Card => ProjectCard,
            _ => ProjectList,
        };
    }

    /// <summary>The descriptor of an item: its display name per language (LCID), as "lcid=name" lines.</summary>
    public class RepositoryItemDescriptor
    {
        readonly SortedDictionary<int, string> uiNames = new();

        public static RepositoryItemDescriptor LoadFromDescriptorString(string descriptor)
        {
            var result = new RepositoryItemDescriptor();
            foreach (var line in (descriptor ?? "").Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                var i = line.IndexOf('=');
                if (i > 0 && int.TryParse(line[..i], out var lcid)) result.uiNames[lcid] = line[(i + 1)..];
            }
            return result;
        }

        public void SetUIName(int lcid, string name) => uiNames[lcid] = name ?? "";

        public string GetUIName(int lcid) => uiNames.TryGetValue(lcid, out var name) || uiNames.TryGetValue(0, out name) ? name : null;

        public string SerializeToString() => string.Concat(uiNames.Select(kv => $"{kv.Key}={kv.Value.Replace("\n", " ")}\n"));
    }

    /// <summary>Adds items to a repository.</summary>
    public class RepositoryImportUtil(IRepository repository) : IDisposable
    {
        /// <summary>Creates an empty project item of the given type and returns its id.</summary>
        public string CreateNewProject(LlProject projectType, string folderId, string uiName, string userIdentification)
        {
            var descriptor = new RepositoryItemDescriptor();
            descriptor.SetUIName(0, uiName);
            var item = new RepositoryItem(RepositoryItem.NewItemId(), descriptor.SerializeToString(), RepositoryItemType.FromProjectType(projectType), DateTime.UtcNow) { IsEmpty = true };
            using var empty = new MemoryStream();
            repository.CreateOrUpdateItem(item, userIdentification, empty);
            return item.InternalID;
        }

        public void Dispose() { }
    }
}
