/*
 * Holds one group record as plain get/set properties: its own ID, the ID and label of its parent
 * group, a list of sub-IDs, a long and a short label and a kind string, with the base view model's
 * change tracking switched off.
 */
using System.Collections.Generic;

namespace Priletra.life
{
    public class BerufskundlicheGruppeViewModel: Raldero.Components.UI.ViewModelBase
    {
        public int ID
        {
            get;
            set;
        }

        public int Obergruppe_ID
        {
            get;
            set;
        }
        
        public List<int> SubIDs
        {
            get;
            set;
        }
        
        public string Bezeichnung
        {
            get;
            set;
        }

        public string Kurzbezeichnung
        {
            get;
            set;
        }
               
        public string ObergruppeBez
        {
            get;
            set;
        }

        public string Art
        {
            get;
            set;
        }

        /// <summary>
        /// Overridden to false, so this view model opts out of whatever change tracking the base
        /// class offers.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}
