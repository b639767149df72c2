/*
 * Builds and runs a host that works as a Windows service and serves gRPC over HTTP/2 on a local
 * endpoint rather than a TCP port. On Windows that endpoint is a named pipe that several user
 * groups may open, and on other systems it is a Unix domain socket in the temp folder. The
 * services registered here (gRPC, event log options and a bounded background task queue) are
 * combined with those added by WebStartup, which adds bearer authentication and maps the gRPC
 * service. Pipe access rules are set up before Kestrel listens, and Run blocks until the host
 * stops.
 */
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging.Configuration;
using Microsoft.Extensions.Logging.EventLog;
using Priletra.WindowsService.Communication.Core;
using Priletra.WindowsService.Communication.Interfaces;

namespace Priletra.WindowsService.Communication;

public class Program
{
  /// <summary>
  /// The Windows pipe uses this name as is, and the Unix socket file uses it with a ".tmp" suffix,
  /// so clients must connect with the same name.
  /// </summary>
  private const string PipeName = "PriletraCommunicationServicePipe";

  public static void Main(string[] args)
  {
    IHost host = Host.CreateDefaultBuilder(args)
      .UseWindowsService()
      .ConfigureServices((context, services) =>
      {
        // Lets EventLogSettings be bound from the logging configuration for the event log
        // provider.
        LoggerProviderOptions.RegisterProviderOptions<
          EventLogSettings, EventLogLoggerProvider>(services);
        services.AddWindowsService(o =>
        {
          o.ServiceName = "Priletra.WindowsService.Communication";
        });
        services.AddGrpc();
        services.AddSingleton<IBackgroundTaskQueue>(_ =>
        {
          // Capacity comes from the "QueueCapacity" key and is 100 when the key is missing. The
          // factory runs when the singleton is first resolved, so a non-numeric value throws at
          // that point and not at startup.
          return new DefaultBackgroundTaskQueue(int.Parse(context.Configuration["QueueCapacity"] ?? "100"));
        });
      })
      .ConfigureWebHostDefaults(webBuilder =>
      {
        // The if covers only the UseNamedPipes call, so the ConfigureKestrel call below runs on
        // every platform.
        if (OperatingSystem.IsWindows())
        webBuilder.UseNamedPipes(options =>
        {
          // Each rule below grants the same set of rights (read and write data, create pipe
          // instances, read and write attributes, read permissions) to one well-known group. The
          // groups are network logons, interactive users, authenticated users, built-in Users and
          // built-in Administrators, so processes running under accounts other than the service's
          // can open the pipe.
          var security = new PipeSecurity();
          security.AddAccessRule(
            new PipeAccessRule(
              new SecurityIdentifier(WellKnownSidType.NetworkSid, null),
              PipeAccessRights.ReadData | PipeAccessRights.WriteData
                | PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadExtendedAttributes
                | PipeAccessRights.WriteExtendedAttributes | PipeAccessRights.ReadAttributes
                | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadPermissions,
              AccessControlType.Allow));
          security.AddAccessRule(
             new PipeAccessRule(
               new SecurityIdentifier(WellKnownSidType.InteractiveSid, null),
               PipeAccessRights.ReadData | PipeAccessRights.WriteData
               | PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadExtendedAttributes
               | PipeAccessRights.WriteExtendedAttributes | PipeAccessRights.ReadAttributes
               | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadPermissions,
               AccessControlType.Allow));
          security.AddAccessRule(
            new PipeAccessRule(
              new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
              PipeAccessRights.ReadData | PipeAccessRights.WriteData
               | PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadExtendedAttributes
               | PipeAccessRights.WriteExtendedAttributes | PipeAccessRights.ReadAttributes
               | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadPermissions,
            AccessControlType.Allow));
          security.AddAccessRule(
            new PipeAccessRule(
              new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
              PipeAccessRights.ReadData | PipeAccessRights.WriteData
               | PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadExtendedAttributes
               | PipeAccessRights.WriteExtendedAttributes | PipeAccessRights.ReadAttributes
               | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadPermissions, AccessControlType.Allow));
          security.AddAccessRule(
            new PipeAccessRule(
               new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null),
               PipeAccessRights.ReadData | PipeAccessRights.WriteData
               | PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadExtendedAttributes
               | PipeAccessRights.WriteExtendedAttributes | PipeAccessRights.ReadAttributes
               | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadPermissions,
               AccessControlType.Allow));
          options.PipeSecurity = security;
          // Turning off CurrentUserOnly leaves access to the PipeSecurity rules above, rather than
          // to the service's own account alone.
          options.CurrentUserOnly = false;
        });
        webBuilder.ConfigureKestrel(o =>
        {
          if (OperatingSystem.IsWindows())
          {
            // gRPC needs HTTP/2, and without TLS there is no protocol negotiation, so the endpoint
            // accepts HTTP/2 only.
            o.ListenNamedPipe(PipeName, lo =>
                  lo.Protocols = HttpProtocols.Http2);
          }
          else
          {
            // fix for not Windows based http communication
            var socketPath = Path.Combine(Path.GetTempPath(), PipeName + ".tmp");
            // For example, with a temp path of /tmp/ the socket file is
            // /tmp/PriletraCommunicationServicePipe.tmp.
            o.ListenUnixSocket(socketPath, lo => lo.Protocols = HttpProtocols.Http2);
          }
          // Applies HTTP/2 to any other endpoint Kestrel creates as well, such as endpoints from
          // configuration.
          o.ConfigureEndpointDefaults(listenOptions =>
          {
            listenOptions.Protocols = HttpProtocols.Http2;
          });
        });
        // WebStartup's ConfigureServices adds to the services registered above, and its Configure
        // sets up the request pipeline.
        webBuilder.UseStartup<WebStartup>();
      }).Build();

    // Blocks until the service or process is told to stop.
    host.Run();
  }
}
