/*
 * Adapts an address entity of type T into a bindable view model and writes edits back into a
 * tracked entity of a QlDataContext. ReadValues loads the scalar fields, wraps the communication,
 * validity and postal parts in their own view models, and snapshots the filter fields and
 * reference numbers. GetDataSource then finds or creates the entity and runs the sealed
 * WriteValues, which hands the copying to the overridable CopyValues and then resets change
 * tracking. Reference numbers removed in the UI are queued by ID in DeletedRefNummernIds and
 * marked deleted on the next write.
 */
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Filtering;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Components.UI;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Raldero.Enums;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Cases
{
    /// <summary>
    /// T is bound to AdressenBase, so every entity type has the fields copied here; because
    /// WriteValues is sealed, derived classes extend writing by overriding CopyValues.
    /// </summary>
    public abstract class AdressenBaseViewModel<T> : SingleDbDataItemViewModel<T>, IAdressenBaseViewModel
       where T : AdressenBase
    {
        protected AdressenBaseViewModel(T item) : base(item)
        {
            // ReadValues never assigns DeletedRefNummernIds, so the list has to exist before
            // CopyValues or HasUnsavedChanges call Any on it.
            DeletedRefNummernIds = new();
        }

        protected AdressenBaseViewModel()
        {
            // Without an entity, every nested view model and collection starts empty, so bindings
            // and CopyValues have non-null objects to work on; the postal view model receives this
            // instance as its owner.
            FilterfelderAdressen = new();
            Kommunikation = new();
            Gültigkeit = new(null);
            Anschrift = new(this);
            Referenznummern = new();
            DeletedRefNummernIds = new();
        }

        public override bool SupportsTechDaten => true;

        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string Anzeigename
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public int? BundeslandId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public string Eigenschaften
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool IstHauptanschrift
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool IstKorrespondenzanschrift
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int? LandId
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public RechnungenSchnittstellenArt? RechnungSchnittstellenArt
        {
            get => GetValue<RechnungenSchnittstellenArt?>();
            set => SetValue(value);
        }

        public ZeitraumTypeViewModel Gültigkeit
        {
            get => GetValue<ZeitraumTypeViewModel>();
            set => SetValue(value);
        }

        public KommunikationTypeViewModel Kommunikation
        {
            get => GetValue<KommunikationTypeViewModel>();
            set => SetValue(value);
        }

        public AdressenTypeViewModel Anschrift
        {
            get => GetValue<AdressenTypeViewModel>();
            set => SetValue(value);
        }

        public ObservableCollection<FilterfelderAdressen> FilterfelderAdressen
        {
            get => GetValue<ObservableCollection<FilterfelderAdressen>>();
            set => SetValue(value);
        }

        public ObservableCollection<ReferenznummerViewModel> Referenznummern
        {
            get => GetValue<ObservableCollection<ReferenznummerViewModel>>();
            set => SetValue(value);
        }

        public List<long> DeletedRefNummernIds
        {
            get => GetValue<List<long>>();
            set => SetValue(value);
        }

        public override void ReadValues(T item)
        {
            Id = item.ID;
            Anzeigename = item.Anzeigename;
            BundeslandId = item.BundeslandID;
            Eigenschaften = item.Eigenschaften;
            IstHauptanschrift = item.IstHauptanschrift;
            IstKorrespondenzanschrift = item.IstKorrespondenzanschrift;
            LandId = item.LandID;
            // The entity stores the interface kind as a nullable int; the cast maps it to the
            // enum, and null stays null.
            RechnungSchnittstellenArt = (RechnungenSchnittstellenArt?)item.RechnungSchnittstellenArt;
            Kommunikation = new KommunikationTypeViewModel(item.Kommunikation);
            Gültigkeit = new ZeitraumTypeViewModel(item.Gueltigkeit, null);
            Anschrift = new AdressenTypeViewModel(this, item.Anschrift);
            // The entity's own filter field objects are copied into a new collection, so adding or
            // removing entries in the UI leaves the entity's collection untouched until CopyValues
            // syncs it.
            FilterfelderAdressen = new(item.FilterfelderAdressen.ToArray());
            // Each reference number is wrapped with RefNumOwnerType.Adresse, marking an address as
            // its owner.
            Referenznummern = new(item.Referenznummern.Select(x => new ReferenznummerViewModel(x, RefNumOwnerType.Adresse)));
            // Called after every assignment so the values just loaded become the unchanged
            // baseline.
            ResetChangeTracker();
        }

        public AdressenBase GetDataSource(Priletra.life.data.QlDataContext Context)
        {
            // An Id of 0 means a new address, so a fresh T is created and added to the context's
            // set. Otherwise Find looks it up by key and yields null when no row exists; in that
            // case nothing is written and null is returned.
            T item = Id == 0 ? Context.Set<T>().Add(System.Activator.CreateInstance<T>()).Entity : Context.Set<T>().Find(Id);
            if (item != null) WriteValues(item);
            return item;
        }

        public sealed override void WriteValues(T item)
        {
            // The tracker is reset only after everything has been copied into the entity.
            CopyValues(item);
            ResetChangeTracker();
        }

        public virtual void CopyValues(T item)
        {
            // Each scalar is assigned only when it differs, so unchanged entity properties are not
            // written.
            if (!Equals(item.Anzeigename, Anzeigename))
            {
                item.Anzeigename = Anzeigename;
            }
            if (!Equals(item.BundeslandID, BundeslandId))
            {
                item.BundeslandID = BundeslandId;
            }
            if (!Equals(item.Eigenschaften, Eigenschaften))
            {
                item.Eigenschaften = Eigenschaften;
            }
            if (!Equals(item.IstHauptanschrift, IstHauptanschrift))
            {
                item.IstHauptanschrift = IstHauptanschrift;
            }
            if (!Equals(item.IstKorrespondenzanschrift, IstKorrespondenzanschrift))
            {
                item.IstKorrespondenzanschrift = IstKorrespondenzanschrift;
            }
            if (!Equals(item.LandID, LandId))
            {
                item.LandID = LandId;
            }
            // The enum is cast back to int? so it can be compared and stored in the entity's form.
            if (!Equals(item.RechnungSchnittstellenArt, (int?)RechnungSchnittstellenArt))
            {
                item.RechnungSchnittstellenArt = (int?)RechnungSchnittstellenArt;
            }

            // The nested view models write into the entity's own sub-objects rather than replacing
            // them.
            Kommunikation.WriteValues(item.Kommunikation);
            Gültigkeit.WriteValues(item.Gueltigkeit);
            Anschrift.WriteValues(item.Anschrift);

            // Filter fields are synced in three passes. This first pass removes entity entries
            // whose ID matches no view-model entry; ToArray snapshots the matches so the
            // collection can be modified inside the loop.
            foreach (var dbFeld in item.FilterfelderAdressen.Where(x => FilterfelderAdressen.All(f => f.ID != x.ID)).ToArray())
            {
                item.FilterfelderAdressen.Remove(dbFeld);
            }

            // After the removal pass, every remaining entry with a non-zero ID has a view-model
            // match, so First finds one and its Eintrag is copied over.
            foreach (var dbFeld in item.FilterfelderAdressen.Where(x => x.ID != 0))
            {
                var vm = FilterfelderAdressen.First(x => x.ID == dbFeld.ID);
                dbFeld.Eintrag = vm.Eintrag;
            }

            // New entries (ID 0) are added unless that very object is already in the entity's
            // collection, so a second write does not add it twice.
            foreach (var x in FilterfelderAdressen.Where(x => x.ID == 0 && !item.FilterfelderAdressen.Any(d => ReferenceEquals(d, x))).ToArray())
            {
                item.FilterfelderAdressen.Add(x);
            }

            // Only changed reference numbers with a non-empty value are written. An existing
            // entity is matched by non-zero ID, otherwise a new one is created; SingleOrDefault
            // throws if two entities share the ID.
            foreach (var vm in Referenznummern.Where(x => x.HasChanges && !string.IsNullOrEmpty(x.Value)).ToArray())
            {
                var dbRefNummer = item.Referenznummern.SingleOrDefault(x => x.ID == vm.ID && x.ID != 0) ?? new Referenznummern();
                vm.WriteValues(dbRefNummer);
                // A row still at ID 0 after writing is new, so it gets this address's Id as
                // AdresseID and is added to the collection.
                if (dbRefNummer.ID == 0)
                {
                    dbRefNummer.AdresseID = Id;
                    item.Referenznummern.Add(dbRefNummer);
                }
            }
            if (DeletedRefNummernIds.Any())
            {
                // Each queued ID is looked up in the entity's collection, and an ID with no match
                // yields null, which the null-conditional call skips. Rows are marked through
                // TechDaten.DeletedNow rather than removed from the collection.
                foreach (var dbRefNummer in DeletedRefNummernIds.Select(id => item.Referenznummern.SingleOrDefault(x => x.ID == id)))
                {
                    dbRefNummer?.TechDaten.DeletedNow();
                }

                // Clearing the queue keeps a later write from marking the same rows again and lets
                // HasUnsavedChanges drop this term.
                DeletedRefNummernIds.Clear();
            }
        }

        public bool AnyFilterfeldChanged() => true;

        /// <summary>
        /// Any one of these counts as unsaved: a new record (Id 0), a change here or in a nested
        /// view model, a new or changed reference number that has a value, or a pending deletion.
        /// </summary>
        public virtual bool HasUnsavedChanges()
        {
            return
                Id == 0
                || HasChanges
                || AnyFilterfeldChanged()
                || Anschrift.HasChanges
                || Kommunikation.HasChanges
                || Gültigkeit.HasChanges
                || Referenznummern.Any(x => (x.ID == 0 || x.HasChanges) && !string.IsNullOrEmpty(x.Value))
                || DeletedRefNummernIds.Any();
        }
    }
}
