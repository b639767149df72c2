/*
 * Declares the callback signature that LoginChanged subscribers must match.
 */
using System;

namespace BelveNor.Services.QlDbLoginService.EventArgs
{
  public delegate void LoginChangedEventHandler(object sender, LoginChangedEventArgs e);
}
