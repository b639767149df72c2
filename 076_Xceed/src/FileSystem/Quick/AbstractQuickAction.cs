/*
 * Shared base for the quick-action helpers. It turns folder listings and path strings into item
 * lists, deletes files by path pattern, and keeps user data for each event. GetFolderContents
 * lists a folder's files and lets the subclass wrap each one through OnGetFolderContentItemFound.
 * CreateItemListFromPaths and RemoveFiles split each path into a parent folder and a file-name
 * mask, resolve that parent, and list matching files with GetFiles. The user-data methods share
 * one sorted dictionary keyed by event name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;


using Xceed.Utils.Paths;

namespace Xceed.FileSystem.Quick
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  public abstract class AbstractQuickAction
  {
    /// <summary>
    /// SortedList.Add throws ArgumentException on a duplicate key, so an event name can be added
    /// only once until ResetUserData clears the list.
    /// </summary>
    protected SortedList<string, object[ ]> m_userDataList = new SortedList<string,object[]>();

    protected AbstractQuickAction()
    {
    }

    /// <summary>
    /// Subclasses wrap each listed file into their own item type; whatever is returned, null
    /// included, is added to the result as is.
    /// </summary>
    protected abstract AbstractQuickActionItem OnGetFolderContentItemFound( FileSystemItem fileSystemItem );

    public AbstractQuickActionItem[] GetFolderContents( AbstractFolder folderToList, bool recursive, params string[ ] filters )
    {
      List<AbstractQuickActionItem> listItem = new List<AbstractQuickActionItem>();
      AbstractFile[] fileList = null;

      // Several masks are joined with OrFilter, so a file matching any of them is listed; a null,
      // empty or single-mask array goes to GetFiles directly.
      if( ( filters != null ) && ( filters.Length > 1 ) )
        fileList = folderToList.GetFiles( recursive, new OrFilter( filters ) );
      else
        fileList = folderToList.GetFiles( recursive, filters );

      foreach( FileSystemItem fileSystemItem in fileList )
      {
        listItem.Add( this.OnGetFolderContentItemFound( fileSystemItem ) );
      }

      return listItem.ToArray( );
    }

    /// <summary>
    /// Each path is split, for example "logs\*.txt" into parent "logs" and mask "*.txt". Matches
    /// from all paths are appended in order, so a file matched by two paths appears twice.
    /// </summary>
    public List<FileSystemItem> CreateItemListFromPaths( AbstractFolder sourceParentFolder, bool isFromLocalDisk, string[ ] filePaths, bool recursive, Filter notFilter )
    {
      List<FileSystemItem> items = new List<FileSystemItem>( );

      foreach( string filePath in filePaths )
      {
        if( string.IsNullOrEmpty( filePath ) )
          throw new NullReferenceException( "A null or empty file path was detected" );

        string parentPath = string.Empty;
        try
        {
          parentPath = System.IO.Path.GetDirectoryName( filePath );
        }
        catch( System.IO.PathTooLongException ex )
        {
          throw new FileSystemIOException( "The parent folder full name is too long for item : " + filePath, null, ex );
        }

        string fileName = System.IO.Path.GetFileName( filePath );

        // A path with no directory part means the current directory on local disk, or the root of
        // sourceParentFolder otherwise.
        if( string.IsNullOrEmpty( parentPath ) )
        {
          if( isFromLocalDisk )
            parentPath = ".";
          else
            parentPath = Xceed.Utils.Paths.Path.DirectorySeparatorString;
        }

        // A path ending in a separator has no file name, so "*" then selects every file in that
        // folder.
        if( string.IsNullOrEmpty( fileName ) )
        {
          fileName = "*";
        }

        AbstractFolder parentFolder = null;
        if( isFromLocalDisk )
        {
          try
          {
            // Local parents are resolved by GetFullPath against the process's current directory;
            // sourceParentFolder is not used in this branch.
            parentFolder = new DiskFolder( System.IO.Path.GetFullPath( parentPath ) );
          }
          catch( System.IO.PathTooLongException ex )
          {
            throw new FileSystemIOException( "The parent folder full name is too long for item : " + parentPath, null, ex );
          }
        }
        else
        {
          // A lone separator stands for sourceParentFolder itself; any other parent path is looked
          // up as a subfolder of it.
          if( ( parentPath == Xceed.Utils.Paths.Path.DirectorySeparatorString )
           || ( parentPath == Xceed.Utils.Paths.Path.AltDirectorySeparatorString ) )
            parentFolder = sourceParentFolder;
          else
            parentFolder = sourceParentFolder.GetFolder( parentPath );
        }

        if( !parentFolder.Exists )
        {
          throw new ApplicationException( "The source parent folder does not exist: " + parentPath );
        }

        AbstractFile[] files = null;
        // When notFilter is given, it is passed to GetFiles as an extra filter next to the mask.
        if( notFilter != null )
          files = parentFolder.GetFiles( recursive, fileName, notFilter );
        else
          files = parentFolder.GetFiles( recursive, fileName );

        items.AddRange( files );
      }

      return items;
    }

    /// <summary>
    /// Resolves each path inside folder, in the same way CreateItemListFromPaths does for non-local
    /// sources, and deletes every matching file. A FileSystemException raised in the loop is
    /// rewrapped as ApplicationException naming the folder; other exceptions, including the
    /// argument and missing-folder ones, propagate unchanged.
    /// </summary>
    public void RemoveFiles( AbstractFolder folder, bool recursive, params string[ ] filesToRemove )
    {
      try
      {
        if( ( filesToRemove == null ) || ( filesToRemove.Length == 0 ) )
          throw new ArgumentNullException( "filesToRemoveArray" );

        foreach( string filePath in filesToRemove )
        {
          string parentPath = string.Empty;
          try
          {
            parentPath = System.IO.Path.GetDirectoryName( filePath );
          }
          catch( System.IO.PathTooLongException ex )
          {
            throw new FileSystemIOException( "The parent's full name is too long for item : " + filePath, null, ex );
          }

          string fileName = System.IO.Path.GetFileName( filePath );

          if( string.IsNullOrEmpty( parentPath ) )
          {
            parentPath = Xceed.Utils.Paths.Path.DirectorySeparatorString;
          }

          // Makes sure the parent ends in a separator, for example "docs" becomes "docs" plus the
          // alternate separator. An empty parent has already been set to the separator above, so
          // it maps to folder itself.
          if( ( !parentPath.EndsWith( Xceed.Utils.Paths.Path.DirectorySeparatorString ) )
           && ( !parentPath.EndsWith( Xceed.Utils.Paths.Path.AltDirectorySeparatorString ) ) )
            parentPath += Xceed.Utils.Paths.Path.AltDirectorySeparatorString;

          if( string.IsNullOrEmpty( fileName ) )
          {
            fileName = "*";
          }

          AbstractFolder parentFolder = null;
          if( ( parentPath == Xceed.Utils.Paths.Path.DirectorySeparatorString )
           || ( parentPath == Xceed.Utils.Paths.Path.AltDirectorySeparatorString ) )
            parentFolder = folder;
          else
            parentFolder = folder.GetFolder( parentPath );

          if( !parentFolder.Exists )
          {
            throw new Exception( "The folder does not exist : " + parentPath );
          }

          foreach( FileSystemItem item in parentFolder.GetFiles( recursive, fileName ) )
          {
            // Exists is checked again just before each delete.
            if( item.Exists )
              item.Delete( );
          }
        }
      }
      catch( FileSystemException ex )
      {
        throw new ApplicationException( "An error occurred while removing files from " + folder.HostedFullName, ex );
      }
    }

    public void AddUserData( string eventName, object[] userData )
    {
      m_userDataList.Add( eventName, userData );
    }

    public object[] GetUserData( string eventName )
    {
      object[] userData = null;
      // TryGetValue leaves userData null when eventName has no entry, so a missing event yields
      // null, not an exception.
      m_userDataList.TryGetValue( eventName, out userData );

      return userData;
    }

    public void ResetUserData()
    {
      m_userDataList.Clear();
    }
  }
}
