/*
 * Three thin subclasses of RibbonRootCategory pass a caption and category array straight to the
 * base and distinguish default, custom and page root categories by type alone.
 */
using System.Xml.Serialization;

namespace Raldero.Components.Ribbon.Customization
{
    public class RibbonCustomPageRootCategory : RibbonCustomRootCategory
    {
        public RibbonCustomPageRootCategory(string caption, RibbonCategory[] categories) : base(caption, categories)
        {
        }
    }
    public class RibbonCustomRootCategory : RibbonRootCategory
    {
        /// <summary>
        /// Protected, so custom roots can be created only through subclasses such as the page
        /// variant.
        /// </summary>
        protected RibbonCustomRootCategory(string caption, RibbonCategory[] categories) : base(caption, categories)
        {
        }
    }
    public class RibbonDefaultRootCategory : RibbonRootCategory
    {
        public RibbonDefaultRootCategory(string caption, RibbonCategory[] categories) : base(caption, categories)
        {
        }
    }
}
