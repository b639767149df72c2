/*
 * Runs a wizard that copies one chosen kind of data into a target database. The constructor offers
 * a license-filtered list of copy objects and preselects the first one. The page-changing handler
 * checks the choice when leaving the choose page, prepares the data page through
 * InitializeCopyData, and skips straight to the finish page for copy objects without parameters.
 * Finishing runs Copy and then SaveChanges on the view model's target context, retrying until the
 * user aborts, and CopyBase contexts are unloaded afterwards and again on close.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;

namespace Priletra.life;

public partial class CopyToDBWizardWindow : ThemedWindow
{
	public DatabaseCopyViewModel ViewModel;
	readonly List<CopyBase> CopyClasses = new()
	{
		new CopyLehrpläne(),
		new CopyKontakt(),
		new CopyBerichtsprofile(),
		new CopyAdressbuch(),
		new CopySsaProfile(),
		new CopySozialanalyseProfile(),
	};

	public CopyToDBWizardWindow()
	{
		InitializeComponent();
		Owner = MainModule.GetMainWindow();
		Closing += WizardWindow_Closing;
		Closed += WizardWindow_Closed;

		wizard.Finish += wizard_Finish;
		wizard.SelectedPageChanging += wizard_SelectedPageChanging;
		DatenPage.Selecting += DatenPage_Selecting;
		ChooseCopyPage.Unselecting += ChooseCopyPage_UnSelecting;


		// Entries flagged SeltaniaIntern are offered only when the seltania module is licensed; the
		// first remaining entry becomes the preselected copy type, or null if none remains.
		var list = CopyClasses
			.Where(x => Licensing.IsLicensed(Licensing.Modules.seltania) || !x.SeltaniaIntern).ToList();
		((CollectionViewSource)FindResource("CopyClasses")).Source = list;
		ViewModel = (DatabaseCopyViewModel)FindResource("DatabaseCopy");
		ViewModel.Wizard = wizard;

		ViewModel.CopyObject = list.FirstOrDefault();

		Log.Info("Kopier-Assistent wird aufgerufen");
	}

	void WizardWindow_Closing(object sender, CancelEventArgs e)
	{
		// Closing is blocked only while no dialog result is set and the wizard has disabled its
		// cancel button.
		e.Cancel = !DialogResult.HasValue && !wizard.CancelButtonEnabled;
	}

	void WizardWindow_Closed(object sender, System.EventArgs e)
	{
		CopyBase.UnloadContexts();
		Log.Info("Kopier-Assistent geschlossen!");
	}

	void wizard_Finish(object sender, CancelEventArgs e)
	{
		try
		{
			// A null CopyObject, or any failure outside the retry loop, reaches the outer catch,
			// which logs it and keeps the wizard open.
			Log.Info("Assistent zur Datenübertragung wird fertiggestellt: " + ViewModel.CopyObject.Bezeichnung);

			while (true)
			{
				try
				{
					ViewModel.CopyObject.Copy();
					ViewModel.db.SaveChanges();
					break;
				}
				catch (System.Exception ex)
				{
					// Any answer other than Abort, including Ignore, renews the copy object's
					// context and runs Copy and SaveChanges again.
					if (Msg.Show("Daten kopieren", "Fehler bei der Datenübertragung", "Beim Kopieren der Daten ist folgender Fehler aufgetreten:<br/><br/>" + ex.Message, MsgButtons.AbortRetryIgnore, MsgIcons.Error, exception: ex) == MsgResult.Abort)
					{
						Log.Info($"Kopier-Assistent Abgebrochen: Fehler - {ex}");
						e.Cancel = true;
						return;
					}
					ViewModel.CopyObject.RenewContext(ViewModel);
				}
			}
			Msg.Show("Daten kopieren", "Daten erfolgreich kopiert", "Die Datenübertragung wurde erfolgreich abgeschlossen.<br/>Prüfen Sie vor der Verwendung die Daten am Ziel.");
			Log.Info("Assistent zur Datenübertragung fertiggestellt - Erfolgreich");
			// The login subscription is dropped only after a successful copy.
			ViewModel.RemoveEventHandler();
		}
		catch (System.Exception ex)
		{
			Log.Error(ex, "Fehler beim Speichern er Kopierfunktion");
			e.Cancel = true;
		}
		finally
		{
			CopyBase.UnloadContexts();
		}
	}

	void DatenPage_Selecting(object sender, WizardSelectedPageChangeEventArgs e) { }

	void ChooseCopyPage_UnSelecting(object sender, WizardSelectedPageChangeEventArgs e) { }

	void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
	{
		// Moves by the buttons and the one after a sign-in are checked; other programmatic moves
		// skip the requirement checks.
		if ((e.SelectionFlags & WizardPageSelectionFlags.External) == WizardPageSelectionFlags.External)
		{
			// Leaving the choose page requires CheckCopyRequierments; with DbSelf set the
			// signed-in user becomes the copy user, so db opens its context with that user's CN.
			if (e.OldSelectedPage == ChooseCopyPage)
			{
				if (!CheckCopyRequierments())
				{
					e.Cancel = true;
					return;
				}
				if (ViewModel.DbSelf)
				{
					ViewModel.ApplyActUserAsCopyUser();
				}
			}

			if (e.NewSelectedPage == DatenPage)
			{
				InitializeCopyData();

				// Copy objects without parameters skip the data page.
				if (!ViewModel.CopyObject.HasParameter)
				{
					e.NewSelectedPage = finishPage;
				}
			}

			if (e.OldSelectedPage == DatenPage)
			{
				// Leaving the data page is refused until the copy object reports NextEnabled.
				e.Cancel = !ViewModel.CopyObject.NextEnabled;
			}
		}
		else if (e.NewSelectedPage != DatenPage && e.NewSelectedPage == ChooseCopyPage)
		{
			// Returning to the choose page by other means clears the copy user, so db yields null
			// and, unless DbSelf is set, a new sign-in is needed before moving on.
			ViewModel.CopyUser = null;
		}
	}

	void InitializeCopyData()
	{
		// Each visit to the data page replaces the shared static source context before the copy
		// object renews its own and shows its data.
		CopyBase.sourcedb = ConnectionManager.NewDataContext("InitializeCopyData");
		ViewModel.CopyObject.RenewContext(ViewModel);
		ViewModel.CopyObject.ShowData();
	}

	bool CheckCopyRequierments()
	{
		// With DbSelf set the source must be a CopyMandantBase; otherwise a copy user from a
		// sign-in must exist. Each failure shows a message and returns false.
		if (ViewModel.DbSelf)
		{
			if (ViewModel.CopyObject is not CopyMandantBase)
			{
				Msg.Show("Daten kopieren", "Datenübertragung nicht möglich",
					"Die Datenquelle ist nicht mandantenabhängig und kann daher nicht von einem Mandanten zu einem anderen übertragen werden. Sie benötigt einen anderen Bestand als Ziel.",
					MsgButtons.Ok, MsgIcons.Exclamation);
				return false;
			}
		}
		else
		{
			if (ViewModel.CopyUser == null)
			{
				Msg.Show("Daten kopieren", "Datenübertragung nicht möglich",
					"Es wurde keine Anmeldung für einen anderen Datenbestand gefunden." +
					"<br/><br/>Führen Sie die Anmeldung der mit der Priletra.Id durch.",
					MsgButtons.Ok, MsgIcons.Exclamation);
				return false;
			}
		}
		return true;
	}
}
