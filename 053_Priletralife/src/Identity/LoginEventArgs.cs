/*
 * Event data for BeforeLogin and LoggedIn; setting Cancel stops the login or clears IsLoggedIn
 * again.
 */
using System;

namespace Priletra.life.Identity;

public class LoginEventArgs:EventArgs
{
    public bool Cancel { get; set; }

    public LoginEventArgs ()
    {
    }
}
