/*
 * Holds the Baustein view models, the selected Baustein, the active report book, and the category
 * names gathered from all Abschnitte. Totals are summed from the per-Baustein totals on each read.
 * Setting AktuellerBaustein or AktivesBerichtsheft calls Refresh, which raises change notices for
 * the totals here and in every Baustein so bound views read them again. Reset clears the list
 * first and then both selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using System.Windows;

namespace Priletra.note.common
{
    public class BausteineViewModel : Raldero.Components.UI.ViewModelBase
    {
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        public ObservableCollection<BausteinViewModel> Bausteine { get; set; } = new ObservableCollection<BausteinViewModel>();
        public ObservableCollection<string> Kategorien { get; set; } = new ObservableCollection<string>();
        
        /// <summary>
        /// Collects Kategorie from every Abschnitt of every Baustein's entity, removes duplicates
        /// across all Bausteine, and adds the names in sorted order, replacing the earlier
        /// contents. Each Baustein must have BausteinTn set.
        /// </summary>
        public void RenewKategorien()
        {
            Kategorien.Clear();
            var lKats= new List<string>();
            foreach (var aktBaustein in Bausteine)
            {
                lKats.AddRange(aktBaustein.BausteinTn.Abschnitte.Select(x => x.Kategorie).Distinct().ToList());
            }
            foreach (var aktKat in lKats.Distinct().OrderBy(x=>x))
            {
                Kategorien.Add(aktKat);
            }
        }
        /// <summary>
        /// Appends at the end without sorting again and ignores a name that is already present. A
        /// later RenewKategorien drops names that no Abschnitt uses.
        /// </summary>
        public void AddKategorie(string NewKategorie)
        {
            if(!Kategorien.Contains(NewKategorie)) Kategorien.Add(NewKategorie); 
        }

        public event AktuellerBausteinChangedEventHandler AktuellerBausteinChanged;
        public delegate void AktuellerBausteinChangedEventHandler(object sender, EventArgs e);


        private BausteinViewModel _AktuellerBaustein;
        public BausteinViewModel AktuellerBaustein
        {
            get
            {
                return _AktuellerBaustein;
            }

            // The order is: property change, then the AktuellerBausteinChanged event, then
            // Refresh. Event handlers therefore run before the totals are announced again.
            set
            {
                _AktuellerBaustein = value;
                Changed("AktuellerBaustein");
                AktuellerBausteinChanged?.Invoke(this, EventArgs.Empty);

                Refresh();
            }
        }

        private Berichtshefte _AktivesBerichtsheft;
        public Berichtshefte AktivesBerichtsheft
        {
            get
            {
                return _AktivesBerichtsheft;
            }

            // HasNoteIntegration and NoteIntegrationVisibility are derived from this value, so
            // their changes are raised before the property's own change.
            set
            {
                _AktivesBerichtsheft = value;
                Changed("HasNoteIntegration");
                Changed("NoteIntegrationVisibility");
                Changed("AktivesBerichtsheft");
                Refresh();
            }
        }

        public bool HasNoteIntegration { get { return AktivesBerichtsheft != null; } }
        /// <summary>
        /// Plain auto-property: it is not kept in step with AktivesBerichtsheft and raises no
        /// change notice.
        /// </summary>
        public bool HasAktivesBerichtsheft { get; set; }

        public Visibility NoteIntegrationVisibility
        {
            get
            {
                return HasNoteIntegration ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Computed from the Bausteine on each read; Refresh announces it.
        /// </summary>
        public double ZeitSoll
        {
            get
            {
                return Bausteine.Sum(x => x.ZeitSoll);
            }
        }

                public double ZeitIst
        {
            get
            {
                return Bausteine.Sum(x => x.ZeitIst);
            }
        }

        /// <summary>
        /// Returns null when the total planned time is zero, and otherwise the rounded fraction,
        /// for example 30 / 40 = 0.75.
        /// </summary>
        public double? ZeitProzent
        {
            get
            {
                if (ZeitSoll == 0) return null;

                return Math.Round(ZeitIst / ZeitSoll, 3);
            }
        }

        private LehrpläneZeitraumEinheit _ZeitEinheit=LehrpläneZeitraumEinheit.Unterrichtsstunden;
        /// <summary>
        /// Stored and announced only; it is not passed on to the Bausteine.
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
        /// Both property setters call Refresh, so a reset raises the total notices twice on the now
        /// empty list. AktuellerBausteinChanged fires with a null selection.
        /// </summary>
        public void Reset()
        {
            Bausteine.Clear();
            AktuellerBaustein = null;
            AktivesBerichtsheft = null;
        }

        /// <summary>
        /// Also calls Changed on each Baustein, because a Baustein's totals are not announced on
        /// their own when Abschnitt times change.
        /// </summary>
        public void Refresh()
        {
            Changed("ZeitIst");
            Changed("ZeitSoll");
            Changed("ZeitProzent");

            foreach (var lbaust in Bausteine)
            {
                lbaust.Changed("ZeitSoll");
                lbaust.Changed("ZeitIst");
                lbaust.Changed("ZeitProzent");
            }
        }
    }
}
