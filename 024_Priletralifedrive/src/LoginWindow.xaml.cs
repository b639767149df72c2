/*
 * Login dialog. The constructor passes the database interface, reason text, database name, client
 * and process name to the view model found as the "ViewModel" resource. Once loaded, the window
 * activates itself and focuses the user-name box.
 */
using Raldero.Components.Windows;
using Priletra.life.drive;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Priletra.life.drive
{
  public partial class LoginWindow : ThemedWindow
  {
    public LoginViewModel ViewModel;

    public LoginWindow(QLDbInterface db, string Grund, string Datenbank, MandantViewModel Mandant, string Process)
    {
      this.Loaded += (a0, a1) => this.OnLoaded();
      this.InitializeComponent();
      // FindResource throws if the XAML defines no "ViewModel" resource.
      this.ViewModel = (LoginViewModel) this.FindResource("ViewModel");
      LoginViewModel viewModel = this.ViewModel;
      viewModel.LoginWindow = this;
      viewModel.db = db;
      viewModel.Mandant = Mandant;
      viewModel.ReasonText = Grund;
      viewModel.Bestand = Datenbank;
      viewModel.ProzessName = Process;
    }

    private void OnLoaded()
    {
      this.Activate();
      Keyboard.Focus(this.Benutzername);
      // Clears any application-wide cursor override so the dialog shows its normal cursors.
      Mouse.OverrideCursor = null;
    }
  }
}
