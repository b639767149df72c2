/*
 * Holds one search term in Bezeichnung, which raises a change notification when set; ToString
 * returns the term so lists show it directly, and change tracking is off.
 */
using Priletra.life.data;
using Raldero.Components.UI;
using System;

namespace Priletra.life
{
    public class SuchwortViewModel : ViewModelBase
    {
        #region Members
        private string _Bezeichnung;

        #endregion
        #region C'Tors
        public SuchwortViewModel() : base()
        {
        }

        public SuchwortViewModel(String Suchbegriff) : this()
        {
            // Assigns through the property, so the change notification also fires during
            // construction.
            this.Bezeichnung = Suchbegriff;
        }
        #endregion
        #region Public and extended Properties

        public string Bezeichnung
        {
            get { return _Bezeichnung; }
            set { _Bezeichnung = value; this.Changed("Bezeichnung"); }
        }
        #endregion

        public override string ToString()
        {
            return this.Bezeichnung;
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
