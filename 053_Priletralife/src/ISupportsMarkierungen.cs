/*
 * Contract for items that expose category views in several sets, their linked entry categories, a
 * settable gradient brush for display and a maximum width.
 */
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Windows.Media;

namespace Priletra.life
{
    public interface ISupportsMarkierungen
    {
        IEnumerable<CategoryView> SmallCategories { get; }
        IEnumerable<CategoryView> SmallCategoriesWithEmpty { get; }
        LinearGradientBrush DisplayGradient { get; set; }
        double MaxWidth { get; }
        IEnumerable<CategoryView> CategoriesCollection { get; }
        IEnumerable<CategoryView> Categories { get; }
        IList<EntryBaseCategoryLinks> EntryCategories { get; }
    }

}
