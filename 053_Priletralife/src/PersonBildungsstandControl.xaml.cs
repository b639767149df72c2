/*
 * A WPF user control that only loads its XAML, and a view model without change tracking that
 * offers the German names of the known languages.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    /// <summary>
    ///     Interaction logic for PersonBildungsstandControl.xaml
    /// </summary>
    public partial class PersonBildungsstandControl : UserControl
    {
        public PersonBildungsstandControl()
        {
            InitializeComponent();
        }
    }

    public class TeilnehmerBildungsstandTypBigViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public System.Collections.Generic.IEnumerable<string> Sprachen
        {
            get
            {
                // Builds a new array on each read, in the order of the languages listing.
                return Enumerations.Listings.Sprachen.Select(x => x.NameGerman).ToArray();
            }
        }
    }
}
