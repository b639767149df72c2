/*
 * Event data for BeforeLogout and LoggedOut; Cancel stops LogoutAsync, and the other flags carry
 * its arguments to handlers.
 */
using System;

namespace Priletra.life.Identity;

public class LogoutEventArgs:EventArgs
{
    public bool Cancel { get; set; }
    public bool Force { get; set; }
    public bool AutoStartLogin { get; set; }
    public bool FullActivation { get; set; }

    public LogoutEventArgs ()
    {
    }
}
