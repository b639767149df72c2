/*
 * Wraps one holiday entity for display and editing, counting only region links whose
 * TechDaten.Geloescht is false. UpdateBundesländer must be called to rebuild the region checklist,
 * and it reads the selected country from Parent, so Parent has to be set first.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    /// <exclude />
    public class FeiertagViewModel : ViewModelBase
    {
	    private readonly ObservableCollection<FeiertagBundeslandViewModel> _Bundesländer = new ObservableCollection<FeiertagBundeslandViewModel>();
	    private Feiertage _DbEntry;
	    private FeiertagePageViewModel _Parent;

        /// <exclude />
        public Feiertage DbEntry
        {
            get { return this._DbEntry; }
            set 
            {
                // The dependent properties are computed on each read, so replacing the entity also
                // raises notifications for them.
                this._DbEntry = value; 
                this.Changed("DbEntry");
                this.Changed("IstEinheitlicherFeiertag");
                this.Changed("TagVisibility");
                this.Changed("BundesländerString");
            }
        }

        /// <exclude />
        public Visibility TagVisibility
        {
            // Visible only for an entry whose ID is 0; a null entry hides it too.
            get { return this._DbEntry == null || this._DbEntry.ID != 0 ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <exclude />
        public void UpdateBundesländer()
        {
			// Cleared first, so a null entity or a null link list leaves an empty checklist.
			this._Bundesländer.Clear();
			if (this._DbEntry != null && this._DbEntry.Bundesländer != null)
			{
				// Adds one row per region of the selected country, sorted by name. A row is
				// selected and carries remarks when a non-deleted link to that region exists.
				// SingleOrDefault throws if two such links name the same region.
				foreach (var VerfügbaresBundesland in Priletra.life.Enumerations.Listings.Bundesländer.Where(x => x.LandID == this.Parent.SelectedLandID.Value)
                         .OrderBy(x => x.Name).ToList()) 
				{
					var FeiertagsBundesland = this._DbEntry.Bundesländer
						.Where(y => !y.TechDaten.Geloescht && y.BundeslandID == VerfügbaresBundesland.ID).SingleOrDefault();

					this._Bundesländer.Add(new FeiertagBundeslandViewModel 
					{
						Bemerkungen = FeiertagsBundesland == null ? null : FeiertagsBundesland.Bemerkungen,
						Bezeichnung = VerfügbaresBundesland.Name, 
						ID = VerfügbaresBundesland.ID, 
						DbEntry = FeiertagsBundesland, 
						IsSelected = FeiertagsBundesland != null
					});
				}
			}
        }

        /// <exclude />
        public FeiertagePageViewModel Parent
        {
            get { return this._Parent; }
            set
            {
                this._Parent = value;
                this.Changed("Parent");
            }
        }

        /// <exclude />
        public bool IstEinheitlicherFeiertag
        {
            get
            {
            	// True when no non-deleted link exists, including an empty list.
            	return !this._DbEntry.Bundesländer.Any(x => !x.TechDaten.Geloescht);
            }
        }

        /// <exclude />
        public string BundesländerString
        {
            // Joins the Schlüssel of each linked region, so links to BW and BY give "BW, BY".
            // Single throws if a link's BundeslandID is missing from the listing.
            get { return string.Join(", ", this._DbEntry.Bundesländer.Where(x => !x.TechDaten.Geloescht).Select(x => Priletra.life.Enumerations.Listings.Bundesländer.Single(b => b.ID == x.BundeslandID).Schlüssel)); }
        }

        /// <exclude />
        public ObservableCollection<FeiertagBundeslandViewModel> Bundesländer
        {
            get { return _Bundesländer; }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
