/*
 * Maps one database record of type AnwesenheitsschluesselMassnahmen onto bindable view-model
 * properties and writes edits back to the database. ReadValues copies the record's fields into the
 * property store after the base class has read its shared fields, and WriteValues copies them back
 * in the same order. SaveAsync opens a fresh data context, either adds a new record or loads the
 * existing one by ID, applies WriteValues, saves, and then keeps the saved record as OriginalItem.
 * The owning list view model is passed in at construction and exposed through a typed Parent
 * property.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Events;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    /// <summary>
    /// Wird in AwSchlüsselMnListViewModel verwendert
    /// </summary>
    public class AwSchlüsselMnEditViewModel : AwSchlüsselBaseEditViewModel<AnwesenheitsschluesselMassnahmen>
    {
        /// <summary>
        /// The record goes to the base constructor first, and only then is the parent list view
        /// model stored in the base Parent slot.
        /// </summary>
        public AwSchlüsselMnEditViewModel(AwSchlüsselMnListViewModel ParentViewModel, AnwesenheitsschluesselMassnahmen DbItem)
        : base(DbItem)
        {
            base.Parent = ParentViewModel;
        }

        /// <summary>
        /// Hides the base Parent with a typed getter. The cast throws InvalidCastException if
        /// base.Parent holds any other type.
        /// </summary>
        public new AwSchlüsselMnListViewModel Parent
        {
            get
            {
                return (AwSchlüsselMnListViewModel)base.Parent;
            }
        }

        public int? AnwesenheitsschluesselID { get => GetValue<int?>(); set => SetValue(value); }
        public int AuftragID { get => GetValue<int>(); set => SetValue(value); }
        public bool IstAubFolgeSchlüssel { get => GetValue<bool>(); set => SetValue(value); }
        public bool IstAubKindkrankSchlüssel { get => GetValue<bool>(); set => SetValue(value); }
        public bool IstAubSchlüssel { get => GetValue<bool>(); set => SetValue(value); }
        public bool IstTätigkeitSchlüssel { get => GetValue<bool>(); set => SetValue(value); }
        public bool IstUnterrichtSchlüssel { get => GetValue<bool>(); set => SetValue(value); }
        public bool IstUrlaubSchlüssel { get => GetValue<bool>(); set => SetValue(value); }
        public bool IstBamfParagraph14 { get => GetValue<bool>(); set => SetValue(value); }
        public bool Untermenue { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// Fails with ArgumentNullException on a null record before any field is read. The base
        /// fields are read first, then the fields specific to this record type.
        /// </summary>
        public override void ReadValues(AnwesenheitsschluesselMassnahmen Item)
        {
            if (Item == null)
            {
                throw new ArgumentNullException();
            }

            base.ReadValues(Item);

            // Each value is stored under the nameof of its matching property, so the getters above
            // return the loaded values.
            SetValue(Item.AnwesenheitsschluesselID, nameof(AnwesenheitsschluesselID));
            SetValue(Item.AuftragID, nameof(AuftragID));
            SetValue(Item.IstAUBFolgeSchlüssel, nameof(IstAubFolgeSchlüssel));
            SetValue(Item.IstAUBKindkrankSchlüssel, nameof(IstAubKindkrankSchlüssel));
            SetValue(Item.IstAUBSchlüssel, nameof(IstAubSchlüssel));
            SetValue(Item.IstTätigkeitSchlüssel, nameof(IstTätigkeitSchlüssel));
            SetValue(Item.IstUnterrichtSchlüssel, nameof(IstUnterrichtSchlüssel));
            SetValue(Item.IstUrlaubSchlüssel, nameof(IstUrlaubSchlüssel));
            SetValue(Item.IstBamfParagraph14, nameof(IstBamfParagraph14));
            SetValue(Item.Untermenue, nameof(Untermenue));
        }

        /// <summary>
        /// Mirrors ReadValues. Base fields are written first, then each field of this type.
        /// </summary>
        public override void WriteValues(AnwesenheitsschluesselMassnahmen Item)
        {
            if (Item == null)
            {
                throw new ArgumentNullException();
            }

            base.WriteValues(Item);

            // A field is assigned only when its value differs, so fields whose value is unchanged
            // are left unassigned on the entity.
            if (!Item.AnwesenheitsschluesselID.Equals(AnwesenheitsschluesselID)) Item.AnwesenheitsschluesselID = AnwesenheitsschluesselID;
            if (!Item.AuftragID.Equals(AuftragID)) Item.AuftragID = AuftragID;
            if (!Item.IstAUBFolgeSchlüssel.Equals(IstAubFolgeSchlüssel)) Item.IstAUBFolgeSchlüssel = IstAubFolgeSchlüssel;
            if (!Item.IstAUBKindkrankSchlüssel.Equals(IstAubKindkrankSchlüssel)) Item.IstAUBKindkrankSchlüssel = IstAubKindkrankSchlüssel;
            if (!Item.IstAUBSchlüssel.Equals(IstAubSchlüssel)) Item.IstAUBSchlüssel = IstAubSchlüssel;
            if (!Item.IstTätigkeitSchlüssel.Equals(IstTätigkeitSchlüssel)) Item.IstTätigkeitSchlüssel = IstTätigkeitSchlüssel;
            if (!Item.IstUnterrichtSchlüssel.Equals(IstUnterrichtSchlüssel)) Item.IstUnterrichtSchlüssel = IstUnterrichtSchlüssel;
            if (!Item.IstUrlaubSchlüssel.Equals(IstUrlaubSchlüssel)) Item.IstUrlaubSchlüssel = IstUrlaubSchlüssel;
            if (!Item.IstBamfParagraph14.Equals(IstBamfParagraph14)) Item.IstBamfParagraph14 = IstBamfParagraph14;
            if (!Item.Untermenue.Equals(Untermenue)) Item.Untermenue = Untermenue;
        }

        public override string ToString()
        {
            // Joins the two base fields with " - ". For example, Symbol "U" and Bezeichnung
            // "Urlaub" give "U - Urlaub".
            return Symbol + " - " + Bezeichnung;
        }

        public override async Task<object> SaveAsync()
        {
            // The context is created for this one save and disposed when the method ends, so
            // editItem is tracked only within this call.
            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(SaveAsync));

            AnwesenheitsschluesselMassnahmen editItem;

            //Neuer Datensatz
            //AnwesenheitsschluesselID soll auf null bleiben, wir benötigen die neue ID später...
            if (ID == 0)
            {
                //... auch für Logging-Zwecke...
                Log.Info($"Neuer Anwesenheitsschlüssel mit Symbol {this.Symbol}.");
                editItem = new AnwesenheitsschluesselMassnahmen();
                db.Anwesenheitsschluessel.Add(editItem);
            }
            //... und vorhandene Datensätze!
            else
            {
                //... auch für Logging-Zwecke...
                Log.Info($"Anwesenheitsschlüssel mit Id {this.ID} wurde geändert.");
                // SingleOrDefault returns null when no record has this ID and throws if more than
                // one matches.
                editItem = db.AnwesenheitsschluesselMassnahmen.SingleOrDefault(x => x.ID == ID);
            }

            // Only the lookup branch can yield null. A newly created record is never null here.
            if (editItem == null)
            {
                throw new EntityNotFoundException(ID);
            }

            WriteValues(editItem);
            // Changes are written only after WriteValues has copied every field onto the tracked
            // entity.
            await db.SaveChangesAsync();

            // The saved entity becomes OriginalItem, and the method returns this view model as the
            // result of the save.
            OriginalItem = editItem;

            return this;
        }
    }
}
