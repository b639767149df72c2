/*
 * Edits one client-specific attendance key entity in a list. ReadValues copies the entity's fields
 * into the view model's property store, and the user then edits the bound properties. SaveAsync
 * opens its own data context, adds a new entity when ID is 0 or loads the stored one, copies the
 * edited values back with WriteValues and saves. Only after a successful save is OriginalItem
 * replaced by the saved entity. The parent list supplies the sibling items that SymbolArray
 * searches.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.IxraLix.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Orga.IxraLix.ViewModels.Items
{
    public class AwSchlüsselClientEditViewModel : AwSchlüsselBaseEditViewModel<AnwesenheitsschluesselMandanten>
    {
        /// <summary>
        /// The list is kept in base.Parent, and the typed Parent property below casts it back, so
        /// the cast succeeds for items built through this constructor.
        /// </summary>
        public AwSchlüsselClientEditViewModel(AwSchlüsselClientListViewModel parent, AnwesenheitsschluesselMandanten DbItem) : base(DbItem)
        {
            base.Parent = parent;
        }
        /// <summary>
        /// Hides the base Parent with a typed view. The cast returns null when base.Parent is null
        /// and throws InvalidCastException if base.Parent holds another type.
        /// </summary>
        public new AwSchlüsselClientListViewModel Parent { get { return (AwSchlüsselClientListViewModel)base.Parent; } }

        /// <summary> The keys of the list that name this key as theirs (its submenu); they go with it when it is deleted. </summary>
        public AwSchlüsselClientEditViewModel[] SymbolArray => Parent?.Items.Where(x => x.AnwesenheitsschluesselID == ID && x != this).ToArray() ?? [];

        /// <summary>
        /// ID of the key this one is listed under. SymbolArray on that key compares its own ID with
        /// this value to collect its subordinate keys.
        /// </summary>
        public int? AnwesenheitsschluesselID
        {
            get
            {
                return GetValue<int?>();
            }
            set
            {
                SetValue<int?>(value);
            }
        }
        public int MandantID
        {
            get
            {
                return GetValue<int>();
            }
            set
            {
                SetValue<int>(value);
            }
        }
        public bool IstAubFolgeSchlüssel
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue<bool>(value);
            }
        }
        public bool IstAubKindkrankSchlüssel
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue<bool>(value);
            }
        }
        public bool IstAubSchlüssel
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue<bool>(value);
            }
        }
        public bool IstUrlaubSchlüssel
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue<bool>(value);
            }
        }
        public bool Untermenue
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue<bool>(value);
            }
        }
        /// <summary>
        /// Each call creates its own context, which is disposed when the method ends, so nothing
        /// stays tracked between saves.
        /// </summary>
        public override async Task<object> SaveAsync()
        {
            using var context = ConnectionManager.NewDataContext(nameof(SaveAsync));
            try
            {
                AnwesenheitsschluesselMandanten? Item;
                // ID 0 marks an item not stored yet. A new entity is added to the context so that
                // SaveChangesAsync inserts it. Otherwise the row is loaded by ID and updated in
                // place.
                if (this.ID == 0)
                {
                    Log.Info($"Neuer Anwesenheitsschlüssel mit Symbol {this.Symbol}.");
                    Item = new ();
                    context.AnwesenheitsschluesselMandanten.Add(Item);
                }
                else
                {
                    Log.Info($"Anwesenheitsschlüssel mit Id {this.ID} wurde geändert.");
                    // SingleOrDefaultAsync yields null when no row has this ID, which the check
                    // below turns into EntityNotFoundException. It throws if more than one row
                    // matches.
                    Item = await context.AnwesenheitsschluesselMandanten.SingleOrDefaultAsync(x => x.ID == this.ID);
                }

                if (Item == null)
                {
                    throw new EntityNotFoundException(this.ID);
                }

                // Schreibe Item in viewModel
                this.WriteValues(Item);
                await context.SaveChangesAsync();
                // OriginalItem changes only once the save has succeeded. If anything throws, it
                // keeps the previous entity.
                this.OriginalItem = Item;
                return this;
            }
            catch (Exception ex)
            {
                // throw; passes the exception on with its stack trace. Nothing is logged or undone
                // here.
                throw;
            }
        }
        /// <summary>
        /// Base fields are read first, then this class's fields. SetValue gets each property name
        /// explicitly because the call is not made from inside the property.
        /// </summary>
        public override void ReadValues(AnwesenheitsschluesselMandanten Item)
        {
            if (Item == null)
            {
                throw new System.ArgumentNullException();
            }
            
            base.ReadValues(Item);
            this.SetValue<int?>((Item.AnwesenheitsschluesselID), nameof(AnwesenheitsschluesselID));
            this.SetValue<int?>((Item.MandantID), nameof(MandantID));
            this.SetValue<bool>((Item.IstAUBFolgeSchlüssel), nameof(IstAubFolgeSchlüssel));
            this.SetValue<bool>((Item.IstAUBKindkrankSchlüssel), nameof(IstAubKindkrankSchlüssel));
            this.SetValue<bool>((Item.IstAUBSchlüssel), nameof(IstAubSchlüssel));
            this.SetValue<bool>((Item.IstUrlaubSchlüssel), nameof(IstUrlaubSchlüssel));
            this.SetValue<bool>((Item.Untermenue), nameof(Untermenue));
        }

        /// <summary>
        /// The mirror of ReadValues: base fields first, then each field is assigned only when
        /// object.Equals reports a difference. Two nulls count as equal, so a null
        /// AnwesenheitsschluesselID on both sides leaves the entity untouched.
        /// </summary>
        public override void WriteValues(AnwesenheitsschluesselMandanten Item)
        {
            if (Item == null)
            {
                throw new System.ArgumentNullException();
            }
            
            base.WriteValues(Item);
            if (!object.Equals(Item.AnwesenheitsschluesselID, this.AnwesenheitsschluesselID))
            {
                Item.AnwesenheitsschluesselID = this.AnwesenheitsschluesselID;
            }
            if (!object.Equals(Item.MandantID, this.MandantID))
            {
                Item.MandantID = this.MandantID;
            }
            if (!object.Equals(Item.IstAUBFolgeSchlüssel, this.IstAubFolgeSchlüssel))
            {
                Item.IstAUBFolgeSchlüssel = this.IstAubFolgeSchlüssel;
            }
            if (!object.Equals(Item.IstAUBKindkrankSchlüssel, this.IstAubKindkrankSchlüssel))
            {
                Item.IstAUBKindkrankSchlüssel = this.IstAubKindkrankSchlüssel;
            }
            if (!object.Equals(Item.IstAUBSchlüssel, this.IstAubSchlüssel))
            {
                Item.IstAUBSchlüssel = this.IstAubSchlüssel;
            }
            if (!object.Equals(Item.IstUrlaubSchlüssel, this.IstUrlaubSchlüssel))
            {
                Item.IstUrlaubSchlüssel = this.IstUrlaubSchlüssel;
            }
            if (!object.Equals(Item.Untermenue, this.Untermenue))
            {
                Item.Untermenue = this.Untermenue;
            }
        }
        /// <summary>
        /// For example, Symbol "X1" and Bezeichnung "Test" give "X1: Test". A null part adds
        /// nothing, giving ": Test".
        /// </summary>
        public override string? ToString()
        {
            return this.Symbol + ": " + this.Bezeichnung;
        }
    }
}
