/*
 * Keeps one shared WebView2 environment for the process and creates headless controllers from it.
 * Initialization turns extensions off, sets German as the language, adds browser switches and uses
 * a new writable temp folder for user data. The result is stored in a static field that
 * GetEnvironment and CreateHeadlessBrowserAsync read, so both work only after creation has
 * finished.
 */
#nullable enable

namespace Raldero.Components.Browser;

using Microsoft.Web.WebView2.Core;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

public class BrowserProvider
{
    /// <summary>
    /// Win32 message-only parent handle, so the controller gets no visible window.
    /// </summary>
    static nint HWND_MESSAGE = new IntPtr(-3);

    private static CoreWebView2Environment? Environment;

    public static CoreWebView2Environment GetEnvironment()
    {
        if(Environment is null)
            throw new InvalidOperationException("Environment not initialized! Call InitializeEnvironmentAsync first!");

        return Environment;
    }

    /// <summary>
    /// Returns to the caller at the first await, so Environment stays null until CreateAsync
    /// completes; a second call replaces it with a new environment and folder.
    /// </summary>
    public static async void InitializeEnvironmentAsync(string[]? switches=null)
    {
        var options = new CoreWebView2EnvironmentOptions
        {
            AreBrowserExtensionsEnabled = false,
            Language                    = "de-DE"
        };
        ConfigureSwitches(switches, options);
        var userDataDir = GetUserDataDirectory();
        var environment = await CoreWebView2Environment.CreateAsync(null, userDataDir, options);

        Environment = environment;
    }

    private static string GetUserDataDirectory()
    {
        var tempBase    = Path.Combine(Path.GetTempPath(), "Priletra.life.BrowserCache");
        var maxAttempts = 5;

        Exception? lastException = null;

        // Each attempt uses a new GUID folder and writes a probe file to confirm write access;
        // after five failures the last error becomes the inner exception.
        for(var attempt = 0; attempt < maxAttempts; attempt++)
        {
            var directory = Path.Combine(tempBase, Guid.NewGuid().ToString("N"));

            try
            {
                Directory.CreateDirectory(directory);

                var probeFile = Path.Combine(directory, ".rw-test");
                File.WriteAllText(probeFile, "ok");
                File.Delete(probeFile);

                return directory;
            }
            catch(Exception ex)
            {
                lastException = ex;
            }
        }

        throw new InvalidOperationException(
            $"Das Browser-Datenverzeichnis konnte nach {maxAttempts} Versuchen nicht erstellt oder beschrieben werden: '{tempBase}'.",
            lastException);
    }

    private static void ConfigureSwitches(string[]? switches, CoreWebView2EnvironmentOptions options)
    {
        string[] defaultSwitches = ["--disable-geolocation"];
        // Caller switches follow the default, e.g. ["--foo"] gives "--disable-geolocation --foo".
        var joinedSwitches = switches is null
                                 ? defaultSwitches
                                 : defaultSwitches.Concat(switches).ToArray();
        options.AdditionalBrowserArguments = string.Join(" ",joinedSwitches);
    }

    public static Task<CoreWebView2Controller> CreateHeadlessBrowserAsync()
    {
        // Throws NullReferenceException while no environment is stored.
        return Environment!.CreateCoreWebView2ControllerAsync(HWND_MESSAGE);
    }

    public static void Clear() { }
}
