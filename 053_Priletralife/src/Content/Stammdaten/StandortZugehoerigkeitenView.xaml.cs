/*
 * Code-behind that creates its StandortZugehoerigkeitenViewModel and sets it as DataContext before
 * InitializeComponent. It exposes the view model through the ViewModel property, which only this
 * class can replace.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Stammdaten
{
    /// <summary>
    /// Interaktionslogik für StandortZugehoerigkeitenView.xaml
    /// </summary>
    public partial class StandortZugehoerigkeitenView : UserControl
    {
        public StandortZugehoerigkeitenViewModel ViewModel { get; private set; }
        public StandortZugehoerigkeitenView()
        {
            ViewModel = new StandortZugehoerigkeitenViewModel();
            this.DataContext = ViewModel;
            InitializeComponent();
        }
    }
}
