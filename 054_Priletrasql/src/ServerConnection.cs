/*
 * Wraps an SMO server connection. Its properties and its transaction, connect and disconnect calls
 * forward straight to that connection, and Server reads the internal connection to build its SMO
 * server. Server messages go to one stored callback, each converted into the library's
 * ServerMessageEventArgs.
 */
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using System;
using System.Linq.Expressions;
using Microsoft.SqlServer;

namespace Priletra.sql;

public class ServerConnection
{
    internal Microsoft.SqlServer.Management.Common.ServerConnection InternalServerConnection;
    public ServerConnection(string Server)
    {
        InternalServerConnection = new(Server);
    }
    public bool LoginSecure
    {
        get { return InternalServerConnection.LoginSecure; }
        set { InternalServerConnection.LoginSecure = value; }
    }
    public string ApplicationName
    {
        get { return InternalServerConnection.ApplicationName; }
        set { InternalServerConnection.ApplicationName = value; }
    }   
    public void BeginTransaction()
    {
        InternalServerConnection.BeginTransaction();
    }
    public void CommitTransaction()
    {
        InternalServerConnection.CommitTransaction();
    }
    public void RollBackTransaction()
    {
        InternalServerConnection.RollBackTransaction();
    }   
    public void Disconnect()
    {
        InternalServerConnection.Disconnect();
    }
    public void Connect()
    {
        InternalServerConnection.Connect();
    }
    /// <summary>
    /// Holds only the most recent callback, which ServerMessageHandle invokes.
    /// </summary>
    private Action<object, ServerMessageEventArgs> ServerMessageAction;
    public void AddServerMessageHandler(System.Action<object,ServerMessageEventArgs> HandlerAction)
    {
        ServerMessageAction = HandlerAction;
        // Each call subscribes again while replacing the callback, so after two calls every
        // message reaches the latest callback twice.
        InternalServerConnection.ServerMessage += ServerMessageHandle;
    }
    private void ServerMessageHandle(object sender, Microsoft.SqlServer.Management.Common.ServerMessageEventArgs e)
    {
        // Wraps the SMO arguments so callers see only library types.
        ServerMessageAction.Invoke(sender,new ServerMessageEventArgs(e));
    }
}
