using System.Diagnostics;

namespace BackEnd.Tests.Part033;

/// <summary>
/// Starts the KURSNET stand-in (stubs/KursnetService) over HTTPS on 127.0.0.1 with a free port and the
/// test run's self-signed certificate (StandInProcess.StartHttps), and points KURSNET_URL at it.
/// </summary>
public sealed class KursnetServiceFixture : IDisposable
{
    public const string User = "kursnet-4711";
    public const string Password = "Kennwort-4711";

    private readonly Process process;

    public KursnetServiceFixture()
    {
        var port = StandInProcess.FreePort();

        process = StandInProcess.StartHttps(port, "KursnetService.dll", $"--User={User}", $"--Password={Password}");
        Environment.SetEnvironmentVariable("KURSNET_URL", $"https://127.0.0.1:{port}/onlinekurs/ws-kursnet/UploadOpenq");
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
    }
}

[CollectionDefinition("Kursnet")]
public class KursnetCollection : ICollectionFixture<KursnetServiceFixture> { }
