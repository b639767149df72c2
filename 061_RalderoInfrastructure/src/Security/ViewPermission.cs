using Raldero.Infrastructure.Interfaces;
using Raldero.Types.Enums;

namespace Raldero.Infrastructure.Security;

/// <summary>
/// Permission of a view, as offered by ISupportViewPermission.
/// </summary>
/// <remarks>
/// Members written from their callers (036, 053). The rights are stored under the view's Guid in
/// "N" format (32 hex digits, no hyphens): ObjectId, IdNormalized and FullQualifiedObjectId all
/// give that name, so the default page permissions that name the Guid this way refer to the same
/// object.
/// </remarks>
public class ViewPermission
{
    public ViewPermission(Guid Id, Type Type, string DisplayName, string Description)
        : this(Id, Type, DisplayName, Description, null, null, PageRightZuständigkeitart.None)
    {
    }

    public ViewPermission(Guid Id, Type Type, string DisplayName, string Description, CommandPermission[] Commands)
        : this(Id, Type, DisplayName, Description, Commands, null, PageRightZuständigkeitart.None)
    {
    }

    public ViewPermission(Guid Id, Type Type, string DisplayName, string Description, string ClassicPageName, PageRightZuständigkeitart Zuständigkeitsart)
        : this(Id, Type, DisplayName, Description, null, ClassicPageName, Zuständigkeitsart)
    {
    }

    /// <summary>
    /// Each command gets this view as its Parent. A Zuständigkeitsart of None means the parent's
    /// applies.
    /// </summary>
    public ViewPermission(Guid Id, Type Type, string DisplayName, string Description, CommandPermission[] Commands, string ClassicPageName, PageRightZuständigkeitart Zuständigkeitsart)
    {
        this.Id = Id;
        this.Type = Type;
        this.DisplayName = DisplayName;
        this.Description = Description;
        this.Commands = Commands;
        this.ClassicPageName = ClassicPageName;
        this.Zuständigkeitsart = Zuständigkeitsart;
        if (Commands != null)
        {
            foreach (var Command in Commands)
            {
                Command.Parent = this;
            }
        }
    }

    public Guid Id { get; }

    /// <summary>The view (or, for a page-level entry, the page) the permission is for.</summary>
    public Type Type { get; }

    public string DisplayName { get; }

    public string Description { get; }

    public CommandPermission[] Commands { get; }

    /// <summary>Page name under which rights were kept before view permissions; null if none.</summary>
    public string ClassicPageName { get; }

    public PageRightZuständigkeitart Zuständigkeitsart { get; }

    /// <summary>The page view model that offers this view; null for the central catalogue.</summary>
    public ISupportViewPermission Parent { get; set; }

    public string IdNormalized => Id.ToString("N");

    public string ObjectId => IdNormalized;

    public string FullQualifiedObjectId => ObjectId;
}
