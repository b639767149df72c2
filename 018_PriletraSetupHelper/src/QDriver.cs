/*
 * Installs or uninstalls a filesystem driver through CBFS Connect, using a fixed product name and
 * a caller-supplied cab file. All four public overloads funnel into ExecuteAction. It first
 * queries whether the driver module is installed, then installs only when it is absent and
 * uninstalls only when it is present. Every failure is caught, reported to the optional log
 * callback at INFO level, and turned into a return code of 1.
 */
using System;
using CBFS_Connect;
using MsiSession = Priletra.Setup.Helper.MSI.Enums;

namespace Priletra.Setup.Helper
{
	public class QDriver
	{
		/// <summary>
		/// The same name is used for the status query, install and uninstall, so they all act on
		/// one registered product.
		/// </summary>
		private const string ProductName = "Priletra.drive";

		public int Install(string cabFileName,ref uint needsRestart, Action<string,MsiSession.InstallMessage>? logAction = null)
		{
			return ExecuteAction( cabFileName, true, ref needsRestart, logAction );
		}

		public int Uninstall( string cabFileName, ref uint needsRestart, Action<string, MsiSession.InstallMessage>? logAction = null )
		{
			return ExecuteAction( cabFileName, false, ref needsRestart, logAction );
		}

		/// <summary>
		/// Uses a local restart flag, so callers of this overload never see whether a reboot is
		/// required.
		/// </summary>
		public int Install( string cabFileName, Action<string, MsiSession.InstallMessage>? logAction = null )
		{
			uint needsRestart = 0;
			return Install( cabFileName, ref needsRestart, logAction );
		}

		public int Uninstall( string cabFileName, Action<string, MsiSession.InstallMessage>? logAction = null )
		{
			uint needsRestart = 0;
			return Uninstall( cabFileName, ref needsRestart, logAction );
		}

		/// <summary>
		/// Returns 0 on success or when nothing was needed, and 1 on any exception; needsRestart is
		/// passed by reference straight into the CBFS call.
		/// </summary>
		public int ExecuteAction(string cabFileName, bool install, ref uint needsRestart, Action<string, MsiSession.InstallMessage>? logAction = null )
		{
			bool installed = false;
			int driverTypeID = 0;
			int version = 0;
			SERVICE_STATUS status = new();

			try
			{
				uint module = 2;
				CBFSConnect.GetModuleStatus( ProductName, module, ref installed, ref driverTypeID, ref version, ref status );
			}
			catch (Exception ex)
			{
				if (logAction !=null)
					logAction( "Fehler bei der Prüfung des Priletra.drive-Dateisystemtreibers", MsiSession.InstallMessage.INFO );
				if (logAction != null)
					logAction( ex.ToString(), MsiSession.InstallMessage.INFO );
				// Aborts before any install or uninstall, because the installed flag would be
				// unreliable.
				return 1;
			}
			if (install)
			{
				try
				{
					// Skipping an already installed driver makes repeated installs return 0
					// without touching it.
					if (!installed)
					{
						uint flags = 0x30003;
						CBFSConnect.Install( cabFileName, ProductName, string.Empty, true, flags, ref needsRestart );
					}
				}
				catch (Exception ex)
				{
					if (logAction != null)
						logAction( "Fehler bei der Installation des Priletra.drive-Dateisystemtreibers", MsiSession.InstallMessage.INFO );
					if (logAction != null)
						logAction( ex.ToString(), MsiSession.InstallMessage.INFO );
					return 1;
				}

			}
			else
			{
				try
				{
					if (installed)
					{
						CBFSConnect.Uninstall( cabFileName, ProductName, string.Empty, ref needsRestart );
					}
				}
				catch (Exception ex)
				{
					if (logAction != null)
						logAction( "Fehler bei der Deinstallation des Priletra.drive-Dateisystemtreibers", MsiSession.InstallMessage.INFO );
					if (logAction != null)
						logAction( ex.ToString(), MsiSession.InstallMessage.INFO );
					return 1;
				}
			}
			// Reached also when nothing was done, for example an uninstall request while the
			// driver is absent.
			return 0;
		}

	}
}
