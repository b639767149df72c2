/*
 * Edits one Lehrpläne-derived entity through a view model whose properties sit in the base class's
 * GetValue/SetValue store, not on the entity. ReadValues copies an entity into that store and
 * WriteValues copies the store back into an entity. UpdateItemAsync joins them: it opens a fresh
 * data context, adds or loads the entity, writes the edited values into it and saves only when
 * HasChanges is set. After saving it re-reads the stored entity, makes it the new OriginalItem and
 * resets change tracking, so the next edit starts from the saved state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Ablaufpläne
{
    public abstract class AblaufplanViewModelBase<TAblaufplanType> : SingleDbDataItemViewModel<TAblaufplanType>, IAblaufplanViewModel
        where TAblaufplanType: Lehrpläne
    {
        #region Konstruktoren

        protected AblaufplanViewModelBase(TAblaufplanType originalItem)
            : base(originalItem)
        {

        }

        #endregion

        #region Properties

        public int Id
        {
            get
            {
                return GetValue<int>("Id");
            }
            set
            {
                SetValue<int>(value, "Id");
            }
        }

        public int? MandantId
        {
            get
            {
                return GetValue<int?>("MandantId");
            }
            set
            {
                SetValue<int?>(value, "MandantId");
            }
        }

        public string Bezeichnung
        {
            get
            {
                return GetValue<string>("Bezeichnung");
            }
            set
            {
                SetValue<string>(value, "Bezeichnung");
            }
        }

        public string Lernziel
        {
            get
            {
                return GetValue<string>("Lernziel");
            }
            set
            {
                SetValue<string>(value, "Lernziel");
            }
        }

        public string Kategorie
        {
            get
            {
                return GetValue<string>("Kategorie");
            }
            set
            {
                SetValue<string>(value, "Kategorie");
            }
        }

        public double? ZeitraumWert
        {
            get
            {
                return GetValue<double?>("ZeitraumWert");
            }
            set
            {
                // Zeitraum has no store entry of its own, so changing its inputs must raise its
                // change notice by hand; otherwise bindings would keep showing the old text.
                SetValue<double?>(value, () => RaisePropertiesChanged(new[] { "Zeitraum" }), "ZeitraumWert");
            }
        }

        public ZeitraumEinheiten2? ZeitraumEinheit
        {
            get
            {
                return GetValue<ZeitraumEinheiten2?>("ZeitraumEinheit");
            }
            set
            {
                SetValue<ZeitraumEinheiten2?>(value, () => RaisePropertiesChanged(new[] { "Zeitraum" }), "ZeitraumEinheit");
            }
        }

        /// <summary>
        /// Derived display text. A null ZeitraumWert gives "keine Angabe". A value of 2.5 with no
        /// unit gives "2.5", formatted invariantly. A value with a unit goes through interpolation
        /// in the current culture, so under German culture it reads "2,5" followed by the enum
        /// member name.
        /// </summary>
        public string Zeitraum
        {
            get
            {
                if (ZeitraumWert == null)
                {
                    return "keine Angabe";
                }

                if (ZeitraumEinheit == null)
                {
                    return (ZeitraumWert ?? 0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                return $"{ZeitraumWert ?? 0} {ZeitraumEinheit}";
            }
        }

        public string Notes
        {
            get
            {
                return GetValue<string>("Notes");
            }
            set
            {
                SetValue<string>(value, "Notes");
            }
        }

        public LehrpläneEnhancedProperties Properties
        {
            get
            {
                return GetValue<LehrpläneEnhancedProperties>("Properties");
            }
            set
            {
                SetValue<LehrpläneEnhancedProperties>(value, "Properties");
            }
        }

        public TechDatenType TechDaten
        {
            get
            {
                return GetValue<TechDatenType>("TechDaten");
            }
            set
            {
                SetValue<TechDatenType>(value, "TechDaten");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the entity under its base type so callers of the non-generic interface can use
        /// it.
        /// </summary>
        public Lehrpläne GetOriginalItem()
        {
            return OriginalItem;
        }

        public async Task<bool> UpdateItemAsync()
        {
            var repeat = false;
            do
            {
                try
                {
                    await using (var context = ConnectionManager.NewDataContext("UpdateItemAsync"))
                    {
                        TAblaufplanType? typedItem;
                        // An Id of 0 marks an entity that has never been saved. Its OriginalItem
                        // instance is attached for insert instead of being loaded.
                        var isNew = Id == 0;

                        if (isNew)
                        {
                            typedItem = OriginalItem;
                            context.Lehrpläne.Add(typedItem);
                        }
                        else
                        {
                            // SingleAsync throws if no row or more than one row of this subtype
                            // has the Id. The catch block below turns that into the error dialog.
                            typedItem = await context.Lehrpläne.OfType<TAblaufplanType>().SingleAsync(b => b.ID == Id);
                        }

                        // Writing into the tracked entity lets SaveChangesAsync pick up exactly
                        // the edited fields.
                        WriteValues(typedItem!);

                        // With no pending edits nothing is saved or stamped, but the method still
                        // reports success.
                        if (HasChanges)
                        {
                            // Stamps the change time before saving so the timestamp is stored in
                            // the same round trip.
                            typedItem.TechDaten.ChangedNow();
                            await context.SaveChangesAsync();

                            Log.Info($"Ablaufplan {(isNew ? "hinzugefügt" : "aktualisiert")}: Id {Id}");

                            // Reading back after the save brings store-assigned values, such as a
                            // new key, into the view model.
                            ReadValues(typedItem);
                            OriginalItem = typedItem;

                            // Resetting after ReadValues keeps the values just read from counting
                            // as user edits.
                            ResetChangeTracker();
                        }

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Log.Info("AblaufplanViewModelBase::UpdateItemAsync()-Exception: " + ex.Message);
                    // The whole attempt, including a new context, runs again when the dialog
                    // returns MsgResult.No, which is also the default passed here. Any other
                    // answer leaves the loop and returns false.
                    repeat = Msg.Show("Ablaufpläne", "Fehler beim Speichern",
                                   "Leider trat ein Fehler beim Speichern auf.<br />" +
                                   "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. " +
                                   "Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                                   MsgButtons.YesNo, MsgIcons.Error, MsgResult.No, ex) == MsgResult.No;
                }
            } while (repeat);

            return false;
        }

        public override void ReadValues(TAblaufplanType item)
        {
            Id = item.ID;
            MandantId = item.MandantID;
            Bezeichnung = item.Bezeichnung;
            Lernziel = item.Lernziel;
            Kategorie = item.Kategorie;
            ZeitraumWert = item.Zeitraum.Wert;
            // The entity keeps the unit as a nullable int, so it is cast to the enum here and cast
            // back in WriteValues.
            ZeitraumEinheit = (ZeitraumEinheiten2?)item.Zeitraum.Einheit;
            Notes = item.Bemerkungen;
            Properties = item.EnhancedProps;
            // A fresh TechDatenType is filled from the entity's data, so the view model does not
            // hold the entity's own instance.
            TechDaten = new TechDatenType();

            WriteTechDaten(TechDaten, item.TechDaten);
        }

        public override void WriteValues(TAblaufplanType item)
        {
            // Each field is assigned only when it differs, so unchanged entity properties are left
            // untouched.
            if (item.ID != Id)
            {
                item.ID = Id;
            }
            if (item.MandantID != MandantId)
            {
                item.MandantID = MandantId;
            }
            if (item.Bezeichnung != Bezeichnung)
            {
                item.Bezeichnung = Bezeichnung;
            }
            if (item.Lernziel != Lernziel)
            {
                item.Lernziel = Lernziel;
            }
            if (item.Kategorie != Kategorie)
            {
                item.Kategorie = Kategorie;
            }
            if (item.Zeitraum.Wert != ZeitraumWert)
            {
                item.Zeitraum.Wert = ZeitraumWert;
            }
            if (item.Zeitraum.Einheit != (int?)ZeitraumEinheit)
            {
                item.Zeitraum.Einheit = (int?)ZeitraumEinheit;
            }
            if (item.Bemerkungen != Notes)
            {
                item.Bemerkungen = Notes;
            }

            // The enhanced properties are serialized into the entity through PropertyManager
            // rather than assigned directly, unlike the fields above.
            Priletra.life.data.EnhancedProperties.PropertyManager.SetPropertyString<TAblaufplanType, Priletra.life.data.EnhancedProperties.LehrpläneEnhancedProperties>(item, this.Properties);
            
            // Copies in the opposite direction from ReadValues: the view model's tech data goes
            // into the entity's.
            WriteTechDaten(item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Tells the base class that this view model carries tech data, which ReadValues and
        /// WriteValues both copy.
        /// </summary>
        public override bool SupportsTechDaten => true;

        #endregion
    }
}
