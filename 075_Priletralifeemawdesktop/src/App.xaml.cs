/*
 * Customises the BelveNor.App application class for this desktop program. OverrideLanguageMetadata
 * takes an XmlLanguage and makes it the default Language for WPF framework elements, content
 * elements and several DevExpress editor and bar types. Any element that does not set Language
 * itself then uses that culture for language-dependent work such as binding conversions. The
 * constructor takes the dark-mode shader effect, and fixedFiles gives the base class a fixed list
 * of relative paths: libraries, native runtimes, resources, modules and the program's own files.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace Priletra.life.emaw.desktop
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : BelveNor.App
    {
        /// <summary>
        /// WPF looks up dependency property metadata from an object's type up through its base
        /// types. Each override here therefore becomes the default Language for that type and for
        /// every derived type without an override of its own; a plain Grid, for example, picks up
        /// lang from the FrameworkElement entry. The order of calls matters because
        /// OverrideMetadata throws when the same property already has overridden metadata for the
        /// given type.
        /// </summary>
        protected override void OverrideLanguageMetadata(XmlLanguage lang)
        {
            // FrameworkContentElement.LanguageProperty is the same property as
            // FrameworkElement.LanguageProperty, with FrameworkContentElement added as an owner
            // that already carries its own metadata. The helper call therefore comes before the
            // override for FrameworkContentElement on the next line.
            DependencyPropertyHelper2.UnOverrideMetadata(FrameworkContentElement.LanguageProperty, typeof(FrameworkContentElement));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(FrameworkContentElement), new FrameworkPropertyMetadata(lang));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(lang));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(DefinitionBase), new FrameworkPropertyMetadata(lang));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(TableColumn), new FrameworkPropertyMetadata(lang));
            // This BaseEdit entry goes through FrameworkContentElement.LanguageProperty, which is
            // the same property that gets overridden for BaseEdit again further down. That second
            // override relies on the helper call placed between the two.
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(BaseEdit), new FrameworkPropertyMetadata(lang));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(DevExpress.Xpf.Bars.BarItem), new FrameworkPropertyMetadata(lang));
            FrameworkContentElement.LanguageProperty.OverrideMetadata(typeof(DevExpress.Xpf.Bars.BarItemLinkBase), new FrameworkPropertyMetadata(lang));

            // The DependencyObject entry is the fallback for any object that has no closer entry
            // in its base chain, including objects that are neither FrameworkElement nor
            // FrameworkContentElement.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(lang));
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(lang));
            // The BaseEdit override made above through FrameworkContentElement.LanguageProperty
            // targets this very property. The OverrideMetadata on the next line would throw for a
            // duplicate override if that earlier metadata were still registered for BaseEdit.
            DependencyPropertyHelper2.UnOverrideMetadata(FrameworkElement.LanguageProperty, typeof(BaseEdit));
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(BaseEdit), new FrameworkPropertyMetadata(lang));
        }

        public App() : base()
        {
            // base() runs before this body, so whatever the base constructor sets up already
            // exists when DarkModeEffect is assigned the result of TryGetEffekt.
            // Resourcen\Effects\DarkModeEffect.ps is also listed among the fixed files.
            DarkModeEffect = BelveNor.HelperClasses.DarkModeShaderEffect.TryGetEffekt();            
        }

        /// <summary>
        /// Every path is relative and uses backslashes. The getter builds a new array on each read,
        /// so a caller that changes the returned array does not affect later reads. Files are named
        /// one by one with no wildcard or folder entries, so a file belongs to the set only if its
        /// exact path appears here.
        /// </summary>
        protected override string[] fixedFiles
        {
            get
            {
                // The entries are grouped in order: platform-specific runtime and native files
                // under Libraries\runtimes, then managed assemblies and their .config files under
                // Libraries. Schema and data files under Resourcen come next, then module
                // assemblies in the Modules folder, and last the program's own exe, dll, deps,
                // runtimeconfig and nlog files. Each schema version has its own .xsd line, so a
                // version not named here is not part of the set.
                return new string[]
                {
                    @"Libraries\runtimes\win\lib\netcoreapp2.1\System.Data.SqlClient.dll",
                    @"Libraries\runtimes\win-x64\native\WebView2Loader.dll",
                    @"Libraries\runtimes\win-x64\native\sni.dll",
                    @"Libraries\runtimes\win-x86\native\WebView2Loader.dll",
                    @"Libraries\runtimes\win-x86\native\sni.dll",

                    @"Libraries\CommonServiceLocator.dll",
                    @"Libraries\DevExpress.Data.Desktop.v23.2.dll",
                    @"Libraries\DevExpress.Data.v23.2.dll",
                    @"Libraries\DevExpress.Drawing.v23.2.dll",
                    @"Libraries\DevExpress.Mvvm.v23.2.dll",
                    @"Libraries\DevExpress.Printing.v23.2.Core.dll",
                    @"Libraries\DevExpress.Xpf.Controls.v23.2.dll",
                    @"Libraries\DevExpress.Xpf.Core.v23.2.dll",
                    @"Libraries\DevExpress.Xpf.Docking.v23.2.dll",
                    @"Libraries\DevExpress.Xpf.Grid.v23.2.Core.dll",
                    @"Libraries\DevExpress.Xpf.Grid.v23.2.dll",
                    @"Libraries\DevExpress.Xpf.Grid.v23.2.Extensions.dll",
                    @"Libraries\DevExpress.Xpf.Layout.v23.2.Core.dll",
                    @"Libraries\DevExpress.Xpf.RichEdit.v23.2.dll",
                    @"Libraries\DevExpress.Xpf.Ribbon.v23.2.dll",
                    @"Libraries\DevExpress.Xpf.ThemesLW.v23.2.dll",
                    @"Libraries\DevExpress.Xpo.v23.2.dll",
                    @"Libraries\DryIoc.dll",
                    @"Libraries\IdentityModel.dll",
                    @"Libraries\IdentityModel.OidcClient.dll",
                    @"Libraries\Microsoft.Extensions.Caching.Abstractions.dll",
                    @"Libraries\Microsoft.Extensions.Caching.Memory.dll",
                    @"Libraries\Microsoft.Extensions.Logging.Abstractions.dll",
                    @"Libraries\Microsoft.Extensions.Logging.dll",
                    @"Libraries\Microsoft.Extensions.Options.dll",
                    @"Libraries\Microsoft.Extensions.Primitives.dll",
                    @"Libraries\Microsoft.IdentityModel.Tokens.dll",
                    @"Libraries\Microsoft.OData.Client.dll",
                    @"Libraries\Microsoft.OData.Core.dll",
                    @"Libraries\Microsoft.OData.Edm.dll",
                    @"Libraries\Microsoft.Web.WebView2.Core.dll",
                    @"Libraries\Microsoft.Web.WebView2.Wpf.dll",
                    @"Libraries\seltania.controlsWPF.dll",
                    @"Libraries\NLog.dll",
                    @"Libraries\NLog.Extensions.Logging.dll",
                    @"Libraries\NLog.WindowsEventLog.dll",
                    @"Libraries\Prism.dll",
                    @"Libraries\Prism.DryIoc.Wpf.dll",
                    @"Libraries\Prism.Wpf.dll",
                    @"Libraries\BelveNor.BaseModule.Core.dll",
                    @"Libraries\BelveNor.BaseModule.dll",
                    @"Libraries\BelveNor.BrowserModule.Core.dll",
                    @"Libraries\BelveNor.PageNavigatorModule.Core.dll",
                    @"Libraries\BelveNor.QlDbLoginModule.Core.dll",
                    @"Libraries\BelveNor.SyraTec.Core.dll",
                    @"Libraries\Ql.emaw.dyn.dll",
                    @"Libraries\Priletra.bamf.dll.config",
                    @"Libraries\Priletra.Communication.dll",
                    @"Libraries\Priletra.connect.core.dll",
                    @"Libraries\Priletra.connect.DataClient.dll",
                    @"Libraries\Priletra.connect.QlIdClient.Desktop.dll",
                    @"Libraries\Priletra.connect.QlIdClient.Desktop.dll.config",
                    @"Libraries\Priletra.connect.QlIdClient.dll",
                    @"Libraries\Priletra.emaw.Core.dll",
                    @"Libraries\Priletra.emaw.Core.dll.config",
                    @"Libraries\Priletra.emaw.data.Model.dll.config",
                    @"Libraries\Priletra.life.Components.dll",
                    @"Libraries\Priletra.life.data.Model.dll",
                    @"Libraries\Priletra.life.data.Model.dll.config",
                    @"Libraries\Priletra.life.data.Persistence.dll",
                    @"Libraries\Priletra.life.data.Persistence.dll.config",
                    @"Libraries\Priletra.life.Images.dll",
                    @"Libraries\Priletra.life.Infrastructure.dll",
                    @"Libraries\Priletra.life.Resources.dll",
                    @"Libraries\Priletra.life.Types.dll",
                    @"Libraries\Priletra.Resources.dll",
                    @"Libraries\Priletra.Security.dll",
                    @"Libraries\System.Data.SqlClient.dll",
                    @"Libraries\System.Drawing.Common.dll",
                    @"Libraries\Xceed.Compression.Formats.v6.3.dll",
                    @"Libraries\Xceed.Compression.v6.3.dll",
                    @"Libraries\Xceed.FileSystem.v6.3.dll",
                    @"Libraries\Xceed.Zip.v6.3.dll",
                    @"Libraries\Z.EntityFramework.Classic.dll",
                    @"Libraries\Z.EntityFramework.Classic.SqlServer.dll",
                    @"Libraries\Z.EntityFramework.Extensions.Classic.dll",
                    @"Libraries\Z.Expressions.Eval.dll",
                    
                    @"Resourcen\Effects\DarkModeEffect.ps",
                    @"Resourcen\Schemas\emaw-v2.00.xsd",
                    @"Resourcen\Schemas\emaw-v2.03.xsd",
                    @"Resourcen\Schemas\emaw-v2.04.xsd",
                    @"Resourcen\Schemas\emaw-v2.05.xsd",
                    @"Resourcen\Schemas\emaw-v2.06.xsd",
                    @"Resourcen\Schemas\emaw-v2.07.xsd",
                    @"Resourcen\Schemas\emaw-v2.08.xsd",
                    @"Resourcen\Schemas\emaw-v2.09.xsd",
                    @"Resourcen\Schemas\emaw-v2.10.xsd",
                    @"Resourcen\Schemas\emaw-v2.11.xsd",
                    @"Resourcen\Schemas\emaw-v2.12.xsd",
                    @"Resourcen\Schemas\emaw-v2.14.xsd",
                    @"Resourcen\Schemas\emaw-v2.15.xsd",
                    @"Resourcen\Namen.csv",

                    @"Priletra.life.emaw.desktop.Modules\BelveNor.EmawSim.dll",
                    @"Priletra.life.emaw.desktop.Modules\BelveNor.MsgModule.dll",
                    @"Priletra.life.emaw.desktop.Modules\BelveNor.NLogModule.dll",
                    @"Priletra.life.emaw.desktop.Modules\BelveNor.PageNavigatorModule.dll",
                    @"Priletra.life.emaw.desktop.Modules\BelveNor.QlDbLoginModule.dll",
                    @"Priletra.life.emaw.desktop.Modules\BelveNor.SyraTec.dll",
                    @"Priletra.life.emaw.desktop.Modules\BelveNor.RegSettingModule.dll",
                    @"Priletra.life.emaw.desktop.Modules\BelveNor.WebView2Module.dll",

                    @"Priletra.life.emaw.desktop.deps.json",
                    @"Priletra.life.emaw.desktop.dll",
                    @"Priletra.life.emaw.desktop.exe",
                    @"Priletra.life.emaw.desktop.exe.nlog",
                    @"Priletra.life.emaw.desktop.runtimeconfig.dev.json",
                    @"Priletra.life.emaw.desktop.runtimeconfig.json",
                };
            }
        }
    }
}
