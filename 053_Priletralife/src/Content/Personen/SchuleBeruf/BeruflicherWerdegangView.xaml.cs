/*
 * Loads the XAML first and then sets a new BeruflicherWerdegangViewModel as the view's data
 * context.
 */
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
using Priletra.life.Content.Personen.SchuleBeruf.Models;


namespace Priletra.life.Content.Personen.SchuleBeruf
{
    public partial class BeruflicherWerdegangView
    {
        public BeruflicherWerdegangView()
        {
            this.InitializeComponent();

            base.DataContext = new BeruflicherWerdegangViewModel();

        }
    }
}
