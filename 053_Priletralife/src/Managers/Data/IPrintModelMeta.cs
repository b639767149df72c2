/*
 * Gives a print model one item, settable only during initialization.
 */
namespace Priletra.life.Managers.Data;

public interface IPrintModelMeta<T>
{
    T Item
    {
        get;
        init;
    }
}
