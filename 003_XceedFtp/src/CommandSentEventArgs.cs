/*
 * Carries the text of one command sent to the server to handlers; a null command passed in stays
 * null.
 */
using System.Net.Sockets;
using System;

namespace Xceed.Ftp {
  public class CommandSentEventArgs : EventArgs {
    // Constructor
    internal CommandSentEventArgs( string command ) {
      m_command = command;
    }

    // Properties
    public string Command {
      get {
				return m_command;
			}
    }

		string m_command = String.Empty;
	}
}
