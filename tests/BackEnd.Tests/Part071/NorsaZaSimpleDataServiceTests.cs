using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using BelveNor.Services;
using BelveNor.Services.NorsaZaSimpleDataService;
using BelveNor.Services.NorsaZaSimpleDataService.Service;
using Microsoft.Data.Sqlite;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using BackEnd.Tests.Part050;

namespace BackEnd.Tests.Part071;

[Collection("connect.core statics")]
public class NorsaZaSimpleDataServiceTests
{
    /// <summary>A log that records nothing; its tracers hand results back.</summary>
    public class SilentLog : DispatchProxy
    {
        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            if (targetMethod.ReturnType == typeof(ITracer)) return Create<ITracer, SilentLog>();
            if (targetMethod.Name == nameof(ITracer.SetResult)) return args[0];
            if (targetMethod.ReturnType == typeof(Task)) return Task.CompletedTask;
            return null;
        }
    }

    /// <summary>
    /// The module registers the service as a singleton taking IMainWindowManager, whose members carry WPF types
    /// that don't load here; the service keeps only the manager's log, so that field is set directly.
    /// </summary>
    private static NorsaZaSimpleDataService CreateService()
    {
        var service = (NorsaZaSimpleDataService)RuntimeHelpers.GetUninitializedObject(typeof(NorsaZaSimpleDataService));
        typeof(NorsaZaSimpleDataService).GetField("Log", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(service, DispatchProxy.Create<ILogService, SilentLog>());
        return service;
    }

    private static int CreateMandant(SqliteConnection connection)
    {
        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "SIM" };
        var mandant = new Mandanten { Anzeigename = "Träger Nord", Firmenname = new FirmennameType { Name1 = "Träger Nord gGmbH" } };
        db.Add(mandant);
        db.SaveChanges();
        return mandant.ID;
    }

    private static MemoryStream Xml(string ereignis) =>
        new(Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><emaw>" + string.Concat(Enumerable.Repeat($"<ereignis art=\"{ereignis}\">Teilnehmer Anna Berg</ereignis>", 40)) + "</emaw>"));

    [Fact]
    public async Task StoringAnEmawFileStopsAtTheZipLicenceAndStoresNoDocument()
    {
        using var connection = QlDataContextTests.OpenDatabase();
        var mandantId = CreateMandant(connection);
        var service = CreateService();

        using var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "SIM" };
        await Assert.ThrowsAsync<System.ComponentModel.LicenseException>(() =>
            service.SaveNewEmawFileAsync(CancellationToken.None, db, mandantId, "emaw_4711.xml", "SIM", Xml("Anmeldung")));
        Assert.Empty(db.DokumenteMeta);
    }
}
