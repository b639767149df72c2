/*
 * Lazily created singleton that registers periodic TaskManager jobs, one for each licensed module.
 * The jobs poll mailbox statistics into EmawInfo and MessagesInfo, then broadcast an InfoMessage
 * over the default DevExpress messenger. Jobs run only while a user is logged in, and their start
 * delay and interval come from database settings. Removal checks the same license as registration,
 * so InitializeTasks and RemoveTasks pair up per module.
 */
using DevExpress.Mvvm;
using Priletra.life.Identity;
using Raldero.Infrastructure.Threading;
namespace Priletra.life.Managers.Info;

public class InfoManager
{
    private readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;
    public EmawInfo EmawInfo { get; } = new EmawInfo();
    public MessagesInfo MessagesInfo { get; } = new MessagesInfo();

    private static InfoManager? _Instance;
    /// <summary>
    /// The constructor guard throws only once _Instance has been set, so any construction after the
    /// first Instance access fails.
    /// </summary>
    internal static InfoManager Instance => _Instance ??= new InfoManager();

    public InfoManager()
    {
        if(_Instance != null)
            throw new InvalidOperationException("This class is singleton.");
    }

    internal void InitializeTasks()
    {
        InitializeEmawInfoTask();
        InitializeMessagesInfoTask();
    }

    internal void RemoveTasks()
    {
        RemoveEmawInfoTask();
        RemoveMessagesInfoTask();
    }
    
    private void RemoveMessagesInfoTask()
    {
        if (Licensing.IsLicensed(Licensing.Modules.@base))
            TaskManager.RemoveScheduled(RequestMessagesInfo);
    }

    private void RemoveEmawInfoTask()
    {
        if (Licensing.IsLicensed(Licensing.Modules.emaw))
            TaskManager.RemoveScheduled(RequestEmawInfo);
    }

    internal void InitializeEmawInfoTask()
    {
        // The first run is scheduled EmawInfoInitialDelay seconds from now, for example 30
        // seconds, and later runs follow EmawInfoCheckInterval.
        if (Licensing.IsLicensed(Licensing.Modules.emaw))
            TaskManager.AddScheduled(RequestEmawInfo, CanRequestEmawInfo, DateTime.Now.AddSeconds(App.DbSettings.EmawInfoInitialDelay), App.DbSettings.EmawInfoCheckInterval);
    }

    internal void InitializeMessagesInfoTask()
    {
        if (Licensing.IsLicensed(Licensing.Modules.@base))
            TaskManager.AddScheduled(RequestMessagesInfo, CanRequestMessagesInfo, DateTime.Now.AddSeconds(App.DbSettings.MessagesInfoInitialDelay), App.DbSettings.MessagesInfoCheckInterval);
    }

    internal void RequestMessagesInfo()
    {
        MessagesInfo.NewMailsCount = PostfachPage.GetNewMailsCount();

        // InfoMessage goes out on every poll, but UserInfoMessage of type Mails goes out only when
        // there are new mails.
        Messenger.Send(new InfoMessage());

        if (MessagesInfo.NewMailsCount > 0)
            Messenger.Send(new UserInfoMessage(UserInfoMessageTypes.Mails));
    }

    private bool CanRequestMessagesInfo() => IdentityManager.IsLoggedIn;
    private bool CanRequestEmawInfo() => IdentityManager.IsLoggedIn;
    private void RequestEmawInfo()
    {
        // Must run first, because the static counts read below are refreshed by it.
        PostfachPageBase.EvaluateEmawStat();

        // Each setter raises the full EmawInfo notification set, so bindings refresh four times
        // before the single InfoMessage is sent.
        EmawInfo.EmawErrorCount = PostfachPageBase.ErrorCount;
        EmawInfo.WaitCount = PostfachPageBase.WaitCount;
        EmawInfo.TodoCount = PostfachPageBase.TODOCount;
        EmawInfo.UnsignedCount = PostfachPageBase.UnsignedCount;

        Messenger.Send(new InfoMessage());
    }
}
