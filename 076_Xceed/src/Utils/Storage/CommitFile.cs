using System;
using System.IO;
using System.Reflection;

using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace Xceed.Utils.Storage
{
  // CommitFile allows writing a new version of a file without affecting the existing file or 
  // having to manage an intermediate file. The write access is granted on a shadow file created
  // in the storage folder. Once the file is closed, the shadow file replaces the existing file.
  // While the write-access is opened on the shadow file (length 1 like on the writable file), 
  // no two shadow file can be created from the same file.
  // The CommitFile exposes the attributes of the original file for easier use (no effect on lock).
  internal class CommitFile : AbstractFile
  {
    // Construct a commit file utility from another file.
    // matchingFile: Any associated file (same storage, storage in another storage of the same type,
    // same file system, same or different machine or different type of file system).
    public CommitFile( AbstractFile matchingFile )
      : this( matchingFile, null )
    {
    }

    // Construct a commit file utility from another file.
    // matchingFile: Any associated file (same storage, storage in another storage of the same type,
    // same file system, same or different machine or different type of file system).
    // alternate: The folder to use when it is impossible to use the storage folder.
    public CommitFile( AbstractFile matchingFile, AbstractFolder alternateWorkingFolder )
    {
      if( matchingFile == null )
        throw new ArgumentNullException( "matchingFile" );
      m_matchingFile = matchingFile;
      m_alternateWorkingFolder = alternateWorkingFolder;
      this.SetBatchUpdateable( matchingFile );
    }



    protected override IBatchUpdateable BatchUpdateable
    {
      get
      {
        return m_batchUpdateable;
      }
    }

    protected override bool DoHasAttributes
    {
      get
      {
        return m_matchingFile.HasAttributes;
      }
    }

    protected override FileAttributes DoAttributes
    {
      get
      {
        return m_matchingFile.Attributes;
      }
      set
      {
        m_matchingFile.Attributes = value;
      }
    }

    protected override bool DoHasLastWriteDateTime
    {
      get
      {
        return m_matchingFile.HasLastWriteDateTime;
      }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        return m_matchingFile.LastWriteDateTime;
      }
      set
      {
        m_matchingFile.LastWriteDateTime = value;
      }
    }

    protected override bool DoHasLastAccessDateTime
    {
      get
      {
        return m_matchingFile.HasLastAccessDateTime;
      }
    }

    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        return m_matchingFile.LastAccessDateTime;
      }
      set
      {
        m_matchingFile.LastAccessDateTime = value;
      }
    }

    protected override bool DoHasCreationDateTime
    {
      get
      {
        return m_matchingFile.HasCreationDateTime;
      }
    }

    protected override DateTime DoCreationDateTime
    {
      get
      {
        return m_matchingFile.CreationDateTime;
      }
      set
      {
        m_matchingFile.CreationDateTime = value;
      }
    }

    protected override bool DoExists
    {
      get
      {
        return m_matchingFile.Exists;
      }
    }

    protected override string DoFullName
    {
      get
      {
        return m_matchingFile.FullName;
      }
    }

    protected override string DoName
    {
      get
      {
        return m_matchingFile.Name;
      }
      set
      {
        m_matchingFile.Name = value;
      }
    }

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        return m_matchingFile.ParentFolder;
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        return m_matchingFile.RootFolder;
      }
    }

    protected override long DoSize
    {
      get
      {
        return m_matchingFile.Size;
      }
    }

    protected AbstractFile WritingFile
    {
      get
      {
        return m_writingFile;
      }
      set
      {
        m_writingFile = value;
      }
    }

    protected AbstractFolder AlternateWorkingFolder
    {
      get
      {
        return m_alternateWorkingFolder;
      }
      set
      {
        m_alternateWorkingFolder = value;
      }
    }

    protected override void DoRefresh(
      FileSystemEventsSession session
      )
    {
      session.Events.BeginSubOperation();
      try
      {
        m_matchingFile.Refresh( session.Events, session.UserData );
      }
      finally
      {
        session.Events.EndSubOperation();
      }
    }

    protected override void DoCreate(
      FileSystemEventsSession session
      )
    {
      session.Events.BeginSubOperation();
      try
      {
        m_matchingFile.Create( session.Events, session.UserData );
      }
      finally
      {
        session.Events.EndSubOperation();
      }
    }

    protected override void DoDelete(
      FileSystemEventsSession session
      )
    {
      session.Events.BeginSubOperation();
      try
      {
        m_matchingFile.Delete( session.Events, session.UserData );
      }
      finally
      {
        session.Events.EndSubOperation();
      }
    }

    public override bool IsSameAs( FileSystemItem target )
    {
      // The comparison is delegated to the target's own IsSameAs, given the wrapped
      // file; if no such method is found, the answer is false.
      MethodInfo method = target.GetType().GetMethod( "IsSameAs", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
      if( method == null )
        return false;
      return (bool)method.Invoke( target, new object[] { m_matchingFile } );
    }

    protected override bool IsPathRooted( string path )
    {
      MethodInfo method = m_matchingFile.GetType().GetMethod( "IsPathRooted", BindingFlags.Instance | BindingFlags.NonPublic );
      if( method == null )
        return false;
      return (bool)method.Invoke( m_matchingFile, new object[] { path } );
    }

    protected override Stream DoOpenRead(
      FileSystemEventsSession session,
      FileShare share,
      FileOptions fileOptions
      )
    {
      try
      {
        session.Events.BeginSubOperation();
        return m_matchingFile.OpenRead( session.Events, session.UserData, share, fileOptions );
      }
      finally
      {
        session.Events.EndSubOperation();
      }
    }

    protected override Stream DoOpenWrite(
      FileSystemEventsSession session,
      bool overwrite,
      FileShare share,
      FileOptions fileOptions
      )
    {
      // Only a full rewrite is supported: the shadow file starts empty, so appending would lose
      // the existing content.
      if( !overwrite )
        throw new FileSystemNotSupportedException( "Cannot open a CommitFile for appending.", null );
      // Sharing write access would allow a second writer on the shadow file, which
      // AddWriteReference refuses anyway.
      if( (share & FileShare.Write) == FileShare.Write )
        throw new FileSystemNotSupportedException( "Cannot open a CommitFile more than once for writing.", null );

      // The count is taken before the stream exists, so any failure below must give it back
      // through ReleaseWriteReference( false ), which deletes the shadow file and restores the
      // original name.
      Stream innerStream = this.AddWriteReference();
      try
      {
        NotifyStream notifyStream = new NotifyStream( innerStream, null );
        // Closing the returned stream is what commits: the handler replaces the original with the
        // shadow file.
        notifyStream.ClosingStream += this.NotifyStream_ClosingWriteStream;
        return notifyStream;
      }
      catch
      {
        // The inner stream is closed before the reference is released so the shadow file is no
        // longer held open when it is deleted.
        innerStream.Close();
        this.ReleaseWriteReference( false );
        throw;
      }
    }

    /// <summary>
    /// Falls back to the root folder when the reflected property is absent, throws or returns
    /// nothing usable.
    /// </summary>
    protected void SetBatchUpdateable( FileSystemItem item )
    {
      // This uses reflection to find the BatchUpdate object on one of the parents.
      // Being in the same assembly, the protected property could also have been accessed. However,
      // a file could get confused with another, so the Commit objects uses the reflection. This means
      // that other objects may want to also use it when playing with other FileSystemItem-derived objects.
      try
      {
        PropertyInfo property = item.GetType().GetProperty( "BatchUpdateable",
          BindingFlags.Instance | BindingFlags.NonPublic );
        MethodInfo getMethod = property.GetGetMethod( true );
        if( getMethod != null )
          m_batchUpdateable = getMethod.Invoke( item, null ) as IBatchUpdateable;
      }
      catch
      {
      }

      if( m_batchUpdateable == null )
        m_batchUpdateable = item.RootFolder as IBatchUpdateable;
    }

    private object m_lock = new object();
    private AbstractFile m_matchingFile;
    private string m_originalName = string.Empty;
    private AbstractFolder m_alternateWorkingFolder;
    private AbstractFile m_writingFile = null;
    private int m_writingRef = 0;
    private bool m_sameParent = false;
    private IBatchUpdateable m_batchUpdateable;

    protected virtual Stream DoAddWriteReference()
    {
      // The first try should try to leave it in the same folder, if the matching file
      // has an IHostFile, it is considered raw and this cannot be achieved.
      if( m_matchingFile.HostFile == null )
      {
        this.m_originalName = m_matchingFile.Name;
        try
        {
          // If the original is a shortcut, we must be sure to fail. Otherwise the temp file would
          // be read/written as well. For this reason, append something to the original name to 
          // ensure failure.
          m_matchingFile.Name += ".original";
          // The shadow file takes the original name in the same folder while the original is
          // renamed aside, so the commit step is two renames instead of a copy.
          m_writingFile = m_matchingFile.ParentFolder.GetFile( this.m_originalName );
          this.m_sameParent = true;
        }
        catch
        {
          m_matchingFile.Name = this.m_originalName;
          this.m_originalName = string.Empty;
          m_writingFile = null;
          this.m_sameParent = false;
        }

        // If the file exists (was created while the intermediary was created), both files stay
        // intact if an exception is thrown.
        if( m_writingFile != null )
        {
          // Someone else created a file under the freed name; throwing here leaves both files as
          // they are, with the original still renamed aside.
          if( m_writingFile.Exists )
          {
            AbstractFile existingFile = m_writingFile;
            m_writingFile = null;
            throw new ItemAlreadyExistsException( "The output file already exists.", existingFile );
          }

          // Whatever the result, the delayed operations were managed by the inner writing file.
          // The delayed operations may throw exception from the underlying storage and throw off
          // these changes.
          try
          {
            return m_writingFile.CreateWrite( FileShare.None );
          }
          catch
          {
            // Undo the same-folder attempt completely so the temp-file path below starts from the
            // original state.
            if( m_writingFile.Exists )
              m_writingFile.Delete();
            m_matchingFile.Name = this.m_originalName;
            this.m_originalName = string.Empty;
            m_writingFile = null;
            this.m_sameParent = false;
          }
        }
      }

      // There is no matching file
      // And
      // The matching file could not be left intact not even in a temporary file (cloning shortcut), create a temporary
      // writeable file & skip the copy process.
      if( m_writingFile == null )
      {
        // Falls back to a temporary file in the alternate folder, which is then moved over the
        // original on commit.
        m_writingFile = m_alternateWorkingFolder.CreateTempFile();
        return m_writingFile.OpenWrite( true, FileShare.None );
      }

      // Unreachable
      return null;
    }

    protected virtual void DoReleaseWriteReference()
    {
      // This does not write anything to the original file. There is no need for Dispose() nor Flush()
      // since the copy process took care of this before by erasing the original file.
      if( m_sameParent )
      {
        // When we come here, the file is open for special sharing.
        try
        {
          // Same-folder commit: drop the renamed original, then give the matching file the shadow
          // file's name so both refer to the new content.
          if( m_matchingFile.Exists )
            m_matchingFile.Delete();
          m_matchingFile.Name = m_writingFile.Name;
        }
        catch
        {
        }
      }
      else // Copying from a different location
      {
        // If this exception is thrown, some resources or exclusive access is not released properl so the
        // temporary file will not get deleted, but let's try anyway!
        try
        {
          // Different-folder commit replaces the original by moving the temp file over it,
          // overwriting.
          m_writingFile.MoveTo( m_matchingFile, true );
        }
        catch( Exception e )
        {
          FileSystemException fsException = e as FileSystemException;

          try
          {
            m_writingFile.Delete();
          }
          catch
          {
            // Inform about the deletion failure (file not found is a normal exception).
            if( ( fsException != null ) && ( fsException.Item == this.m_writingFile ) )
              throw new FileSystemIOException( "Though the changes may have been committed, the temporary file could not be deleted.",
                m_writingFile, e );
          }

          throw new FileSystemIOException( "The temporary file could not be copied over its destination file: '" +
              m_matchingFile.FullName + "'.", m_writingFile, e );
        }
      }
    }

    private Stream AddWriteReference()
    {
      lock( m_lock )
      {
        // Whenever an error occurs here, reverse the reference count as the reference was not set.
        m_writingRef++;
        try
        {
          if( m_writingFile == null )
            return this.DoAddWriteReference();

          throw new FileSystemInternalException( "A CommitFile cannot be open for writing more than once.", this );
        }
        catch
        {
          // Releasing without commit brings the count back to zero, so the half-created shadow
          // file is discarded and m_writingFile is cleared.
          ReleaseWriteReference( false );
          throw;
        }
      }
    }

    private void ReleaseWriteReference(
      bool commit
      )
    {
      lock( m_lock )
      {
        // Work happens only when the last reference goes; with a single writer that is every
        // release.
        if( --m_writingRef == 0 )
        {
          try
          {
            // If the AddWriteReference fails, force this write reference to NULL here, so the user knows to fix.
            if( m_writingFile != null )
            {
              if( commit )
              {
                this.DoReleaseWriteReference();
              }
              else
              {
                try
                {
                  m_writingFile.Delete();
                  if( m_sameParent == true )
                  {
                    m_matchingFile.Name = this.m_originalName;
                    this.m_originalName = string.Empty;
                  }
                }
                catch( Exception e )
                {
                  // Unsafe issues here: one name may get lost (the original one).
                  // If the removal operations maps to a different parent folder, nothing is missing.
                  bool throwIOException = !m_sameParent;
                  try
                  {
                    if( m_sameParent == true )
                    {
                      // The shadow file is renamed aside so the original can take its name back.
                      m_writingFile.Name = m_writingFile.Name + ".discarded";
                      m_matchingFile.Name = this.m_originalName;
                      throwIOException = true;
                    }
                  }
                  catch
                  {
                  }

                  if( throwIOException )
                    throw new FileSystemIOException(
                      "Could not delete the temporary file while reverting changes.", m_writingFile, e );
                  else
                    throw new FileSystemIOException(
                        "Could not delete the temporary file while reverting changes. The original file could not be renamed to its original name.",
                        m_writingFile, e );
                }
              }
            }
          }
          finally
          {
            // Cleared even when commit or rollback throws, so a later OpenWrite is not rejected as
            // a second writer.
            this.m_writingFile = null;
          }
        }
      }
    }

    private void NotifyStream_ClosingWriteStream( object sender, NotifyStreamArgs args )
    {
      ReleaseWriteReference( true );
    }
  }
}
