/*
 * Lists temporal-table filter kinds, implicitly numbered from AsOf = 0 through All = 4.
 */
namespace Z.EntityFramework.Plus
{
    public enum TemporalTableFilterKind
    {
        AsOf,
        FromTo,
        Between,
        ContainedIn,
        All
    }
}
