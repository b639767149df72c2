using System.Diagnostics;

namespace BackEnd.Tests.Part056;

/// <summary>
/// Starts the job-portal stand-in (stubs/RenvarenService) on 127.0.0.1 with a free port, knowing the
/// users of Configuration.GetNewClient (demo-ws) and of the demo start (crm-ws), and points
/// RENVAREN_URL at it.
/// </summary>
public sealed class RenvarenServiceFixture : IDisposable
{
    private readonly Process process;

    public string Url { get; }

    public string Storage { get; } = Directory.CreateTempSubdirectory("renvaren-tests-").FullName;

    public RenvarenServiceFixture()
    {
        var port = StandInProcess.FreePort();

        process = StandInProcess.StartDotnet(port, "RenvarenService.dll", "--urls", $"http://127.0.0.1:{port}",
            "--Users:demo-ws=<PASSWORD>", "--Users:crm-ws=<password>", $"--Storage:Root={Storage}");
        Url = $"http://127.0.0.1:{port}/crm-ws/";
        Environment.SetEnvironmentVariable("RENVAREN_URL", Url);
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
        Directory.Delete(Storage, true);
    }
}

[CollectionDefinition("Renvaren")]
public class RenvarenCollection : ICollectionFixture<RenvarenServiceFixture> { }
