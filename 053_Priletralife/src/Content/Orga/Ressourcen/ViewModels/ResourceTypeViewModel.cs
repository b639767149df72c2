/*
 * Wraps a stored Ressourcenarten record as a bindable view model and copies values both ways.
 * ReadValues fills the properties and the field list from the entity, and WriteValues pushes them
 * back, including removing, updating and adding the linked filter field entries. Display texts and
 * defaults such as Genus, time unit and source type live in an optional Properties object. Its
 * getters fall back to fixed values while it is null, and its setters create it on first write.
 * Fields holds ResourceTypeFieldViewModel items that ResourceTypeEditViewModel edits in place, and
 * the generic subclass only forwards both constructors.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;

using Raldero.Types.Enums;
using Raldero.Enums;

using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Raldero.Components.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Orga.Ressourcen.ViewModels
{
    public class ResourceTypeViewModel<ResourceType> : ResourceTypeViewModel
        where ResourceType : ResourceViewModel
    {
        /// <summary>
        /// Erzeugt einen leeren neuen Eintrag für eine neue Ressource
        /// </summary>
        public ResourceTypeViewModel() : base()
        {
        }

        /// <summary>
        /// Erzeugt einen auf Basis eines vorhandenen Ressourceneintrags
        /// </summary>
        public ResourceTypeViewModel(Ressourcenarten OriginalItem) : base(OriginalItem)
        {
        }
    }

    public class ResourceTypeViewModel : SingleDbDataItemViewModel<Ressourcenarten>
    {
        /// <summary>
        /// Creates the empty field list and TechDaten. Both must exist before ReadValues, which
        /// clears Fields and fills TechDaten.
        /// </summary>
        void Initialize()
        {
            Fields = new List<ResourceTypeFieldViewModel>();
            TechDaten = new TechDatenType();
        }


        /// <summary>
        /// Erzeugt einen leeren neuen Eintrag für eine neue Ressource
        /// </summary>
        public ResourceTypeViewModel() : base()
        {
            Initialize();
        }


        /// <summary>
        /// Erzeugt einen auf Basis eines vorhandenen Ressourceneintrags
        /// </summary>
        public ResourceTypeViewModel(Ressourcenarten OriginalItem) : this()
        {
            // The constructor chains to the parameterless one, so Initialize has run before this
            // point; without it Fields would be null when ReadAttributefields clears it.
            this.OriginalItem = OriginalItem;
            ReadValues(OriginalItem);
        }



        public int Id
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public Int32? MandantId
        {
            get { return GetValue<Int32?>(); }
            set { SetValue(value); }
        }

        public InternalResourceType InternalType
        {
            get { return GetValue<InternalResourceType>(); }
            set { SetValue(value); }
        }

        public String Bezeichnung
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public string DisplayTextSingular
        {
            // Fallback texts apply only when Properties is null; the setters then create
            // Properties from the current values before writing into it.
            get { return (Properties?.Singular ?? "Ressource"); }
            set
            {
                EnsureProperties().Singular = value;
                RaisePropertyChanged(nameof(DisplayTextSingular));
            }
        }

        public string DisplayTextPlural
        {
            get { return (Properties?.Plural ?? "Ressourcen"); }
            set
            {
                EnsureProperties().Plural = value;
                RaisePropertyChanged(nameof(DisplayTextPlural));
            }
        }

        public Genus Genus
        {
            get { return (Properties?.Genus ?? Genus.Maskulinum); }
            set
            {
                EnsureProperties().Genus = value;
                RaisePropertiesChanged(nameof(Genus));
            }
        }

        public ResourceAvailabilityMode DefaultAvailabilityMode
        {
            get { return (Properties?.DefaultAvailabilityMode ?? ResourceAvailabilityMode.Time); }
            set
            {
                EnsureProperties().DefaultAvailabilityMode = value;
                RaisePropertiesChanged(nameof(DefaultAvailabilityMode));
            }
        }

        public ResourceTimeUnit TimeUnit
        {
            get { return (Properties?.TimeUnit ?? ResourceTimeUnit.Hours); }
            set { EnsureProperties().TimeUnit = value; RaisePropertiesChanged(nameof(TimeUnit)); }
        }

        public ResourceAssignmentSourceType DefaultSourceType
        {
            get { return (Properties?.DefaultSourceType ?? ResourceAssignmentSourceType.Manual); }
            set
            {
                EnsureProperties().DefaultSourceType = value;
                RaisePropertiesChanged(nameof(DefaultSourceType));
            }
        }

        private ResourceTypeEnhancedProperties EnsureProperties()
        {
            // Builds the object from the current getters, which return the fallbacks while
            // Properties is null. For example, setting only DisplayTextPlural to "Geräte" on a
            // type without Properties also stores Singular "Ressource", Genus Maskulinum,
            // availability Time, unit Hours and source Manual.
            if (Properties == null)
                Properties = new ResourceTypeEnhancedProperties
                {
                    Singular = DisplayTextSingular,
                    Plural = DisplayTextPlural,
                    Genus = Genus,
                    DefaultAvailabilityMode = DefaultAvailabilityMode,
                    TimeUnit = TimeUnit,
                    DefaultSourceType = DefaultSourceType
                };
            return Properties;
        }

        /// <summary>
        /// These texts follow DisplayTextSingular, giving for example "Ressource hinzufügen..."
        /// while no Properties exist; DisplayTextDelete uses the plural instead.
        /// </summary>
        public string DisplayTextAdd => $"{DisplayTextSingular} hinzufügen...";
        public string DisplayTextEdit => $"{DisplayTextSingular} bearbeiten...";
        public string DisplayTextDuplicate => $"{DisplayTextSingular} duplizieren...";
        public string DisplayTextDelete => $"{this.DisplayTextPlural} löschen";

        public String Beschreibung
        {
            get { return GetValue<String>(); }
            set { SetValue(value); }
        }

        public Int32? ProduktId
        {
            get { return GetValue<Int32?>(); }
            set { SetValue(value); }
        }

        public ResourceAvailabilityTypes AvailabilityType
        {
            get { return GetValue<ResourceAvailabilityTypes>(); }
            set
            {
                // OnAvailabilityTypeChanging accepts every value, so the new value is always
                // passed to SetValue together with OnAvailabilityTypeChanged as callback.
                if (OnAvailabilityTypeChanging(value) == true)
                    SetValue(value, OnAvailabilityTypeChanged);
            }
        }

        bool OnAvailabilityTypeChanging(ResourceAvailabilityTypes Value)
        {
            return true;
        }

        void OnAvailabilityTypeChanged()
        {
            // AvailabilityVisibility is computed from AvailabilityType and has no stored value, so
            // its change is announced by hand.
            RaisePropertyChanged("AvailabilityVisibility");
        }

        public Visibility AvailabilityVisibility => (AvailabilityType == ResourceAvailabilityTypes.Available).ToVisibilityReverse();

        public List<ResourceTypeFieldViewModel> Fields
        {
            get { return GetValue<List<ResourceTypeFieldViewModel>>(); }
            set { SetValue(value); }
        }

        public ResourceTypeEnhancedProperties Properties
        {
            get { return GetValue<ResourceTypeEnhancedProperties>(); }
            // Replacing Properties announces the singular and plural texts, because their getters
            // read from it.
            set { SetValue(value, () => { RaisePropertiesChanged(nameof(DisplayTextSingular), nameof(DisplayTextPlural)); }); }
        }

        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(); }
            set { SetValue(value); }
        }

        public override Boolean SupportsTechDaten => true;

        public override void ReadValues(Ressourcenarten Item)
        {
            // A null entity leaves all current values untouched.
            if (Item == null) return;

            Id = Item.ID;
            MandantId = Item.MandantID;

            // A missing InternEnumID maps to Undefined. Any stored number is cast as is, even if
            // it has no named enum member.
            if (Item.InternEnumID.HasValue)
                InternalType = (InternalResourceType)Item.InternEnumID.Value;
            else
                InternalType = InternalResourceType.Undefined;

            Bezeichnung = Item.Bezeichnung;

            Beschreibung = Item.Beschreibung;
            ProduktId = Item.ProduktId;
            // Properties takes the entity's EnhancedProps; when that is null, the display texts
            // and defaults fall back to their fixed values.
            Properties = Item.EnhancedProps;

            ReadAttributefields(Item);

            // TechDaten is copied with this view model's object first, the reverse of the argument
            // order used in WriteValues.
            WriteTechDaten(this.TechDaten, Item.TechDaten);
        }

        void ReadAttributefields(Ressourcenarten Item)
        {
            // Clearing first makes a repeated read replace the list rather than append to it.
            Fields.Clear();
            foreach (var FilterfeldItem in Item.Filterfelder)
            {
                // Entries whose FilterfeldID has no listing entry are skipped, and SingleOrDefault
                // throws if the listing holds two entries with the same ID. Fields read here get
                // no parent resource type.
                var field = Priletra.life.Enumerations.Listings.Filterfelder.SingleOrDefault(x => x.ID == FilterfeldItem.FilterfeldID);
                if (field != null)
                    Fields.Add(new ResourceTypeFieldViewModel(null, FilterfeldItem, field));
            }
        }

        public override void WriteValues(Ressourcenarten Item)
        {
            WriteValue(Id, Item.ID, x => Item.ID = x);
            WriteValue(MandantId, Item.MandantID, x => Item.MandantID = x);
            // InternalType is stored as its int value, so Undefined is written as a number rather
            // than as null.
            WriteValue((int)InternalType, Item.InternEnumID, x => Item.InternEnumID = x);
            WriteValue(Bezeichnung, Item.Bezeichnung, x => Item.Bezeichnung = x);
            WriteValue(Beschreibung, Item.Beschreibung, x => Item.Beschreibung = x);
            WriteValue(ProduktId, Item.ProduktId, x => Item.ProduktId = x);

            PropertyManager.SetPropertyString(Item, Properties);

            WriteAttributefields(Item);
            WriteTechDaten(Item.TechDaten, this.TechDaten);
        }

        void WriteAttributefields(Ressourcenarten Item)
        {
            // Entries of known fields that were removed in the editor are taken out of
            // Item.Filterfelder; the rest are added or updated.
            var removedEntries = Item.Filterfelder
                .Where(x => !Fields.Any(f => f.ID == x.FilterfeldID)
                    && Priletra.life.Enumerations.Listings.Filterfelder.Any(l => l.ID == x.FilterfeldID))
                .ToList();
            foreach (var entry in removedEntries)
                Item.Filterfelder.Remove(entry);

            foreach (var field in Fields)
            {
                // Existing entries are matched by FilterfeldID and updated in place;
                // SingleOrDefault throws if the entity holds two entries for the same field.
                var filter = Item.Filterfelder.SingleOrDefault(x => x.FilterfeldID == field.ID);
                if (filter != null)
                {
                    field.WriteValues(filter);
                }
                else
                {
                    // For a field without a matching entry, its values are written into
                    // field.OriginalItem, and its own ResourceTypFieldEntry is added to the
                    // entity.
                    field.WriteValues(field.OriginalItem);
                    Item.Filterfelder.Add(field.ResourceTypFieldEntry);
                }
            }
        }
    }
}
