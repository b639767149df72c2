/*
 * Gives a DevExpress grid tree the child collection of each ribbon customization object: a
 * configuration group yields its categories, a category its groups, and a group, split command or
 * sub-command its commands. The selector keeps no state, so the shared instance can serve every
 * tree.
 */
using __System = global::System;
using __System_Collections = global::System.Collections;
using __DevExpress_Xpf_Grid = global::DevExpress.Xpf.Grid;
namespace Priletra.life.Ribbon.Customization
{
    public class ChildNodeSelector : __DevExpress_Xpf_Grid::IChildNodesSelector
    {
        public ChildNodeSelector() : base()
        {
        }
        public static global::Priletra.life.Ribbon.Customization.ChildNodeSelector Instance = new ChildNodeSelector();

        public __System_Collections::IEnumerable SelectChildren(object item)
        {
            // Only objects that are a RibbonItemBase reach the type tests, so a
            // RibbonConfigurationGroupViewModel that does not derive from it gets no children
            // here.
            if (item is global::Raldero.Components.Ribbon.Customization.RibbonItemBase)
            {
                if (item is global::Raldero.Components.Ribbon.Customization.RibbonCategory)
                    return ((Raldero.Components.Ribbon.Customization.RibbonCategory)item).Groups;
                if (item is global::Raldero.Components.Ribbon.Customization.RibbonGroup)
                    return ((Raldero.Components.Ribbon.Customization.RibbonGroup)item).Commands;
                if (item is global::Raldero.Components.Ribbon.Customization.RibbonSplitCommand)
                    return ((Raldero.Components.Ribbon.Customization.RibbonSplitCommand)item).Commands;
                if (item is global::Raldero.Components.Ribbon.Customization.RibbonSubCommand)
                    return ((Raldero.Components.Ribbon.Customization.RibbonSubCommand)item).Commands;
                if (item is global::Raldero.Components.Ribbon.Customization.RibbonConfigurationGroupViewModel)
                    return ((Raldero.Components.Ribbon.Customization.RibbonConfigurationGroupViewModel)item).Categories;
            }
            // Any item not matched above, including null, returns null rather than an empty
            // sequence.
            return null;
        }
    }
}
