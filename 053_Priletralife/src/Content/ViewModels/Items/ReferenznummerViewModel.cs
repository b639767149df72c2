/*
 * Edits one reference number: ReadValues loads note, value, kind and lock state from the entity,
 * and WriteValues copies note, value and kind id back. Value and IntegerValue are linked, since
 * setting IntegerValue rewrites Value. IsLocked drives the protect button's label and icon, and
 * UpdateUiProps derives note visibility and that button state. Reading and writing both end by
 * resetting the change tracker, so the loaded or saved state becomes the unchanged baseline.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Raldero.Types.Interfaces;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Raldero.Components.Extensions;
using System.Windows;
using Priletra.life.Content.Stammdaten;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.ViewModels.Items
{
    public class ReferenznummerViewModel : SingleDbDataItemViewModel<Referenznummern>
    {
        #region ~~~~~~~~~~ public properties ~~~~~~~~~~

        public override bool SupportsTechDaten => true;

        public long ID
        {
            get => GetValue<long>();
            set => SetValue(value);
        }

        public string Note
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Value
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool IsValid
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int? IntegerValue
        {
            get => GetValue<int?>();
            set => SetValue(value, OnIntegerValueChanged);
        }

        public ReferenznummerArtViewModel Kind
        {
            get => GetValue<ReferenznummerArtViewModel>();
            set => SetValue(value);
        }

        public bool IsLocked
        {
            get => GetValue<bool>();
            set => SetValue(value, OnIsLockedChanged);
        }

        public string ProtectButtonLabel
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public object ProtectButtonIcon
        {
            get => GetValue<object>();
            set => SetValue(value);
        }

        public Visibility NoteVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public bool IsNotesFocused
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IsValueFocusedTrigger
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public RefNumOwnerType OwnerType
        {
            get => GetValue<RefNumOwnerType>();
            set => SetValue(value);
        }
        #endregion

        #region ~~~~~~~~~~ constructor ~~~~~~~~~~

        public ReferenznummerViewModel(Referenznummern item, RefNumOwnerType ownerType) : base(item)
        {
            OwnerType = ownerType;
            // Reset after OwnerType is set, so that assigning it does not count as an edit.
            ResetChangeTracker();
        }

        /// <summary>
        /// Creates an item for a new number of the given kind with no entity behind it; only the
        /// note and button display state is derived here.
        /// </summary>
        public ReferenznummerViewModel(ReferenznummerArtViewModel artVm, RefNumOwnerType ownerType)
        {
            Kind = artVm;
            OwnerType = ownerType;
            UpdateUiProps();
        }

        #endregion

        #region ~~~~~~~~~~ IDataItemViewModel<Referenznummern> methods

        public override void ReadValues(Referenznummern Item)
        {
            ID = Item.ID;
            Note = Item.Bemerkungen;
            // A Value that does not parse as an int leaves IntegerValue null.
            // OnIntegerValueChanged rewrites Value, so the stored value is set afterwards.
            IntegerValue = int.TryParse(Item.Wert, out var tempIntVal) ? tempIntVal : default(int?);
            Value = Item.Wert;
            // Single throws unless exactly one listed kind has this ArtID; each read builds a
            // fresh kind view model.
            Kind = new ReferenznummerArtViewModel(Enumerations.Listings.ReferenzNrArten.Single(x => x.ID == Item.ArtID));
            // A protected kind starts locked; UpdateUiProps then sets the button label and icon
            // whether or not the value changed.
            IsLocked = Kind.IsProtected;
            UpdateUiProps();
            ResetChangeTracker();
        }

        public override void WriteValues(Referenznummern Item)
        {
            // Each field is assigned only when it differs, so unchanged entity fields are never
            // reassigned.
            if (!Equals(Note, Item.Bemerkungen))
            {
                Item.Bemerkungen = Note;
            }
            if (!Equals(Value, Item.Wert))
            {
                Item.Wert = Value;
            }
            if (!Equals(Kind.ID, Item.ArtID))
            {
                Item.ArtID = Kind.ID;
            }

            ResetChangeTracker();
        }


        #endregion

        #region ~~~~~~~~~~ methods ~~~~~~~~~~

        private void UpdateUiProps()
        {
            NoteVisibility = string.IsNullOrEmpty(Note).ToVisibilityReverse();
            // Calls the lock handler directly to set label and icon from the current IsLocked even
            // when it did not change; the handler ignores its argument.
            OnIsLockedChanged(false);
        }

        private void OnIsLockedChanged(bool oldValue)
        {
            ProtectButtonLabel = IsLocked ? "Geschützen Eintrag bearbeiten" : "Eintrag wieder schützen";
            // FindResource looks the icon up in the application resources and throws if the key is
            // absent.
            ProtectButtonIcon = System.Windows.Application.Current.FindResource(IsLocked ? "padlock-filled-small" : "padlock-open-filled-small");
        }

        private void OnIntegerValueChanged()
        {
            // Null and zero both clear Value; 42 becomes "42".
            Value = IntegerValue == null || IntegerValue == 0 ? null : IntegerValue.ToString();
        }

        #endregion
    }
}
