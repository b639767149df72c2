/*
 * Holds a list of related AuftragFormularEntryViewModel entries and the current selection. The
 * constructor preselects the first entry, and an empty list leaves the selection null. Change
 * tracking is disabled.
 */
namespace Priletra.life.Formulare
{
    using Raldero.Components.UI;

    public class SelectDocumentViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public SelectDocumentViewModel(List<AuftragFormularEntryViewModel> RelatedDocuments)
        {
            this.RelatedDocuments = RelatedDocuments;
            this.SelectedItem = this.RelatedDocuments.FirstOrDefault();
        }

        public List<AuftragFormularEntryViewModel> RelatedDocuments { get => GetValue<List<AuftragFormularEntryViewModel>>(); set => SetValue(value); }

        public AuftragFormularEntryViewModel SelectedItem { get => GetValue<AuftragFormularEntryViewModel>(); set => SetValue(value); }
    }
}
