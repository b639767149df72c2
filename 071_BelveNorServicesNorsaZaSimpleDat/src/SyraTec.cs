/*
 * Sets license keys for the Xceed file-system, zip and compression libraries when the module is
 * constructed. During container setup it then registers a shared data service after the base
 * registrations.
 */
using Prism.Ioc;
using BelveNor.Mvvm;
using BelveNor.Services;
using BelveNor.Services.NorsaZaSimpleDataService.Service;
using Xceed.Compression;
using Xceed.Compression.Formats;
using Xceed.FileSystem;
using Xceed.Zip;

namespace BelveNor.Services.NorsaZaSimpleDataService
{
    public class SyraTec : ModuleBase
    {
        public override string Bezeichnung { get => "Priletra.life Dateizugriff"; }

        public SyraTec()
        {
            Xceed.FileSystem.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";
            Xceed.Zip.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";
            Xceed.Compression.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";
            Xceed.Compression.Formats.Licenser.LicenseKey = "<XCEED-LICENSE-KEY>";

            // The zip reader/writer licenser takes its own key, separate from the four above.
            Xceed.Zip.ReaderWriter.Licenser.LicenseKey = "<XCEED-ZIP-READERWRITER-LICENSE-KEY>";
        }
        public override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            base.RegisterTypes(containerRegistry);
            // As a singleton, every consumer resolving INorsaZaSimpleDataService receives the same
            // instance.
            containerRegistry.RegisterSingleton<INorsaZaSimpleDataService, Service.NorsaZaSimpleDataService>();
        }
    }
}
