/*
 * Chooses which child view model the assignment overview page shows, based on the mode in the
 * parameter, and exposes it for loading. Gesamtdarstellung gets a resource-type view with one
 * state model for each assignment state. Vakanzkalender and Abwesend both get a VacancyViewModel.
 * Nothing is loaded in the constructor; StartLoadData must be called afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Content.Orga.Ressourcen.Models;
using Priletra.life.Content.Ressourcen;
using Raldero.Components.UI;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Orga.Ressourcen.ViewModels.AssignmentOverview;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels
{
    public class AssignmentOverviewPageViewModel : ViewModelBase
    {
        public AssignmentOverviewPageViewModel(AssignmentsViewParameter parameter)
        {
            EvaluateCurrentViewModel(parameter);
        }

        private void EvaluateCurrentViewModel(AssignmentsViewParameter parameter)
        {
            // ToArray runs the iterator once, so the view gets a fixed array of five state models
            // in the order NotSet, Reserved, Booked, Canceled, Ghost.
            var resourceStates = InitializeResourceStates().ToArray();
            // Anwesend and Fehlend set no view model, so CurrentViewModel stays null and
            // StartLoadData loads nothing for these modes.
            switch (parameter.Mode)
            {
                case ResourceAssignmentPageMode.Gesamtdarstellung:
                    CurrentViewModel = new ResourceTypeAssignmentViewModel(resourceStates, parameter);
                    break;
                case ResourceAssignmentPageMode.Vakanzkalender:
                    CurrentViewModel = new VacancyViewModel(parameter);
                    break;
                case ResourceAssignmentPageMode.Anwesend:
                case ResourceAssignmentPageMode.Fehlend:
                    break;
                case ResourceAssignmentPageMode.Abwesend:
                    CurrentViewModel = new VacancyViewModel(parameter);
                    break;
            }
        }

        public ILoadDataAware CurrentViewModel { get; private set; }

        internal void StartLoadData()
        {
            // The null check makes this a no-op for Anwesend and Fehlend, and null is passed as
            // the load argument.
            CurrentViewModel?.LoadData(null);
        }

        /// <summary>
        /// Yields a fresh model for each state, including Ghost, each time it is enumerated.
        /// </summary>
        private IEnumerable<ResourceStateModel> InitializeResourceStates()
        {
            yield return new ResourceStateModel(ResourceAssignmentState.NotSet);
            yield return new ResourceStateModel(ResourceAssignmentState.Reserved);
            yield return new ResourceStateModel(ResourceAssignmentState.Booked);
            yield return new ResourceStateModel(ResourceAssignmentState.Canceled);
            yield return new ResourceStateModel(ResourceAssignmentState.Ghost);
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
