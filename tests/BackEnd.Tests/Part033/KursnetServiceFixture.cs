using System.Diagnostics;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace BackEnd.Tests.Part033;

/// <summary>
/// Starts the KURSNET stand-in (stubs/KursnetService) over HTTPS on 127.0.0.1 with a free port and a
/// self-signed certificate made here, which the current user's root store trusts while the tests run,
/// and points KURSNET_URL at it.
/// </summary>
public sealed class KursnetServiceFixture : IDisposable
{
    public const string User = "kursnet-4711";
    public const string Password = "Kennwort-4711";

    private readonly Process process;
    private readonly X509Certificate2 certificate;
    private readonly string folder = Directory.CreateTempSubdirectory("kursnet-tests-").FullName;

    public KursnetServiceFixture()
    {
        var port = StandInProcess.FreePort();

        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(names.Build());
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension([new Oid("1.3.6.1.5.5.7.3.1")], false));
        using var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
        var pfx = Path.Combine(folder, "kursnet.pfx");
        File.WriteAllBytes(pfx, made.Export(X509ContentType.Pfx, "pfx"));
        certificate = X509CertificateLoader.LoadCertificate(made.RawData);
        using (var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
        {
            root.Open(OpenFlags.ReadWrite);
            root.Add(certificate);
        }

        var packages = Environment.GetEnvironmentVariable("NUGET_PACKAGES") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");
        process = StandInProcess.Start(StandInProcess.Dotnet, ["exec", "--additionalprobingpath", packages, Path.Combine(AppContext.BaseDirectory, "KursnetService.dll"),
            "--urls", $"https://127.0.0.1:{port}", $"--User={User}", $"--Password={Password}",
            $"--Kestrel:Certificates:Default:Path={pfx}", "--Kestrel:Certificates:Default:Password=pfx"], port);
        Environment.SetEnvironmentVariable("KURSNET_URL", $"https://127.0.0.1:{port}/onlinekurs/ws-kursnet/UploadOpenq");
    }

    public void Dispose()
    {
        process.Kill(true);
        process.Dispose();
        using (var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
        {
            root.Open(OpenFlags.ReadWrite);
            root.Remove(certificate);
        }
        certificate.Dispose();
        Directory.Delete(folder, true);
    }
}

[CollectionDefinition("Kursnet")]
public class KursnetCollection : ICollectionFixture<KursnetServiceFixture> { }
