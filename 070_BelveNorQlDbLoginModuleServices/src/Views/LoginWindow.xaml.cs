/*
 * A window that uses the given LoginPageViewModel as its DataContext for binding.
 */
namespace BelveNor.QlDbLoginModule.Views;

using System.Windows;

using BelveNor.QlDbLoginModule.ViewModels;

internal partial class LoginWindow : Window
{
  public LoginWindow(LoginPageViewModel Model)
  {
    InitializeComponent();
    DataContext = Model;
  }
}
