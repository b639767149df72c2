/*
 * Read-only view of one file that fetches its name, full name, attributes, dates and size from the
 * wrapped AbstractFile on every access, so the values reflect the file at the time they are read.
 * The constructor rejects null, so every property can use the file without a check.
 */
using System;
using System.ComponentModel;

namespace Xceed.FileSystem.Quick
{


  [EditorBrowsable( EditorBrowsableState.Never )]
  public class AbstractQuickActionItem
  {
    protected AbstractFile m_abstractFile = null;

    /// <summary>
    /// Protected, so only subclasses create items, such as those AbstractQuickAction's
    /// OnGetFolderContentItemFound returns.
    /// </summary>
    protected AbstractQuickActionItem( AbstractFile abstractFile )
    {
      if( abstractFile == null )
        throw new ArgumentNullException( "abstractFile" );

      m_abstractFile = abstractFile;
    }

    public string Name
    {
      get
      {
        return m_abstractFile.Name;
      }
    }

    public string FullName
    {
      get
      {
        return m_abstractFile.FullName;
      }
    }

    public System.IO.FileAttributes Attributes
    {
      get
      {
        return m_abstractFile.Attributes;
      }
    }

    public DateTime LastWriteDateTime
    {
      get
      {
        return m_abstractFile.LastWriteDateTime;
      }
    }

    public DateTime LastAccessDateTime
    {
      get
      {
        return m_abstractFile.LastAccessDateTime;
      }
    }

    public DateTime CreationDateTime
    {
      get
      {
        return m_abstractFile.CreationDateTime;
      }
    }

    public long Size
    {
      get
      {
        return m_abstractFile.Size;
      }
    }
  }
}
