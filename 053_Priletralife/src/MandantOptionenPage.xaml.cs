/*
 * Backs the client options page. On load it puts the client settings into XAML resources: the
 * reporting image list, a LibSize storage calculator, and two lists of responsibility types built
 * from an enum. On save it writes the image list back into the settings, saves them, clears two
 * caches and reloads the configuration. Images are added by uploading a chosen file to a shared
 * document library that is created on first use, and removed by deleting that file after a
 * confirmation. Three routed commands drive the image list and an SMTP login test, whose client is
 * built from the mail settings and disposed after the test.
 */
#pragma warning disable IL2026, IL2067, IL2072

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life
{
	public partial class MandantOptionenPage : BasePage
	{
		/// <summary>
		/// Adds an image; handled by AddImgCanExecute and AddImgExecuted.
		/// </summary>
		public static System.Windows.Input.RoutedUICommand AddImgCommand = new System.Windows.Input.RoutedUICommand();

		/// <summary>
		/// Removes the image passed as the command parameter; handled by DelImgCanExecute and
		/// DelImgExecuted.
		/// </summary>
		public static System.Windows.Input.RoutedUICommand DelImgCommand = new System.Windows.Input.RoutedUICommand();

		/// <summary>
		/// Runs the action named by a string parameter; only "TestSmtp" is accepted.
		/// </summary>
		public static System.Windows.Input.RoutedUICommand ActionCommand = new System.Windows.Input.RoutedUICommand();

		/// <summary>
		/// Shared by every page instance; InitializeBibliothek creates it on first use.
		/// </summary>
		public static OnlineDokumentenBibliothek Bibliothek;

		/// <summary>
		/// Replaced on each load by the list parsed from the settings, and serialized back into the
		/// settings by SaveData.
		/// </summary>
		ImageListClass Images = new ImageListClass();

		/// <summary>
		/// Derives the storage figures shown through the "LicSize" resource from the license
		/// totals, the used space and two client settings. Setting AllocatedSize or SharedSize
		/// writes the client setting and raises PropertyChanged for the values derived from it.
		/// </summary>
		public class LibSize : System.ComponentModel.INotifyPropertyChanged
		{
			/// <summary>
			/// Space still free to hand out: the total from OnlineLibrarySize(false), minus the
			/// allocated space, plus the shared space, read once when the object is built.
			/// </summary>
			readonly long canAllocate;

			public LibSize()
			{
				// The data context is disposed as soon as the two values are read.
				using (var Context = ConnectionManager.NewDataContext()) canAllocate = (Licensing.OnlineLibrarySize(false) - Licensing.get_AllocatedSpace(Context) + Licensing.get_SharedSpace(Context));

				Mandant = Licensing.OnlineLibrarySize(true);
			}

			public long AllocatedSize
			{
				get { return App.ClientDbSettings.LIBMaxSize; }
				set
				{
					App.ClientDbSettings.LIBMaxSize = value;
					Changed(nameof(AllocatedSize));
					Changed(nameof(CanAllocateSize));
					Changed(nameof(GlobalFreeSize));
				}
			}
			public long SharedSize
			{
				get { return App.ClientDbSettings.LIBSharedSize; }
				set
				{
					// Clamped to the client's total when set through this property. With Mandant
					// 10, a value of 12 is stored as 10, so MandantSize becomes 0 rather than
					// negative.
					App.ClientDbSettings.LIBSharedSize = Math.Min(value, Mandant);
					Changed(nameof(SharedSize));
					Changed(nameof(MandantSize));
					Changed(nameof(UsedOwnSize));
					Changed(nameof(UsedRestSize));
					Changed(nameof(UsedOwnSizeGlobal));
				}
			}

			public long CanAllocateSize
			{
				// For example, canAllocate 20 and AllocatedSize 5 give 15.
				get { return canAllocate - AllocatedSize; }
			}

			public long Mandant { get; set; }
			public long MandantSize
			{
				// The client's own part, without the shared part. Mandant 10 and SharedSize 4 give
				// 6.
				get { return Mandant - SharedSize; }
			}
			public long OwnFreeSize
			{
				// With Mandant 10, SharedSize 4 and UsedOwnSize 6, the result is 0.
				get { return Mandant - SharedSize - UsedOwnSize; }
			}
			public long GlobalFreeSize
			{
				// Allocation left after the usage that overflows the client's own part.
				// AllocatedSize 5 and UsedRestSize 2 give 3, and the value never drops below 0.
				get { return Math.Max(0, AllocatedSize - UsedRestSize); }
			}
			public long UsedOwnSize
			{
				// Usage counted against the own part, capped at its size. UsedSpace 8 with
				// MandantSize 6 gives 6.
				get { return Math.Min(Licensing.UsedSpace, MandantSize); }
			}
			public long UsedRestSize
			{
				// The usage beyond the own part. UsedSpace 8 with MandantSize 6 gives 2, and usage
				// below MandantSize gives 0.
				get { return Math.Max(0, Licensing.UsedSpace - MandantSize); }
			}
			public long UsedGlobalSize
			{
				get
				{
					// With canAllocate 20, SharedSize 4 and AllocatedSize 5, a global usage of 30
					// exceeds 24 and gives 26. A usage of 10 takes the other branch and gives
					// min(10, 15) = 10.
					if (Licensing.UsedSpaceGlobal > canAllocate + SharedSize) return Licensing.UsedSpaceGlobal - SharedSize;
					else return Math.Min(Licensing.UsedSpaceGlobal, CanAllocateSize);
				}
			}
			public long UsedOwnSizeGlobal
			{
				// The part of global usage beyond CanAllocateSize, limited to SharedSize. With
				// CanAllocateSize 15, usage 18 and SharedSize 4, the result is min(3, 4) = 3.
				get { return Math.Min(Math.Max(0, Licensing.UsedSpaceGlobal - CanAllocateSize), SharedSize); }
			}

			public void Changed(string propertyname)
			{
				// Raised only when a handler is attached.
				if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname));
			}

			public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		}

		public MandantOptionenPage()
		{
			// Assigned before InitializeComponent, so the elements built from XAML inherit this
			// view model from the start.
			DataContext = new Pages.Optionen.MandantOptionenPageViewModel();
			InitializeComponent();
		}

		protected override void ActivateActionMenu()
		{
			// Saving and closing go through SaveData with Cancel false, which stores the settings.
			AddMenuItem(CloseAndSaveActionMenu, "Speichern & schließen", Priletra.Navigator.BasePageCore.Icons.Save,
				false, Priletra.Navigator.BasePageCore.IconColors.Default, Priletra.Navigator.BasePageCore.IconColors.White);

			AddMenuItem(CancelActionMenu, "Abbrechen", Priletra.Navigator.BasePageCore.Icons.Stop,
				false, Priletra.Navigator.BasePageCore.IconColors.Red, Priletra.Navigator.BasePageCore.IconColors.White);

		}

		/// <summary>
		/// Returns the enum's default value for any arguments.
		/// </summary>
		public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return default(Raldero.Types.Enums.PageRightZuständigkeitart);
		}

		public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return default(Raldero.Types.Enums.PageRightZuständigkeitart);
		}

		/// <summary>
		/// Always reports true to the caller of the page.
		/// </summary>
		public override object GetReturnValue() { return true; }

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			#region Settings
			// Cleared so a new load starts without a leftover cancel state.
			Cancel = false;
			// A value of at most 1 is multiplied by 100, so 1 becomes 100. Values above 1 are left
			// alone, so running the same step again in SaveData does not scale twice. A value of 0
			// stays 0.
			if (App.ClientDbSettings.LIBWarnFactor <= 1) App.ClientDbSettings.LIBWarnFactor *= 100;

			Images.Clear();
			// The old list is cleared first; the new list is parsed from the stored string and
			// bound to the "Images" resource.
			Images = ImageListClass.LoadString(App.ClientDbSettings.ImagesForReporting);
			((System.Windows.Data.CollectionViewSource)FindResource("Images")).Source = Images;
			((System.Windows.Data.ObjectDataProvider)FindResource("LicSize")).ObjectInstance = new LibSize();

			((System.Windows.Data.CollectionViewSource)FindResource("ListeZuständigkeiten")).Source = (from z in ((Raldero.Types.Enums.Zuständigkeitsarten[])Enum.GetValues(typeof(Raldero.Types.Enums.Zuständigkeitsarten)))
					where (int)z < 50 || ((int)z >= 100 && (int)z < 150)
					select new {
							// Keeps the description text before its first '(' and appends the
							// group. Only values 0–49 and 100–149 pass the filter, so a
							// description like "Name (x)" becomes "Name (Teilnehmer)" or "Name
							// (Auftrag)".
							Name = Enumerations.EnumFunctions.GetEnumDescription(z, true).Split(new char[1] { '(' })[0].TrimEnd() +
							((int)z < 50 ? " (Teilnehmer)" : " (Auftrag)"), Value = (int)z }).ToArray();

			((System.Windows.Data.CollectionViewSource)FindResource("ListeAlleZuständigkeiten")).Source = (from z in ((Raldero.Types.Enums.Zuständigkeitsarten[])Enum.GetValues(typeof(Raldero.Types.Enums.Zuständigkeitsarten)))
						where (int)z < 250
						select new {
								// All values below 250 are listed, labelled by
								// GetResponsibilityGroupName, so this list never shows "
								// (Sonstige)".
								Name = Enumerations.EnumFunctions.GetEnumDescription(z, true).Split(new char[1] { '(' })[0].TrimEnd() +
							GetResponsibilityGroupName(z), Value = (int)z }).ToArray();
			#endregion
			return true;
		}

		/// <summary>
		/// Groups by numeric range: below 50, 50–99, 100–149, 150–249, and everything from 250 up.
		/// </summary>
		private string GetResponsibilityGroupName(Raldero.Types.Enums.Zuständigkeitsarten ResponsibilityType)
		{
			if ((int)ResponsibilityType < 50) return " (Teilnahme)";
			else if ((int)ResponsibilityType < 100) return " (Medizinisch)";
			else if ((int)ResponsibilityType < 150) return " (Auftrag)";
			else if ((int)ResponsibilityType < 250) return " (Gruppen)";
			else return " (Sonstige)";
		}

		public override void Print(bool Preview, bool Design)
		{

		}

		/// <summary>
		/// With Cancel true the settings are not written, but the configuration is still reloaded.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			try
			{
				if (!Cancel)
				{
					#region Settings
					// Applies the same scaling as on load, for the case where a value at or below
					// 1 was entered on the page.
					if (App.ClientDbSettings.LIBWarnFactor <= 1) App.ClientDbSettings.LIBWarnFactor *= 100;

					// Images added or removed since the load reach the stored settings only here.
					App.ClientDbSettings.ImagesForReporting = ImageListClass.GetString(Images);
					App.ClientDbSettings.Save();

					Managers.Responsibilities.ZuständigkeitenManager.Instance.ClearExcludedResponsibilityTypes(); // Ausschlusscache zurücksetzen.
					EinträgePageViewModel.ClearTitleCache(); // Änderung der Berechnungsoption wirkt sich auf Titel der Einträge beim nächsten Laden aus.
					#endregion
				}
				// Then update the Configuration.
				MainModule.LoadSettings();

				return true;
			}
			catch (Exception ex)
			{
				// Choosing retry runs the save again and returns its result.
				if (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Speichern", ex.Message + (ex.InnerException != null ? "<br /><br /><u>Inner Exception:</u><br />" + ex.InnerException.Message : ""), Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel, ex) == Raldero.Components.Dialogs.MsgResult.Retry) return SaveData(Cancel, Closing);
				else return false;
			}
		}

		/// <summary>
		/// Reads the two usage properties on the background worker and discards the values; LibSize
		/// reads the same properties when its figures are shown.
		/// </summary>
		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			_ = Licensing.UsedSpace;
			_ = Licensing.UsedSpaceGlobal;
			return null;
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			return true;
		}

		/// <summary>
		/// Creates the shared library only while the static field is still null; later calls reuse
		/// it.
		/// </summary>
		public static void InitializeBibliothek()
		{
			if (Bibliothek == null)
			{
				Bibliothek = new OnlineDokumentenBibliothek("ReportingImageslib",
					MainModule.DbConnectionString,
					"[intern] ReportingImages_(Bilder im Auswertungssystem)",
					Raldero.Types.Enums.InterneBibliotheksarten.Salutation);
			}
		}
#pragma warning disable IL2026

		private void AddImgCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Uploads the chosen file to the library root at once. The new list entry holds the
		/// returned document ID and is stored in the settings only when SaveData runs.
		/// </summary>
		private void AddImgExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			using (var openFileDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog() { Multiselect = false, EnsureFileExists = true, EnsurePathExists = true })
			{
				openFileDialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Alle unterstützten Bilddateien", "*.png;*.jpg;*.bmp;*.gif"));
				openFileDialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Alle Dateien", "*.*"));

				// If choosing the start folder throws, the dialog keeps its default folder.
				try { openFileDialog.InitialDirectory = Managers.FileSystem.FileSystemManager.GetDirectoryIfExists(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)); }
				catch (Exception) { }//Could fail due no rights

				if (openFileDialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
				{
					InitializeBibliothek();
					var FI = new FileInfo(openFileDialog.FileName);
					// Opened with FileShare.None, so no other process can write to the file while
					// it is uploaded.
					using (var fileStream = new FileStream(openFileDialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None))
					{
						var fileId = Bibliothek.CreateFile(fileStream, Bibliothek.DirectoryRootTreeNode, FI.Name).ID;
						// An entry is added only when the upload returned an ID.
						if (fileId != null)
						{
							Images.Add(new ImageListEntryClass()
							{
								DocumentID = (int)fileId,
								Name = FI.Name.AsVariableName(false, false, true)
							});
						}
					}
				}
			}
		}


		private void DelImgCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled only when a list entry is passed as the parameter.
			e.CanExecute = !(e.Parameter == null);
		}

		/// <summary>
		/// After confirmation the library file is deleted at once, if it still exists. The removal
		/// from the list reaches the settings only through SaveData.
		/// </summary>
		private void DelImgExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			var img = ((ImageListEntryClass)e.Parameter);

			if (Raldero.Components.Dialogs.Msg.Show("Einstellungen", "Bild löschen?",
				"Wollen Sie das Bild \"" + img.Name + "\" wirklich entfernen und die dazugehörige Bilddatei aus der Dokumentenverwaltung löschen? " +
				"Beachten Sie dabei, dass Auswertungsdefinitionen, die diese Bild verwenden, überarbeitet werden müssen, bevor sie weiter verwendet werden können.",
				new Raldero.Components.Dialogs.MsgCustomButtons()
				{
					MsgButtons = Raldero.Components.Dialogs.MsgButtons.YesNo,
					Button1Content = "Bild löschen",
					Button2Content = "Abbrechen"
				}, Raldero.Components.Dialogs.MsgIcons.Image,
				Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
			{
				InitializeBibliothek();
				var file = Bibliothek.GetFileByID(img.DocumentID, false);
				if (file != null) Bibliothek.Delete(file);

				Images.Remove(((ImageListEntryClass)e.Parameter));
			}
		}

		private void ActionCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = e.Parameter as string == "TestSmtp";
		}

		/// <summary>
		/// Async void, as a command handler; the SMTP test runs without blocking the UI thread.
		/// </summary>
		private async void ActionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (e.Parameter as string == "TestSmtp") await StartTestSmtp();
		}

		/// <summary>
		/// Checks the SMTP login with the current mail settings and reports the result in a dialog,
		/// naming the log file on failure.
		/// </summary>
		private async System.Threading.Tasks.Task StartTestSmtp()
		{
			MainModule.ActivateSplashScreen("SMTP-Anmeldetest wird durchgeführt...", true, true, SplashScreenPosition.CenterPage);

			// Both branches set the same logger flag, greeting host and log path; only the OAuth2
			// branch passes the explicit oAuth2 flag. The greeting uses the machine name when no
			// client host name is set.
			Aspose.Email.Clients.Smtp.SmtpClient client = App.ClientDbSettings.MailSmtpUseOauth2 ? new Aspose.Email.Clients.Smtp.SmtpClient(
				App.ClientDbSettings.MailSmtpServerAddress, // host	string	Server host string.
				App.ClientDbSettings.MailSmtpServerPort, // port	int	Server port.
				App.ClientDbSettings.MailSmtpServerUser, // username	string	Username.
				App.ClientDbSettings.MailSmtpPassword, // password	string	User's password.
				true, // oAuth2	bool	Implicitly specify that the host accepts OAuth2. true - only for hosts which support the XOAUTH2 authentication method. false - allows plain and login authentication methods in addition to XOAUTH2.
				App.ClientDbSettings.MailSmtpUseSsl ? Aspose.Email.Clients.SecurityOptions.Auto : Aspose.Email.Clients.SecurityOptions.None // securityOptions	SecurityOptions	Security options.
				)
	{
		EnableLogger = App.ClientDbSettings.MailSmtpLogEnabled,
		HelloMessage = string.IsNullOrEmpty(App.ClientDbSettings.MailSmtpClientHostName) ?
			Environment.MachineName.ToSmtpHostName() : App.ClientDbSettings.MailSmtpClientHostName.ToSmtpHostName(),
		LogFileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Seltania GmbH", "Priletra.life", "Log", "SmtpMail-AuthTest.log"),
	}
	: new Aspose.Email.Clients.Smtp.SmtpClient(
		App.ClientDbSettings.MailSmtpServerAddress, // host	string	Server host string.
		App.ClientDbSettings.MailSmtpServerPort, // port	int	Server port.
		App.ClientDbSettings.MailSmtpServerUser, // username	string	Username.
		App.ClientDbSettings.MailSmtpPassword, // password	string	User's password.
		App.ClientDbSettings.MailSmtpUseSsl ? Aspose.Email.Clients.SecurityOptions.Auto : Aspose.Email.Clients.SecurityOptions.None // securityOptions	SecurityOptions	Security options.
		)
	{
		EnableLogger = App.ClientDbSettings.MailSmtpLogEnabled,
		HelloMessage = string.IsNullOrEmpty(App.ClientDbSettings.MailSmtpClientHostName) ?
			Environment.MachineName.ToSmtpHostName() : App.ClientDbSettings.MailSmtpClientHostName.ToSmtpHostName(),
		LogFileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Seltania GmbH", "Priletra.life", "Log", "SmtpMail-AuthTest.log"),
	};

			try
			{
				// Set inside the try, so a failure here is shown by the same dialogs as a failed
				// login.
				client.Timeout = App.ClientDbSettings.MailSmtpSocketTimeout;

				if (await client.ValidateCredentialsAsync())
				{
					// The splash screen is closed on every outcome before that outcome's dialog is
					// shown.
					MainModule.DeactivateSplashScreen();
					Raldero.Components.Dialogs.Msg.Show("E-Mail-Schnittstelle", "SMTP-Test erfolgreich", "Der Test für die Anmeldung am E-Mail-Server wurde erfolgreich durchgeführt.<br/>" +
						$"Mit den aktuellen Einstellungen sollte es möglich sein, die E-Mails zu versenden.");
				}
				else
				{
					MainModule.DeactivateSplashScreen();
					Raldero.Components.Dialogs.Msg.Show("E-Mail-Schnittstelle", "SMTP-Test fehlgeschlagen",
						"Der Test für die Anmeldung am E-Mail-Server wurde nicht erfolgreich durchgeführt.<br/>" +
						$"Mit den aktuellen Einstellungen können Sie wahrscheinlich keine E-Mails versenden.<br/><br/>" +
						$"Sie finden eine Log-Datei unter:<br/>{client.LogFileName}");
				}
			}
			catch (Aspose.Email.SmtpException smtpEx)
			{
				MainModule.DeactivateSplashScreen();
				// SMTP errors show the status code and details; any other exception gets a general
				// text and is passed on to the dialog's error analysis.
				Raldero.Components.Dialogs.Msg.Show("E-Mail-Schnittstelle", "SMTP-Test fehlgeschlagen",
					$"Es trat ein SMTP-Fehler bei der Validierung der Anmeldung am Server auf.<br/>{smtpEx.Message}<br/>Status-Code: {smtpEx.StatusCode}<br/>Details: {smtpEx.ErrorDetails?.ToString() ?? "keine weiteren Infos"}<br/><br/>" +
					$"Mit den aktuellen Einstellungen können Sie wahrscheinlich keine E-Mails versenden.<br/><br/>" +
					$"Sie finden eine Log-Datei unter:<br/>{client.LogFileName}",
					Raldero.Components.Dialogs.MsgButtons.Ok, Raldero.Components.Dialogs.MsgIcons.Email, Raldero.Components.Dialogs.MsgResult.Ok, smtpEx);
			}
			catch (Exception ex)
			{
				MainModule.DeactivateSplashScreen();
				Raldero.Components.Dialogs.Msg.Show("E-Mail-Schnittstelle", "SMTP-Test fehlgeschlagen",
					$"Es trat ein Fehler bei der Validierung der Anmeldung am SMTP-Server auf.<br/>" +
					$"Weitere Angaben finden Sie in der Fehleranalyse.<br/><br/>" +
					$"Mit den aktuellen Einstellungen können Sie wahrscheinlich keine E-Mails versenden.<br/><br/>" +
					$"Sie finden eine Log-Datei unter:<br/>{client.LogFileName}",
					Raldero.Components.Dialogs.MsgButtons.Ok, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Ok, ex);
			}
			finally { client?.Dispose(); }
		}
	}
}
