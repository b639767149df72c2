/*
 * Holds the assignment list and selection for ResourcesViewModel, which fills Items itself. The
 * load and save overrides here do nothing and always report success.
 */
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Orga.Ressourcen.ViewModels;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class ResourcesDataViewModel : ListDataItemsViewModel<AssignmentViewModel>
    {
        public override void LoadData(LoadEventMessage data) { }
        public override bool LoadDataRequested(LoadEventMessage data) => true;
        public override bool SaveDataRequested(SaveEventMessage data) => true;
        public override bool SaveData(SaveEventMessage data) => true;
    }
}
