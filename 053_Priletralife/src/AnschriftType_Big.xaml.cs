/*
 * Fills in the place name and the state and country IDs of an address from its postal code when
 * the postal-code editor loses focus, but only if automatic postal-code lookup is enabled in the
 * settings. The DataContext may be a sequence of person or company addresses, in which case only
 * the first item is used, or a single address. Any other DataContext leaves the handler without
 * changes. Both lookups use the static postal-code and state listings.
 */
using Priletra.life.data.EntityClasses;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für EmawAnschriftTypBig.xaml
    /// </summary>
    public partial class EmawAnschriftTypBig : UserControl
    {
        public EmawAnschriftTypBig() => InitializeComponent();

        /// <summary>
        /// Ermittlung von Bundesland und Ort anhand der PLZ
        /// </summary>
        private void PlzXamTextEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (App.Settings.AutoDeterminatePostalCodes)
            {
                AdressenBase Entry;
                // An empty sequence gives a null entry, so nothing is written.
                if (this.DataContext is System.Collections.Generic.IEnumerable<PersonenAdressen>)
                    Entry = ((System.Collections.Generic.IEnumerable<PersonenAdressen>)this.DataContext).FirstOrDefault();
                else if (this.DataContext is System.Collections.Generic.IEnumerable<FirmenAdressen>)
                    Entry = ((System.Collections.Generic.IEnumerable<FirmenAdressen>)this.DataContext).FirstOrDefault();
                else if (this.DataContext is AdressenBase)
                    Entry = (AdressenBase)DataContext;
                else
                    return;

                if (Entry != null)
                {
                    if (Entry.Anschrift != null)
                        if (!string.IsNullOrEmpty(Entry.Anschrift.Plz))
                        {
                            // The first postal-code row with an exactly equal code supplies the
                            // state name. If no row matches, BL is null and the address stays
                            // untouched.
                            string? BL = Priletra.life.Enumerations.Listings.Postleitzahlen.Where(x => x.PLZ == Entry.Anschrift.Plz).Select(x => x.Bundesland).FirstOrDefault();
                            if (BL != null)
                            {
                                // The place is filled only when it is empty, so a place the user
                                // typed is kept.
                                if (string.IsNullOrEmpty(Entry.Anschrift.Ort))
                                {
                                    Entry.Anschrift.Ort = Priletra.life.Enumerations.Listings.Postleitzahlen.Where(x => x.PLZ == Entry.Anschrift.Plz).Select(x => x.Ort).FirstOrDefault();
                                }

                                // State names are compared after lowercasing both sides, so
                                // "BAYERN" matches "Bayern". If no state matches, the place may
                                // already have been set, but the IDs stay unchanged.
                                var l = Priletra.life.Enumerations.Listings.Bundesländer.Where(x => x.Name.ToLower() == BL.ToLower()).FirstOrDefault();
                                if (l != null)
                                {
                                    // Country and state IDs are taken from the same listing row,
                                    // so they always belong together.
                                    Entry.LandID = l.LandID;
                                    Entry.BundeslandID = l.ID;
                                }
                            }
                        }
                }
            }
        }
    }
}
