using Raldero.Infrastructure.BaseClasses;

namespace Raldero.Infrastructure.ActionMenu
{
    /// <summary>
    /// The action menu a document view offers; the view sets itself as ParentView when the menu
    /// is assigned.
    /// </summary>
    public class AvailableActionMenu
    {
        public DocumentView ParentView { get; set; }
    }
}
