/*
 * Public read-only view of one gzip entry that adds the comment, the extra header and the
 * text-file flag to the base item. Each property casts the stored m_abstractFile back to
 * GZippedFile.
 */
using System;
using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.FileSystem.Quick;

namespace Xceed.GZip
{
  public class QuickGZipItem : AbstractQuickActionItem
  {
    internal QuickGZipItem(GZippedFile gzippedFile)
        : base(gzippedFile)
    {
      // This check runs only after the base constructor has already received the value.
      if (gzippedFile == null)
        throw new ArgumentNullException("gzippedFile");
    }

    public string Comment
    {
      get
      {
        return ((GZippedFile)m_abstractFile).Comment;
      }
    }

    public byte[] ExtraHeader
    {
      get
      {
        return ((GZippedFile)m_abstractFile).ExtraHeader;
      }
    }

    public bool IsTextFile
    {
      get
      {
        return ((GZippedFile)m_abstractFile).IsTextFile;
      }
    }
  }
}
