/*
 * Collects the text that System.Diagnostics.Trace sends to it in a StringBuilder, locking on that
 * builder for each read, append and clear. Install creates an instance with its own builder and
 * adds it to Trace.Listeners. TraceString flushes Trace and returns a snapshot of the collected
 * text. Remove flushes and then unregisters the listener.
 */
namespace Galvira.FinTS.Forms
{
  public class FinAdminTraceListener : System.Diagnostics.TraceListener
  {
    public const string FINADMINTRACELISTENER_NAME = "FinAdminTraceListener";

    public static FinAdminTraceListener Install()
    {
      FinAdminTraceListener aTraceListener = new FinAdminTraceListener(null);
      System.Diagnostics.Trace.Listeners.Add(aTraceListener);
      return aTraceListener;
    }

    /// <summary>
    /// A null argument gets a fresh builder. A passed-in builder is used as it is, so its holder
    /// sees the appended text too.
    /// </summary>
    public FinAdminTraceListener(System.Text.StringBuilder sb)
    {
if (sb == null)
      {
        m_sb = new System.Text.StringBuilder();
      }
     else
      {
        m_sb = sb;
      }
      base.Name = FINADMINTRACELISTENER_NAME;
    } // constructor

    public string TraceString
    {
      get
      {
        System.Diagnostics.Trace.Flush();
        lock (m_sb) return m_sb.ToString();
      }
    }

    public void Clear()
    {
      lock (m_sb) m_sb.Length = 0;
    }

    public override void Write(string sMessage)
    {
      // When a new line is pending, the base class writes the indent for the current indent
      // settings before the message text.
      if (base.NeedIndent) base.WriteIndent();
      lock (m_sb) m_sb.Append(sMessage);
    } // Write

    public override void WriteLine(string sMessage)
    {
      if (base.NeedIndent) base.WriteIndent();
      lock (m_sb)
      {
        m_sb.Append(sMessage);
        m_sb.Append(System.Environment.NewLine);
      }
    } // WriteLine

    public void Remove()
    {
      // Flushing before removal gives output still held by Trace's listeners a chance to be
      // written first.
      System.Diagnostics.Trace.Flush();
      System.Diagnostics.Trace.Listeners.Remove(this);
    }

    private System.Text.StringBuilder m_sb;

  } // class FinAdminTraceListener


} // namespace
