// Stand-in for DevExpress.Data (DevExpress.Data.Filtering.Helpers), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Data.Filtering.Helpers
{
    public enum ClauseType { BeginsWith, Contains, EndsWith, Greater, GreaterOrEqual, Less, LessOrEqual, Equals }
    public partial class ExpressionEvaluator
    {
        public ExpressionEvaluator(object p0) { }
        public ExpressionEvaluator() { }
    }
}
