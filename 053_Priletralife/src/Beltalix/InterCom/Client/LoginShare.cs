/*
 * Exposes a lazily created single instance of a ServerBase service named "Priletra.life TShare",
 * version 1.1, built with the ID of the same-named Raldero.InterCom.Client type; it adds no
 * actions of its own.
 */
using Raldero.InterCom.Client;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Threading;
using PipeSecurity = System.IO.Pipes.PipeSecurity;

namespace Beltalix.InterCom.Client;

public class LoginShare : ServerBase
{

    public static LoginShare Singelton;

    public override string ServiceName
    {
        get
        {
            return "Priletra.life TShare";
        }
    }
    public override string ServiceVersion
    {
        get
        {
            return "1.1";
        }
    }

    public static LoginShare Instance
    {
        get
        {
            if (Singelton == null)
            {
                Singelton = new LoginShare();
            }
            return Singelton;
        }
    }

    private LoginShare() : base(Raldero.InterCom.Client.LoginShare.ID) { }

}
