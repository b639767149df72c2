/*
 * Pairs the selected rows with the single property a batch edit applies to all of them.
 */
namespace Priletra.life.Managers.Data;

public class BatchEditContext
{
    public BatchEditContext(DataManagerRowEntry[] entries, EditableProperty property)
    {
        this.Entries = entries;
        this.Property = property;
    }

    public DataManagerRowEntry[] Entries { get; }

    public EditableProperty Property { get; }
}
