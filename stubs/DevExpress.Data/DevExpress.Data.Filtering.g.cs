// Stand-in for DevExpress.Data (DevExpress.Data.Filtering), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Data.Filtering
{
    public partial class ConstantValue : OperandValue
    {
    }
    public partial class CriteriaOperator
    {
        public static CriteriaOperator Or(global::DevExpress.Data.Filtering.BinaryOperator p0, global::DevExpress.Data.Filtering.BinaryOperator p1) => new GroupOperator(GroupOperatorType.Or, p0, p1);
        public static CriteriaOperator Or(global::System.Collections.Generic.IEnumerable<global::DevExpress.Data.Filtering.CriteriaOperator> operands) => new GroupOperator(GroupOperatorType.Or, operands);
    }
    public partial class OperandProperty : CriteriaOperator
    {
    }
    public partial class OperandValue : CriteriaOperator
    {
    }
}
