/*
 * Wraps one Berufsfelder entity as a bindable view model. ReadValues copies the entity's fields
 * into observable properties, which the user edits and which are validated. WriteValues then
 * pushes them back onto an entity before saving. Mandant, IsObsolete and ObsoleteNote are not
 * copied in either direction; the list view model fills Mandant with a display name.
 */
using Raldero.Infrastructure.Extensions;
using System.Windows;
using Raldero.Components.Extensions;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life.Options
{
    public class BerufsfeldViewModel : SingleDbDataItemViewModel<Berufsfelder>
    {
        public BerufsfeldViewModel()
        {
        }

        /// <summary>
        /// Keeps the entity as OriginalItem, then loads its fields into the properties.
        /// </summary>
        public BerufsfeldViewModel(Berufsfelder Item)
        {
            OriginalItem = Item;
            ReadValues(Item);
        }

        public override void ReadValues(Berufsfelder Item)
        {
            // A null entity leaves every property at its default value.
            if (Item == null) { return; }

            Bezeichnung = Item.Bezeichnung;
            MandantID = Item.MandantID;
            ID = Item.ID;
            TechDaten = Item.TechDaten;
        }


        public override void WriteValues(Berufsfelder Item)
        {
            // Each field is assigned only when it differs, so unchanged values are never written
            // to the entity.
            if (!Equals(Item.Bezeichnung, Bezeichnung)) Item.Bezeichnung = Bezeichnung;
            if (!Equals(Item.ID, ID)) Item.ID = ID;
            if (!Equals(Item.MandantID, MandantID)) Item.MandantID = MandantID;

            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        public int ID { get => GetValue<int>(); set => SetValue(value); }
        /// <summary>
        /// ObsoleteVisibility is derived from IsObsolete, so this setter also raises its change
        /// notification.
        /// </summary>
        public bool IsObsolete { get => GetValue<bool>(); set => SetValue(value, () => RaisePropertyChanged(nameof(ObsoleteVisibility))); }
        public Visibility ObsoleteVisibility => IsObsolete.ToVisibility();
        public string ObsoleteNote { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Bezeichnung must be non-empty and at most 150 characters.
        /// </summary>
        [Required(ErrorMessage = "Geben Sie eine Bezeichnung ein, bevor Sie fortfahren.")]
        [MaxLength(150, ErrorMessage = "Das Feld Bezeichnung hat eine maximale Länge von 150 Zeichen. Kürzen Sie den eingegebenen Text.")]
        public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }
        public int MandantID { get => GetValue<int>(); set => SetValue(value); }
        public string Mandant { get => GetValue<string>(); set => SetValue(value); }
        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }

        public override bool SupportsTechDaten { get; } = true;
    }
}
