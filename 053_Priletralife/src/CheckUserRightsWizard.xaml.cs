/*
 * Runs the check-user-rights wizard over one shared CheckRightsViewModel taken from the window
 * resources. GotoCommand moves to a page only once a user ID is chosen, and it reloads the view
 * model and binds it to that page before navigating. When the wizard returns to its start page,
 * the page being left has that binding cleared again.
 */
using Raldero.Components.Wizard;
using Raldero.Components.Windows;
using Priletra.life.Infrastructure;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for CheckUserRightsWizard.xaml
	/// </summary>
    public partial class CheckUserRightsWizard : ThemedWindow
    {
        public CheckRightsViewModel VM;

        public CheckUserRightsWizard()
        {
            this.InitializeComponent();
            this.Owner = (Window)MainModule.GetMainWindow();
            this.wizard.SelectedPageChanging += this.wizard_Change;

            // The view model is a XAML resource, so it can only be fetched after
            // InitializeComponent.
            VM = (CheckRightsViewModel)this.FindResource("CheckRights");
        }

        public static RoutedCommand GotoCommand = new RoutedCommand();
        private void GotoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var page = (WizardPage)e.Parameter;
            // Reloaded on each navigation so the target page shows current data for the selected
            // user.
            VM.Load();
            page.DataContext = VM;
            wizard.NavigationController.GoToPage(page, WizardPageSelectionFlags.AddToHistory);
        }

        private void GotoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (this.VM != null && VM.UserID.HasValue && e.Parameter is WizardPage);
        }

        private void wizard_Change(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // The null check skips the case where there is no previous page to detach.
            if(e.NewSelectedPage == Start && e.OldSelectedPage != null)
            {
                e.OldSelectedPage.DataContext = null;
            }
        }
    }
}
