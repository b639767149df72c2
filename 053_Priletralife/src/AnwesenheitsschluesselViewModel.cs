/*
 * Wraps one attendance-key entity for editing and exposes its fields as bindable properties. Each
 * setter writes straight into the wrapped entity and then raises Changed with the property name.
 * The parent view model holds the list of sibling view models, which this class uses to keep
 * Reihenfolge values distinct and to remove itself, and it supplies the used colours. Flags that
 * exist only on the AnwesenheitsschluesselMassnahmen or AnwesenheitsschluesselMandanten subtypes
 * are reached by pattern matching: a plain key reads them as false and ignores writes. Remove and
 * RejectChanges take the caller's QlDataContext, so the view model and the entity must be handled
 * in that same context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure.Infrastructure;
using Priletra.life.Pages;

namespace Priletra.life
{
    /// <summary>
    /// Edit wrapper around a single Anwesenheitsschluessel. Its state lives in the entity, except
    /// for Summe and the DontCheckReihenfolge flag.
    /// </summary>
    public class AnwesenheitsschluesselViewModel : ViewModelBase
    {
        /// <summary>
        /// Owner of the sibling collection. Remove, the Reihenfolge renumbering and UsedColors all
        /// go through it.
        /// </summary>
        readonly AnwesenheitsschluesselParentViewModelBase ParentViewModel;
        /// <summary>
        /// The wrapped entity. Almost every property reads from and writes to it directly, so
        /// changes show up in the data context without a separate copy step.
        /// </summary>
        internal Anwesenheitsschluessel AwKey;
        /// <summary>
        /// Suppresses the sibling renumbering in the Reihenfolge setter. The setter sets it to true
        /// on a sibling only while it assigns that sibling's new position, then resets it to false,
        /// so the renumbering does not recurse.
        /// </summary>
        public bool DontCheckReihenfolge = false;

        public int ID
        {
            get { return AwKey.ID; }
        }

        /// <summary>
        /// Removes the entity from the context's set and removes this view model from the parent's
        /// list, so both go out of use together. Nothing is saved here; the removal only becomes
        /// permanent when the caller saves the context.
        /// </summary>
        public void Remove(QlDataContext db)
        {
            db.Anwesenheitsschluessel.Remove(AwKey);
            ParentViewModel.Anwesenheitsschluessel.Remove(this);
        }

        /// <summary>
        /// Reverts this key. An entity still in the Added state has never been stored, so it is
        /// removed completely through Remove. Any other entity is handed to the context's
        /// RejectChanges.
        /// </summary>
        public void RejectChanges(QlDataContext db)
        {
            // Every exception is swallowed, so a failed revert leaves the entity and the list as
            // they were and the caller gets no signal.
            try
            {
                if (db.Entry(AwKey).State == EntityState.Added)
                {
                    Remove(db);
                }
                else
                {
                    db.RejectChanges(AwKey);
                }
            }
            catch { }
        }

        /// <summary>
        /// Only stores the two references. The constructor does not add itself to the parent's
        /// collection; the caller has to do that for the renumbering and Remove to find it.
        /// </summary>
        public AnwesenheitsschluesselViewModel(Anwesenheitsschluessel AwKey, AnwesenheitsschluesselParentViewModelBase Parent)
        {
            this.AwKey = AwKey;
            this.ParentViewModel = Parent;
        }

        /// <summary>
        /// Sort position of the key among its siblings. Setting the current value again does
        /// nothing and raises no notification.
        /// </summary>
        public int Reihenfolge
        {
            get { return AwKey.Reihenfolge; }
            set
            {
                if (value != AwKey.Reihenfolge)
                {
                    //Wenn eine Reihenfolge vergeben wird, die schon vorhanden ist, müssen alle anderen nach oben verschoben werden
                    //DontCheckReihenfolge ist nur auf true gesetzt, wenn die anderen Viewmodels bearbeitet werden
                    if (!DontCheckReihenfolge)
                    {
                        // This is a deferred LINQ query. Any(), First(), Count() and the foreach
                        // below each run it again against the siblings' current values. This view
                        // model still holds its old value here, so it never matches itself.
                        var OtherViewModels = ParentViewModel.Anwesenheitsschluessel.Where(x => x.Reihenfolge == value);
                        if (OtherViewModels.Any())
                        {
                            // The first sibling found at the target position swaps places with
                            // this key and takes over its old value. Example: A=1, B=2, C=3;
                            // setting C to 1 moves A to 3, giving C=1, B=2, A=3.
                            var FirstViewModel = OtherViewModels.First();
                            FirstViewModel.DontCheckReihenfolge = true;
                            FirstViewModel.Reihenfolge = AwKey.Reihenfolge;
                            FirstViewModel.DontCheckReihenfolge = false;
                            // Because the query runs again, this count sees only siblings that
                            // still hold the target value after the swap. With A=1, D=1, E=1, B=2,
                            // C=3 and C set to 1, A has moved to 3, so D and E remain and the
                            // count is 2.
                            if (OtherViewModels.Count() > 1)
                            {
                                // The maximum is taken over all siblings, including this key's
                                // unchanged old value. In the example above, A=3 and C=3 give a
                                // maximum of 3.
                                var MaxReihenfolge = ParentViewModel.Anwesenheitsschluessel.Max(x => x.Reihenfolge);
                                // Each remaining duplicate goes past the current end of the order.
                                // Continuing the example, D becomes 4 and E becomes 5, and C then
                                // takes 1 below.
                                foreach (var Other in OtherViewModels)
                                {
                                    if (Other != FirstViewModel)
                                    {
                                        MaxReihenfolge++;
                                        Other.DontCheckReihenfolge = true;
                                        Other.Reihenfolge = MaxReihenfolge;
                                        Other.DontCheckReihenfolge = false;
                                    }
                                }
                            }
                        }
                    }
                    // The new value is written only after the siblings have moved. This keeps the
                    // query above from matching this key during the renumbering.
                    AwKey.Reihenfolge = value;
                    Changed("Reihenfolge");
                }
            }
        }

        /// <summary>
        /// Display-only total kept in the view model. It is not stored on the entity and is lost
        /// when the view model is recreated.
        /// </summary>
        string _Summe;
        /// <summary>
        /// Raises Changed on every assignment, even when the value is the same.
        /// </summary>
        public string Summe
        {
            get { return this._Summe; }
            set { this._Summe = value; Changed("Summe"); }
        }


        /// <summary>
        /// Die Bezeichnung
        /// </summary>
        public string Bezeichnung
        {
            get { return AwKey.Bezeichnung; }
            set
            {
                AwKey.Bezeichnung = value;
                Changed("Bezeichnung");
            }
        }

        /// <summary>
        /// Der Emaw-Name zum Übertragen
        /// </summary>
        public string EmawName
        {
            get
            {
                // The ID passed to the helper defaults to the entity's own ID. Keys of the
                // Mandanten and Massnahmen subtypes use their AnwesenheitsschluesselID instead,
                // which falls back to 0 when it is null.
                int MandantenSchlüsselID = AwKey.ID;
                if (AwKey is AnwesenheitsschluesselMandanten MandantenSchluessel)
                {
                    MandantenSchlüsselID = MandantenSchluessel.AnwesenheitsschluesselID ?? 0;
                }
                else if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    MandantenSchlüsselID = Massnahmenschluessel.AnwesenheitsschluesselID ?? 0;
                }
                // The returned name is whatever emaw.Core.Helper.GetEmawName produces from the
                // stored name and that ID, not necessarily the raw emawName column.
                return emaw.Core.Helper.GetEmawName(AwKey.emawName, MandantenSchlüsselID);
            }
            set
            {
                // Uses the same ID selection as the getter, so reading and writing pass the same
                // ID to the helper.
                int MandantenSchlüsselID = AwKey.ID;
                if (AwKey is AnwesenheitsschluesselMandanten MandantenSchluessel)
                {
                    MandantenSchlüsselID = MandantenSchluessel.AnwesenheitsschluesselID ?? 0;
                }
                else if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    MandantenSchlüsselID = Massnahmenschluessel.AnwesenheitsschluesselID ?? 0;
                }

                // Stores the helper's result rather than the raw input, so the value read back can
                // differ from the value just set.
                AwKey.emawName = emaw.Core.Helper.GetEmawName(value, MandantenSchlüsselID);
                Changed("EmawName");
            }
        }

        /// <summary>
        /// Der Emaw-Name zum Übertragen für die Planung (zum Beispiel für die Teilnehmereinsatzplanung)
        /// </summary>
        public string EmawNamePlanung
        {
            // Plain pass-through to emawNamePlanung. Unlike EmawName, it does not go through the
            // helper.
            get { return AwKey.emawNamePlanung; }
            set
            {
                AwKey.emawNamePlanung = value;
                Changed("EmawNamePlanung");
            }
        }

        /// <summary>
        /// Die Vordergrundfarbe
        /// </summary>
        public string FarbeVordergrund
        {
            // The colour is kept as a string on the entity. Nothing here checks its format.
            get { return AwKey.FarbeVordergrund; }
            set
            {
                AwKey.FarbeVordergrund = value;
                Changed("FarbeVordergrund");
            }
        }

        /// <summary>
        /// Die Hintergrundfarbe
        /// </summary>
        public string FarbeHintergrund
        {
            get { return AwKey.FarbeHintergrund; }
            set
            {
                AwKey.FarbeHintergrund = value;
                Changed("FarbeHintergrund");
            }
        }

        /// <summary>
        /// Ein optionales Kürzel für den Anwesenheitsschlüssel, maximal zweistellig
        /// </summary>
        public string Symbol
        {
            get { return AwKey.Symbol; }
            set
            {
                // A null or whitespace-only value is stored unchanged, even a whitespace string
                // longer than two characters. Any other value of three or more characters is cut
                // to two with TrimString(2, 0).
                if (!string.IsNullOrWhiteSpace(value) && value.Length > 2)
                {//Wenn es mehr als zwei Zeichen sind, muss von links gekürzt werden
                    value = value.TrimString(2, 0);
                }
                AwKey.Symbol = value;
                Changed("Symbol");
            }
        }

        /// <summary>
        /// Ob dieser Schlüssel in der Planungsansicht angezeigt werden soll.
        /// </summary>
        public bool IstPlanung
        {
            get { return AwKey.IstPlanung; }
            set
            {
                AwKey.IstPlanung = value;
                Changed("IstPlanung");
            }
        }

        /// <summary>
        /// Ob dieser Schlüssel für Emaw relevant ist.
        /// </summary>
        public bool IstEmawRelevant
        {
            get { return AwKey.IstEmawRelevant; }
            set
            {
                AwKey.IstEmawRelevant = value;
                Changed("IstEmawRelevant");
            }
        }

        /// <summary>
        /// Exists only on the two subtypes. A plain key reads false, and a write is ignored but
        /// still raises Changed.
        /// </summary>
        public bool Untermenue
        {
            get
            {
                // Massnahmen is tested first, so a key matching both patterns would use the
                // Massnahmen value.
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.Untermenue;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.Untermenue;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.Untermenue = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.Untermenue = value;
                }
                Changed("Untermenue");
            }
        }

        /// <summary>
        /// Kennzeichnet, dass es sich um einen Schlüssel für Unterrichtseinheiten handelt
        /// </summary>
        public bool IstUnterrichtSchlüssel
        {
            get
            {
                // Only Massnahmen keys carry this flag. Every other key reads false.
                return AwKey is AnwesenheitsschluesselMassnahmen schluessel ? schluessel.IstUnterrichtSchlüssel : false;
            }
            set
            {
                // On a key that is not a Massnahmen key the value is dropped, yet Changed still
                // fires, so the UI re-reads false.
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstUnterrichtSchlüssel = value;
                }
                
                Changed("IstUnterrichtSchlüssel");
            }
        }

        /// <summary>
        /// Kennzeichnet, dass es sich um einen Schlüssel für den Erfassungsmonat handelt
        /// </summary>
        public bool IstTätigkeitSchlüssel
        {
            get
            {
                // Like IstUnterrichtSchlüssel, this is defined only for Massnahmen keys and reads
                // false otherwise.
                return AwKey is AnwesenheitsschluesselMassnahmen schluessel ? schluessel.IstTätigkeitSchlüssel : false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstTätigkeitSchlüssel = value;
                }

                Changed("IstTätigkeitSchlüssel");
            }
        }

        //Kennzeichnet einen AUB-Schlüssel
        public bool IstAubSchlüssel
        {
            // The AUB, Urlaub and Fk flags below all follow this pattern: read from whichever
            // subtype the key is, false for a plain key, and the setter writes only to a matching
            // subtype.
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstAUBSchlüssel;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstAUBSchlüssel;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstAUBSchlüssel = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstAUBSchlüssel = value;
                }
                // The notification name uses "Aub" casing while the entity field uses "AUB". The
                // string must match this property's name for bindings to update.
                Changed("IstAubSchlüssel");
            }
        }

        //Kennzeichnet einen AUB-Folge-Schlüssel
        public bool IstAubFolgeSchlüssel
        {
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstAUBFolgeSchlüssel;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstAUBFolgeSchlüssel;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstAUBFolgeSchlüssel = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstAUBFolgeSchlüssel = value;
                }
                Changed("IstAubFolgeSchlüssel");
            }
        }

        //Kennzeichnet einen AUB-Kindkrank-Schlüssel
        public bool IstAubKindkrankSchlüssel
        {
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstAUBKindkrankSchlüssel;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstAUBKindkrankSchlüssel;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstAUBKindkrankSchlüssel = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstAUBKindkrankSchlüssel = value;
                }
                Changed("IstAubKindkrankSchlüssel");
            }
        }

        //Kennzeichnet einen Urlaubsschlüssel
        public bool IstUrlaubSchlüssel
        {
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstUrlaubSchlüssel;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstUrlaubSchlüssel;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstUrlaubSchlüssel = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstUrlaubSchlüssel = value;
                }
                Changed("IstUrlaubSchlüssel");
            }
        }

        //Kennzeichnet einen Kranken-Schlüssel
        public bool IstFkKrank
        {
            // One of the five flags combined by IstFkSchlüssel. Changing it here does not raise
            // Changed("IstFkSchlüssel"), so a view bound to the combined flag is not notified
            // directly.
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstFkKrank;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstFkKrank;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstFkKrank = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstFkKrank = value;
                }
                Changed("IstFkKrank");
            }
        }

        //Kennzeichnet einen Urlaub-Schlüssel
        public bool IstFkUrlaub
        {
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstFkUrlaub;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstFkUrlaub;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstFkUrlaub = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstFkUrlaub = value;
                }
                Changed("IstFkUrlaub");
            }
        }

        //Kennzeichnet einen Entschuldigt-Schlüssel
        public bool IstFkEntschuldigt
        {
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstFkEntschuldigt;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstFkEntschuldigt;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstFkEntschuldigt = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstFkEntschuldigt = value;
                }
                Changed("IstFkEntschuldigt");
            }
        }

        //Kennzeichnet einen Unentschuldigt-Schlüssel
        public bool IstFkUnEntschuldigt
        {
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstFkUnentschuldigt;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstFkUnentschuldigt;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstFkUnentschuldigt = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstFkUnentschuldigt = value;
                }
                // The name passed to Changed has to follow this property's spelling
                // "UnEntschuldigt", not the entity's "Unentschuldigt".
                Changed("IstFkUnEntschuldigt");
            }
        }

        //Kennzeichnet einen Sonstige-Schlüssel
        public bool IstFkSonstige
        {
            get
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    return Massnahmenschluessel.IstFkSonstige;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    return Mandantenschluessel.IstFkSonstige;
                }
                return false;
            }
            set
            {
                if (AwKey is AnwesenheitsschluesselMassnahmen Massnahmenschluessel)
                {
                    Massnahmenschluessel.IstFkSonstige = value;
                }
                else if (AwKey is AnwesenheitsschluesselMandanten Mandantenschluessel)
                {
                    Mandantenschluessel.IstFkSonstige = value;
                }
                Changed("IstFkSonstige");
            }
        }

        /// <summary>
        /// Ob es ein Fehlzeitenkostenschlüssel ist
        /// </summary>
        public bool IstFkSchlüssel
        {
            // Derived value with no storage of its own: true as soon as any of the five Fk flags
            // is set.
            get { return IstFkKrank || IstFkEntschuldigt || IstFkUrlaub || IstFkUnEntschuldigt || IstFkSonstige; }
            set
            {
                // The comparison reads the combined flag before anything is changed, so the reload
                // is triggered only on a real true/false transition.
                if(value != IstFkSchlüssel)
                {//Wenn sich der Wert geändert hat, muss man die Ansicht der Reisekosten neu laden
                    BasePage.MustReload(typeof(Priletra.life.Pages.Finanzen.Reisekosten.ReisekostenBearbeitenPage));
                }
                // Setting true turns on exactly one flag, chosen in priority order: any AUB flag
                // gives IstFkKrank, otherwise an Urlaub key gives IstFkUrlaub, otherwise
                // IstFkSonstige. Flags that are already set stay set. For example, setting true on
                // a key that already has IstFkUrlaub and is not an AUB key sets IstFkUrlaub again.
                if(value)
                {
                    // These flags read false on a plain key. There the IstFkSonstige write is
                    // ignored as well, so the combined flag stays false after setting true.
                    if (IstAubFolgeSchlüssel || IstAubKindkrankSchlüssel || IstAubSchlüssel)
                    {
                        IstFkKrank = true;
                    }
                    else if (IstUrlaubSchlüssel)
                    {
                        IstFkUrlaub = true;
                    }
                    else
                    {
                        IstFkSonstige = true;
                    }
                }
                else
                {
                    // Setting false clears all five flags, each raising its own Changed before the
                    // combined notification below.
                    IstFkSonstige = false;
                    IstFkUrlaub = false;
                    IstFkKrank = false;
                    IstFkUnEntschuldigt = false;
                    IstFkEntschuldigt = false;
                }
                Changed("IstFkSchlüssel");
            }
        }


        /// <summary>
        /// The list of colors that are already in use
        /// </summary>
        public IEnumerable<Color> UsedColors
        {
            // Delegates to the parent, so every sibling sees the same set of used colours.
            get { return ParentViewModel.UsedColors; }
        }

        /// <summary>
        /// A constant false for this type. How the base class reacts to it is decided in
        /// ViewModelBase.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                //Hier darf es kein ChangeTracking geben, da der AwKey bereits abgefragt ist.
                //Es muss also direkt in der Datenbank aktualisiert werden
                return false;
            }
        }
    }
}
