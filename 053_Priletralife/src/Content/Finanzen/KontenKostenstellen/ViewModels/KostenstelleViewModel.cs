/*
 * Wraps a Kostenstellen entity for editing and saving. ReadValues copies the entity's fields into
 * change-tracked properties and WriteValues copies them back. UpdateItemAsync and DeleteDataAsync
 * each open their own data context, load or attach the entity, apply WriteValues and save. After a
 * successful update the properties are reloaded from the saved entity and the change tracker is
 * reset, so the next save compares against the stored state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.Infrastructure.Persistence;
using Priletra.life.Infrastructure;
using Raldero.Components.Dialogs;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Extensions.ValueTypes;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels
{
    public class KostenstelleViewModel : SingleDbDataItemViewModel<Kostenstellen>
    {
        public KostenstelleViewModel(Kostenstellen DbItem) : base(DbItem) { }

        public  int ID  { get => GetValue<int>() ; set => SetValue(value); }
        public  string KostenstellenNr  { get => GetValue<string>() ; set => SetValue(value); }
        public  string Bezeichnung  { get =>GetValue<string>() ; set => SetValue(value); }
        public  string Kurzbezeichnung  { get => GetValue<string>() ; set => SetValue(value); }
        public  int WirtschaftsjahrID { get => GetValue<int>(); set => SetValue(value); }
        public  Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten { get => GetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>(); set => SetValue(value); }

        public override bool SupportsTechDaten => true;

        /// <summary>
        /// KostNr on the entity maps to KostenstellenNr here. TechDaten receives a new
        /// TechDatenType filled by WriteTechDaten, so the property does not hold the entity's own
        /// object.
        /// </summary>
        public override void ReadValues(Kostenstellen Item)
        {
            ID  = Item.ID;
            KostenstellenNr  = Item.KostNr;
            Bezeichnung  = Item.Bezeichnung;
            Kurzbezeichnung  = Item.Kurzbezeichnung;
            WirtschaftsjahrID = Item.WirtschaftsjahrID;
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);
        }



        /// <summary>
        /// Each field is assigned only when its value differs. ID is read in ReadValues but never
        /// written back. Tech data is always passed through WriteTechDaten.
        /// </summary>
        public override void WriteValues(Kostenstellen Item)
        {
            if (!object.Equals(Item.KostNr,KostenstellenNr)) { Item.KostNr = KostenstellenNr; }
            if (!object.Equals(Item.WirtschaftsjahrID,WirtschaftsjahrID)) { Item.WirtschaftsjahrID = WirtschaftsjahrID; }
            if (!object.Equals(Item.Bezeichnung,Bezeichnung)) { Item.Bezeichnung = Bezeichnung; }
            if (!object.Equals(Item.Kurzbezeichnung,Kurzbezeichnung)) { Item.Kurzbezeichnung = Kurzbezeichnung; }
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        public async Task<bool> UpdateItemAsync()
        {
            // The loop runs again only when the user picks Retry in the error dialog. Any path
            // that returns true leaves the loop directly.
            bool retry = false;
            do
            {
                try
                {
                    // The context is created inside the try, so every retry works on a fresh
                    // context, and each one is disposed when its pass ends.
                    await using QlDataContext db = ConnectionManager.NewDataContext("UpdateItemAsync");

                    // ID 0 marks a new item, and OriginalItem itself is attached as added.
                    // Otherwise the row is loaded by ID; SingleAsync throws when there is no row
                    // or more than one, and that ends up in the catch below.
                    bool isAdd = ID == 0;
                    Kostenstellen kostenstelle;
                    if (isAdd)
                    {
                        kostenstelle = OriginalItem;
                        await db.Kostenstellen.AddAsync(kostenstelle);
                    }
                    else
                    {
                        kostenstelle = await db.Kostenstellen.SingleAsync(kst => kst.ID == ID);
                    }
                    WriteValues(kostenstelle);

                    // When HasChanges reports nothing, the method returns true without saving,
                    // which for a new item means nothing is inserted.
                    if (!HasChanges)
                    {
                        return true;
                    }

                    await db.SaveChangesAsync();

                    Log.Info($"KostenstelleViewModel {(isAdd ? "hinzugefügt" : "aktualisiert")}: Id {ID}");

                    // Refreshing from the saved entity lets values set during saving reach the
                    // properties. OriginalItem now points to that entity.
                    ReadValues(kostenstelle);
                    OriginalItem = kostenstelle;
                    ResetChangeTracker();

                    return true;
                }
                catch (Exception ex)
                {
                    Log.Info("KostenstelleViewModel::UpdateItemAsync - Exception: " + ex.Message);
                    // Retry is the preselected button; Abort or Ignore end the loop and the method
                    // returns false.
                    retry = Msg.Show("Ablaufplan", "Fehler beim Speichern"
                                      , "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support."
                                      , MsgButtons.AbortRetryIgnore, MsgIcons.Stop, MsgResult.Retry, ex) == MsgResult.Retry;
                }
            }
            while (retry);
            return false;
        }

        public async Task<bool> DeleteDataAsync()
        {
            await using QlDataContext db = ConnectionManager.NewDataContext("DeleteDataAsync");
            // A missing row gives null here; more than one matching row throws, and this method
            // has no catch.
            var kostenstelle = await db.Kostenstellen.SingleOrDefaultAsync(kst=>kst.ID == this.ID );
            if(kostenstelle != null)
            {
                // The row is not removed: DeletedNow is called on the tech data, which WriteValues
                // copies to the entity before saving. The result is true only when at least one
                // row was written.
                this.TechDaten.DeletedNow();
                this.WriteValues(kostenstelle);
                return (await db.SaveChangesAsync()) > 0;
            }
            else
            {
                return true; // Nichts vorhanden ist okay
            }
        }
    }
}
