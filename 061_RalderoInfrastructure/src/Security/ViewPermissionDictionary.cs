namespace Raldero.Infrastructure.Security;

/// <summary>
/// The catalogue of view permissions per page type (written from its callers in 053). A page's
/// list holds its page-level entry (Type is the page type) and the entries of its views.
/// </summary>
public class ViewPermissionDictionary : Dictionary<Type, ViewPermission[]>
{
    /// <summary>
    /// The entry of viewType among pageType's permissions; without viewType the page-level entry.
    /// Null when the page or the view is not in the catalogue.
    /// </summary>
    public ViewPermission GetViewPermission(Type pageType, Type viewType)
    {
        return TryGetValue(pageType, out var Permissions)
            ? Permissions.FirstOrDefault(x => x.Type == (viewType ?? pageType))
            : null;
    }

    /// <summary>
    /// The entry whose Guid permissionId gives (in any Guid format). With checkClassicName, an id
    /// that is found nowhere is looked up as a ClassicPageName. Null when nothing matches.
    /// </summary>
    public ViewPermission GetViewPermission(string permissionId, bool checkClassicName)
    {
        var All = Values.SelectMany(x => x);
        var Found = Guid.TryParse(permissionId, out var Id) ? All.FirstOrDefault(x => x.Id == Id) : null;
        if (Found == null && checkClassicName && permissionId != null)
        {
            Found = All.FirstOrDefault(x => x.ClassicPageName == permissionId);
        }
        return Found;
    }
}
