/*
 * Runs as a child process. The first argument must be the parent's process ID; after printing a
 * ready line, the program polls that process every second and exits once it is gone.
 */
using System.Diagnostics;

Raldero.OutlookSync.App.Initialize();
if (args.Length == 0 || !int.TryParse(args[0], out var parentProcessId))
{
    throw new ArgumentException("This process cannot start in this way.");
}
Console.WriteLine("Sync.Initialized");
await Task.Run(async () =>
{
    while (true)
    {
        await Task.Delay(1000);
        try
        {
            // Only the ArgumentException for a process that no longer runs ends the loop; other
            // errors are logged and polling continues.
            Process.GetProcessById(parentProcessId);
        }
        catch (ArgumentException)
        {
            Raldero.OutlookSync.App.Log.Info("Priletra.life wurde beendet");
            break;
        }
        catch (Exception ex)
        {
            Raldero.OutlookSync.App.Log.Error(ex);
        }
    }
});
