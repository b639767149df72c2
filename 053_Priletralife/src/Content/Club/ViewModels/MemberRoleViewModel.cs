using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Club.Models;
using Priletra.life.Content.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Threading.Tasks;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Club.ViewModels
{
    /// <summary>
    /// Represents the data state of a <see cref="MemberRoleModel"/> (e.g., a single table row)
    /// and provides properties that can be used to directly manipulate data within
    /// a collection or analyze the data being edited.
    /// </summary>
    internal class MemberRoleViewModel : SingleDbDataItemViewModel<MitgliederFunktionen>
    {
        /// <summary>
        /// Kept so RestoreOriginalValues can reload member name and LSB number as well as the role
        /// entity; replaced after every save.
        /// </summary>
        MemberRoleModel originalModel;
        /// <summary>
        /// Rank of the role entity as loaded or last saved, kept apart from OriginalItem.Rang.
        /// </summary>
        int? originalRang;
        /// <summary>
        /// Creates a new view model instance.
        /// </summary>
        /// <param name="item">The data model for this view model</param>
        public MemberRoleViewModel(MemberRoleModel item)
        {
            originalModel = item;
            originalRang = item.Role.Rang;

            // Must be set before ReadMemberRoleModel, since reading Rang calls OnRangChanged,
            // which writes into OriginalItem.
            OriginalItem = item.Role;

            // Loads role, member name and LSB number in one pass so that RestoreOriginalValues
            // reuses the same path.
            ReadMemberRoleModel(item);

            // Reset value change registration for undo and save facilities
            ResetChangeTracker();
        }

        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public int? LsbNr
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public int FunktionId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string Funktionsname
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public int MitgliedId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public NameTypeViewModel MitgliedName
        {
            get => GetValue<NameTypeViewModel>();
            set => SetValue(value);
        }

        public ZeitraumTypeViewModel Zeitraum
        {
            get => GetValue<ZeitraumTypeViewModel>();
            set => SetValue(value);
        }

        public FunktionenEinstiegsgründe? Einstiegsgrund
        {
            get => GetValue<FunktionenEinstiegsgründe?>();
            set => SetValue(value);
        }

        public FunktionenAufgabegründe? Aufgabegrund
        {
            get => GetValue<FunktionenAufgabegründe?>();
            set => SetValue(value);
        }

        public string Bemerkungen
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public int Rang
        {
            get => GetValue<int>();
            // Every change of Rang, including the one made while reading values, is copied
            // straight into OriginalItem.
            set => SetValue(value, OnRangChanged);
        }

        void OnRangChanged()
        {
            OriginalItem.Rang = Rang;
        }

        /// <summary>
        /// Gets or sets a value indicating the technical journal state of the current data.
        /// </summary>
        public TechDatenType Techdaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        public override void ReadValues(MitgliederFunktionen Item)
        {
            // List data
            Id = Item.ID;
            FunktionId = Item.FunktionID;
            Funktionsname = Item.Funktionsname;
            MitgliedId = Item.MitgliedID;
            Zeitraum = new ZeitraumTypeViewModel(Item.Zeitraum, null);

            Einstiegsgrund = (FunktionenEinstiegsgründe?)Item.Einstiegsgrund;
            Aufgabegrund = (FunktionenAufgabegründe?)Item.Aufgabegrund;
            Bemerkungen = Item.Bemerkungen;
            // A role with no rank gets 9999 so it sorts after ranked roles; saving then stores
            // 9999 rather than null.
            Rang = Item.Rang ?? 9999;

            // Technical journal states
            Techdaten = new TechDatenType();
            WriteTechDaten(Techdaten, Item.TechDaten);
        }

        /// <summary>
        /// Writes the values entered in the editor controls of the current view model into a supplied
        /// instance of the <see cref="MitgliederFunktionen"/> data model class for saving the changes.
        /// </summary>
        /// <param name="Item">The data model</param>
        public override void WriteValues(MitgliederFunktionen Item)
        {
            // Each assignment is guarded so unchanged values are not written back to the tracked
            // entity.
            if (!Equals(Item.FunktionID, FunktionId))
                Item.FunktionID = FunktionId;

            if (!Equals(Item.Funktionsname, Funktionsname))
                Item.Funktionsname = Funktionsname;

            if (!Equals(Item.MitgliedID, MitgliedId))
                Item.MitgliedID = MitgliedId;

            // Zeitraum writes into the entity's own period value rather than replacing it.
            Zeitraum.WriteValues(Item.Zeitraum);

            if (!Equals(Item.Einstiegsgrund, (int?)Einstiegsgrund))
                Item.Einstiegsgrund = (int?)Einstiegsgrund;
            if (!Equals(Item.Aufgabegrund, (int?)Aufgabegrund))
                Item.Aufgabegrund = (int?)Aufgabegrund;
            if (!Equals(Item.Bemerkungen, Bemerkungen))
                Item.Bemerkungen = Bemerkungen;
            if (!Equals(Item.Rang, Rang))
                Item.Rang = Rang;

            // Update techdaten
            WriteTechDaten(Item.TechDaten, Techdaten);
        }

        private void ReadMemberRoleModel(MemberRoleModel memberRoleModel)
        {
            ReadValues(memberRoleModel.Role);
            ReadMember(memberRoleModel.MemberName);
            ReadLsbNr(memberRoleModel.LsbNr);
        }

        private void ReadMember(NameType memberName)
        {
            // With no member name the previous MitgliedName stays as it was, including after a
            // restore.
            if (memberName != null)
            {
                MitgliedName = new NameTypeViewModel(memberName, null);
            }
        }

        private void ReadLsbNr(int? itemLsbNr)
        {
            LsbNr = itemLsbNr;
        }

        /// <summary>
        /// Restores the data saved at the time of instantiation of the current view model.
        /// At this time, the original data was passed as an argument of the constructor.
        /// </summary>
        public override void RestoreOriginalValues()
        {
            if (originalModel != null)
            {
                originalModel.Role.Rang = originalRang;
                ReadMemberRoleModel(originalModel);
            }

            ResetChangeTracker();
        }

        /// <summary>
        /// async void: exceptions from saving are not returned to the caller.
        /// </summary>
        public async void SaveData()
        {
            await SaveDataAsync();
        }

        private async Task SaveDataAsync()
        {
            await using var db = ConnectionManager.NewDataContext("SaveDataAsync");

            // An Id of 0 marks a role entry not yet stored in the database.
            bool isNew = Id == 0;
            MitgliederFunktionen originalRole;
            if (isNew)
                originalRole = new MitgliederFunktionen();
            else
                originalRole = await db.MitgliederFunktionen.SingleAsync(f => f.ID == Id);

            Funktionen role = await db.Funktionen.FirstOrDefaultAsync(f => f.ID == FunktionId);
            // role is null when FunktionId matches no Funktionen row; the LSB number is then null.
            int? lsbNr = role?.LsbNr;

            // The LSB number is always taken from the chosen function, not kept from the loaded
            // entry.
            LsbNr = lsbNr;
            // Write data to the model class instance
            WriteValues(originalRole);

            if (isNew)
                db.MitgliederFunktionen.Add(originalRole);

            await db.SaveChangesAsync();

            // Refresh the original values
            OriginalItem = originalRole;
            originalRang = originalRole.Rang;
            // The member is read again so the rebuilt model carries the stored member name.
            Mitglieder memberData = await db.Mitglieder.SingleAsync(m => m.ID == MitgliedId);
            originalModel = new MemberRoleModel()
            {
                LsbNr = lsbNr,
                MemberName = memberData.Name,
                Role = originalRole
            };
            // Reloads all properties from the saved entity, which also sets Id for a new entry,
            // and clears the change tracker.
            RestoreOriginalValues();
        }

        public override string ToString()
        {
            return Funktionsname;
        }

        /// <summary>
        /// Gets a value indicating, if this model supports saving the techdaten.
        /// </summary>
        public override bool SupportsTechDaten => true;
    }
}
