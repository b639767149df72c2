/*
 * Describes one row of a participant statistic. Its participants are the entries of
 * BasicData.Gesamt that BaseTnCountFilter accepts for this ID, and its counts and percentages are
 * taken against the totals of BasicData. BasicData and BaseTnCountFilter must both be set before
 * any count is read, because Tn calls them without a check. OpenReferenceCommand opens the person
 * held in SelectedPerson.
 */
using Raldero.Types;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components;
using Raldero.Components.UI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Priletra.life.Options;
using Priletra.life.Infrastructure;
using Priletra.life.Navigation;
using System.Collections;
using Priletra.life.Logistic;
using Priletra.life.Reporting.Vorgaben;
using Raldero.Components.Editors;
using DevExpress.XtraScheduler;

namespace Priletra.life
{
    public class StatisticDataObject
    {
        private StatistikResultViewModel _SelectedPerson;
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public int Anzahl { get => this.Tn?.Count() ?? 0; }
        /// <summary>
        /// Entries with Status 2 are the ones counted here and then subtracted in
        /// AnzahlOhneAbgebrochen.
        /// </summary>
        public int AnzahlAbgebrochen { get => this.Tn?.Where(x => x.Status == 2).Count() ?? 0; }
        public int AnzahlOhneAbgebrochen { get => this.Anzahl - this.AnzahlAbgebrochen; }

        public int GesamtAnzahlOhneAbgebrochen { get => this.GesamtAnzahl - this.BasicData.AbgebrochenAnzahl; }
        public int GesamtAnzahl { get => this.BasicData.GesamtAnzahl; }

        public Func<StatistikResultViewModel, int, bool> BaseTnCountFilter;

        /// <summary>
        /// Example: Anzahl 5 of GesamtAnzahl 20 gives 25; with GesamtAnzahl 0 the result is 100 if
        /// Anzahl is above 0, else 0.
        /// </summary>
        public double P1 => this.GesamtAnzahl == 0 ? this.Anzahl == 0 ? 0 : 100 : (double)this.Anzahl / this.GesamtAnzahl * 100;

        public double P2 => this.GesamtAnzahlOhneAbgebrochen == 0 ? this.AnzahlOhneAbgebrochen == 0 ? 0 : 100 : (double)this.AnzahlOhneAbgebrochen / this.GesamtAnzahlOhneAbgebrochen * 100;

        /// <summary>
        /// Evaluated on every read, so each count property runs the filter over Gesamt again.
        /// </summary>
        public IEnumerable<StatistikResultViewModel> Tn => this.BasicData.Gesamt.Where(x => BaseTnCountFilter(x, ID)).ToArray();

        public StatisticTnStatusSummaryViewModel BasicData;

        public BeendigungsgrundDisplayViewModel Beendigungsgrund { get; set; }

        public VerbleibsgrundDisplayViewModel Verbleibsgrund { get; set; }

        public StatistikResultViewModel SelectedPerson { get => _SelectedPerson; set => _SelectedPerson = value; }

        public Raldero.Components.Commands.RelayCommand OpenReferenceCommand { get; set; }

        public StatisticDataObject()
        {
            // Enabled only while a person is selected; the command parameter is ignored.
            this.OpenReferenceCommand = new Raldero.Components.Commands.RelayCommand(new Action<object>((object Parameter) => { this.OpenReference(this.SelectedPerson); }), new Func<object, bool>((object Parameter) => { return this.SelectedPerson != null; }));
        }

        private void OpenReference(StatistikResultViewModel Reference)
        {
            NavigationProvider.OpenPerson(Reference.PersonID, Reference.ID);
        }
    }
}
