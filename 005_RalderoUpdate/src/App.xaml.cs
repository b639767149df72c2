using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Raldero.Update
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class Application : System.Windows.Application
	{
		public static bool ForceRetry;
		public static string Backup;
		public static IEnumerable<string> ForceInstall;
		public Application()
		{
			this.Startup += new StartupEventHandler(Application_Startup);
		}
		public static string ProductGUID = @"{aa3a0ee8-c80b-4fdf-b003-332518a91527}";
		public static string SelfUninstallPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + ProductGUID;
		public static void CloseApplication()
		{
			System.Windows.Application.Current.Dispatcher.Invoke(delegate
			{
				System.Windows.Application.Current.Shutdown();
				System.Diagnostics.Process.GetCurrentProcess().Kill();
				System.Environment.Exit(0);
			});
		}
		public static AutoUpdateMode Mode = AutoUpdateMode.None;
		internal static AutoUpdateMode GetUpdateModus()
		{
			AutoUpdateMode retMode = AutoUpdateMode.None;
			if (Raldero.Update.Properties.Settings.Default == null)
				return retMode;
			if (Raldero.Update.Properties.Settings.Default.UpdateModusServer_GPC == true &&
				Enum.TryParse<AutoUpdateMode>(Raldero.Update.Properties.Settings.Default.UpdateModusServer, true, out retMode))
				return retMode;

			return Raldero.Update.Properties.Settings.Default.UpdateModus;
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			bool isSetup = true;

			string installFolder = e.Args.Where(x => x.ToLower().StartsWith("/install:")).Select(x => x.Substring(9)).FirstOrDefault();
			string setup = e.Args.Select(x => x.ToLower()).Contains("/uninstall") ? "/uninstall" : null;
			string copy = e.Args.Any(x => x.ToLower().StartsWith("/copy:")) ? "/copy:" : null;

			if (e.Args.Any(x => x.ToLower().Contains("/mode:")))
			{
				string modeStr = e.Args.FirstOrDefault(x => x.ToLower().StartsWith("/mode:")).Split(':')[1];
				Mode = (AutoUpdateMode)Enum.Parse(typeof(AutoUpdateMode), modeStr);
			}
			else
			{
				AutoUpdateMode mode = GetUpdateModus();
				if (mode >= AutoUpdateMode.Install)
					Mode = mode;
			}

			if (string.IsNullOrWhiteSpace(installFolder))
			{
				isSetup = false;
				installFolder = e.Args.Where(x => x.ToLower().StartsWith("/update:")).Select(x => x.Substring(8)).FirstOrDefault();
			}
			System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
			System.Reflection.AssemblyName asm_name = asm.GetName();
			if (!string.IsNullOrWhiteSpace(installFolder))
			{
				if (isSetup)
				{
					string company = null;
					object[] attributes = asm.GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), true);
					if (attributes.Length > 0)
						company = ((System.Reflection.AssemblyCompanyAttribute)attributes[0]).Company;
					string description = null;
					attributes = asm.GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), true);
					if (attributes.Length > 0)
						description = ((System.Reflection.AssemblyDescriptionAttribute)attributes[0]).Description;

					string self_reg_path = $"SOFTWARE\\Seltania GmbH\\{ asm_name.Name }";
					var soft_key = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).CreateSubKey(self_reg_path);
					soft_key.SetValue("Path", installFolder);
					soft_key.SetValue("Version", asm_name.Version.ToString());

					var uninstall_key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(SelfUninstallPath);

					uninstall_key.SetValue("DisplayName", asm_name.Name);
					uninstall_key.SetValue("DisplayIcon", Path.Combine(installFolder, asm_name.Name + ".exe"));
					uninstall_key.SetValue("DisplayVersion", asm_name.Version.ToString());
					uninstall_key.SetValue("Publisher", company);
					uninstall_key.SetValue("InstallDate", DateTime.Today.ToString("yyyyMMdd"));
					uninstall_key.SetValue("InstallLocation", installFolder);
					uninstall_key.SetValue("HelpLink", "https://priletra.life/support.htm");
					uninstall_key.SetValue("UninstallString", Path.Combine(installFolder, asm_name.Name + ".exe /Uninstall"));
					uninstall_key.SetValue("Comments", description);
					uninstall_key.SetValue("EstimatedSize", new FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location).Length);
					uninstall_key.SetValue("Language", 1031, Microsoft.Win32.RegistryValueKind.DWord);
					uninstall_key.SetValue("VersionMinor", asm_name.Version.Minor, Microsoft.Win32.RegistryValueKind.DWord);
					uninstall_key.SetValue("VersionMajor", asm_name.Version.Major, Microsoft.Win32.RegistryValueKind.DWord);
					uninstall_key.SetValue("NoModify", 1, Microsoft.Win32.RegistryValueKind.DWord);
					uninstall_key.SetValue("NoRepair", 1, Microsoft.Win32.RegistryValueKind.DWord);
				}
				Directory.CreateDirectory(installFolder);
				File.Copy(asm.Location, Path.Combine(installFolder, asm_name.Name + ".exe"), true);
				Environment.Exit(0);
			}
			else if (setup == "/uninstall")
			{
				UninstallUpdateClient();
				System.Environment.Exit(0);
			}
			else if (copy == "/copy:")
			{
				installFolder = e.Args.Where(x => x.ToLower().StartsWith("/copy:")).Select(x => x.Substring(6)).FirstOrDefault();
				if (System.IO.File.Exists(installFolder)) System.IO.File.Delete(installFolder);
				System.IO.File.Copy(asm.Location, installFolder);
				System.Diagnostics.Process.Start(installFolder, $"/setup /backup:{ System.Diagnostics.Process.GetCurrentProcess().Id.ToString() }" + string.Format(" /mode:{0}", Mode));
				CloseApplication();
			}
			else
			{
				ForceRetry = e.Args.Select(x => x.ToLower()).Contains("/setup");
				Backup = e.Args.Where(x => x.ToLower().StartsWith("/backup:")).Select(x => x.Substring(8)).FirstOrDefault();
				ForceInstall = e.Args.Select(x => x.ToLower()).Where(x => x.StartsWith("/i:")).Select(x => x.Substring(3)).ToArray();
			}

			for (int i = 1; i <= 12; i++)
			{
				if (Raldero.InterCom.Client.SetApp.GetClients().Any() == false)
					break;
				Thread.Sleep(250);
			}
			if (Raldero.InterCom.Client.SetApp.GetClients().Any() && 
				MessageBox.Show(
					"Es sind mehrere Instanzen dieser Anwendung gestartet. Sollen diese Instanzen geschlossen werden?",
					"Mehrere Instanzen",
					MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.No)
			{ 
				CloseApplication(); 
				return; 
			}
			foreach (Raldero.InterCom.Client.SetApp scI in Raldero.InterCom.Client.SetApp.GetClients())
				scI.Close();

			SetApp sc = SetApp.Instance;
		}

		internal static void UninstallUpdateClient()
		{
			if (Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SelfUninstallPath) == null)
				return;

			System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
			System.Reflection.AssemblyName asm_name = asm.GetName();
			try
			{
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(SelfUninstallPath);
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree($"SOFTWARE\\Seltania GmbH\\{ asm_name.Name }");
			}
			catch (Exception ex) { }

			string folder = System.IO.Path.GetDirectoryName(asm.Location);
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
			{
				Arguments = "/C timeout 2 > NUL & rmdir /s /q \"" + folder + "\"",
				WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
				CreateNoWindow = true,
				FileName = "cmd.exe"
			});
		}

		#region MAIN

		/// <summary>
		/// Application Entry Point.
		/// </summary>
		[System.STAThreadAttribute()]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public static void Main()
		{
			Application app = new Application();
			app.InitializeComponent();
			app.Run();
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
		}

		/// <summary>
		/// Provides access to information about the current application.
		/// </summary>
		internal Microsoft.VisualBasic.ApplicationServices.AssemblyInfo Info
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return new Microsoft.VisualBasic.ApplicationServices.AssemblyInfo(System.Reflection.Assembly.GetExecutingAssembly());
			}
		}
		#endregion
	}
}
