/*
 * Wraps a list of AuftraegeStufen entities as TeamTeachingItemViewModel items and keeps a
 * reference to the owning page view model. Its load and save overrides do no work and report
 * success, so the list's contents are fixed by the constructor alone.
 */
using Raldero.Infrastructure;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.BaseClasses;

namespace Priletra.life.Content.Auftrag.Inge
{
    public class TeamTeachingViewModel : ListDataItemsViewModel<TeamTeachingItemViewModel>
    {
        public TeamTeachingViewModel(List<AuftraegeStufen> auftragStufen, AuftraegeBearbeitenBamfPageViewModel parent)
        {
            Parent = parent;

            // One item view model is created per stage, in list order; the stages are copied into
            // a new collection here, so stages added to the source list afterwards do not appear.
            Items = new ObservableCollection<TeamTeachingItemViewModel>(auftragStufen.Select(x => new TeamTeachingItemViewModel(x)));
        }

        /// <summary>
        /// Stored through the base class's property store; this class never reads it itself.
        /// </summary>
        public AuftraegeBearbeitenBamfPageViewModel Parent { get => GetValue<AuftraegeBearbeitenBamfPageViewModel>(); set => SetValue<AuftraegeBearbeitenBamfPageViewModel>(value); }


        /// <summary>
        /// Nothing to load, since the items were already built from the constructor argument.
        /// </summary>
        public override void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        { }
        public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data) => true;

        public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data) => true;

        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data) => true;
    }
}
