/*
 * Stateless view model with only an empty constructor and no data.
 */
using DevExpress.Mvvm;

namespace Raldero.connect.QlIdClient.Desktop.ViewModels
{
    public class LoginDialogViewModel : ViewModelBase
    {
        public LoginDialogViewModel()
        {

        }

    }
}
