/*
 * Tracks which object is reported as the event sender while tar streaming work nests. The
 * constructor seeds a stack with the session's sender, and PushSender and PopSender keep Sender
 * equal to the stack top after each push or pop.
 */
using System.Collections.Generic;
using Xceed.FileSystem;

namespace Xceed.Tar.Streaming
{
  internal class StreamingTarEventsSession : FileSystemEventsSession
  {
    public StreamingTarEventsSession( FileSystemEvents events, object sender, object userData )
      : base( events, sender, userData )
    {

      m_senderStack = new Stack<object>();
      m_senderStack.Push( sender );
    }

    public object Sender
    {
      get
      {
        return m_sender;
      }
      set
      {
        m_sender = value;
      }
    }

    public Stack<object> SenderStack
    {
      get
      {
        return m_senderStack;
      }
      set
      {
        m_senderStack = value;
      }
    }

    private Stack<object> m_senderStack;

    public void PushSender( object sender )
    {
      m_senderStack.Push( sender );
      m_sender = sender;
    }

    public object PopSender()
    {
      object sender = m_senderStack.Pop();
      // Peek throws InvalidOperationException once the constructor's sender has been popped.
      m_sender = m_senderStack.Peek();

      return sender;
    }
  }
}
