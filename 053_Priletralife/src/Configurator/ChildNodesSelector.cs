/*
 * Supplies a tree list's child collections: a ribbon category yields its groups, a group yields
 * its custom pages, and any other item is a leaf.
 */
using System.Collections;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Configurator
{
    public class ChildNodesSelector : IChildNodesSelector
    {
        public static ChildNodesSelector Instance = new ChildNodesSelector();

        public IEnumerable SelectChildren(object item)
        {
            return item switch
            {
                RibbonCategory category => category.RibbonGroups,
                RibbonGroup group => group.CustomPages,
                _ => null,
            };
        }
    }
}
