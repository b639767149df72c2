using Priletra.Service;
using Priletra.Service.Model;
using System.Diagnostics;
using System.Management;
using System.Security.Principal;

namespace Raldero.shell;

internal class Program
{
    private static async Task Main(string[] args) 
    {
        Parameter[] parameters = ValidateParams(Environment.GetCommandLineArgs());
        
        // Exactly one URI is required: Single throws if there are two, and SingleOrDefault throws
        // on two switches. Without a switch the setting is Auto.
        if (parameters.OfType<UriParameter>().Any())
            await HandlePriletraAddressAsync(parameters.OfType<UriParameter>().Single().Uri!, parameters.OfType<CniParameter>().SingleOrDefault()?.Value ?? CniParameter.Switch.Auto );
        else 
            throw new ArgumentException("invalid parameters");
    }

    private static Parameter[] ValidateParams(string[] args)
    {
        // Index 0 is the program's own path, so at least one argument must follow it.
        if (args[1..].Length == 0)
            throw new ArgumentException("no arguments");

        // Any argument that is not a valid URI is treated as a switch. An unknown argument
        // therefore makes the CniParameter constructor throw and ends the run.
        return args[1..].Select(p => {
            if (!UriParameter.IsValid(p)) 
                return (Parameter)new CniParameter(p);
            else
                return new UriParameter(p);
        }).ToArray();
    }

    private static async Task HandlePriletraAddressAsync(string Uri, 
        CniParameter.Switch instance)
    {
        Process[] processes = [];
      
        // With True no lookup happens, so a new process is always started. With False and no
        // matching process, nothing starts. Example: Auto with one running process sends the
        // command to it, while Auto with none launches the executable.
        if (instance != CniParameter.Switch.True)
            processes = GetPriletraLifeProcesses();

        if (processes.Any() == true) 
            await SendNavigateCommandAsync(processes.First(), Uri, processes.First().Id);
        else if (instance != CniParameter.Switch.False)
        {
            ProcessStartInfo startInfo;
            string prms = $"/link:\"{Uri}\"";

            // The path is relative, so the executable is looked up in the current working
            // directory.
            if (File.Exists("Priletra.life.exe"))
                startInfo = new ProcessStartInfo("Priletra.life.exe", prms);
            else
                throw new FileNotFoundException();
            
            Process.Start(startInfo);
        }
    }
    
    private static async Task SendNavigateCommandAsync(Process process, string uri, int ReceiverProcessId)
    {
        ServiceCom com = new();

        try
        {
            RequestOrigin origin = new() 
            { 
                Name = "Priletra.shell", 
                Version = "1.0", ProcessId = Process.GetCurrentProcess().Id 
            };

            CommandRequest request = new()
            {
                Command = new Command
                {
                    Id = Commands.Navigate,
                    CommandParameter = uri
                },
                Origin = origin,
                Receiver = new Receiver { Name = "Priletra.life", ProcessId = ReceiverProcessId }
            };

            // ContinueWith runs the handler whether the call succeeds or fails, so a failure is
            // printed rather than thrown from this await.
            await com.Client.RequestCommandAsync(request).ResponseAsync.ContinueWith(RequestCommandResponseHandler);
        }
        finally
        {
            com?.Dispose();
        }
    }

    private static void RequestCommandResponseHandler(Task<CommandResponse> responseTask)
    {
        // A cancelled task matches neither branch and prints nothing.
        if (responseTask.IsCompletedSuccessfully)
        {
            CommandResponse response = responseTask.Result;
            Console.WriteLine($"Priletra.life hat das Kommando ausgeführt: {response.Command}");
        }
        else if (responseTask.IsFaulted)
            Console.WriteLine($"Priletra.life konnte das Kommando nicht ausführen. " +
                $"Error: {responseTask.Exception?.Message}");
    }

    public static Process[] GetPriletraLifeProcesses()
    {
        string? currentUser = WindowsIdentity.GetCurrent().Name;

        var processes = Process.GetProcessesByName("Priletra.life")
            .Where(p => {
                try
                {
                    string? processUser = GetProcessUser(p);

                    return processUser?.Equals(currentUser, StringComparison.OrdinalIgnoreCase) == true;
                }
                catch
                {
                    return false;
                }
            })
            .ToArray();

        return processes;
    }

    private static string? GetProcessUser(Process process)
    {
        try
        {
            using var searcher = new ManagementObjectSearcher(
                $"SELECT * FROM Win32_Process WHERE ProcessId = {process.Id}");
            
            foreach (ManagementObject obj in searcher.Get())
            {
                var outputArgs = new object[2];

                // GetOwner fills the array with the user name at index 0 and the domain at index
                // 1. A return code of 0 means success.
                int returnCode = Convert.ToInt32(obj.InvokeMethod("GetOwner", outputArgs));

                if (returnCode == 0)
                    return $"{outputArgs[1]}\\{outputArgs[0]}";
            }
        }
        catch { }

        return null;
    }
}
