/*
 * Page for Feinziele that overrides two hooks of EntryBasePage: one supplies a new
 * FeinzielePageViewModel, the other loads the page's markup.
 */
using Priletra.life.Content.Doku.Feinziele.ViewModels;

namespace Priletra.life.Content.Doku.Feinziele.Views
{
    public partial class FeinzielePage : EntryBasePage
    {
        public FeinzielePage() : base()
        {
        }

        protected override EntryBasePageViewModelBase CreateViewModel()
        {
            return new FeinzielePageViewModel();
        }

        protected override void InitializeComponentAction()
        {
            this.InitializeComponent();
        }
    }
}
