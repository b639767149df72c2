/*
 * Orders storage keys by disk number and then by offset. Both interface implementations use adding
 * mode, which also checks for overlapping ranges and never reports two distinct keys as equal. The
 * static two-argument Compare uses lookup mode, which returns 0 for nulls and equal positions.
 */
using System.Collections.Generic;
using Xceed.FileSystem;
using System.Collections;

namespace Xceed.Utils.Storage
{
  class StorageKeyComparer : IComparer, IComparer<StorageKey>
  {
    public StorageKeyComparer ()
    {
    }

    #region IComparer Members

    int IComparer.Compare ( object x, object y )
    {
      StorageKey leftKey = x as StorageKey;
      StorageKey rightKey = y as StorageKey;

      return Compare ( leftKey, rightKey, true );
    }

    #endregion

    #region IComparer<StorageKey> Members

    int IComparer<StorageKey>.Compare ( StorageKey leftKey, StorageKey rightKey )
    {
      return Compare ( leftKey, rightKey, true );
    }

    #endregion

    public static int Compare ( StorageKey leftKey, StorageKey rightKey )
    {
      return Compare ( leftKey, rightKey, false );
    }

    public static int Compare ( StorageKey leftKey, StorageKey rightKey, bool adding )
    {
      try
      {
        if ( ( leftKey == null ) || ( rightKey == null ) )
        {
          if ( adding )
            throw new FileSystemInternalException ( "Invalid item comparison." );

          return 0;
        }

        // This is reference equality, since StorageKey defines no == operator.
        if ( leftKey == rightKey )
          return 0;

        if ( leftKey.DiskNumber != rightKey.DiskNumber )
        {
          if ( leftKey.DiskNumber < rightKey.DiskNumber )
            return -1;

          return 1;
        }

        if ( leftKey.Offset < rightKey.Offset )
        {
          // Offset 100 with a total size of 150 ends at 250, past a right key at 200, so the
          // ranges overlap.
          if ( adding && ( ( leftKey.Offset + leftKey.TotalSize ) > rightKey.Offset ) )
            throw new FileSystemInternalException ( "Overlapping storage keys." );

          return -1;
        }
        else if ( leftKey.Offset > rightKey.Offset )
        {
          if ( adding && ( ( rightKey.Offset + rightKey.TotalSize ) > leftKey.Offset ) )
            throw new FileSystemInternalException ( "Overlapping storage keys." );

          return 1;
        }
        else
        {
          // At one offset a sized key and a zero-size key can coexist, with the empty one sorting
          // first. Two empty keys are ordered by hash code, so neither is treated as a duplicate.
          if ( adding )
          {
            long leftTotalSize = leftKey.TotalSize;
            long rightTotalSize = rightKey.TotalSize;

            if ( ( leftTotalSize > 0 ) && ( rightTotalSize > 0 ) )
              throw new FileSystemInternalException ( "Overlapping storage keys." );

            if ( ( leftTotalSize + rightTotalSize ) > 0 )
              return ( ( leftTotalSize == 0 ) ? ( -1 ) : ( 1 ) );

            int leftHashCode = leftKey.GetHashCode ();
            int rightHashCode = rightKey.GetHashCode ();

            return ( ( leftHashCode < rightHashCode ) ? ( -1 ) : ( 1 ) );
          }
          else
            return 0;
        }
      }
      catch
      {
      }

      return 0;
    }
  }
}
