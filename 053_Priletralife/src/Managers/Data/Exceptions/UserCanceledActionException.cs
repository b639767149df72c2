/*
 * Exception for a user cancelling an operation, always carrying the same fixed German message.
 */
using Raldero.Infrastructure.Messages;
using System;

namespace Priletra.life.Managers.Data.Exceptions
{
  public class UserCanceledActionException : Exception
  {
    public UserCanceledActionException() : base( "Der Benutzer hat den Vorgang abgebrochen." )
    {
    }
  }
}
