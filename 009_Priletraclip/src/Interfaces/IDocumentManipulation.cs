/*
 * A reversible document edit: commit and revert both run asynchronously against a processor and
 * expose the indexes they touched.
 */
using System.Threading.Tasks;

namespace Priletra.clip.Interfaces;

public interface IDocumentManipulation
{
    int[] ManipulatedIndexes { get; }
    Task CommitAsync(IDocumentProcessor doc);
    Task RevertAsync(IDocumentProcessor doc);
}
