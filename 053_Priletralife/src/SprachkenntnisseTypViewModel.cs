/*
 * Exposes the German names from the Sprachen listing as strings for binding, with change tracking
 * turned off.
 */
using System.Collections.Generic;
using System.Linq;

using System.Collections;
using System.Linq.Expressions;

using Raldero.Components.UI;
using Raldero.Components.Extensions;

namespace Priletra.life
{
    public class SprachkenntnisseTypViewModel : ViewModelBase
    {
        public IEnumerable<string> Sprachen
        {
            get {
                // ToArray builds a new array on every read of the property.
                return Priletra.life.Enumerations.Listings.Sprachen.Select(x => x.NameGerman).ToArray();
            }
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }
}
