/*
 * Presents a caller-supplied list of file system items as one virtual root folder, so that
 * list-based copy, move, create and delete can run over items that live in different folders. The
 * folder itself has no name, attributes, dates, parent or existence, and most single-item
 * operations throw NotSupportedException. BuildList pairs each listed item with a target under the
 * destination, optionally rebuilding the item's directory path there, and queues each pair in the
 * session. The List* methods then drain those pairs from the session one at a time. Setting
 * AbortCurrentOperation stops a drain loop before its next pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Permissions;



namespace Xceed.FileSystem
{
  public sealed class MultipleItemListFolder : AbstractFolder
  {
    /// <summary>
    /// The list is stored by reference, not copied, so later changes the caller makes to it are
    /// seen by DoGetChildItems and BuildList. preservePaths decides whether BuildList recreates
    /// each item's directory path under the destination.
    /// </summary>
    public MultipleItemListFolder( List<FileSystemItem> fileList, bool preservePaths )
    {
      m_fileSystemItemList = fileList;
      m_preservePaths = preservePaths;
    }

    /// <summary>
    /// Checked at the top of each List* loop; a loop that finds it true clears it and stops, so one
    /// abort request ends only one operation.
    /// </summary>
    public bool AbortCurrentOperation
    {
      get { return m_abortCurrentOperation; }
      set { m_abortCurrentOperation = value; }
    }

    private List<FileSystemItem> m_fileSystemItemList;
    private bool m_preservePaths;
    private bool m_abortCurrentOperation = false;
    
    
    protected override string DoName
    {
      // The empty name and full name mark this as a nameless container; the setter ignores any
      // assignment.
      get{ return string.Empty; }
      set{}
    }

    protected override string DoFullName
    {
      get{ return string.Empty; }
    }

    protected override bool DoHasAttributes
    {
      get{ return false; }
    }
    protected override FileAttributes DoAttributes
    {
      get{ throw new NotSupportedException(); }
      set{ throw new NotSupportedException(); }
    }
    
    protected override bool DoHasCreationDateTime
    {
      get{ return false; }
    }

    protected override DateTime DoCreationDateTime
    {
      get{ throw new NotSupportedException(); }
      set{ throw new NotSupportedException(); }
    }
    
    protected override bool DoHasLastWriteDateTime
    {
      get{ return false; }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get{ throw new NotSupportedException(); }
      set{ throw new NotSupportedException(); }
    }

    protected override bool DoHasLastAccessDateTime
    {
      get{ return false; }
    }

    protected override DateTime DoLastAccessDateTime
    {
      get{ throw new NotSupportedException(); }
      set{ throw new NotSupportedException(); }
    }

    protected override AbstractFolder DoParentFolder
    {
      get{ return null; }
    }
    
    protected override AbstractFolder DoRootFolder
    {
      get{ return null; }
    }
    
    /// <summary>
    /// Reports a root that does not exist, so nothing is ever created or refreshed for it.
    /// </summary>
    protected override bool DoIsRoot
    {
      get{ return true; }
    }
    
    protected override bool DoExists
    {
      get{ return false; }
    }
    
    protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
    {
      // ToArray returns a new array, so callers cannot change the stored list through the result.
      return m_fileSystemItemList.ToArray();
    }
    
    protected override AbstractFile DoGetFile( FileSystemEventsSession session, string fileName )
    {
      // Lookup by name is not offered here; any name yields null.
      return null;
    }

    protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName )
    {
      return null;
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      throw new NotSupportedException();
    }

    protected override void DoCreate( FileSystemEventsSession session )
    {
      throw new NotSupportedException();
    }

    protected override void DoDelete( FileSystemEventsSession session )
    {
      throw new NotSupportedException();
    }

    public override bool IsSameAs( FileSystemItem target )
    {
   	  throw new NotSupportedException();
    }

    protected override bool IsPathRooted( string path )
    {
   	  throw new NotSupportedException();
    }


    /// <summary>
    /// For each listed item, derives its target under destination and registers the (item, target)
    /// pair with the session. Example with preservePaths on Windows: for "C:\data\sub\a.txt" the
    /// parent is "C:\data\sub" and the root is "C:\", so the target becomes
    /// destination.GetFolder("data\sub").GetFile("a.txt").
    /// </summary>
    protected override void BuildList( FileSystemEventsSession session, FileSystemItem destination, bool forward, bool recursive, bool includeFolders, Filter[] filters )
    {
      foreach( FileSystemItem fileSystemItem in m_fileSystemItemList )
      {
        string parentPath = string.Empty;
        try
        {
          parentPath = Path.GetDirectoryName( fileSystemItem.FullName );
        }
        catch( System.IO.PathTooLongException ex )
        {
          throw new FileSystemIOException( "The parent folder full name is too long for item : " + fileSystemItem.FullName, null, ex );
        }

        bool itemIsInCurrentDirectory = false;

        // An item with no directory part is flagged as being in the current directory, so with
        // preservePaths it lands directly in destination.
        if( string.IsNullOrEmpty( parentPath ) )
        {
          itemIsInCurrentDirectory = true;
          parentPath = ".";
        }

        if( m_preservePaths )
        {
          AbstractFolder destinationFolder = null;
          // With preservePaths the destination is cast to AbstractFolder without a check, so it
          // must be a folder or the cast throws InvalidCastException.
          AbstractFolder destinationParentFolder = ( AbstractFolder )destination;
          string path = string.Empty;

          try
          {
            path = Path.GetPathRoot( fileSystemItem.FullName );
          }
          catch( System.IO.PathTooLongException ex )
          {
            throw new FileSystemIOException( "The parent's full name is too long for item : " + fileSystemItem.FullName, null, ex );
          }

          // Items in the current directory, items with no root, and items sitting directly in the
          // root go straight into destination, with no subfolder.
          if( itemIsInCurrentDirectory
              || string.IsNullOrEmpty( path )
              || ( parentPath == path ) )
          {
            destinationFolder = destinationParentFolder;
          }
          else
          {
            // Removes the root so the relative remainder is rebuilt beneath destination; for
            // example, parent "C:\data\sub" with root "C:\" gives "data\sub".
            string directoryPath = parentPath.Substring( path.Length );

            destinationFolder = destinationParentFolder.GetFolder( directoryPath );
          }

          session.OnNewItemToProcess( fileSystemItem, destinationFolder.GetFile( fileSystemItem.Name ) );
        }
        else if( destination is AbstractFolder )
        {
          // Without preservePaths, every item goes flat into the destination folder under its own
          // name, so same-named items from different folders map to the same target.
          session.OnNewItemToProcess( fileSystemItem, ( ( AbstractFolder )destination ).GetFile( fileSystemItem.Name ) );
        }
        else
        {
          // A destination that is not a folder is used as the target of every item, as is.
          session.OnNewItemToProcess( fileSystemItem, destination );
        }
      }
    }

    protected override FileSystemItem ListCopyTo( FileSystemEventsSession session, bool replaceExistingFiles )
    {
      // The first pair is fetched before the loop, and its target is what the method returns, even
      // when more pairs follow or an abort stops the loop.
      ItemPair lastItemPair = session.GetNextItemPair(true);
      ItemPair itemPair = lastItemPair;

      do
      {
        if (this.AbortCurrentOperation)
        {
          this.AbortCurrentOperation = false;
          break;
        }

        if (itemPair != null)
        {
          ListCopyToCore(session, itemPair, replaceExistingFiles);
          itemPair = session.GetNextItemPair( true );
        }
      } while (itemPair != null);

      return lastItemPair.target;
    }


    /// <summary>
    /// Drains pairs with GetNextItemPair(false), unlike copy and move, which pass true, and hands
    /// each pair to ListCreateCore until the session returns null or an abort is seen.
    /// </summary>
    protected override void ListCreate( FileSystemEventsSession session )
    {
      ItemPair itemPair = null;
      do
      {
        if (this.AbortCurrentOperation)
        {
          this.AbortCurrentOperation = false;
          break;
        }

        itemPair = session.GetNextItemPair(false);
        if (itemPair != null)
        {
          this.ListCreateCore(session, itemPair);
        }
        else
          break;
      } while (itemPair != null);
    }



    /// <summary>
    /// Same drain loop as ListCreate, but each pair goes to ListDeleteCore.
    /// </summary>
    protected override void ListDelete( FileSystemEventsSession session )
    {
      ItemPair itemPair = null;
      do
      {
        if (this.AbortCurrentOperation)
        {
          this.AbortCurrentOperation = false;
          break;
        }

        itemPair = session.GetNextItemPair(false);
        if (itemPair != null)
        {
          this.ListDeleteCore(session, itemPair);
        }
        else
          break;
      } while (itemPair != null);
    }


    /// <summary>
    /// Remembers the last pair moved and returns its target. If no pair was processed, because the
    /// session was empty or an abort came first, it throws FileSystemInternalException.
    /// </summary>
    protected override FileSystemItem ListMoveTo( FileSystemEventsSession session, bool replaceExistingFiles )
    {
      ItemPair itemPair = null;
      ItemPair lastItemPair = null;

      do
      {
        if (this.AbortCurrentOperation)
        {
          this.AbortCurrentOperation = false;
          break;
        }

        itemPair = session.GetNextItemPair(true);
        if (itemPair != null)
        {
          lastItemPair = itemPair;

          this.ListMoveToCore(session, itemPair, replaceExistingFiles);
        }
      } while (itemPair != null);

      if (lastItemPair != null)
        return lastItemPair.target;
      else
        throw new FileSystemInternalException("The lastItemPair is null in ListMoveTo");
    }
  }
}
