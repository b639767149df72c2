/*
 * Loads the XAML and gives the view a fresh AllgemeineInfosViewModel as data context.
 */
namespace Priletra.life.Content.Personen.SchuleBeruf
{
    public partial class AllgemeineInfosView
    {
        public AllgemeineInfosView()
        {
            this.InitializeComponent();

            base.DataContext  = new AllgemeineInfosViewModel();
        }
    }
}
