/*
 * Adding re-applies the sort function given to the constructor, so an item equal to existing ones
 * lands beside them: 2, 1, 2 plus 1 gives 1, 1, 2, 2.
 */
using Raldero.Infrastructure.Collections;

namespace BackEnd.Tests.Part061;

public class AdvancedObservableCollectionTests
{
    [Fact]
    public void Adding_an_item_that_equals_others_keeps_the_collection_sorted()
    {
        var items = new AdvancedObservableCollection<int>(l => l.OrderBy(i => i), new[] { 2, 1, 2 });
        items.Add(1);
        Assert.Equal(new[] { 1, 1, 2, 2 }, items);
    }
}
