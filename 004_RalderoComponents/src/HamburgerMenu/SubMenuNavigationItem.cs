/*
 * Navigation item used inside a SubMenuItem: it keeps all NavigationItem behaviour and adds
 * preview content, a flag for showing it in the preview and a mark flag, all in the base property
 * store.
 */
namespace Raldero.Components.HamburgerMenu
{
    public class SubMenuNavigationItem : NavigationItem, IHamburgerMenuItem
    {
        public object PreviewContent
        {
            get { return GetProperty(() => PreviewContent); }
            set { SetProperty(() => PreviewContent, value); }
        }

        public bool ShowInPreview
        {
            get { return GetProperty(() => ShowInPreview); }
            set { SetProperty(() => ShowInPreview, value); }
        }

        public bool ShowMark
        {
            get { return GetProperty(() => ShowMark); }
            set { SetProperty(() => ShowMark, value); }
        }

        /// <summary>
        /// The preview content can differ from the main content passed to the base class; it may be
        /// null.
        /// </summary>
        public SubMenuNavigationItem(object content, object previewContent)
            : base(content)
        {
            this.PreviewContent = previewContent;
        }

        /// <summary>
        /// Chains to the two-argument constructor with null, so such an item starts with no preview
        /// content.
        /// </summary>
        public SubMenuNavigationItem(object content)
            : this(content, null)
        {
        }
    }
}
