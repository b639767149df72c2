/*
 * A bindable view model that holds the filter settings for a list of cases: filter mode, user,
 * category, reference-number label and search number. Changing the mode, the user or the category
 * raises both a property-change notification and the DataChanged event, so listeners can react to
 * a new filter. The label and the search number only notify bindings. The category choices are
 * rebuilt on every read from a leading all-cases entry followed by the cached category listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class VorgängeFilterType : ViewModelBase
    {
        public delegate void DataChangedEventHandler();

        public event DataChangedEventHandler DataChanged;


        private VorgängeFilterModes _FilterMode = VorgängeFilterModes.User;
        public VorgängeFilterModes FilterMode
        {
            get
            {
                return _FilterMode;
            }
            set
            {
                _FilterMode = value;
                this.Changed("FilterMode");

                // Raised after the property notification, and only when there is at least one
                // subscriber.
                if (this.DataChanged != null)
                    this.DataChanged();
            }
        }
    
        /// <summary>
        /// Defaults to the current user's ID, read once when the instance is created.
        /// </summary>
        private int _UserID = MainModule.ActUser.UserId;
        public int UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                this._UserID = value;
                this.Changed("UserID");

                if (this.DataChanged != null)
                    this.DataChanged();
            }
        }

        public RefNrArten CurrentRefNrArt = RefNrArten.Customer;
        private String _RefNrArtLabel = "Kunden-Nr.";

        private Vorgangsfilter _SelectedKategorie = null;

        /// <summary>
        /// When nothing has been chosen yet, the getter stores and returns the first choice. That
        /// is always the all-cases entry, since Kategorien is never empty.
        /// </summary>
        public Vorgangsfilter SelectedKategorie
        {
            get
            {
                if (_SelectedKategorie == null && Kategorien.Count > 0)
                    _SelectedKategorie = Kategorien.First();

                return _SelectedKategorie;
            }
            set
            {
                _SelectedKategorie = value;
                this.Changed("SelectedKategorie");

                if (this.DataChanged != null)
                    this.DataChanged();
            }
        }

        /// <summary>
        /// A new list and a new leading entry are built on every read, so two reads never return
        /// the same list or the same all-cases instance.
        /// </summary>
        public List<Vorgangsfilter> Kategorien
        {
            get
            {
                List<Vorgangsfilter> VF = new List<Vorgangsfilter>();
                VF.Add(new Vorgangsfilter()
                {
                    Bezeichnung = "Alle Vorgänge",
                    Schriftfarbe = "#FFFFFFFF",
                    Farbe = "#FF000000",
                    IstStandard = false,
                });
                VF.AddRange(Listings.VorgängeKategorien);
                return VF;
            }
        }

        public String RefNrArtLabel
        {
            get
            {
                return this._RefNrArtLabel;
            }
            set
            {
                this._RefNrArtLabel = value;
                this.Changed("RefNrArtLabel");
            }
        }

        public System.Collections.Generic.IDictionary<String, Object> FilterModeValues
        {
            // Built from the VorgängeFilterModes enum by EnumFunctions on every read.
            get { return EnumFunctions.GetDict(typeof(VorgängeFilterModes)); }
        }

        String _SearchNo;

        public String SearchNo
        {
            get
            {
                return _SearchNo;
            }
            set
            {
                _SearchNo = value;
                // Unlike the mode, user and category setters, this one does not raise DataChanged.
                Changed("SearchNo");
            }
        }

        protected override Boolean ChangeTrackingEnabled { get { return false; } }
      
    }
}
