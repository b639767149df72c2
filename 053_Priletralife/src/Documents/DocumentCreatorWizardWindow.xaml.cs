using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;
using Raldero.Infrastructure.Wpf;
using Raldero.Reporting;
using Raldero.Tokens.TokenModel;
using Raldero.Tokens.Users;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedListClasses;
using Priletra.life.ModulApi;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Priletra.life.Documents
{
	/// <summary>
	/// Interaction logic for DocumentCreatorWizardWindow.xaml
	/// </summary>
	public partial class DocumentCreatorWizardWindow : ThemedWindow
	{
		readonly DocumentCreatorViewModel ViewModel;
		private readonly QlDataContext db = ConnectionManager.NewDataContext();

		// Window Style
		private static Style? FooterStyle;
		internal string? TemplateErrorText;

		/// <summary>
		/// Above 500 selected reference persons or recipients the user is asked to confirm before
		/// continuing.
		/// </summary>
		private const int ReferenceWarningCount = 500;

		public DocumentCreatorWizardWindow()
			: this(null)
		{ }
		public DocumentCreatorWizardWindow(DocumentCreatorParameter? StartParameter)
		{
			InitializeComponent();

			Owner = MainModule.GetMainWindow();
			Closing += WizardWindow_Closing;
			Closed += WizardWindow_Closed;
			wizard.FinishAsync += Finish;
			wizard.SelectedPageChanging += wizard_SelectedPageChanging;
			wizard.SelectedPageChanged += wizard_SelectedPageChanged;
			Loaded += wizard_Loaded;

			// Exception-Abfrage, weil der SSuw-Wizard im DEVELOP- Builds hängen bleibt, nach dem Fehlerfall.
			bool tryAgain;
			// A missing FooterStyle lets the user retry the lookup as often as wanted; Cancel
			// rethrows, so the window is never built.
			do
			{
				tryAgain = false;
				try
				{
					if (FooterStyle == null)
					{ 
						FooterStyle = (Style)FindResource("FooterStyle");
					}
				}
				catch (Exception exFootStyle)
				{
					Log.Info("SgA-Window New(StartParameter) - ERROR: FooterStyle not found!");

					var msgRes = Raldero.Components.Dialogs.Msg.Show(
									 "Schriftguterstellung",
									 "Fehler beim Starten",
									 "Es gab einen technischen Fehler beim Start des Schriftgutassistenten. Weitere Fehlerdetails finden Sie in den Ausnahmedetails:",
									  MsgButtons.RetryCancel, 
									  MsgIcons.Error, 
									  MsgResult.Retry,
									  exFootStyle);
					if (msgRes == MsgResult.Cancel)
					{
						tryAgain = false;
						throw;
					}
					if (msgRes == MsgResult.Retry)
					{
						tryAgain = true;
					}
					else
					{
						tryAgain = false;
					}
				}
			} while (tryAgain);

			// The view model must get db and wizard before Initialize and InitializeLibrary run,
			// as those calls come after the assignments.
			ViewModel = (DocumentCreatorViewModel)FindResource("ViewModel");
			ViewModel.db = db;
			ViewModel.wizard = wizard;
			ViewModel.Initialize(StartParameter);
			ViewModel.InitializeLibrary();

			ViewModel.LibraryDocumentChoosed += LibraryDocumentChoosed;

			Log.Info("Schriftguterstellung wird aufgerufen");
		}

		private void LibraryDocumentChoosed(object? sender, object? ModalReturnValue)
		{
			wizard.NavigationController.NavigateForward();
		}

		private void wizard_SelectedPageChanging(object? sender, WizardSelectedPageChangeEventArgs e)
		{
			bool isForwardNavigation = (e.SelectionFlags & WizardPageSelectionFlags.Forward) == WizardPageSelectionFlags.Forward;
			bool isBackwardNavigation = (e.SelectionFlags & WizardPageSelectionFlags.Backward) == WizardPageSelectionFlags.Backward;
			if (isForwardNavigation)
				e.Cancel = !WizardForwardNavigation(e);
			else if (isBackwardNavigation)
				e.Cancel = !WizardBackwardNavigation(e);
		}

		/// <summary>Set once the missing inputs are applied, so the move on from their page goes through.</summary>
		private bool ArgumentsApplied;
		/// <summary>Set once the template check has passed, so the move on from the template page goes through.</summary>
		private bool TemplateChecked;

		/// <summary>
		/// A data choice on the DocData page: another order, contact or contact person is picked in
		/// a dialog first; the references are then read and the wizard moves on (to the person
		/// choice for the filtered persons).
		/// </summary>
		private async void DocData_Click(object sender, RoutedEventArgs e)
		{
			ViewModel.DocData = (DocData)((FrameworkElement)sender).Tag;
			if (ViewModel.DocData is DocData.OtherOrder or DocData.Contact or DocData.ContactAp && !ViewModel.SelectedReferenceDialog())
				return;
			if (await ViewModel.PrepareBezug())
				wizard.NavigationController.GoToPage(ViewModel.DocData == DocData.FilteredPersons ? FilteredPersonsPage : MissingArgumentsWizardPage);
		}

		/// <summary>
		/// Each step's work when the wizard moves forward onto its page.
		/// </summary>
		private async void wizard_SelectedPageChanged(object? sender, WizardSelectedPageChangeEventArgs e)
		{
			if ((e.SelectionFlags & WizardPageSelectionFlags.Forward) != WizardPageSelectionFlags.Forward)
				return;

			if (e.NewSelectedPage == TemplateWizardPage)
			{
				ViewModel.SelectDefaultTemplateDirectory();
			}
			else if (e.NewSelectedPage == DocDataWizardPage)
			{
				ViewModel.InitializeDocData();
			}
			else if (e.NewSelectedPage == MissingArgumentsWizardPage)
			{
				// Without missing inputs the page is passed over.
				ArgumentsApplied = false;
				ViewModel.GetTokensForPreviewAsync(false, () =>
				{
					if (!ViewModel.HasMissingArguments)
						wizard.NavigationController.NavigateForward();
				});
			}
			else if (e.NewSelectedPage == RecipientsWizardPage)
			{
				await ViewModel.StartPrepareDefaultRecipientsAsync();
			}
			else if (e.NewSelectedPage == TokenPreviewWizardPage)
			{
				ViewModel.GetTokensForPreviewAsync(true);
			}
			else if (e.NewSelectedPage == DokumentVorschauWizardPage)
			{
				if (ViewModel.StartMode == DocumentCreatorStartMode.PracticalActivityDocument && !ViewModel.References.Any())
				{
					// This start mode comes straight from the template: the current person with the
					// preselected practical activity.
					ViewModel.SetSelectedVorlage(ref TemplateErrorText);
					ViewModel.DocData = DocData.ActualPerson;
					await ViewModel.PrepareBezug();
					ViewModel.PreparePreselectedPracticalActivity();
				}
				if (ViewModel.HasMultipleTemplates)
					await ViewModel.CreateMultiTemplatesAsync();
				else
					await ViewModel.CreatePreviewDocumentAsync();
			}
			else if (e.NewSelectedPage == TargetFileWordWizardPage || e.NewSelectedPage == TargetFileExcelWizardPage)
			{
				if (!ViewModel.NewDocuments.Any())
				{
					if (e.NewSelectedPage == TargetFileWordWizardPage)
						ViewModel.CreateEmptyWordDocument();
					else
						ViewModel.CreateEmptyExcelDocument();
					ViewModel.Changed(nameof(ViewModel.NewFirstDocument));
				}
			}
			else if (e.NewSelectedPage == TargetFileWizardPage)
			{
				// CreateMultiTemplatesAsync has prepared the library already; new empty documents
				// have no reference to point it at.
				if (ViewModel.References.Any() && !ViewModel.HasMultipleTemplates)
					ViewModel.PrepareTargetLibrary();
			}
		}

		private bool WizardBackwardNavigation(WizardSelectedPageChangeEventArgs e)
		{
			if (e.OldSelectedPage == TokenPreviewWizardPage)
			{
				// Leaving the preview backwards drops cached token values so they are worked out
				// again for any new choices.
				ViewModel.TokenCache.Clear();
			}
			else if (e.OldSelectedPage == DokumentVorschauWizardPage)
			{
				ViewModel.ResetDocumentPreview(true);
				if (ViewModel.StartMode == DocumentCreatorStartMode.PracticalActivityDocument)
				{
					// This start mode skips the steps between the template and the preview, so
					// going back returns straight to the template page.
					e.NewSelectedPage = TemplateWizardPage;
				}
			}
			else if (e.OldSelectedPage == RecipientsWizardPage)
			{
				ViewModel.Recipients.Clear();
				ViewModel.SelectedRecipients.Clear();
			}
			else if (e.OldSelectedPage == TargetFilesWizardPage)
			{
				ViewModel.CreateIndividualDocuments = false;
			}

			// With no recipients the page would be empty, so it is passed over by stepping back
			// once more.
			if (e.NewSelectedPage == RecipientsWizardPage && !ViewModel.Recipients.Any())
			{
				// Wenn es keinen Empfänger innerhalb dieser Vorlage gibt, 
				// kann es nicht zur Empfänger-Seite gehen sondern vom Vorschaudokument wieder zurück zu den Parametern.
				wizard.NavigationController.NavigateBackward();
				return false;
			}
			else if (e.NewSelectedPage == MissingArgumentsWizardPage && !ViewModel.HasMissingArguments)
			{
				wizard.NavigationController.NavigateBackward();
				return false;
			}
			else if (e.NewSelectedPage == DocDataWizardPage)
			{
				// Der Benutzer soll keine pre-selectedAddress erhalten. Der PreselectedAdresseToken ist bereits ausgewählt.
				// Deswegen hier Mit absicht auf null setzen, da der Dokumentdatenassistent die Adresse hier auf die PreselectedAdresse setzt!
				ViewModel.PreselectedAddressID = null;
			}

			return true;
		}

		private bool WizardForwardNavigation(WizardSelectedPageChangeEventArgs e)
		{
			if (e.OldSelectedPage == FilteredPersonsPage)
			{
				ViewModel.ApplySelectedReferences();
				ViewModel.PrepareFilteredPersons();
			}
			else if (e.OldSelectedPage == MissingArgumentsWizardPage && !ArgumentsApplied)
			{
				// The inputs are applied off the UI thread; the move is made again once they are.
				ViewModel.ApplyArgumentsAsync(() =>
				{
					ArgumentsApplied = true;
					wizard.NavigationController.NavigateForward();
				});
				return false;
			}
			else if (e.OldSelectedPage == RecipientsWizardPage)
			{
				ViewModel.ApplyRecipients();
			}

			// Recipients are chosen only for form letters; the filtered persons are their own
			// recipients.
			if (e.NewSelectedPage == RecipientsWizardPage && (ViewModel.DocData == DocData.FilteredPersons || !ViewModel.TemplateDocuments.Any(x => x.IsFormLetter)))
			{
				e.NewSelectedPage = TokenPreviewWizardPage;
			}
			// One document per filtered person goes to its own step.
			if (e.OldSelectedPage == TargetFileWizardPage && ViewModel.CreateIndividualDocuments)
			{
				e.NewSelectedPage = TargetFilesWizardPage;
			}
			// This start mode goes from the template straight to the preview.
			if (e.OldSelectedPage == TemplateWizardPage && ViewModel.StartMode == DocumentCreatorStartMode.PracticalActivityDocument)
			{
				e.NewSelectedPage = DokumentVorschauWizardPage;
			}

			// Invalid recipients keep the user on the page; the reference count check runs only
			// once the recipients are valid.
			if (e.OldSelectedPage == RecipientsWizardPage && CheckRecipientsInvalid() == true)
			{
				e.NewSelectedPage = e.OldSelectedPage;
				return false;
			}

			if (e.OldSelectedPage == RecipientsWizardPage && CheckReferenceCount() == false)
			{
				e.NewSelectedPage = e.OldSelectedPage;
				return false;
			}

			// This start mode does not check the template when leaving the template page.
			if (ViewModel.StartMode != DocumentCreatorStartMode.PracticalActivityDocument)
			{
				if (e.OldSelectedPage == TemplateWizardPage)
				{
					// The check runs off the UI thread: the user stays on the page until it has
					// answered, and the move is made again once it passes.
					if (!TemplateChecked)
					{
						CheckTemplateThenNavigateForward();
						return false;
					}
					TemplateChecked = false;
				}
			}
			return true;
		}

		private async void CheckTemplateThenNavigateForward()
		{
			if (await CheckTemplateInvalid() == true)
			{
				Raldero.Components.Dialogs.Msg.Show("Schriftgutassistent", "Vorlage auswählen", TemplateErrorText, MsgButtons.OK, MsgIcons.Exclamation);
				return;
			}
			TemplateChecked = true;
			wizard.NavigationController.NavigateForward();
		}

		private bool CheckRecipientsInvalid()
		{
			string? ErrorText = null;
			if (ViewModel.CheckRecipients(ref ErrorText) == false)
			{
				Raldero.Components.Dialogs.Msg.Show("Schriftgutassistent", "Empfänger auswählen", ErrorText, MsgButtons.OK, MsgIcons.Exclamation);
				return true;
			}
			return false;
		}

		// Task mit GetSuwParameter denn Qualityservice kann hier lang laufen!
		private async Task<bool> CheckTemplateInvalid()
		{
			// Runs on a worker thread so the UI stays responsive; TemplateErrorText is filled by
			// ref from that thread.
			return (await Task.Run(new Func<bool>(() => ViewModel.SetSelectedVorlage(ref TemplateErrorText))) == false);
		}

		private bool CheckReferenceCount()
		{
			string? WarningType = null;

			if (ViewModel.DocData == DocData.FilteredPersons)
			{
				// Selected reference persons are checked first; the recipient count only decides
				// when they stay within the limit.
				if (ViewModel.References.Count(x => x.IsSelected) > ReferenceWarningCount)
				{
					WarningType = "Bezugspersonen";
				}
			}

			if (WarningType == null && ViewModel.UseableRecipients.Count > ReferenceWarningCount)
			{
				WarningType = "Empfänger";
			}

			if (WarningType != null)
			{
				// No closes the prompt and keeps the user on the page; only Yes continues.
				return (Msg.Show("Dokument erstellen", "Langlaufender Prozess", $"Sie haben mehr als {ReferenceWarningCount} {WarningType} gewählt, dies kann zu längeren Wartezeiten bei der Schriftguterstellung führen.<br><br>Wollen Sie fortfahren?",
						MsgButtons.YesNo,
						MsgIcons.Information,
						MsgResult.Yes) == MsgResult.Yes);
			}
			return true;
		}

		private void WizardWindow_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is blocked while the wizard has neither a result nor an enabled Cancel
			// button, as happens while files are being created.
			e.Cancel = !DialogResult.HasValue && !wizard.CancelButtonEnabled;
		}

		private void WizardWindow_Closed(object? sender, EventArgs e)
		{
			if (ViewModel != null)
			{
				ViewModel.Clear();
				ViewModel.LibraryDocumentChoosed -= LibraryDocumentChoosed;
			}
			Log.Info("Schriftguterstellung geschlossen!");
		}

		private async Task Finish(object? sender, System.ComponentModel.CancelEventArgs e)
		{
			string ErrorMessage;
			// When one document is produced per recipient, the single target file is not checked.
			if (!ViewModel.CreateIndividualDocuments && !ViewModel.CheckFileDestination(out ErrorMessage))
			{
				if (wizard.ActivePage != TargetFileWizardPage)
				{
					wizard.NavigationController.GoToPage(TargetFileWizardPage, WizardPageSelectionFlags.Forward);
				}
				Msg.Show("Schriftguterstellung", "Fehler bei der Verarbeitung", ErrorMessage, MsgButtons.OK, MsgIcons.Exclamation);
				e.Cancel = true;
				return;
			}

			// Merke das Verzeichnis, in welches der SGA geschrieben hat und verwende dieses beim nächsten Start vor. 
			// Dies gilt für den einmaligen Aufruf im Prozess!
			if (ViewModel.DestinationDirectory != null)
			{
				// Static field, so the folder is suggested again only while this process keeps
				// running.
				DocumentCreatorViewModel.LastUsedTargetDirectory = new DocCreatorPreselectPathInfo(ViewModel.DestinationDirectory?.Path, ViewModel.DestinationDirectory?.IsOnlineTreeNode ?? false, ViewModel.DestinationDirectory?.IsOnlineTreeNode == true ? ViewModel.DestinationDirectory.ID : null);
			}
			Log.Info("Schriftgut wird fertiggestellt.");
			ViewModel.SetBusy("Schriftguterstellung...");

			bool success = await ViewModel.CreateFilesAsync();

			// Marks the library page for reload even when creation failed, as files may already
			// have been written.
			BasePage.MustReload<BibliothekPage>(null);

			if (ViewModel.MultiDocErrors.Any())
			{
				// Errors from creating several documents replace the earlier result.
				success = ViewModel.AnalyzeMultiDocErrors();
			}
			if (success)
			{
				ViewModel.FinalizeFileCreation();

				ViewModel.Clear();
				DialogResult = true;
				Log.Info("SgA fertiggestellt: Erfolgreich");
			}
			else if (ViewModel.RestartCreating)
			{
				e.Cancel = true;
				ViewModel.Clear();
				Log.Info("SgA fertigstellen wiederholen");
				// Restarts the finish step with the wizard state cleared; this happens again each
				// time the user asks for a retry.
				WizardCommands.FinishCommand.Execute(wizard, this);
			}
			else
			{
				// The failure path sets no DialogResult, so the window stays open.
				ViewModel.Clear();
				Log.Info("SgA abgebrochen: Probleme beim Speichern");
			}

		}

		/// <summary>
		/// Wechselt an den entsprechenden start-Page je nach Dokumentart/Assi-Startmodee.
		/// </summary>
		private void wizard_Loaded(object sender, RoutedEventArgs e)
		{
			Log.Info($"SgA-Wizard loaded with {ViewModel.StartMode} - START");
			// Background priority lets all wizard pages finish loading before any navigation.
			Dispatcher.BeginInvoke(new Action(() =>  // Mit dem BeginInvoke sind alle Seiten(Elemente) bereits initialisiert.
			{
				switch (ViewModel.StartMode)
				{
					case DocumentCreatorStartMode.None:
						// The start page is skipped only when the wizard is still on it, so a page
						// chosen earlier is left as it is.
						if (App.Settings.SgaWizSkipStartPage && wizard.ActivePage == WelcomePage)
						{
							Log.Info("SgA-Wizard loaded - Skip Startpage");
							wizard.NavigationController.NavigateForward();
						}
						else
						{
							Log.Info("SgA-Wizard loaded - Show Startpage");
						}
						break;
					case DocumentCreatorStartMode.DirectCreateExcelDocument:
						wizard.NavigationController.GoToPage(TargetFileExcelWizardPage, WizardPageSelectionFlags.Forward);
						break;
					case DocumentCreatorStartMode.DirectCreateWordDocument:
						wizard.NavigationController.GoToPage(TargetFileWordWizardPage, WizardPageSelectionFlags.Forward);
						break;
					case DocumentCreatorStartMode.PracticalActivityDocument:
						wizard.NavigationController.GoToPage(TemplateWizardPage, WizardPageSelectionFlags.Forward);
						break;
					default:
						throw new NotSupportedException("Startparameter: " + ViewModel.StartMode.ToString() + " is not supported!");
				}

				ViewModel.ClearBusy();
				Log.Info("SgA-Wizard loaded - END");
				return;
			}), DispatcherPriority.Background);
		}
	}
}
