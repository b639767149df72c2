/*
 * View models for the budget planning page. HaushaltsplanungViewModel holds the list of budgets,
 * the selected entry and the fiscal-year choice. HaushaltViewModel wraps one Haushalt entity and
 * derives its totals and mode flags, and HaushaltspositionViewModel wraps one budget line. Setters
 * write straight into the wrapped entities. Picking a fiscal year calls back into the parent page,
 * which must be registered with SetParentPage first. Derived amounts return null as soon as an
 * operand is missing, rather than treating it as zero.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Raldero.Components;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using System.Windows;
using Raldero.Types.Enums;

namespace Priletra.life {
    public class HaushaltsplanungViewModel: ViewModelBase
    {
        /// <summary>
        /// Set by SetParentPage; SelectedWirtschaftsjahr dereferences it without a null check.
        /// </summary>
        private BasePage _ParentPage;
        private ObservableCollection<HaushaltViewModel>  _Haushaltsplanung=new();
        public void SetParentPage(BasePage Page)
        {
            _ParentPage = Page;
        }
        public ObservableCollection<HaushaltViewModel> Haushaltsplanung
        {
            get
            {
                return _Haushaltsplanung;
            }
            set
            {
                _Haushaltsplanung = value;
                Changed("Haushaltsplanung");
            }
        }

        private HaushaltViewModel _SelectedEntry;
        public HaushaltViewModel SelectedEntry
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

        private List<Wirtschaftsjahre> _Wirtschaftsjahre;
        public List<Wirtschaftsjahre> Wirtschaftsjahre
        {
            get
            {
                return _Wirtschaftsjahre;
            }
            set
            {
                _Wirtschaftsjahre = value;
                Changed("Wirtschaftsjahre");
            }
        }

        private Wirtschaftsjahre _SelectedWirtschaftsjahr;
        public Wirtschaftsjahre SelectedWirtschaftsjahr
        {
            get
            {
                return _SelectedWirtschaftsjahr;
            }
            set
            {
                _SelectedWirtschaftsjahr = value;
                Changed("SelectedWirtschaftsjahr");
                // Every assignment, including null or the same year, triggers a forced page
                // refresh with the year as the argument.
                _ParentPage.RefreshData(value,true);
            }
        }



        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Wraps one Haushalt. The other properties read through DbEntry on each access, so replacing
    /// it changes every derived value, though its setter only raises DbEntry.
    /// </summary>
    public class HaushaltViewModel : ViewModelBase
    {
        private Haushalt _DbEntry;
        private readonly ObservableCollection<HaushaltspositionViewModel> _Positionen = new();

        public HaushaltViewModel(Haushalt DbEntry)
        {
            this.DbEntry = DbEntry;
        }

        public Haushalt DbEntry
        {
            get
            {
                return _DbEntry;
            }
            set
            {
                _DbEntry = value;
                Changed("DbEntry");
            }
        }
        public string Bezeichnung 
        { 
            get
            {
                // Unlike the other getters there is no null check here: DbEntry and its
                // Wirtschaftsjahr must both be set.
                return DbEntry.Wirtschaftsjahr.Bezeichnung;
            }
        }

        /// <summary>
        /// The collection instance never changes; only its items can.
        /// </summary>
        public ObservableCollection<HaushaltspositionViewModel> Positionen
        {
            get
            {
                return _Positionen;
            }
        }

        public Haushaltsmodi Berichtsmodus
        {
            get
            {
                if(DbEntry==null) { return Haushaltsmodi.Kein; }
                // Modus is stored as an int and cast without a range check, so a stored number
                // outside Haushaltsmodi comes back as an unnamed enum value.
                return (Haushaltsmodi)DbEntry.Modus;
            }
            set
            {
                // The setter needs a DbEntry. It raises all five dependent names because the
                // visibilities and flags are computed from Modus.
                DbEntry.Modus=(int)value;
                Changed("Berichtsmodus");
                Changed("BerichtVisibility");
                Changed("VorschlagVisibility");
                Changed("IsVorschlagsmodus");
                Changed("IsBerichtsmodus");
            }
        }

        public bool IsVorschlagsmodus
        {
            get
            {
                return Berichtsmodus==Haushaltsmodi.Vorschlag;
            }
            set
            {
                // The assigned value is ignored, so writing false also selects Vorschlag.
                Berichtsmodus=Haushaltsmodi.Vorschlag;
            }
        }
        
        public bool IsBerichtsmodus
        {
            get
            {
                return Berichtsmodus==Haushaltsmodi.Bericht;
            }
            set
            {
                // As with IsVorschlagsmodus, any write selects Bericht.
                Berichtsmodus=Haushaltsmodi.Bericht;
            }
        }

        public Visibility BerichtVisibility 
        { 
            get
            {
                // Visible only with an entity in Bericht mode. VorschlagVisibility is the
                // Vorschlag counterpart, so at most one of the two is Visible.
                if(DbEntry==null)
                {
                    return Visibility.Collapsed;
                }
                if(Berichtsmodus!=Haushaltsmodi.Bericht) 
                {
                    return  Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }


        public Visibility VorschlagVisibility
        {
            get
            {
                if(DbEntry==null)
                {
                    return Visibility.Collapsed;
                }
                if(Berichtsmodus!=Haushaltsmodi.Vorschlag) 
                {
                    return  Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
   


        /// <summary>
        /// Proposal minus report for income, e.g. Vorschlag 1200 and Bericht 1000 give 200; null if
        /// either is missing. No code in this class raises change notifications for this or the
        /// other sums.
        /// </summary>
        public decimal? EinnahmenDifferenz
        {
            get
            {
                if(DbEntry==null) 
                { return null; }
                if(!DbEntry.EinnahmenVorschlag.HasValue || !DbEntry.EinnahmenBericht.HasValue)  { return null; }
                return  DbEntry.EinnahmenVorschlag- DbEntry.EinnahmenBericht;
            }
        }
        public decimal? AusgabenDifferenz
        {
            get
            {
                if(DbEntry==null) 
                { return null; }
                if(!DbEntry.AusgabenVorschlag.HasValue || !DbEntry.AusgabenBericht.HasValue)  { return null; }
                return  DbEntry.AusgabenVorschlag- DbEntry.AusgabenBericht;
            }
        }

        /// <summary>
        /// Proposed income minus proposed expenses, e.g. 1200 - 900 = 300; BerichtSumme does the
        /// same with the report figures.
        /// </summary>
        public decimal? VorschlagSumme
        {
            get
            {
                if(DbEntry==null) 
                    { return null; }
                if(!DbEntry.EinnahmenVorschlag.HasValue || !DbEntry.AusgabenVorschlag.HasValue) 
                    { return null; }
                return DbEntry.EinnahmenVorschlag.Value-DbEntry.AusgabenVorschlag.Value;
            }
        }
        public decimal? BerichtSumme
        {
            get
            {
                if(DbEntry==null) 
                    { return null; }
                if(!DbEntry.EinnahmenBericht.HasValue || !DbEntry.AusgabenBericht.HasValue) 
                    { return null; }
                return DbEntry.EinnahmenBericht.Value-DbEntry.AusgabenBericht.Value;
            }
        }

        /// <summary>
        /// Income difference minus expense difference, which equals VorschlagSumme minus
        /// BerichtSumme. Income 1200/1000 and expenses 900/850 give 200 - 50 = 150, and likewise
        /// 300 - 150 = 150.
        /// </summary>
        public decimal? DifferenzSumme 
        {
            get
            {
                 if(DbEntry==null)
                    { return null; }
                if(!EinnahmenDifferenz.HasValue || !AusgabenDifferenz.HasValue)
                    { return null; }
                return EinnahmenDifferenz.Value-AusgabenDifferenz.Value;
            }
        
        }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Wraps one HaushaltPositionen; rows flagged IstBeginnGruppierung open a group and show null
    /// for both amounts and the difference.
    /// </summary>
    public class HaushaltspositionViewModel : ViewModelBase
    {
        private HaushaltPositionen _DbEntry;
        public HaushaltspositionViewModel(HaushaltPositionen DbEntry)
        {
            this.DbEntry = DbEntry;        
        }

        public HaushaltPositionen DbEntry
        {
            get
            {
                return _DbEntry;
            }
            set
            {
                _DbEntry = value;
                Changed("DbEntry");
            }
        }

        public decimal? Differenz
        {
            get
            {
                if(DbEntry==null || !DbEntry.BetragBericht.HasValue || !DbEntry.BetragVorschlag.HasValue || DbEntry.IstBeginnGruppierung) { return null; }
                // Proposal minus report, e.g. 500 - 420 = 80; null when either amount is missing.
                return  DbEntry.BetragVorschlag- DbEntry.BetragBericht;
            }
        }

        public decimal? BetragVorschlag
        {
            get
            {
                
                if(DbEntry==null || DbEntry.IstBeginnGruppierung)  { return null; }
                return DbEntry.BetragVorschlag;
            }
            set
            {
                // The setter writes even on a group row, where the getter still shows null. It
                // needs a DbEntry and notifies Differenz because that value derives from both
                // amounts.
                DbEntry.BetragVorschlag=value;
                Changed("BetragVorschlag");
                Changed("Differenz");
            }
        }
        public decimal? BetragBericht
        {
            get
            {
                if(DbEntry==null || DbEntry.IstBeginnGruppierung) { return null;}
                return DbEntry.BetragBericht;
            }
            set
            {
                DbEntry.BetragBericht=value;
                Changed("BetragBericht");
                Changed("Differenz");
            }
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
