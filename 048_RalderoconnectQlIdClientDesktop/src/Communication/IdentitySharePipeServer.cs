using Raldero.InterCom;
using Raldero.InterCom.Server;

namespace Raldero.connect.QlIdClient.Desktop.Communication;

/// <summary>
/// The pipe service over which the other running programs tell a program that shares its login
/// (see Raldero.InterCom.Client.LoginShare): a renewed access token of a database ("ApplyNewAccessToken"),
/// a logout there ("ExternalLogout", token and database) and a changed list of logins ("RefreshExternalLogins").
/// Written from the login service that starts it; each action hands its messages to the callback given.
/// </summary>
public class IdentitySharePipeServer : ServerBase
{
    public const string ID = "Raldero.InterCom.IdentityShare";

    private static IdentitySharePipeServer Instance;
    private readonly Action<string, string> ApplyNewAccessToken;
    private readonly Action<string, string> ExternalLogout;
    private readonly Action RefreshExternalLogins;

    public override string ServiceName => "Identity share";
    public override string ServiceVersion => "1.0";

    private IdentitySharePipeServer(Action<string, string> ApplyNewAccessToken, Action<string, string> ExternalLogout, Action RefreshExternalLogins) : base(ID)
    {
        this.ApplyNewAccessToken = ApplyNewAccessToken;
        this.ExternalLogout = ExternalLogout;
        this.RefreshExternalLogins = RefreshExternalLogins;
    }

    /// <summary>Starts the service of this process once; later calls keep the first callbacks.</summary>
    public static Task Initialize(Action<string, string> ApplyNewAccessToken, Action<string, string> ExternalLogout, Action RefreshExternalLogins)
    {
        Instance ??= new IdentitySharePipeServer(ApplyNewAccessToken, ExternalLogout, RefreshExternalLogins);
        return Task.CompletedTask;
    }

    [PipeAction("ApplyNewAccessToken")]
    private void OnApplyNewAccessToken(ComProxy Pipe, string Version) => ApplyNewAccessToken(Pipe.ReadMessage(), Pipe.ReadMessage());

    [PipeAction("ExternalLogout")]
    private void OnExternalLogout(ComProxy Pipe, string Version) => ExternalLogout(Pipe.ReadMessage(), Pipe.ReadMessage());

    [PipeAction("RefreshExternalLogins")]
    private void OnRefreshExternalLogins(ComProxy Pipe, string Version) => RefreshExternalLogins();
}
