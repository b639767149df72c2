/*
 * Contract for objects that can return a WPF IDocumentPaginatorSource through
 * AsFixedDocumentSequence, with a matching DisposeFixedDocumentSequence call.
 */
using System.Windows.Documents;

namespace Priletra.life.Documents;

public interface ISupportsDocumentPaginatorSource
{
	IDocumentPaginatorSource AsFixedDocumentSequence();
	void DisposeFixedDocumentSequence();
}
