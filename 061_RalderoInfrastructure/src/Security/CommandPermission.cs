namespace Raldero.Infrastructure.Security;

/// <summary>
/// Permission of a command within a view (written from its callers in 053). A classic command is
/// checked under the page and command names that held its rights before view permissions, stored
/// as "ClassicPageName#ClassicCommandName".
/// </summary>
public class CommandPermission
{
    public CommandPermission(Guid Id, string DisplayName, string Description)
        : this(Id, DisplayName, Description, null, null)
    {
    }

    public CommandPermission(Guid Id, string DisplayName, string Description, string ClassicCommandName, string ClassicPageName)
    {
        this.Id = Id;
        this.DisplayName = DisplayName;
        this.Description = Description;
        this.ClassicCommandName = ClassicCommandName;
        this.ClassicPageName = ClassicPageName;
    }

    public Guid Id { get; }

    public string DisplayName { get; }

    public string Description { get; }

    public string ClassicCommandName { get; }

    public string ClassicPageName { get; }

    /// <summary>The view the command belongs to; its constructor sets it.</summary>
    public ViewPermission Parent { get; set; }

    public string ObjectId => Id.ToString("N");

    public bool IsClassic => ClassicPageName != null;

    public string ClassicFullCommandName => ClassicPageName + "#" + ClassicCommandName;
}
