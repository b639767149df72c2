/*
 * Wraps one profiling template point entity in a change-tracked view model for editing and saving.
 * ReadValues copies entity columns into the wrapped properties, and WriteValues copies them back,
 * including the enhanced properties and tech data. UpdateItemAsync checks write permissions first.
 * A point with Id 0 is inserted and any other point is updated. The work runs in a fresh data
 * context, and after saving the entity is read back into the view model.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Permissions;
using Priletra.life.Reporting;
using Priletra.life.Types;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    public class ProfilePointsViewModel : SingleDbDataItemViewModel<ProfilingVorlagenPunkte>
    {
        public ProfilePointsViewModel(ProfilingVorlagenPunkte point) : base(point) { }

        /// <summary>
        /// Overwrites every wrapped property from the entity. UpdateItemAsync calls it after
        /// saving, so values the database assigned, such as the key of a new row, reach the view
        /// model.
        /// </summary>
        public override void ReadValues(ProfilingVorlagenPunkte Item)
        {
            Id = Item.ID;
            VorlageId = Item.VorlageID;
            Bezeichnung = Item.Bezeichnung;
            Kürzel = Item.Kuerzel;
            Reihenfolge = Item.Reihenfolge;
            Eigenschaften = Item.EnhancedProps;
            TechDaten = Item.TechDaten;
        }

        /// <summary>
        /// Each WriteValue call gets the view model value, the entity's current value and a setter
        /// for the entity. Eigenschaften are stored on the entity through PropertyManager as a
        /// property string, and TechDaten through WriteTechDaten.
        /// </summary>
        public override void WriteValues(ProfilingVorlagenPunkte Item)
        {
            WriteValue(Id, Item.ID, (v) => Item.ID = v);
            WriteValue(Reihenfolge, Item.Reihenfolge, (v) => Item.Reihenfolge = v);
            WriteValue(VorlageId, Item.VorlageID, (v) => Item.VorlageID = v);
            WriteValue(Bezeichnung, Item.Bezeichnung, (v) => Item.Bezeichnung = v);
            WriteValue(Kürzel, Item.Kuerzel, (v) => Item.Kuerzel = v);
            PropertyManager.SetPropertyString(Item, Eigenschaften);
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        #region Wrapped Properties

        public int Id
        {
            get { return GetValue<int>(nameof(Id)); }
            // Only ReadValues sets the Id, so a new point keeps Id 0 until it has been saved and
            // read back.
            private set { SetValue(value, nameof(Id)); }
        }

        public int Reihenfolge
        {
            get { return GetValue<int>(nameof(Reihenfolge)); }
            set { SetValue(value, nameof(Reihenfolge)); }
        }

        public int VorlageId
        {
            get { return GetValue<int>(nameof(VorlageId)); }
            set { SetValue(value, nameof(VorlageId)); }
        }

        /// <summary>
        /// With AllowEmptyStrings false, validation rejects null, empty and whitespace-only names.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Die Bezeichnung für den Wert ist obligatorisch.")]
        public string Bezeichnung
        {
            get { return GetValue<string>(nameof(Bezeichnung)); }
            set { SetValue(value, nameof(Bezeichnung)); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Das Kürzel ist obligatorisch.")]
        public string Kürzel
        {
            get { return GetValue<string>(nameof(Kürzel)); }
            set { SetValue(value, nameof(Kürzel)); }
        }

        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(nameof(TechDaten)); }
            set { SetValue(value, nameof(TechDaten)); }
        }

        public ProfilingVorlagenPunkteEnhancedProperties Eigenschaften
        {
            get { return GetValue<ProfilingVorlagenPunkteEnhancedProperties>(nameof(Eigenschaften)); }
            set { SetValue(value, nameof(Eigenschaften)); }
        }

        #endregion Wrapped Properties

        public override bool SupportsTechDaten => true;

        /// <summary>
        /// For example, Bezeichnung "Gewicht" and Kürzel "GW" give "Gewicht (GW)".
        /// </summary>
        public override string ToString() => $"{Bezeichnung} ({Kürzel})";

        internal Task<bool> UpdateItemAsync() => UpdateItemAsync(this);

        private async Task<bool> UpdateItemAsync(ProfilePointsViewModel editedPoint)
        {
            // Both checks must pass: write access to the view and permission for the command. If
            // either fails, the method throws PermissionException rather than returning false.
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "1F79C298-13BF-4AD7-875A-53C0F7A7F089", true) || !PermissionManager.ProtectCommand("1F79C298-13BF-4AD7-875A-53C0F7A7F089", "45A02F0C-3DE8-404D-B792-8F3DDC1C75DC", false))
            {
                throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Analyseprofil zu ändern.");
            }
            // An existing point without changes returns true without opening a database context. A
            // new point is always written.
            var IsAdd = editedPoint.Id == 0;
            if (!IsAdd && !editedPoint.HasChanges)
            {
                return true;
            }
            Log.Info($"Profiling Point Id {editedPoint.Id} hat Änderungen.");
            var db = ConnectionManager.NewDataContext();
            try
            {
                // SingleAsync throws if no row, or more than one row, has this ID. The exception
                // propagates after the finally block has disposed the context.
                ProfilingVorlagenPunkte dbItem = IsAdd ? new ProfilingVorlagenPunkte() : await db.ProfilingVorlagenPunkte.SingleAsync(x => x.ID == editedPoint.Id);
                if (IsAdd)
                {
                    db.ProfilingVorlagenPunkte.Add(dbItem);
                }
                // Update der Context-Werte
                editedPoint.WriteValues(dbItem);
                await db.SaveChangesAsync();
                // Reads the saved entity back so the view model matches what was stored.
                editedPoint.ReadValues(dbItem);
                Log.Info($"Profiling Punkt Id {editedPoint.Id} gespeichert.");
                return true;
            }
            finally
            {
                // Runs on success and on failure, so the context created for this save is always
                // disposed.
                if (db != null) { await db.DisposeAsync(); }
            }
        }
    }
}
