/*
 * Holds one weekday's list of working-time slots under a parent working-time entry, with commands
 * that add and remove slots. Removing a slot flags its database record as deleted and records who
 * deleted it and when.
 */
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public class ArbeitszeitWochenTagViewModel : ViewModelBase
    {
        internal WochentagEnum Tag;
        public ArbeitszeitenEntryViewModel Parent { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<ArbeitszeitTagViewModel> Zeiten { get; set; } = new System.Collections.ObjectModel.ObservableCollection<ArbeitszeitTagViewModel>();

        public ArbeitszeitWochenTagViewModel(ArbeitszeitenEntryViewModel Parent, WochentagEnum Tag)
        {
            // New slots carry the weekday as its integer value. The command is enabled only while
            // the parent is not a regular working time or the day has no slot yet, so a regular
            // schedule keeps at most one slot per day.
            AddCommand = new RelayCommand(parameter => Zeiten.Add(new ArbeitszeitTagViewModel(this, new Priletra.life.data.EntityClasses.ArbeitszeitenTage() { Wochentag = (int)Tag }, true, false)), parameter => !Parent.IstRegelmäßigeArbeitszeit || !Zeiten.Any());
            // Acts only on the last slot. Its TechDaten are flagged deleted with the current time
            // and user acronym before it leaves Zeiten.
            DelCommand = new RelayCommand(parameter => { var g = Zeiten.Last().DbEntry.TechDaten; g.GeloeschtDatum = DateTime.Now; g.GeloeschtUser = MainModule.ActUser.Acronym; g.Geloescht = true; Zeiten.Remove(Zeiten.Last()); }, parameter => Zeiten.Count > 0);
            this.Parent = Parent; this.Tag = Tag;
        }
        public string TagDisplay { get { return Tag.ToString(); } }

        public RelayCommand AddCommand { get; set; }

        public RelayCommand DelCommand { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
