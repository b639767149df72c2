/*
 * Pairs an error kind with the token reference it concerns and the document stream involved, all
 * settable after construction.
 */
using System.IO;
using Raldero.Tokens;

namespace Priletra.life.Documents;

public class MultiDocumentErrorModel(MultiDocumentErrorTypes Type, TokenReferenceModel Reference, Stream DocumentStream)
{
    public MultiDocumentErrorTypes Type { get; set; } = Type;
    public TokenReferenceModel Reference { get; set; } = Reference;
    public Stream DocumentStream { get; set; } = DocumentStream;
}
