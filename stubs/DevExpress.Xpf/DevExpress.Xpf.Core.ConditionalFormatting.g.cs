// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Core.ConditionalFormatting), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Core.ConditionalFormatting
{
    public enum ConditionRule { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }
    public partial class Format
    {
        public Format() { }
        public object Foreground { get; set; }
    }
}
