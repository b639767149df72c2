/*
 * Builds an HTTP reply from header lines fed in one at a time through AddLine and from body bytes
 * appended through AddContent. Each header line is tested against the status-line pattern, then
 * the Content-Type pattern, then the Content-Length pattern. A pattern is no longer tried once it
 * has matched, and a line that matches one pattern is not tested against the later ones. Every
 * line is kept in m_lines. The first empty line ends the header: SetType then classifies the reply
 * from its code, and AddLine refuses any further lines.
 */
namespace Xceed.Ftp
{
  using System;
  using System.Text.RegularExpressions;

  // <summary>
  // Represent an HTTP reply from an HTTP server.
  // </summary>

  public class HttpReply
  {
    internal HttpReply()
    {
    }

    public byte[] Content
    {
      get
      {
        return m_content;
      }
    }

    public int ContentLength
    {
      get
      {
        return m_contentLength;
      }
    }

    public string ContentType
    {
      get
      {
        return m_contentType;
      }
    }

    /// <summary>
    /// Returns a new StringList filled from m_lines and frozen, rather than m_lines itself, so
    /// callers cannot add lines to the reply through this property.
    /// </summary>
    public StringList Lines
    {
      get
      {
        var copy = new StringList( m_lines );
        copy.Freeze();
        return copy;
      }
    }

    public string ReasonPhrase
    {
      get
      {
        return m_reasonPhrase;
      }
    }

    public int ReplyCode
    {
      get
      {
        return m_replyCode;
      }
    }

    public HttpReplyType Type
    {
      get
      {
        return m_type;
      }
    }

    public override string ToString()
    {
      return m_lines.ToString();
    }


    /// <summary>
    /// Grows the body by allocating a buffer of the stored length plus count, then copying the old
    /// bytes followed by the new slice; e.g. 10 stored bytes plus count 5 give a 15-byte buffer
    /// with the new bytes at indexes 10 to 14. A null m_content counts as length 0.
    /// </summary>
    internal void AddContent( byte[] content, int offset, int count )
    {
      int length = 0;
      if( m_content != null )
      {
        length = m_content.Length;
      }

      byte[] newcontent = new byte[length + count];
      if( length > 0 )
      {
        Buffer.BlockCopy( m_content, 0, newcontent, 0, length );
      }
      if( count > 0 )
      {
        Buffer.BlockCopy( content, offset, newcontent, length, count );
      }
      m_content = new byte[newcontent.Length];
      newcontent.CopyTo( m_content, 0 );
    }

    internal void AddLine( string line )
    {
      bool linepartofre = false;

      // Throws FtpInvalidStateException once SetType has run, so any line after the terminating
      // blank line is rejected.
      CheckType( HttpReplyType.Incomplete );

      if( ( linepartofre == false ) &&
        ( ( m_replyExpressionMatch == null ) || ( m_replyExpressionMatch.Success == false ) ) )
      {
        // The pattern is not anchored, so the status text can sit anywhere in the line; "HTTP/1.1
        // 404 Not Found" gives code 404 and reason "Not Found".
        m_replyExpressionMatch = mg_replyExpressionRegex.Match( line );
        // If the very first line does not match, the reply is rejected with FtpInternalException;
        // on later lines a miss just means an ordinary header.
        if( m_replyExpressionMatch.Success )
        {
          Group codeGroup = m_replyExpressionMatch.Groups[ "ReplyCode" ];
          Group reasonGroup = m_replyExpressionMatch.Groups[ "ReasonPhrase" ];

          // NumberStyles.None accepts digits only, and a code too large for Int32 throws
          // OverflowException; the empty catch then leaves m_replyCode at 0, which SetType
          // classifies as Invalid.
          try
          {
            if( codeGroup.Success )
              m_replyCode = Int32.Parse( codeGroup.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture );
            if( reasonGroup.Success )
              m_reasonPhrase = reasonGroup.Value;
          }
          catch
          {
          }

          linepartofre = true;
        }
        else if( m_lines.Count == 0 )
          throw new FtpInternalException( "The reply does not seem to be an HTTP reply." );
      }


      if( ( linepartofre == false ) &&
          ( ( m_contentTypeMatch == null ) || ( m_contentTypeMatch.Success == false ) ) )
      {
        // Only the first matching Content-Type line is used, and the capture keeps everything
        // after the colon and one whitespace character, e.g. "text/html; charset=utf-8" whole.
        m_contentTypeMatch = mg_contentTypeRegex.Match( line );
        if( m_contentTypeMatch.Success )
        {
          Group contentGroup = m_contentTypeMatch.Groups[ "ContentType" ];
          if( contentGroup.Success )
            m_contentType = contentGroup.Value;

          linepartofre = true;
        }
      }



      if( ( linepartofre == false ) &&
        ( ( m_contentLengthMatch == null ) || ( m_contentLengthMatch.Success == false ) ) )
      {
        m_contentLengthMatch = mg_contentLengthRegex.Match( line );
        if( m_contentLengthMatch.Success )
        {
          Group contentGroup = m_contentLengthMatch.Groups[ "ContentLength" ];
          if( contentGroup.Success )
          {
            try
            {
              // The group captures any text, so a value such as "1098 abc" or an overflowing
              // number fails to parse; the empty catch leaves ContentLength at 0.
              m_contentLength = Int32.Parse( contentGroup.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture );
            }
            catch
            {
            }
          }

          linepartofre = true;
        }
      }

      // Add the line
      m_lines.AddOne( line );

      // The empty line is added to m_lines before the type is set, so Lines and ToString include
      // it.
      if( line.Length == 0 )
      {
        // We have a complete reply
        SetType();
      }

    }

    private void CheckType( HttpReplyType expectedType )
    {
      if( m_type != expectedType )
        throw new FtpInvalidStateException( "This HttpReply's type is not as expected for this operation." );
    }

    private void SetType()
    {
      CheckType( HttpReplyType.Incomplete );

      // Maps the code by hundreds range; e.g. 301 gives Redirection, 204 gives Success, and 0 or
      // 600 give Invalid.
      if( ( m_replyCode >= 500 ) && ( m_replyCode <= 599 ) )
        m_type = HttpReplyType.ServerError;
      else if( ( m_replyCode >= 400 ) && ( m_replyCode <= 499 ) )
        m_type = HttpReplyType.ClientError;
      else if( ( m_replyCode >= 300 ) && ( m_replyCode <= 399 ) )
        m_type = HttpReplyType.Redirection;
      else if( ( m_replyCode >= 200 ) && ( m_replyCode <= 299 ) )
        m_type = HttpReplyType.Success;
      else if( ( m_replyCode >= 100 ) && ( m_replyCode <= 199 ) )
        m_type = HttpReplyType.Informational;
      else
        m_type = HttpReplyType.Invalid;
    }



    /// <summary>
    /// Holds every line passed to AddLine, in arrival order.
    /// </summary>
    private StringList m_lines = new StringList();
    private int m_replyCode;
    private string m_reasonPhrase = string.Empty;
    private HttpReplyType m_type;

    private byte[] m_content;
    private int m_contentLength;

    // "HTTP/1.0 200 OK"
    private const string ReplyExpression = @"(?i-msnx:HTTP)/(?<HttpVer>\d+[.]\d+)\s(?<ReplyCode>\d+)\s(?<ReasonPhrase>.+)";
    /// <summary>
    /// The compiled patterns are static and shared by every reply.
    /// </summary>
    private static Regex mg_replyExpressionRegex = new Regex( ReplyExpression, RegexOptions.IgnoreCase | RegexOptions.Compiled );
    /// <summary>
    /// Each per-instance Match records whether its pattern has already succeeded, which AddLine
    /// uses to stop re-testing that pattern.
    /// </summary>
    private Match m_replyExpressionMatch = null;

    // "Content-Type: text/html"
    private const string ContentTypeExpression = @"^Content-Type:\s(?<ContentType>.+)";
    private static Regex mg_contentTypeRegex = new Regex( ContentTypeExpression, RegexOptions.IgnoreCase | RegexOptions.Compiled );
    private Match m_contentTypeMatch = null;
    private string m_contentType = string.Empty;

    // "Content-Length: 1098"
    private const string ContentLengthExpression = @"^Content-Length:\s(?<ContentLength>.+)";
    private static Regex mg_contentLengthRegex = new Regex( ContentLengthExpression, RegexOptions.IgnoreCase | RegexOptions.Compiled );
    private Match m_contentLengthMatch = null;
  }
}
