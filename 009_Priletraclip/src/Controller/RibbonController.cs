/*
 * Singleton holding the ribbon's categories as a read-only observable view over the holder's
 * collection.
 */
using Priletra.clip.Common;
using Priletra.clip.ViewModels.Ribbon;
using System.Collections.ObjectModel;

namespace Priletra.clip.Controller
{
    public class RibbonController : ConcurrentObservableCollectionHolder<RibbonCategoryViewModel>
    {
        static RibbonController? instance;

        public ReadOnlyObservableCollection<RibbonCategoryViewModel> Categories { get; }

        public static RibbonController Instance => instance ??= new RibbonController() { };

        RibbonDefaultCategoryViewModel? _DefaultCategory = null;
        /// <summary>
        /// Created and appended on first read, so its position among the categories depends on when
        /// it is first accessed.
        /// </summary>
        public RibbonDefaultCategoryViewModel DefaultCategory
        {
            get
            {
                if (_DefaultCategory == null)
                {
                    _DefaultCategory = new RibbonDefaultCategoryViewModel();
                    Add(_DefaultCategory);
                }
                return _DefaultCategory;
            }
        }

        public RibbonController()
        {
            Categories = Collection;
        }
    }
}
