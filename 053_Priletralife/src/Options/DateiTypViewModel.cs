/*
 * Holds one Dokumententypen row as editable properties for the file-type options page. It saves or
 * soft-deletes the row through a new data context for each attempt. ReadValues copies the entity
 * into the properties and resolves an icon template from the application resources. WriteValues
 * copies changed values back onto an entity. UpdateItemAsync inserts the held entity when Id is 0
 * and otherwise loads the stored row by Id, writes the properties onto it, saves, and re-reads it.
 * Both database methods run again after a failure for as long as the user answers retry in the
 * error dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;

namespace Priletra.life.Options
{
    public class DateiTypViewModel : SingleDbDataItemViewModel<Dokumententypen>
    {
        public DateiTypViewModel(Dokumententypen dokumententypen) : base(dokumententypen)
        {
        }
        
        public int Id
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string Dateierweiterungen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Bezeichnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Not stored in the entity; GetIcon fills it from Icon each time ReadValues runs.
        /// </summary>
        public DataTemplate IconTemplate
        {
            get { return GetValue<DataTemplate>(); }
            set { SetValue(value); }
        }

        public int? Icon
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public Priletra.life.data.ValueTypeClasses.TechDatenType TechDaten
        {
            get { return GetValue<Priletra.life.data.ValueTypeClasses.TechDatenType>(); }
            set { SetValue(value); }
        }

        public override void ReadValues(Dokumententypen Item)
        {
            Id = Item.Id;
            Dateierweiterungen = Item.Dateierweiterungen;
            Bezeichnung = Item.Bezeichnung;
            Icon = Item.Icon;
            TechDaten = Item.TechDaten;
            
            // Icon is assigned before this call because GetIcon reads it.
            GetIcon();
        }

        private void GetIcon()
        {
            // A null Icon is treated as 0.
            int icon = Icon.GetValueOrDefault();
            
            // The number is cast to DokumentenBibliothek.DokumentIcons, and that enum member's
            // name is used as the resource key. FindResource throws when no resource has that key,
            // so ReadValues throws as well.
            IconTemplate = (DataTemplate) Application.Current.FindResource(Enum.GetName((DokumentenBibliothek.DokumentIcons) icon));
        }

        public override void WriteValues(Dokumententypen Item)
        {
            // Each field is assigned only when it differs, so unchanged entity properties are not
            // touched. Id is never written here; it only comes from the entity.
            if (!object.Equals(Item.Dateierweiterungen, Dateierweiterungen))
            {
                Item.Dateierweiterungen = Dateierweiterungen;
            }

            if (!object.Equals(Item.Bezeichnung, Bezeichnung))
            {
                Item.Bezeichnung = Bezeichnung;
            }

            if (!object.Equals(Item.Icon, Icon))
            {
                Item.Icon = Icon;
            }
            
            // WriteTechDaten takes the target first, so this copies the view model's TechDaten
            // onto the entity's.
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        public override bool SupportsTechDaten => true;
        
        /// <summary>
        /// Returns true once a save has changed at least one row, and false only after the user
        /// cancels the error dialog. The finally block disposes each attempt's context before any
        /// retry.
        /// </summary>
        public async Task<bool> UpdateItemAsync()
        {
            do
            {
                try
                {
                    QlDataContext context = ConnectionManager.NewDataContext("UpdateItemAsync");

                    try
                    {
                        // Id 0 marks an entity that has not been saved yet. After the save,
                        // ReadValues re-reads the entity, so a key set during the save shows up in
                        // Id.
                        bool isNew = Id == 0;

                        Dokumententypen documentType;
                        
                        if (isNew)
                        {
                            documentType = OriginalItem;
                            // A new row gets the current client's id, which is the same value
                            // LoadFileTypesAsync filters on, so the row is listed on the next
                            // load.
                            documentType.MandantenId = IdentityManager.ClientId;
                            
                            await context.Dokumententypen.AddAsync(OriginalItem);
                        }
                        else
                        {
                            // SingleAsync throws when no row, or more than one row, has this Id.
                            // That exception ends up in the retry dialog below.
                            documentType = await context.Dokumententypen.SingleAsync(dt => dt.Id == Id);
                        }

                        WriteValues(documentType);

                        if (await context.SaveChangesAsync() > 0)
                        {
                            Log.Info($"Dateityp {(isNew ? "hinzugefügt" : "aktualisiert")}: Id {Id}");

                            // The saved entity becomes OriginalItem and the properties are
                            // refreshed from it. A new item therefore carries its stored Id, and a
                            // later call takes the update path.
                            OriginalItem = documentType;
                            ReadValues(OriginalItem);

                            return true;
                        }
                    }
                    finally
                    {
                        if (context != null)
                        {
                            await context.DisposeAsync();
                        }
                    }
                }
                catch (Exception exc)
                {
                    Log.Info($"Dateityp::UpdateItemAsync - Exception: {exc.Message}");

                    // Cancel leaves the loop, and the method returns false. Retry starts a new
                    // attempt with a fresh context.
                    if (Raldero.Components.Dialogs.Msg.Show("Vordefinierte Daten", "Fehler beim Speichern", "Es trat ein Fehler beim Speichern auf." + "<br />" + "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                            Raldero.Components.Dialogs.MsgButtons.retrycancel, Raldero.Components.Dialogs.MsgIcons.error, Raldero.Components.Dialogs.MsgResult.retry) == Raldero.Components.Dialogs.MsgResult.cancel)
                    {
                        break;
                    }
                }
            } while (true);

            return false;
        }

        public async Task<bool> DeleteItemAsync()
        {
            // An item that was never saved has no row to delete, so it counts as deleted and the
            // caller can drop it from the list.
            if (Id == 0)
            {
                return true;
            }
            
            do
            {
                try
                {
                    QlDataContext context = ConnectionManager.NewDataContext("DeleteItemAsync");

                    try
                    {
                        Dokumententypen dokumentTypen = await context.Dokumententypen.SingleAsync(dt => dt.Id == Id);
                        // The row is not removed: DeletedNow is called on its TechDaten and the
                        // change is saved. LoadFileTypesAsync only loads rows whose
                        // TechDaten.Geloescht is false.
                        dokumentTypen.TechDaten.DeletedNow();
  
                        if (await context.SaveChangesAsync() > 0)
                        {
                            Log.Info($"Dateityp Id: {Id} gelöscht");
                            return true;
                        }
                        
                    }
                    finally
                    {
                        if (context != null)
                        {
                            await context.DisposeAsync();
                        }
                    }
                }
                catch (Exception exc)
                {
                    Log.Info($"Dateityp::DeleteItemAsync - Exception: {exc.Message}");

                    if (Raldero.Components.Dialogs.Msg.Show("Vordefinierte Daten", "Fehler beim Speichern", "Es trat ein Fehler beim Speichern auf." + "<br />" + "Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                            Raldero.Components.Dialogs.MsgButtons.retrycancel, Raldero.Components.Dialogs.MsgIcons.error, Raldero.Components.Dialogs.MsgResult.retry) == Raldero.Components.Dialogs.MsgResult.cancel)
                    {
                        break;
                    }
                }
            } while (true);

            return false;
        }
    }
}
