/*
 * Names the change applied to an item: add, edit or delete, numbered 1 to 3.
 */
namespace Priletra.life.Content.Finanzen
{
    public enum Operation
    {
        Add = 1,
        Edit = 2,
        Delete = 3
    }
}
