/*
 * Code-behind for the login control: whenever its DataContext becomes a LoginPageViewModel, it
 * passes the control's Browser element to that model through Attach.
 */
namespace BelveNor.QlDbLoginModule.Views;

using System.Windows.Controls;

using BelveNor.QlDbLoginModule.ViewModels;

public partial class LoginView : UserControl
{
  public LoginView()
  {
    InitializeComponent();
    DataContextChanged += (sender, e) =>
                          {
                            if(e.NewValue is LoginPageViewModel Model)
                            {
                              Model.Attach(Browser);
                            }
                          };
  }
}
