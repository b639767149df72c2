/*
 * Holds the bindable state of a page that lists membership entries (BestandserhebungViewModel)
 * next to a filter list, plus a small member row model. The owning page registers itself through
 * SetParentPage, and most setters then call back into it. Switching either list to visible
 * refreshes the page at once with Force true. Changes to UseGroups or Stichtag go through
 * LoadDelay, whose callback is RefreshData. SetParentPage must therefore run before any of those
 * setters fire. MitgliedDosbModel is a plain notifying record of name, birth date, ids and gender.
 */
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using Raldero.Components;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;
using Raldero.Components.Threading;

namespace Priletra.life {

    public class DosbPageViewModel: ViewModelBase{
        /// <summary>
        /// Created in the constructor because the readonly field needs the instance method
        /// RefreshData as its callback, which a field initializer cannot reference.
        /// </summary>
        public DosbPageViewModel()
        {
            LoadDelay = new(ProcessExecutionMode.Parallel, RefreshData, 2000, int.MaxValue);
        }
        /// <summary>
        /// Set by SetParentPage; the visibility setters and RefreshData dereference it without a
        /// null check.
        /// </summary>
        private BasePage _ParentPage;

        public void SetParentPage(BasePage Page)
        {
            _ParentPage=Page;
        }


        private ObservableCollection<BestandserhebungViewModel> _Mitgliedschaften= [];
        public ObservableCollection<BestandserhebungViewModel> Mitgliedschaften
        {
            get
            {
                return _Mitgliedschaften;
            }
            set
            {
                _Mitgliedschaften = value;
                Changed("Mitgliedschaften");
            }
        }

        private BestandserhebungViewModel _SelectedEntry;
        public BestandserhebungViewModel SelectedEntry
        {
            get
            {
                return _SelectedEntry;
            }
            set
            {
                _SelectedEntry = value;
                Changed("SelectedEntry");
            }
        }
        private ObservableCollection<string> _Beitragsmerkmale= [];
        public ObservableCollection<string> Beitragsmerkmale 
        { 
            get
            {
                return _Beitragsmerkmale;
            }
            set
            {
                _Beitragsmerkmale = value;
                Changed("Beitragsmerkmale");
            }
        }

        private Visibility _FilterlisteVisibility = Visibility.Collapsed;
        public Visibility FilterlisteVisibility
        {
            get
            {
                return _FilterlisteVisibility;
            }
            set
            {
                // Only a real change acts. Becoming Visible collapses the member list through its
                // backing field, which bypasses that list's setter and its refresh. Both
                // notifications are raised so bindings on either list re-read. Becoming Collapsed
                // leaves the other list as it was, so both can end up hidden.
                if(value!=_FilterlisteVisibility)
                {
                    _FilterlisteVisibility=value;
                    if(value==Visibility.Visible)
                    {
                        _BestandslisteVisibility=Visibility.Collapsed;
                    }
                    Changed("FilterlisteVisibility");
                    Changed("BestandslisteVisibility");
                    // The refresh runs immediately with Force true, not through LoadDelay, once
                    // per actual change.
                    _ParentPage.RefreshData(null, true);
                }
            }
        }

        /// <summary>
        /// Starts at the enum default Visible while the filter list starts Collapsed, so the member
        /// list shows first.
        /// </summary>
        private Visibility _BestandslisteVisibility;
        public Visibility BestandslisteVisibility
        {
            get
            {
                return _BestandslisteVisibility;
            }
            set
            {
                // Mirror of FilterlisteVisibility: a change to Visible collapses the filter list
                // through its field, then the page is refreshed once with Force true.
                if(value!=_BestandslisteVisibility)
                {
                    _BestandslisteVisibility=value;
                    Changed("BestandslisteVisibility");
                    Changed("FilterlisteVisibility");
                    if(value==Visibility.Visible)
                    {
                        _FilterlisteVisibility=Visibility.Collapsed;
                    }
                    _ParentPage.RefreshData(null, true);
                }
            }
        }

        private bool _UseGroups = true;
        public bool UseGroups
        {
            get
            {
                return _UseGroups;
            }
            set
            {
                // Every assignment, even of the current value, notifies and starts LoadDelay with
                // true, which its callback RefreshData forwards to the page as Force.
                _UseGroups = value;
                Changed("UseGroups");
                LoadDelay.StartWith(true);
            }
        }

        private readonly DelayedProcess<bool> LoadDelay;
        /// <summary>
        /// Callback of LoadDelay; passes Force to the page with a null argument, as the visibility
        /// setters do.
        /// </summary>
        private void RefreshData(bool Force)
        {
            _ParentPage.RefreshData(null, Force);
        }

        private IEnumerable<RechnungenZahlungsbedingungen> _Zahlungsbedingungen;
        private DateTime _Stichtag = DateTime.Now;
        public DateTime Stichtag
        {
            get
            {
                return _Stichtag;
            }
            set
            {
                _Stichtag = value;
                Changed("Stichtag");
                // Assigning default (DateTime.MinValue) still stores and notifies but schedules no
                // reload; any other value, even an unchanged one, starts LoadDelay.
                if(value!=default)
                    
                {
                    LoadDelay.StartWith(true);
                }
            }
        }
       

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        [Obsolete("Nicht mehr verwenden!")]
        public override void Refresh()
        {
            foreach (var Mitgliedschaft in Mitgliedschaften)
            {
                Mitgliedschaft.Refresh();
            }
            base.Refresh();
        }

        public IEnumerable<RechnungenZahlungsbedingungen> Zahlungsbedingungen
        {
            get
            {
                return _Zahlungsbedingungen;
            }
            set
            {
                _Zahlungsbedingungen = value;
                Changed("Zahlungsbedingungen");
            }
        }
        private bool _AllowMultiSelection = true;
        public bool AllowMultiSelection
        {
            get
            {
                return _AllowMultiSelection;
            }
            set
            {
                // Also raises SelectionMode, so bindings on that name re-read when this flag
                // flips.
                _AllowMultiSelection = value;
                Changed("AllowMultiSelection");
                Changed("SelectionMode");
            }
        }

        /// <summary>
        /// These auto-properties raise no change notification, so later assignments reach bindings
        /// only when they read again.
        /// </summary>
        public string LsbVereinsnummer { get; set; }
        public string Sportart { get; set; }       
        public string Fachverband { get; set; }
        public bool NotUseGroupsAllowed { get; set; }
    }

    /// <summary>
    /// Notifying row model: each property setter raises its own name, while IstAktiv is an
    /// auto-property without notification.
    /// </summary>
    public class MitgliedDosbModel : ViewModelBase
    {
        private string _Name;
        private DateTime? _Geburtsdatum;
        private int _ID;
        private int _PersonID;
    
        private Geschlecht? _Geschlecht;

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                Changed("Name");
            }
        }
        public DateTime? Geburtsdatum
        {
            get
            {
                return _Geburtsdatum;
            }
            set
            {
                _Geburtsdatum = value;
                Changed("Geburtsdatum");
            }
        }

     

        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                Changed("ID");
            }
        }

        public int PersonID
        {
            get
            {
                return _PersonID;
            }
            set
            {
                _PersonID = value;
                Changed("PersonID");
            }
        }

        public Geschlecht? Geschlecht
        {
            get
            {
                return _Geschlecht;
            }
            set
            {
                _Geschlecht = value;
                Changed("Geschlecht");
            }
        }

        public bool IstAktiv { get; set; }

        public MitgliedDosbModel()
        {

        }
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
