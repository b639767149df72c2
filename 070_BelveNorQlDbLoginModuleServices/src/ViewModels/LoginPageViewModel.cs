namespace BelveNor.QlDbLoginModule.ViewModels;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

using BelveNor.Controls;
using BelveNor.Mvvm;
using BelveNor.QlDbLoginModule.Services;
using BelveNor.QlDbLoginModule.Views;

using Raldero.InterCom.Client;

/// <summary>
/// The login page, shown in its own window or as an overlay of the main window: the browser of the
/// identity server (the login service is its IBrowser) and the logins the other running programs share.
/// </summary>
internal class LoginPageViewModel : OverlayViewModelBase<LoginView>
{
  private readonly LoginService Service;
  private BrowserControl Browser;

  public ObservableCollection<LoginShare.LoginData11> Logins { get; }

  /// <summary>A nested message loop the page runs, if any; closing the login window ends it.</summary>
  public DispatcherFrame DispatcherFrame { get; set; }

  public LoginPageViewModel(LoginService Service, IEnumerable<LoginShare.LoginData11> Logins, OverlayStyle? Style) : base(Style ?? OverlayStyle.FullSize)
  {
    this.Service = Service;
    this.Logins = new ObservableCollection<LoginShare.LoginData11>(Logins);
  }

  /// <summary>The view hands its browser over; the login service navigates it.</summary>
  public void Attach(BrowserControl Browser)
  {
    this.Browser = Browser;
    Service.Browser = Browser;
  }

  /// <summary>
  /// Signs in: with an access token given (command line /qid:), that token's user is taken if the identity
  /// server still knows it; otherwise the identity server's login runs in the browser.
  /// </summary>
  public async Task<bool> StartLogin(string AccessToken, CancellationToken CancellationToken)
  {
    if(!string.IsNullOrEmpty(AccessToken) && await Service.IdClient.GetUserInfoAsync(AccessToken, CancellationToken))
    {
      return true;
    }

    return await Service.IdClient.LoginAsync(false, CancellationToken);
  }

  public void SetFocus()
  {
    _ = Browser?.Focus();
  }
}
