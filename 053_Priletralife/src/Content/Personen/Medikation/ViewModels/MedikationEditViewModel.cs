using DevExpress.Mvvm;
using Raldero.Components.UI;
using Priletra.life.Content.Doku;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Personen.Medikation.ViewModels
{
    /// <summary>
    /// Binds the edit view to one medication row. The data is fixed at construction.
    /// </summary>
    public class MedikationEditViewModel : EntryBaseEditViewModel<MedikationViewModel, MedDatMedikation>
    {
        public MedikationEditViewModel(MedikationViewModel data)
        {
            this.Data = data;
        }
    }
}
