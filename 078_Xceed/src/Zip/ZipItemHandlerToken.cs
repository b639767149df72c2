/*
 * Ties the generic storage item handler token to ZipItemHandler, passing the handler straight to
 * the base constructor.
 */
using Xceed.Utils.Storage;

namespace Xceed.Zip
{
  internal sealed class ZipItemHandlerToken : StorageItemHandlerToken<ZipItemHandler>
  {
    public ZipItemHandlerToken( ZipItemHandler itemHandler )
      : base( itemHandler )
    {
    }
  }
}
