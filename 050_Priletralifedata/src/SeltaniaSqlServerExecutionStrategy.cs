using Raldero.Infrastructure.Services.GlobalConfiguration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.ComponentModel;

namespace Priletra.life.data;

public sealed class SeltaniaSqlServerExecutionStrategy : SqlServerRetryingExecutionStrategy
{
    // Wir behalten die IsConnected-Abfrage intern, da sie spezifisch für deine DB-Logik ist
    private readonly Func<bool> _isConnected;

    /// <summary>
    /// Left empty, so only the base class's built-in transient SQL error numbers trigger a retry.
    /// </summary>
    private static readonly HashSet<int> AdditionalSqlErrorNumbers = new()
    {
    };

    private static readonly HashSet<int> Win32ErrorCodes = new()
    {
        10060 // WSAETIMEDOUT
    };

    // Konstruktor, der die Parameter aus dem Interface entgegennimmt
    public SeltaniaSqlServerExecutionStrategy(
        ExecutionStrategyDependencies dependencies,
        SqlServerExecutionStrategyOptions options
    ) : this(dependencies, options.MaxRetryCount, options.MaxDelay, options.IsConnected)
    { }
    public SeltaniaSqlServerExecutionStrategy(
        ExecutionStrategyDependencies dependencies,
        int maxRetryCount, // Default wird jetzt extern gesteuert
        TimeSpan maxDelay,   // Default wird jetzt extern gesteuert
        Func<bool> IsConnected
    ) : base(dependencies, maxRetryCount, maxDelay, AdditionalSqlErrorNumbers)
    {
        _isConnected = IsConnected;
    }

    /// <summary>
    /// Blocks the retrying thread, polling once per second with no upper bound, until the delegate
    /// reports a connection; only then does the base retry logic run.
    /// </summary>
    protected override void OnRetry()
    {
        // Warten bis Verbindung wieder da ist
        while (!_isConnected())
            Thread.Sleep(1000);

        base.OnRetry();
    }

    protected override bool ShouldRetryOn(Exception ex)
    {
        // Timeouts and socket timeouts (Win32 error 10060) are treated as transient in addition to
        // what the base class recognises.
        if (ex is TimeoutException || ex is Win32Exception we && Win32ErrorCodes.Contains(we.NativeErrorCode))
            return true;

        return base.ShouldRetryOn(ex);
    }
}
