/*
 * Carries the user and an optional access token for a login change as read-only values set once in
 * the constructor.
 */
using System;

using Raldero.connect.core.Identity;

namespace BelveNor.Services.QlDbLoginService.EventArgs
{
  public class LoginChangedEventArgs : System.EventArgs
  {
    public LoginChangedEventArgs(QlUser User, string AccessToken = null)
    {
      this.User = User;
      this.AccessToken = AccessToken;
    }

    public string AccessToken { get; }

    public QlUser User { get; }

    public override string ToString()
    {
      // A null User yields "LoginChangedEventArgs[]".
      return "LoginChangedEventArgs[" + User?.UserName + "]";
    }
  }
}
