namespace Raldero.Types.Enums
{
    /// <summary>
    /// Explicit numbering; reordering or inserting members must keep existing numbers stable.
    /// </summary>
    public enum ResourceAssignmentEditViewMode
    {
        General = 0,
        Person = 1,
        Contract = 2
    }
}
