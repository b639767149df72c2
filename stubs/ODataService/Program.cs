// Stand-in for the data access server's OData service (/odata) that QlDataClient (Raldero.connect.core.Clients)
// reads and writes: Microsoft.AspNetCore.OData over the program's own data model (Priletra.life.data's
// QlDataContext) on the SQLite file named by the setting "Database" (default: odata.db; created when missing).
// It serves the entity sets the program calls (Teilnehmer, Mandanten; Textbausteine, Textbausteinfilter,
// TextbausteinfilterReg; Dokumentkategorien, DokumentPfade, Dokumententypen, Dokumente, DokumenteMeta,
// DokumenteDaten), in the client's namespace Raldero.connect.core.Clients, with queries ($filter, $expand, ...),
// get by key, POST, PATCH, DELETE and $batch; and the participant sets 053's participant page queries (Participants.cs). Every request needs a bearer token; the
// headers Authorization, X-Source and X-Priletra.life.ApiAuth of each request are appended as JSON lines to the
// file named by "Headers" (default: headers.jsonl). Changes are saved under the user acronym "User" (default: SRV).
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.OData.Batch;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using ODataService;
using Priletra.life.data;

var builder = WebApplication.CreateBuilder(args);
var database = builder.Configuration["Database"] ?? "odata.db";
var headers = builder.Configuration["Headers"] ?? "headers.jsonl";
var user = builder.Configuration["User"] ?? "SRV";
var options = new DbContextOptionsBuilder<QlDataContext>()
    .UseSqlite($"Data Source={database}")
    .ReplaceService<IModelCustomizer, SqliteModelCustomizer>()
    .Options;
using (var db = new QlDataContext(options))
    db.Database.EnsureCreated();

builder.Services.AddScoped(_ => new QlDataContext(options) { UserAcronym = user });
builder.Services.AddControllers().AddOData(o => o
    .AddRouteComponents("odata", EdmModel.Build(), new DefaultODataBatchHandler())
    .Select().Expand().Filter().OrderBy().Count().SetMaxTop(null));

var app = builder.Build();
var gate = new object();
app.Use(async (context, next) =>
{
    var request = context.Request;
    var line = new JsonObject
    {
        ["path"] = request.Path + request.QueryString,
        ["Authorization"] = request.Headers.Authorization.ToString(),
        ["X-Source"] = request.Headers["X-Source"].ToString(),
        ["X-Priletra.life.ApiAuth"] = request.Headers["X-Priletra.life.ApiAuth"].ToString()
    }.ToJsonString();
    lock (gate)
        File.AppendAllLines(headers, [line]);
    var auth = request.Headers.Authorization.ToString();
    if (!auth.StartsWith("Bearer ") || auth.Length <= "Bearer ".Length)
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        return;
    }
    await next();
});
app.UseODataBatching();
app.UseRouting();
app.MapControllers();
app.Run();
