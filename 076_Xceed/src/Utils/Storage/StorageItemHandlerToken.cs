/*
 * Holds one handler reference for as long as the token lives, taken in the constructor and
 * released once on Dispose. Both the accessor and Dispose lock on the item handler, so a read
 * racing a dispose either succeeds or sees ObjectDisposedException. Repeat disposes do nothing.
 */
using System;

namespace Xceed.Utils.Storage
{
  class StorageItemHandlerToken<ItemHandlerType> : IDisposable
    where ItemHandlerType : StorageItemHandler
  {
    private ItemHandlerType m_itemHandler;
    private bool m_disposed;

    public StorageItemHandlerToken ( ItemHandlerType itemHandler )
    {
      if ( itemHandler == null )
        throw new ArgumentNullException ( "itemHandler" );

      m_itemHandler = itemHandler;
      m_itemHandler.Handler.AddReference ();
    }

    public ItemHandlerType ItemHandler
    {
      get
      {
        lock ( m_itemHandler )
        {
          if ( m_disposed )
            throw new ObjectDisposedException ( "StorageItemHandlerToken" );

          return m_itemHandler;
        }
      }
    }

    #region IDisposable Members

    void IDisposable.Dispose ()
    {
      lock ( m_itemHandler )
      {
        if ( m_disposed )
          return;

        m_disposed = true;
        m_itemHandler.Handler.ReleaseReference ();
      }
    }

    #endregion
  }
}
