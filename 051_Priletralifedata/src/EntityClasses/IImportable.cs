/*
 * Contract for items that expose a read-only import name and category.
 */
namespace Priletra.life.data.EntityClasses;

public interface IImportable
{
    string ImportName { get; }
    string ImportCategory { get; }
}
