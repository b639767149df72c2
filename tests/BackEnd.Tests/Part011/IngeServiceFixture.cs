using System.Diagnostics;

namespace BackEnd.Tests.Part011;

/// <summary>
/// Starts the InGe stand-in (stubs/IngeService) over HTTPS on 127.0.0.1 with a free port and the
/// test run's self-signed certificate (StandInProcess.StartHttps), and points INGE_URL at it.
/// </summary>
public sealed class IngeServiceFixture : IDisposable
{
    public const string User = "TR-4711";
    public const string Password = "Geheim-4711";

    private readonly Process process;

    public IngeServiceFixture()
    {
        var port = StandInProcess.FreePort();

        process = StandInProcess.StartHttps(port, "IngeService.dll", $"--User={User}", $"--Password={Password}");
        Environment.SetEnvironmentVariable("INGE_URL", $"https://127.0.0.1:{port}/InGeOnline/traeger/");
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
    }
}

[CollectionDefinition("Inge")]
public class IngeCollection : ICollectionFixture<IngeServiceFixture> { }
