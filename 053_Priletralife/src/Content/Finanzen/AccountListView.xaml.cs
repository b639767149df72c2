/*
 * Code-behind for a user control that only loads its XAML layout in the constructor and adds no
 * behavior of its own.
 */
using Raldero.Components.GridControl;
using System.Windows.Controls;


namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// Interaction logic for AccountListView.xaml
    /// </summary>
    public partial class AccountListView : UserControl
    {
        #region Constructor
        public AccountListView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
