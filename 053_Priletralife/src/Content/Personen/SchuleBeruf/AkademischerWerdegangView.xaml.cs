/*
 * Code-behind that loads the XAML and sets a new AkademischerWerdegangViewModel as the view's data
 * context.
 */
using Priletra.life.Content.Personen.SchuleBeruf;
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    public partial class AkademischerWerdegangView
    {
        public AkademischerWerdegangView() 
        {
            this.InitializeComponent();

            base.DataContext = new AkademischerWerdegangViewModel();

        }
    }
}
