/*
 * Starts the WPF desktop application on the Prism DryIoc bootstrapper. When launched with
 * /postbuild, it instead rearranges the build output folder and exits. In normal runs the
 * constructor fixes the German culture and the DevExpress theme, merges shared resources and shows
 * the main window; OnStartup then pumps a nested dispatcher frame until the window's first
 * activation assigns its view model, and only afterwards queues Prism's own startup, which calls
 * the overrides further down. InitializeModules blocks in a second nested frame while the main
 * view and modules are created, and OnInitialized polls in the background until every module is
 * initialized before running the manager's load tasks. ResolveAssembly finds assemblies in the
 * Libraries and modules folders that the post-build step produces, and FillTargetOneTime creates
 * the shared manager and view model lazily under one lock.
 */
namespace BelveNor
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Media.Effects;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using DevExpress.Xpf.Core;
    using BelveNor.HelperClasses;
    using BelveNor.Resources;
    using BelveNor.Services;
    using BelveNor.Views;
    using Prism.Ioc;
    using Prism.DryIoc;
    using Prism.Modularity;
    using BelveNor.ViewModels;

    /// <summary>
    /// The pack URI names a resource dictionary in the BelveNor.BaseModule assembly; the
    /// constructor reads this attribute through ResourceDictionaryAttribute.GetResourceDictionaries
    /// and merges the result into the application resources.
    /// </summary>
    [ResourceDictionary("pack://application:,,,/BelveNor.BaseModule;component/Resources/Base.xaml")]
	public class App : PrismApplication
	{
        /// <summary>
        /// Static holder for the window manager, so other code can reach it through its Value; the
        /// Manager property fills it on first access and afterwards returns what it holds.
        /// </summary>
        public static BindingHelper<MainWindowManager> MainWindowManager { get; } = new BindingHelper<MainWindowManager>();
		/// <summary>
		/// Backing field for ManagerVm, filled once by FillTargetOneTime; the view model is built
		/// around Manager and becomes the main window's DataContext in WindowShowed or
		/// RegisterTypes, whichever runs first while the DataContext is still empty.
		/// </summary>
		private MainWindowViewModel _ManagerVm;

        /// <summary>
        /// Erhalte das ViewModel für das MainWindow bzw. erstelle es.
        /// </summary>
        private MainWindowViewModel ManagerVm => FillTargetOneTime(ref _ManagerVm, () => new MainWindowViewModel(Manager));

        /// <summary>
        /// Static store for the dark mode effect; CheckIfDarkModePossible reports true only while
        /// its Value is not null.
        /// </summary>
        public static BindingHelper<Effect> DarkModeEffectHelper { get; } = new BindingHelper<Effect>();

        /// <summary>
        /// Ermöglicht, den aktuellen DarkModeEffect einzusehen bzw. zu überschreiben.
        /// </summary>
        protected Effect DarkModeEffect
        {
            // Both accessors go straight to the static helper, so the effect is shared by every
            // instance and by the static check.
            get => DarkModeEffectHelper.Value;
            set => DarkModeEffectHelper.Value = value;
        }

        /// <summary>
        /// Lock object used only by FillTargetOneTime, guarding the second null check before a
        /// lazily created value is stored.
        /// </summary>
        private readonly object _OneTimeSync = new();

		/// <summary>
		/// Backing field for Manager; holds the same object that is published through the static
		/// MainWindowManager helper.
		/// </summary>
		private MainWindowManager _Manager;
        /// <summary>
        /// Returns the helper's value when one is set; otherwise creates a manager for MainWindow
        /// once, stores it in _Manager and in the helper, and returns it. Because MainWindow is
        /// passed at creation, the first access must come after InitWindow has assigned the window,
        /// or the manager receives a null window.
        /// </summary>
        internal MainWindowManager Manager => MainWindowManager.Value ?? (MainWindowManager.Value = FillTargetOneTime(ref _Manager, () => new MainWindowManager(MainWindow)));

        /// <summary>
        /// Frame that OnStartup and InitializeModules push to keep pumping messages while they
        /// wait; setting Continue to false ends the current push. InitializeModules replaces it
        /// with a fresh frame, because pushing a frame whose Continue is already false returns at
        /// once.
        /// </summary>
        private DispatcherFrame WaitOnWindowDispatcherFrame = new();

		/// <summary>
		/// Runs before OnStartup. With the /postbuild argument only the folder rearrangement runs;
		/// otherwise culture, theme, resources and the main window are set up here, so the window
		/// exists before Prism's startup begins.
		/// </summary>
		public App() : base()
		{
            // GetCommandLineArgs also returns the program path as its first element, which never
            // equals /postbuild, so every element can be compared the same way.
            foreach (var args in Environment.GetCommandLineArgs())
				if (args == "/postbuild")
				{
					// PostBuild ends the process with Environment.Exit or rethrows its error, so
					// no UI is set up for a post-build run.
					PostBuild();
                return;
				}

			//ThrownExceptions issue
			AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;

            // Lightweight themes are switched on and the Office2019Colorful lightweight theme is
            // chosen for the whole application, before InitWindow creates any window.
            CompatibilitySettings.UseLightweightThemes = true;
            DevExpress.Xpf.Core.ApplicationThemeHelper.ApplicationThemeName = DevExpress.Xpf.Core.LightweightTheme.Office2019Colorful.Name;
            // The culture is set for the current thread and as the default for threads created
            // later, so background work such as the tasks in OnInitialized and Loaded formats
            // numbers and dates like the UI thread.
            CultureInfo localization = GetLocalization();
            Thread.CurrentThread.CurrentUICulture = localization;
            Thread.CurrentThread.CurrentCulture = localization;
            CultureInfo.DefaultThreadCurrentCulture = localization;
            CultureInfo.DefaultThreadCurrentUICulture = localization;
            // Passes the culture's IETF tag, de-DE here, as an XmlLanguage to a virtual hook that
            // does nothing in this class, so only an overriding subclass acts on it.
            OverrideLanguageMetadata(XmlLanguage.GetLanguage(localization.IetfLanguageTag));

            // GetType() yields the runtime type, so a derived application class is what gets
            // passed when looking up dictionaries; each returned dictionary is merged in
            // enumeration order.
            foreach (var dictionary in ResourceDictionaryAttribute.GetResourceDictionaries(GetType()))
            {
                Resources.MergedDictionaries.Add(dictionary);
            }

            // InitComponent is empty here; InitWindow creates and shows the main window, whose
            // first activation leads to WindowShowed.
            InitComponent();
            InitWindow();
		}

        protected virtual void OverrideLanguageMetadata(XmlLanguage xmlLanguage)
        {
        }

        private void InitComponent()
        {
        }

        /// <summary>
        /// Prüft, ob ein DarkModeEffect gesetzt ist.
        /// </summary>
        public static bool CheckIfDarkModePossible() => DarkModeEffectHelper.Value is not null;

        /// <summary>
        /// Writes one entry to both the post-build log file and the console; passing an exception
        /// object writes its ToString text, which includes the stack trace.
        /// </summary>
        private void PosBuildLog(StreamWriter writer, object LogEntry)
        {
            writer.WriteLine(LogEntry);
            Console.WriteLine(LogEntry);
        }

        /// <summary>
        /// Relative paths with backslash separators, such as Libraries\Name.dll or Libraries\de\*,
        /// that the post-build step keeps. It has no value in this class, so it is null unless a
        /// derived class overrides it; null means every candidate file and folder is moved, while a
        /// list means anything not matched is deleted instead.
        /// </summary>
        protected virtual string[]? fixedFiles { get; }

        /// <summary>
        /// Renames the minbase dependency and runtime config files after the entry project, then
        /// sorts files and folders of the output folder into a Libraries folder and a
        /// &lt;Project&gt;.Modules folder, leaving the project's own files in place. Each step logs
        /// and continues on failure, so one locked file does not stop the run.
        /// </summary>
        private void PostBuild()
        {
            // ThrownExceptions issue
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
            // get current path
            Assembly entryassm = Assembly.GetEntryAssembly();
            // All paths are built from the folder of the entry assembly, which is the output
            // folder being rearranged.
            string parentDir = Path.GetDirectoryName(entryassm.Location)!;
            // FileMode.Create truncates an existing log, so each run writes a fresh postbuild.log;
            // the log itself is excluded from moving further down.
            using (StreamWriter log = new StreamWriter(new FileStream(parentDir + "/postbuild.log", FileMode.Create, FileAccess.Write)))
            {
                // Any exception not handled by the inner try blocks is logged here and rethrown,
                // so Environment.Exit is skipped and the process ends with that error. When
                // minbase.deps.json is absent, nothing is rearranged and only Finished! is logged.
                try
                {
                    // move minbase
                    if (File.Exists(parentDir + "/minbase.deps.json"))
                    {
                        // For an entry assembly named Foo, the dependency file becomes
                        // Foo.deps.json with every [ProjectName] placeholder replaced by Foo, and
                        // the minbase copy is then removed.
                        string projectName = entryassm.GetName().Name!;
                        string dest = parentDir + "/" + projectName;

                        // update deps.json
                        File.WriteAllText(dest + ".deps.json", File.ReadAllText(parentDir + "/minbase.deps.json").Replace("[ProjectName]", projectName));
                        File.Delete(parentDir + "/minbase.deps.json");

                        // move runtimeconfig.dev.json
                        File.Delete(dest + ".runtimeconfig.dev.json");

                        // The project's old runtimeconfig.dev.json was deleted just above, so the
                        // minbase file can be moved onto its name; File.Move does not overwrite an
                        // existing file.
                        PosBuildLog(log, $"0:Move({parentDir}/minbase.runtimeconfig.dev.json, {dest}.runtimeconfig.dev.json)");
                        if (File.Exists(dest + ".runtimeconfig.dev.json"))
                        {
                            File.Delete(dest + ".runtimeconfig.dev.json");
                        }
                        if (File.Exists(parentDir + "/minbase.runtimeconfig.dev.json"))
                            File.Move(parentDir + "/minbase.runtimeconfig.dev.json", dest + ".runtimeconfig.dev.json");

                        // create required directories and move base modules to it
                        string moduleSubDir = projectName + ".Modules";
                        // With output folder A and project Foo, modules go to A\Foo.Modules and
                        // shared libraries to A\Libraries; moduleSubDir and refSubDir stay
                        // relative names because fixedFiles is matched against relative paths.
                        string moduleDir = Path.Combine(parentDir, moduleSubDir);
                        string refSubDir = "Libraries";
                        string refDir = Path.Combine(parentDir, refSubDir);
                        // create ref dir
                        if (!Directory.Exists(refDir)) Directory.CreateDirectory(refDir);

                        // create modules
                        if (Directory.Exists(moduleDir))
                        {
                            // clean up modules directory
                            try
                            {
                                // The modules folder is emptied by deleting and recreating it; if
                                // that fails, only its top-level files are deleted one by one,
                                // each failure logged, and subfolders stay.
                                Directory.Delete(moduleDir, true);
                                Directory.CreateDirectory(moduleDir);
                            }
                            catch
                            {
#pragma warning disable CA1031 // Allgemeine Ausnahmetypen nicht abfangen
                                try
                                {
                                    // iterate and delete every single file
                                    foreach (var file in Directory.EnumerateFiles(moduleDir).ToArray())
                                    {
                                        try
                                        {
                                            File.Delete(file);
                                        }
                                        catch (Exception ex)
                                        {
                                            PosBuildLog(log, ex);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    PosBuildLog(log, ex);
                                }
#pragma warning restore CA1031 // Allgemeine Ausnahmetypen nicht abfangen
                            }
                        }
                        else
                        {
                            Directory.CreateDirectory(moduleDir);
                        }

                        // move files
                        foreach (var file in Directory.GetFiles(parentDir).ToArray())
                        {
                            string filename = Path.GetFileName(file);
                            // Files that belong to the entry project ("<Project>.*") stay in the
                            // root. Other BelveNor files go to Libraries or the modules folder.
                            if (filename.StartsWith("BelveNor") && !filename.StartsWith(projectName + "."))
                            {
                                // Among BelveNor files not belonging to the project,
                                // BelveNor.BaseModule and any *.Core assembly or symbol file go to
                                // Libraries, other .dll and .pdb files go to the modules folder,
                                // and any other extension stays in the root. With project
                                // BelveNor.App, BelveNor.Data.Core.dll goes to Libraries,
                                // BelveNor.Data.dll to BelveNor.App.Modules, and BelveNor.Data.xml
                                // stays.
                                if (filename is "BelveNor.BaseModule.dll" or "BelveNor.BaseModule.pdb" || file.EndsWith(".Core.dll") || file.EndsWith(".Core.pdb"))
                                {
                                    string refCopyDestFile = Path.Combine(refDir, filename);
                                    // delete ref file if present
                                    try
                                    {
                                        // An existing destination is removed first because
                                        // File.Move below does not overwrite; if removal fails,
                                        // the Exists checks below skip both move and copy, and the
                                        // source is still deleted at the end.
                                        if (File.Exists(refCopyDestFile)) File.Delete(refCopyDestFile);
                                    }
                                    catch (Exception ex)
                                    {
                                        PosBuildLog(log, ex);
                                    }

                                    // check if ref file should an be ignored (normally already added in git repo)
                                    if (fixedFiles != null && !fixedFiles.Contains(Path.Combine(refSubDir, filename)))
                                    {
                                        try
                                        {
                                            File.Delete(file);
                                            continue;
                                        }
                                        catch (Exception ex)
                                        {
                                            PosBuildLog(log, ex);
                                            continue;
                                        }
                                    }

                                    // move file
                                    try
                                    {
                                        if (!File.Exists(refCopyDestFile))
                                        {
                                            // Move is tried first; if it throws, the file is
                                            // copied instead, and the delete step that follows
                                            // removes the source in either case when it is still
                                            // there.
                                            File.Move(file, refCopyDestFile);
                                            PosBuildLog(log, $"1:Move({file}, {refCopyDestFile})");
                                        }
                                    }
                                    catch
                                    {
                                        // copy if move not possible
                                        try
                                        {
                                            if (!File.Exists(refCopyDestFile))
                                            {
                                                File.Copy(file, refCopyDestFile);
                                                PosBuildLog(log, $"1:Copy({file}, {refCopyDestFile})");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            PosBuildLog(log, ex);
                                        }
                                    }

                                    // delete if source file still exists
                                    try
                                    {
                                        if (File.Exists(file)) File.Delete(file);
                                        continue;
                                    }
                                    catch (Exception ex)
                                    {
                                        PosBuildLog(log, ex);
                                        continue;
                                    }
                                }
                                else if (file.EndsWith(".dll") || file.EndsWith(".pdb"))
                                {
                                    // Same delete, list filter, move-or-copy and source removal as
                                    // for Libraries, but against the modules folder and with list
                                    // paths such as Foo.Modules\Name.dll.
                                    string moduleCopyDestFile = Path.Combine(moduleDir, filename);
                                    // delete ref file if present
                                    try
                                    {
                                        if (File.Exists(moduleCopyDestFile)) File.Delete(moduleCopyDestFile);
                                    }
                                    catch (Exception ex)
                                    {
                                        PosBuildLog(log, ex);
                                    }

                                    // check if ref file should an be ignored (normally already added in git repo)
                                    if (fixedFiles != null && !fixedFiles.Contains(Path.Combine(moduleSubDir, filename)))
                                    {
                                        try
                                        {
                                            File.Delete(file);
                                            continue;
                                        }
                                        catch (Exception ex)
                                        {
                                            PosBuildLog(log, ex);
                                            continue;
                                        }
                                    }

                                    // move file
                                    try
                                    {
                                        if (!File.Exists(moduleCopyDestFile))
                                        {
                                            File.Move(file, moduleCopyDestFile);
                                            PosBuildLog(log, $"2:Move({file}, {moduleCopyDestFile})");
                                        }
                                    }
                                    catch
                                    {
                                        // copy if move not possible
                                        try
                                        {
                                            if (!File.Exists(moduleCopyDestFile))
                                            {
                                                File.Copy(file, moduleCopyDestFile);
                                                PosBuildLog(log, $"2:Copy({file}, {moduleCopyDestFile})");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            PosBuildLog(log, ex);
                                        }
                                    }

                                    // delete if source file still exists
                                    try
                                    {
                                        if (File.Exists(file)) File.Delete(file);
                                    }
                                    catch (Exception ex)
                                    {
                                        PosBuildLog(log, ex);
                                    }
                                }
                            }
                            else if (!filename.StartsWith(projectName) && filename != "postbuild.log")
                            {
                                // Reached for files not starting with the project name that are
                                // not the log, such as Some.Library.dll, and they go to Libraries.
                                // Names that start with the project name without a following dot,
                                // such as FooTools.dll for project Foo, stay in the root.
                                string refCopyDestFile = Path.Combine(refDir, filename);
                                // delete ref file if present
                                try
                                {
                                    if (File.Exists(refCopyDestFile)) File.Delete(refCopyDestFile);
                                }
                                catch (Exception ex)
                                {
                                    PosBuildLog(log, ex);
                                }

                                // check if ref file should an be ignored (normally already added in git repo)
                                if (fixedFiles != null && !fixedFiles.Contains(Path.Combine(refSubDir, filename)))
                                {
                                    try
                                    {
                                        File.Delete(file);
                                        continue;
                                    }
                                    catch (Exception ex)
                                    {
                                        PosBuildLog(log, ex);
                                        continue;
                                    }
                                }

                                // move file
                                try
                                {
                                    if (!File.Exists(refCopyDestFile))
                                    {
                                        File.Move(file, refCopyDestFile);
                                        PosBuildLog(log, $"3:Move({file}, {refCopyDestFile})");
                                    }
                                }
                                catch
                                {
                                    // copy if move not possible
                                    try
                                    {
                                        if (!File.Exists(refCopyDestFile))
                                        {
                                            File.Copy(file, refCopyDestFile);
                                            PosBuildLog(log, $"3:Copy({file}, {refCopyDestFile})");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        PosBuildLog(log, ex);
                                    }
                                }

                                // delete if source file still exists
                                try
                                {
                                    if (File.Exists(file)) File.Delete(file);
                                }
                                catch (Exception ex)
                                {
                                    PosBuildLog(log, ex);
                                }
                            }
                        }

                        // move directories
                        foreach (var dir in Directory.GetDirectories(parentDir).ToArray())
                        {
                            // skip system dirs that don't have dlls
                            var dirname = Path.GetFileName(dir);
                            // runtimes is always processed. Any other folder is skipped when its
                            // name is not two characters long and its third character is not '-',
                            // so Logs, Libraries and Foo.Modules are skipped while de or de-DE
                            // pass the name test; a folder that passes it is still skipped when
                            // the Any test on its files is false, which includes an empty folder.
                            if (dirname != "runtimes" && (dirname.Length != 2 && dirname[2] != '-' || !Directory.GetFiles(dir).Any(file => !file.StartsWith("System.") || !file.EndsWith(".dll")))) continue;

                            // Maps the folder to the same name under Libraries, for example A\de
                            // to A\Libraries\de.
                            var refCopyDestDir = dir.Replace(parentDir, refDir);
                            //delete ref dir if present
                            try
                            {
                                // An existing destination is removed first so Directory.Move below
                                // can succeed; delDir does nothing when it is missing.
                                delDir(refCopyDestDir, log);
                            }
                            catch (Exception ex)
                            {
                                PosBuildLog(log, ex);
                            }

                            // check if ref dir should an be ignored (normally already added in git repo)
                            if (fixedFiles != null && !fixedFiles.Contains(Path.Combine(refSubDir + "\\" + dirname, "*")))
                            {
                                try
                                {
                                    if (!fixedFiles.Any(f => f.StartsWith(refSubDir + "\\" + dirname + "\\")))
                                    {
                                        delDir(dir, log);
                                    }
                                    else
                                    {
                                        moveDir(dir, refCopyDestDir, log, refSubDir + "\\");
                                    }

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    PosBuildLog(log, ex);
                                    continue;
                                }
                            }

                            // move file
                            try
                            {
                                // Directory.Move is tried only when the destination is absent; if
                                // it throws, moveDir moves the content file by file and folder by
                                // folder, and delDir then removes whatever is left of the source.
                                // After a successful move the source no longer exists, so delDir
                                // only logs.
                                if (!Directory.Exists(refCopyDestDir))
                                {
                                    Directory.Move(dir, refCopyDestDir);
                                    PosBuildLog(log, $"4:Move({dir}, {refCopyDestDir})");
                                }
                            }
                            catch
                            {
                                // copy if move not possible
                                try
                                {
                                    moveDir(dir, refCopyDestDir, log, refSubDir + "\\");
                                    PosBuildLog(log, $"4:Copy({dir}, {refCopyDestDir})");
                                }
                                catch (Exception ex)
                                {
                                    PosBuildLog(log, ex);
                                }
                            }

                            // delete if source dir still exists
                            try
                            {
                                delDir(dir, log);
                            }
                            catch (Exception ex)
                            {
                                PosBuildLog(log, ex);
                            }
                        }
                    }

                    PosBuildLog(log, "Finished!");
                }
                catch (Exception ex)
                {
                    PosBuildLog(log, ex.ToString());
                    throw; // use F11 and continue execution if desired!
                }
            }

            // remove this line if a break point in Visual Studio should stopped execution
            Environment.Exit(0);
        }

        /// <summary>
        /// Moves a folder tree from source to target one file at a time, recursing into subfolders
        /// and logging each failure before going on. refdir carries the relative path used against
        /// fixedFiles: called with Libraries\ for A\runtimes it becomes Libraries\runtimes\, and
        /// for its subfolder win it becomes Libraries\runtimes\win\.
        /// </summary>
        private void moveDir(string source, string target, StreamWriter log, string refdir)
        {
            PosBuildLog(log, $"moveDir({source}, {target}, {refdir});");
            string f = Path.GetFileName(source);
            refdir += f + "\\";
            //check if ref dir and all containing files and dirs should an be ignored (normally already added in git repo)
            if (fixedFiles != null && !fixedFiles.Contains(refdir + "*") && !fixedFiles.Any(f => f.StartsWith(refdir)))
            {
                try
                {
                    delDir(source, log);
                }
                catch (Exception ex)
                {
                    PosBuildLog(log, ex);
                }

                try
                {
                    if (Directory.Exists(target)) delDir(target, log);
                }
                catch (Exception ex)
                {
                    PosBuildLog(log, ex);
                }
            }
            else
            {
                // Otherwise, including when fixedFiles is null, the target is created and filled.
                // With a list, each file in this branch is moved only when its own relative path,
                // such as Libraries\runtimes\win\Name.dll, is listed; other files are deleted.
                if (!Directory.Exists(target)) Directory.CreateDirectory(target);
                // move files
                foreach (var file in Directory.GetFiles(source).ToArray())
                {
                    string filename = Path.GetFileName(file);
                    string refCopyDestFile = Path.Combine(target, filename);
                    // delete ref file if present
                    try
                    {
                        // Existing target files are deleted first because File.Move does not
                        // overwrite.
                        if (File.Exists(refCopyDestFile)) File.Delete(refCopyDestFile);
                    }
                    catch (Exception ex)
                    {
                        PosBuildLog(log, ex);
                    }

                    // check if ref file should an be ignored (normally already added in git repo)
                    if (fixedFiles != null && !fixedFiles.Contains(refdir + filename))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception ex)
                        {
                            PosBuildLog(log, ex);
                        }
                    }
                    else
                    {
                        // move file
                        try
                        {
                            // Move first, copy if moving throws, then delete the source if it
                            // still exists, in the same order as in PostBuild.
                            if (!File.Exists(refCopyDestFile))
                            {
                                File.Move(file, refCopyDestFile);
                                PosBuildLog(log, $"5:Move({file}, {refCopyDestFile})");
                            }
                        }
                        catch
                        {
                            // copy if move not possible
                            try
                            {
                                if (!File.Exists(refCopyDestFile))
                                {
                                    File.Copy(file, refCopyDestFile);
                                    PosBuildLog(log, $"5:Copy({file}, {refCopyDestFile})");
                                }
                            }
                            catch (Exception ex)
                            {
                                PosBuildLog(log, ex);
                            }
                        }

                        // delete if source file still exists
                        try
                        {
                            if (File.Exists(file)) File.Delete(file);
                        }
                        catch (Exception ex)
                        {
                            PosBuildLog(log, ex);
                        }
                    }
                }

                // move directories
                foreach (var dir in Directory.GetDirectories(source).ToArray())
                {
                    var dirname = Path.GetFileName(dir);

                    // check if ref dir should an be ignored (normally already added in git repo)
                    if (fixedFiles != null && !fixedFiles.Any(f => f.StartsWith(refdir + dirname + "\\")))
                    {
                        try
                        {
                            delDir(dir, log);
                        }
                        catch (Exception ex)
                        {
                            PosBuildLog(log, ex);
                        }
                        try
                        {
                            if (Directory.Exists(Path.Combine(target, dirname))) delDir(Path.Combine(target, dirname), log);
                        }
                        catch (Exception ex)
                        {
                            PosBuildLog(log, ex);
                        }
                    }
                    else
                    {
                        // move dir
                        try
                        {
                            moveDir(dir, Path.Combine(target, dirname), log, refdir);
                        }
                        catch (Exception ex)
                        {
                            PosBuildLog(log, ex);
                        }
                    }
                }
                // Directory.Delete without recursion succeeds only when everything inside has been
                // moved or deleted; leftovers make it throw, which is logged and leaves the folder
                // in place.
                if (Directory.Exists(source)) // in case directory is empty and was deleted during process
                    try
                    {
                        Directory.Delete(source);
                    }
                    catch (Exception ex)
                    {
                        PosBuildLog(log, ex);
                    }
            }

        }

        /// <summary>
        /// Deletes a folder tree bottom-up: files first, then each subfolder recursively, then the
        /// folder itself, logging each failure and carrying on. A missing folder is ignored, and a
        /// folder that still holds an undeletable item stays with the error logged.
        /// </summary>
        private void delDir(string dir, StreamWriter log)
        {
            PosBuildLog(log, "delDir(" + dir + ");");
            if (Directory.Exists(dir))
            {
                // delete files
                foreach (var file in Directory.GetFiles(dir))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        PosBuildLog(log, ex);
                    }
                }

                // delete sub-dirs
                foreach (var subdir in Directory.GetDirectories(dir))
                {
                    try
                    {
                        delDir(subdir, log);
                    }
                    catch (Exception ex)
                    {
                        PosBuildLog(log, ex);
                    }
                }

                // delete dir
                try
                {
                    Directory.Delete(dir);
                }
                catch (Exception ex)
                {
                    PosBuildLog(log, ex);
                }
            }
        }

        /// <summary>
        /// Called from the constructor, so the window exists before OnStartup, CreateShell and
        /// RegisterTypes use it; it is shown at once, and its first Activated event triggers
        /// WindowShowed.
        /// </summary>
        private void InitWindow()
        {
            MainWindow = new MainWindow();
            MainWindow.Activated += WindowShowed;

            // The application ends when the main window closes, which is how the Cancel choices in
            // OnInitialized and Loaded shut it down.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            MainWindow.Show();
        }

        /// <summary>
        /// Runs once because the handler detaches itself. It then queues work on the dispatcher
        /// that assigns the view model if no DataContext is set yet and ends the frame pushed in
        /// OnStartup.
        /// </summary>
        private void WindowShowed(object? sender, EventArgs e)
        {
            MainWindow.Activated -= WindowShowed;

            Dispatcher.BeginInvoke(() =>
            {
                if (MainWindow.DataContext == null) MainWindow.DataContext = ManagerVm;
                // Ends the nested frame pushed in OnStartup, letting that call continue and queue
                // Prism's startup.
                WaitOnWindowDispatcherFrame.Continue = false;
            });
        }

        /// <summary>
        /// Always returns the specific culture de-DE, whatever the culture of the current thread
        /// was.
        /// </summary>
        private CultureInfo GetLocalization()
        {
            return CultureInfo.CreateSpecificCulture("de-DE");
        }

        /// <summary>
        /// Pushes a nested frame so messages keep being pumped until WindowShowed sets Continue to
        /// false after the first activation. Then base.OnStartup, which runs Prism's startup and
        /// calls the overrides below, is queued at ApplicationIdle so it runs after the pending
        /// window work.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // The UI thread gets the name MainThread; the background work in OnInitialized and
            // Loaded runs on thread-pool threads.
            Thread.CurrentThread.Name = "MainThread";

            Dispatcher.PushFrame(WaitOnWindowDispatcherFrame);
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, () => {
            base.OnStartup(e);
            });
        }

        /// <summary>
        /// Turns the requested assembly name into a file name and looks for it in the output
        /// folder, Libraries, ref and the modules folder, then in the installed shared .NET
        /// runtimes. For a satellite request such as Foo.resources, the main Foo.dll is searched
        /// instead. Returning null leaves the load to fail in the usual way.
        /// </summary>
        private Assembly? ResolveAssembly(object? sender, ResolveEventArgs args)
        {
            // For entry assembly Foo this is \Foo.Modules\; the Replace calls below remove such
            // folder markers from the file name, and its trimmed form is the modules subfolder
            // searched later.
            string folderred = "\\" + Assembly.GetEntryAssembly()!.GetName().Name + ".Modules\\";
            var assemblyname = new AssemblyName(args.Name);
            var file = assemblyname.Name + ".dll";
            string assemblyFile = file.Replace(".resources.dll", ".dll").Replace("\\Libraries\\", "\\").Replace("\\ref\\", "\\").Replace(folderred, "\\");

            // An empty assembly name gives just .dll, which is not searched.
            if (assemblyFile != ".dll")
            {
                // Only FileLoadException and DirectoryNotFoundException are caught and turned into
                // a null result; any other error from a load propagates out of the handler.
                try
                {
                    // Paths are resolved against the application folder. The search order is:
                    // application folder, Libraries, ref, modules folder, then installed shared
                    // runtimes.
                    if (File.Exists(Path.Combine(AppContext.BaseDirectory, assemblyFile)))
                        return Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, assemblyFile));
                    else if (File.Exists(Path.Combine(AppContext.BaseDirectory, "Libraries", assemblyFile)))
                        return Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "Libraries", assemblyFile));
                    else if (File.Exists(Path.Combine(AppContext.BaseDirectory, "ref", assemblyFile)))
                        return Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "ref", assemblyFile));
                    else if (File.Exists(Path.Combine(AppContext.BaseDirectory, folderred.Trim('\\'), assemblyFile)))
                        return Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, folderred.Trim('\\'), assemblyFile));

                    // Versioned folders under Program Files\dotnet\shared\Microsoft.NETCore.App
                    // are tried from the highest version down; names that do not parse as a
                    // version give null and sort last. A missing dotnet folder throws
                    // DirectoryNotFoundException, which is caught below, so null is returned.
                    foreach (var path in Directory.GetDirectories(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "dotnet\\shared\\Microsoft.NETCore.App")).Select(e => new { path = e, Version = Version.TryParse(Path.GetFileName(e), out var v) ? v : null }).OrderByDescending(e => e.Version).Select(e => e.path))
                    {
                        if (File.Exists(Path.Combine(path, assemblyFile)))
                            return Assembly.LoadFrom(Path.Combine(path, assemblyFile));
                    }
                }
                catch (FileLoadException)
                {
                }
                catch (DirectoryNotFoundException)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Prism's shell is the window already created in InitWindow rather than a new one resolved
        /// from the container.
        /// </summary>
        protected override Window CreateShell()
        {
            return MainWindow;
        }

		/// <summary>
		/// Installs the dispatcher exception handler, then queues creation of the main view and
		/// Prism's module initialization at Background priority and pumps a fresh nested frame
		/// until that work ends. Rendering has a higher priority, so the load text set here can
		/// appear before modules start, and this method still returns only after
		/// base.InitializeModules has finished.
		/// </summary>
		protected override void InitializeModules()
        {
            DispatcherUnhandledException += ExceptionEventHandler;
            // The frame from OnStartup has already been ended, so a new one is needed for this
            // wait.
            WaitOnWindowDispatcherFrame = new DispatcherFrame();

            Manager.ChangeLoadText("Initialisiere Module...");

            Dispatcher.BeginInvoke(DispatcherPriority.Background, () => {
                MainWindow.Content = new MainWindowView(Manager);
                base.InitializeModules();
                WaitOnWindowDispatcherFrame.Continue = false;
            });

            Dispatcher.PushFrame(WaitOnWindowDispatcherFrame);
        }

        /// <summary>
        /// After Prism's initialization, a thread-pool task checks every 500 ms until each catalog
        /// module reports Initialized, then runs OnLoaded and Loaded. An empty catalog passes at
        /// once. On an error the user can retry the whole check, ignore it, or cancel, which closes
        /// the main window.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            Task.Run(async () =>
            {
                bool run = true;
                while (run)
                {
                    try
                    {
                        while (ModuleCatalog.Modules.Any(m => m.State != ModuleState.Initialized))
                        {
                            await Task.Delay(500);
                        }
                        OnLoaded();
                        Loaded();
                        run = false;
                    }
                    catch (Exception ex)
                    {
                        // RegisterTypes here registers neither service, so each one is resolved
                        // only if the container holds it; without a message service the switch
                        // below takes Cancel.
                        ILogService? Log = Container.IsRegistered<ILogService>() ? Container.Resolve<ILogService>() : null;
                        IMsgService? Msg = Container.IsRegistered<IMsgService>() ? Container.Resolve<IMsgService>() : null;

                        if (Log != null)
                            await Log.ErrorAsync("Fehler beim Laden der Module", ex);

                        try
                        {
                            switch (Msg?.Show("Fehlermeldung", "Fehler beim Laden der Module", ex.Message, MsgService.MsgButtons.RetryIgnoreCancel, MsgService.MsgIcon.ErrorMsg, MsgService.MsgResult.Cancel, ex) ?? MsgService.MsgResult.Cancel)
                            {
                                case MsgService.MsgResult.Retry:
                                    continue;
                                case MsgService.MsgResult.Cancel:
                                    run = false;
                                    // The task runs off the UI thread, so closing the window is
                                    // marshalled to the dispatcher; with ShutdownMode
                                    // OnMainWindowClose this ends the application.
                                    await Application.Current.Dispatcher.BeginInvoke(() => MainWindow?.Close());
                                    break;
                                case MsgService.MsgResult.Ignore:
                                    run = false;
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            // If showing the dialog fails, the error is logged as fatal and the
                            // window is closed, so the loop ends instead of retrying.
                            if (Log != null)
                                await Log.FatalErrorAsync("Fehler beim Anzeigen der Fehlermeldung", e);
                            run = false;
                            await Application.Current.Dispatcher.BeginInvoke(() => MainWindow?.Close());
                        }
                    }
                }

                // Runs after every way out of the loop, including Ignore and Cancel.
                Manager.RemoveInitOverwriteSize();
            });
        }

        /// <summary>
        /// Assigns the view model here if WindowShowed has not done so yet. Manager is registered
        /// through a factory as a singleton, so every IMainWindowManager resolve yields the same
        /// object the application holds.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            if (MainWindow != null && MainWindow.DataContext == null) MainWindow.DataContext = ManagerVm;
            containerRegistry.RegisterSingleton<IMainWindowManager>(() => Manager);
            containerRegistry.RegisterSingleton<INamedServices, NamedServices>();
        }

        /// <summary>
        /// Called by Prism during startup; the catalog it builds is also kept in the private field
        /// below.
        /// </summary>
        protected override IModuleCatalog CreateModuleCatalog()
        {
            // Modules are discovered only if "<EntryName>.Modules" exists under the application
            // folder. Otherwise the catalog is empty and the loaded check passes at once.
            string modulepath = Path.Combine(AppContext.BaseDirectory, $"{Assembly.GetEntryAssembly()!.GetName().Name}.Modules");
            if (Directory.Exists(modulepath))
            {
                ModuleCatalog = new DirectoryModuleCatalog()
                {
                    ModulePath = modulepath
                };
            }
            else
            {
                ModuleCatalog = new ModuleCatalog();
            }
            return ModuleCatalog;
        }

        /// <summary>
        /// Stored by CreateModuleCatalog so that OnInitialized can poll the modules' states.
        /// </summary>
        private IModuleCatalog? ModuleCatalog;

        /// <summary>
        /// Shows a dialog with the buttons Ignorieren and Programm beenden. Returns true only when
        /// the user picks Ignore, which marks the exception handled and keeps the application
        /// running. Any other result, or a failure to resolve or show the message service, returns
        /// false and leaves the exception unhandled; in the failure case both the original error
        /// and the dialog error are logged through Manager.Log.
        /// </summary>
        private bool UnhandledExceptionEventHandler(Exception e)
        {
            try
            {
                if (Container.Resolve<BelveNor.Services.IMsgService>().Show("Fehler", "Unbehandelter Fehler", e.Message, new MsgService.MsgButtons("Ignorieren", MsgService.MsgResult.Ignore, "Programm beenden", MsgService.MsgResult.Cancel), MsgService.MsgIcon.ErrorMsg, MsgService.MsgResult.Ignore, e) == MsgService.MsgResult.Ignore) return true;
            }
            catch (Exception ex)
            {
                Manager.Log?.Error("Unbehandelter Fehler", e, e.TargetSite?.Name);
                Manager.Log?.Error("Fehler bei der Anzeige der Fehlermeldung", ex);
            }
            return false;
           
        }

        private void OnLoaded()
        { }

        /// <summary>
        /// Manager.OnLoaded is called on the thread running Loaded, which is the background task of
        /// OnInitialized. A further thread-pool task waits for all returned tasks and then queues
        /// LoadedComplete at SystemIdle, the lowest dispatcher priority that still runs. Errors get
        /// the same Retry, Ignore and Cancel handling as in OnInitialized, and Retry waits again on
        /// the same task collection.
        /// </summary>
        private void Loaded()
        {
            var Tasks = Manager.OnLoaded();
            Task.Run(async () =>
            {
                bool run = true;
                while (run)
                {
                    ILogService? Log = Container.IsRegistered<ILogService>() ? Container.Resolve<ILogService>() : null;
                    IMsgService? Msg = Container.IsRegistered<IMsgService>() ? Container.Resolve<IMsgService>() : null;
                    try
                    {
                        await Task.WhenAll(Tasks);
                        await Dispatcher.BeginInvoke(Manager.LoadedComplete, DispatcherPriority.SystemIdle);
                        run = false;
                    }
                    catch (Exception ex)
                    {
                        if (Log != null)
                            await Log.ErrorAsync("Fehler beim Initiieren der Module (nachdem alle Module geladen wurden): " + this.GetType().Name, ex);

                        try
                        {
                            switch (Msg?.Show("Fehlermeldung", "Fehler beim Initiieren der Module", ex.Message, MsgService.MsgButtons.RetryIgnoreCancel, MsgService.MsgIcon.ErrorMsg, MsgService.MsgResult.Cancel, ex) ?? MsgService.MsgResult.Cancel)
                            {
                                case MsgService.MsgResult.Retry:
                                    continue;
                                case MsgService.MsgResult.Cancel:
                                    run = false;
                                    await (Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher).BeginInvoke(() => MainWindow?.Close());
                                    break;
                                case MsgService.MsgResult.Ignore:
                                    run = false;
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            if (Log != null)
                                await Log.FatalErrorAsync("Fehler beim Anzeigen der Fehlermeldung", e);
                            run = false;
                            if (Application.Current?.Dispatcher != null)
                                await Application.Current.Dispatcher.BeginInvoke(() => MainWindow?.Close());
                        }
                    }
                }
            });
        }

        /// <summary>
        /// The manager's own exception handlers get the first chance and may set Handled. Otherwise
        /// exceptions whose message is RETHROWN are unwrapped through InnerException until the
        /// first other one, so a RETHROWN wrapper around a RETHROWN wrapper around an IOException
        /// shows the IOException in the dialog.
        /// </summary>
        private void ExceptionEventHandler(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Manager?.CheckExceptionHandlers(this, e);
            if (!e.Handled)
            {
                {
                    Exception? ee = e.Exception;
                    // handle original exception
                    while (ee?.Message == "RETHROWN")
                    {
                        ee = ee.InnerException;
                    }

                    e.Handled = UnhandledExceptionEventHandler(ee);
                }
            }
        }

        /// <summary>
        /// Lazily creates a value for the referenced field. The factory runs outside the lock, so
        /// two threads may both create a value, but only the first one stored is kept and both
        /// callers return it, while the other value is discarded.
        /// </summary>
        private T FillTargetOneTime<T>(ref T Target, Func<T> CreateValueIfEmpty)
        {
            // doppelte Prüfung um bei jedem Zugriff kein lock aufzurufen
            if (Target == null)
            {
                var valueToSet = CreateValueIfEmpty();
                // doppelte Prüfung falls der Wert zwischenzeitlich von einen anderen Thread gesetzt wurde
                lock (_OneTimeSync)
                {
                    if (Target == null)
                        Target = valueToSet;
                }
            }

            return Target;
        }
    }
}
