/*
 * Sets the patcher's field and id names, patches an In filter that lists a Kurs object and a null,
 * and checks the aggregate it returns.
 */
using DevExpress.Data.Filtering;
using Raldero.Components.GridControl;

namespace BackEnd.Tests.Part004;

// The grid rewrites an In filter on an object column into a condition on the objects' ids.
public class InToAggregatePatcherTests
{
    private sealed class Kurs
    {
        public int Id { get; set; }
    }

    [Fact]
    public void InFilter_WithEmptyEntry_IsRewrittenToIds()
    {
        // Both settings are statics that Patch reads, so they must be set before it runs.
        InToAggregatePatcher.FieldName = "Kurse";
        InToAggregatePatcher.DataItemId = "Id";
        var filter = new InOperator(new OperandProperty("Kurse"), new OperandValue(new Kurs { Id = 7 }), new OperandValue(null));

        var patched = Assert.IsAssignableFrom<AggregateOperand>(InToAggregatePatcher.Patch(filter));

        // Kurse In (Kurs 7, null) becomes Kurse[Id In (7, null)]: the object is replaced by its Id
        // and the null entry stays null.
        Assert.Equal("Kurse", patched.CollectionProperty.PropertyName);
        var ids = Assert.IsType<InOperator>(patched.Condition);
        Assert.Equal("Id", ((OperandProperty)ids.LeftOperand).PropertyName);
        Assert.Equal(7, Convert.ToInt32(((OperandValue)ids.Operands[0]).Value));
        Assert.Null(((OperandValue)ids.Operands[1]).Value);
    }
}
