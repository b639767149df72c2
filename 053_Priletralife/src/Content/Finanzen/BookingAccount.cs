using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Raldero.Infrastructure.CustomEventArgs;
using Priletra.life.data.EntityClasses;
using seltania.controlsWPF;
using Priletra.life.data.TypedViewClasses;
using Raldero.Infrastructure.Core;
using Priletra.life.Enumerations;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.UI;

namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// The BookingAccount class
    /// </summary>
    /// <remarks>
    /// Quickly manage your bookingaccounts.
    /// </remarks>
    public class BookingAccount : ViewModelBase
    {
        private Konten _DbAccount;

        protected override bool ChangeTrackingEnabled => false;

        public BookingAccount()
        {
        }
        public BookingAccount(Konten dbAccount)
        {
            _DbAccount = dbAccount;
            this.No = dbAccount.Konto;
            // The individual label is shown only when flagged. Otherwise the standard purpose text
            // is shown.
            this.Name = dbAccount.IndividuelleBeschriftung ? dbAccount.Beschriftung : dbAccount.Kontenzweck;
            // Constructing an account queries its balance. This throws if the number is not in the
            // current year's finance account list.
            UpdateBalance();
        }

        /// <summary>
        /// Gets or sets the Name of this account.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the No of this account. i.e. 1820
        /// </summary>
        public int No { get; set; }

        public BalanceType Balance
        {
            get
            {
                return GetValue<BalanceType>();
            }
            set
            {
                SetValue(value);
            }
        }

        public void UpdateBalance()
        {
            Balance = BookingManager.GetInstance().GetBalance(this.No);
        }
    }
}
