/*
 * Describes a row that can be a combo box of text–value pairs of type T.
 */
namespace Priletra.life.Ziele;

public interface IZvComboBoxRow<T>
{
    IEnumerable<Tuple<string, T>> ComboBoxItems { get; }
    bool IsComboBox { get; }
    bool IsOptional { get; }
}
