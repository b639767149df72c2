/*
 * Five error kinds, numbered implicitly from 0 (FileExists) to 4 (FileOverrideDenied).
 */
namespace Priletra.life.Documents;

public enum MultiDocumentErrorTypes
{
   FileExists,
   MissingTreeNode,
   CreationFailed,
   CreationDenied,
   FileOverrideDenied
}
