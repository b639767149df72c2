/*
 * Passes a listing line and the FtpItemInfo parsed from it to event handlers, with a Valid flag
 * that handlers may overwrite; a null item or line is rejected.
 */
namespace Xceed.Ftp
{
  using System;

  public class ParsingListingLineEventArgs : EventArgs
  {
    internal ParsingListingLineEventArgs(
      FtpItemInfo item,
      string line,
      bool valid )
    {
      if( item == null )
        throw new ArgumentNullException( "item" );

      if( line == null )
        throw new ArgumentNullException( "line" );

      m_item = item;
      m_line = line;
      m_valid = valid;
    }

    public FtpItemInfo Item
    {
      get
      {
        return m_item;
      }
    }

    public string Line
    {
      get
      {
        return m_line;
      }
    }

    public bool Valid
    {
      get
      {
        return m_valid;
      }

      // Valid is the only member a handler can change.
      set
      {
        m_valid = value;
      }
    }

    private FtpItemInfo m_item;
    private string m_line = string.Empty;
    private bool m_valid;
  }
}
