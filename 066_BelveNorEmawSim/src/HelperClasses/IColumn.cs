/*
 * Declares a column contract over untyped row objects (read, write and selection test), plus a
 * ColumnType and an UpdateAllRows flag.
 */
namespace BelveNor.EmawSim.HelperClasses
{
    public interface IColumn
    {
        BelveNor.EmawSim.Enumerationen.ColumnType ColumnType { get; }

        bool UpdateAllRows { get; }

        object GetValue(object Row);

        bool CheckIfSelected(object Row);

        void SetValue(object Row, object value);
    }
}
