/*
 * Wraps a Teams database entity for data binding. Bezeichnung, FarbeVordergrund and
 * FarbeHintergrund read through to the entity, returning null when it is missing, and write
 * straight into it, raising Changed for that property name. Assigning DbEntry, which the
 * constructor also does, swaps the entity and calls Refresh. Mitglieder holds the member view
 * models, and MitgliederCount reads its count on each access.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Teams
{
    public class TeamEntryViewModel : ViewModelBase
    {
        public ObservableCollection<TeamMitgliedViewModel> Mitglieder { get; set; } = new ObservableCollection<TeamMitgliedViewModel>();
        public IEnumerable<TeamMitgliedViewModel> SelectedItems { get; set; } = new ObservableCollection<TeamMitgliedViewModel>();

        private Priletra.life.data.EntityClasses.Teams _DbEntry;

        protected override bool ChangeTrackingEnabled => false;

        public TeamEntryViewModel(Priletra.life.data.EntityClasses.Teams Team)
        {
            DbEntry = Team;
        }
        public Priletra.life.data.EntityClasses.Teams DbEntry
        {
            get { return _DbEntry; }
            set { _DbEntry = value; Refresh(); }
        }
        public string Bezeichnung
        {
            get => DbEntry?.Bezeichnung;
            set
            {
                // The setter has no null check, so a write requires a non-null DbEntry, while the
                // getter above tolerates null.
                DbEntry.Bezeichnung = value;
                Changed(nameof(Bezeichnung));
            }
        }
        public string FarbeVordergrund
        {
            get => DbEntry?.FarbeVordergrund;
            set
            {
                DbEntry.FarbeVordergrund = value;
                Changed(nameof(FarbeVordergrund));
            }
        }
        public string FarbeHintergrund
        {
            get => DbEntry?.FarbeHintergrund;
            set
            {
                DbEntry.FarbeHintergrund = value;
                Changed(nameof(FarbeHintergrund));
            }
        }

        public int MitgliederCount => this.Mitglieder.Count;
        public TechDatenType TechDaten => DbEntry?.TechDaten;
    }
}
