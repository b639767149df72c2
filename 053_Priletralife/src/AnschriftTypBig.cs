/*
 * Fills in address details from a postal code when the postal-code editor loses focus, but only
 * while the AutoDeterminatePostalCodes setting is on. The address is taken from the DataContext,
 * which can be a list of person or company addresses (the first entry is used) or a single
 * AdressenBase. The state and town come from the postal-code listing, and the country and state
 * editors are then refreshed from their bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;

namespace Priletra.life {
    public partial class AnschriftTypBig : System.Windows.Controls.UserControl {

        public delegate void DataChangedEventHandler(object sender, EventArgs e);
        public event DataChangedEventHandler DataChanged;

        public AnschriftTypBig() {
            InitializeComponent();
        }

        private void PlzXamTextEditor_LostFocus(object sender, RoutedEventArgs e) {
            if (App.Settings.AutoDeterminatePostalCodes) {
                AdressenBase Entry = null;

                if (DataContext is IEnumerable<PersonenAdressen> PersonList) Entry = PersonList.FirstOrDefault();
                else if (DataContext is IEnumerable<FirmenAdressen> FirmeList) Entry = FirmeList.FirstOrDefault();
                else if (DataContext is AdressenBase Simple) Entry = Simple;

                // Nothing happens without a postal code. If several listing rows share a code, the
                // first row supplies the state and the town, and the town is filled only when it
                // is still empty, so a typed town is kept.
                if (Entry != null && Entry.Anschrift != null && !String.IsNullOrEmpty(Entry.Anschrift.Plz)) {
                    string BL = Enumerations.Listings.Postleitzahlen.Where(x => x.PLZ == Entry.Anschrift.Plz).Select(x => x.Bundesland).FirstOrDefault();
                    
                    if (BL != null) {
                        if (String.IsNullOrEmpty(Entry.Anschrift.Ort)) {
                            Entry.Anschrift.Ort = Enumerations.Listings.Postleitzahlen.Where(x => x.PLZ == Entry.Anschrift.Plz).Select(x => x.Ort).FirstOrDefault();
                        }

                        // Both sides go through ToLower, so a listing name of 'Bayern' matches a
                        // state named 'BAYERN'. When no state matches, LandID and BundeslandID
                        // stay unchanged.
                        Bundeslaender Item = Enumerations.Listings.Bundesländer.Where(x => x.Name.ToLower() == BL.ToLower()).FirstOrDefault();
                        if (Item != null) {
                            Entry.LandID = Item.LandID;
                            Entry.BundeslandID = Item.ID;

                            // UpdateTarget pushes the new IDs from the entity into the two combo
                            // editors. The null-conditional skips an editor that has no EditValue
                            // binding.
                            LandComboBoxEdit.GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty)?.UpdateTarget();
                            BundeslandComboBoxEdit.GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty)?.UpdateTarget();
                        }
                    }
                }
            }
        }

        private void LAnd_OnEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs edit) {
            DataChanged?.Invoke(this, new EventArgs()); 
        }

    }
}
