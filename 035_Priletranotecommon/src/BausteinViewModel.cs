/*
 * Groups the Abschnitt view models of one Baustein and totals their times, computing the sums
 * fresh on every read. Changes inside Abschnitte are not announced here;
 * BausteineViewModel.Refresh raises them for each Baustein.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using System.Windows;

namespace Priletra.note.common
{
    public class BausteinViewModel : Raldero.Components.UI.ViewModelBase
    {
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        public string Caption
        {
            // Adds the Reihenfolge as a prefix only when it is above zero: 3 and "X" give "3. X",
            // while 0 gives the name alone.
            get
            {return BausteinTn == null ? null : BausteinTn.Reihenfolge>0? BausteinTn.Reihenfolge.ToString() + ". " + BausteinTn.Bezeichnung : BausteinTn.Bezeichnung; }
        }

        private BausteineTn _BausteinTn;
        public BausteineTn BausteinTn
        {
            get
            {
                return _BausteinTn;
            }

            set
            {
                _BausteinTn = value;
                Changed("BausteinTn");
                Changed("Caption");
            }
        }

        public ObservableCollection<AbschnittViewModel> Abschnitte { get; set; } = new ObservableCollection<AbschnittViewModel>();

        public double ZeitSoll
        {
            get
            {
                // Abschnitte without a planned time are skipped rather than counted as zero.
                return Abschnitte.Where(x=>x.ZeitSoll.HasValue).Sum(x => x.ZeitSoll.Value);
            }
        }

        public double ZeitIst
        {
            get
            {
                return Abschnitte.Sum(x => x.ZeitIst);
            }
        }

        private LehrpläneZeitraumEinheit _ZeitEinheit = LehrpläneZeitraumEinheit.Unterrichtsstunden;
        /// <summary>
        /// Stored and announced only; this class does not pass it on to its Abschnitte.
        /// </summary>
        public LehrpläneZeitraumEinheit ZeitEinheit
        {
            get
            {
                return _ZeitEinheit;
            }

            set
            {
                _ZeitEinheit = value;
                Changed("ZeitEinheit");
            }
        }

        /// <summary>
        /// Returns null when the planned sum is zero, and otherwise the fraction rounded to three
        /// decimals, for example 45 / 60 = 0.75.
        /// </summary>
        public double? ZeitProzent
        {
            get
            {
                if (ZeitSoll == 0) return null;

                return Math.Round(ZeitIst / ZeitSoll, 3);
            }
        }
    }
}
