/*
 * Serves the master-data tab of an order and edits the order that the parent page view model
 * holds. LoadData takes that parent from the navigation parameter, rebuilds its InGe wrapper and
 * exposes its current order as Data, so it must run before SaveData. SaveData writes the parent's
 * values back and drops placeholder locations. It then validates the order, adjusting step names
 * first, and saves through the parent's database context under the parent's lock. After a save it
 * refreshes Data and marks dependent pages for reload. Exceptions lead to an Ignore/Cancel/Retry
 * dialog that can repeat the whole sequence.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using seltania.controlsWPF.ValueConverter;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Plugins;
using Priletra.life.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Enums;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Auftrag.InGe.ViewModels;
using Raldero.bamf.inge;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    /// <summary>
    /// Model-Klasse für die Page [Stammdaten] im TabControl des Auftrags.
    /// Zeigt dort die verschiedenen Stammdaten an und bietet ComboBoxen für Listen.
    /// </summary>
    public class MainDataViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Assigned only in LoadData and null before it, so saving before loading fails with a
        /// NullReferenceException.
        /// </summary>
        internal AuftraegeBearbeitenPageViewModel Parent;

        public AuftragViewModel Data
        {
            get { return GetValue<AuftragViewModel>(nameof(Data)); }
            private set { SetValue(value, nameof(Data)); }
        }

        public override void LoadData(LoadEventMessage data)
        {
            Parent = (AuftraegeBearbeitenPageViewModel)NavigationParameter;
            // A new InGe wrapper is built from the original entity on every load, and it is set
            // before Data so bindings see the fresh wrapper.
            Parent.ActAuftrag.InGeDaten = new AuftragInGeDatenViewModel(Parent.ActAuftrag.OriginalItem.InGeDaten);
            Data = Parent.ActAuftrag;
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        /// <summary>
        /// Both request handlers always agree, so loading and saving are never vetoed at request
        /// time.
        /// </summary>
        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            // The loop repeats only when the error dialog returns something other than Ignore or
            // Cancel, and each pass runs every step again from WriteAuftragValues.
            while (true)
            {
                try
                {
                    Parent.WriteAuftragValues();
                    // Rows with ID 0 and StandortID 0 are unsaved and have no location. ToArray
                    // takes a snapshot so that removing them does not change the collection being
                    // enumerated.
                    foreach (AuftraegeDurchführungsorte af in Data.OriginalItem.Durchführungsorte
                                                                .Where(x => x.ID == 0 && x.StandortID == 0).ToArray()) //remove "empty OrignalData"
                        Data.OriginalItem.Durchführungsorte.Remove(af);

                    // A failed check returns false without saving, but the placeholder locations
                    // have already been removed.
                    if (CheckUpdateRequirements() == false) return false; //Details werden im Check angezeigt

                    // The database is touched only inside the lock scope and only when changes are
                    // reported; otherwise the method still returns true.
                    using (Parent.dbLock.EnterScope())
                        if (Parent.db.HasChanges(true))
                        {
                            // The change timestamp is set before SaveChanges so that it is stored
                            // in the same save.
                            Data.OriginalItem.TechDaten.ChangedNow();
                            Parent.db.SaveChanges();
                            // Rereading the saved entity and then resetting the tracker leaves the
                            // page unchanged after a successful save.
                            Data.ReadValues(Data.OriginalItem);
                            Data.ResetChangeTracker();

                            ReloadDependentData();
                        }
                    return true;
                }
                catch (Exception ex)
                {
                    // Ignore reports success although nothing was saved, Cancel aborts, and any
                    // other answer retries.
                    var result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex);
                    if (result == MsgResult.IgnoreButton) return true;
                    if (result == MsgResult.Cancel) return false;
                }
            }
        }

        /// <summary>
        /// Marks three list pages for reload and reloads the order container so that they show the
        /// saved state.
        /// </summary>
        private static void ReloadDependentData()
        {   //bad solution but best way to reload form
            BasePage.MustReload(typeof(AuftraegePage));
            BasePage.MustReload(typeof(KursmeldungenPage));
            BasePage.MustReload(typeof(AuftraegeKursnetPage));

            AuftragContainer.ReloadAuftrag();
        }

        private bool CheckUpdateRequirements()
        {
            EnsureAbschnittNames();

            // A null value means no errors, and appending to null works because C# treats null as
            // empty in string concatenation.
            string errorMsg = null;
            if (string.IsNullOrEmpty(Data.Leistungstitel))
                errorMsg += "- Feld \"Leistungstitel\" darf nicht leer sein<br />";
            if (string.IsNullOrEmpty(Data.Anzeigename))
                errorMsg += "- Feld \"Anzeigename\" darf nicht leer sein<br />";
            if (Data.TypID == null)
                errorMsg += "- der \"Auftragstyp\" muss angegeben sein<br />";

            if (errorMsg != null)
            {
                Msg.Show("Auftrag speichern", "Speichern nicht möglich", "Es müssen vor dem Speichern alle Pflichtfelder ausgefüllt werden. Folgende Fehler sind aufgetreten:<br /><br />" + errorMsg + "<br />Beheben Sie die Probleme, bevor Sie den Auftrag speichern oder brechen Sie den Vorgang ab.");
                return false;
            }

            // The loop works on a snapshot of the interruptions. An interruption without a reason
            // and without dates is soft-deleted silently. One without a reason but with a date
            // opens a dialog, and Button1 soft-deletes it. Setting the reason keeps a deleted row
            // from counting as empty.
            foreach (AuftraegeUnterbrechungen item in Data.OriginalItem.Unterbrechungen.ToArray())
            {
                if ((String.IsNullOrEmpty(item.Grund)) &&
                    (((item.Zeitraum.Von == null) && (item.Zeitraum.Bis == null)) ||
                    (Msg.Show("Auftrag speichern", "Daten unvollständig", "Sie haben Unterbrechungen hinzugefügt, bei denen Angaben Fehlen. Alle Felder sind Pflichtfelder. Wie möchten Sie fortfahren?", new MsgCustomButtons { MsgButtons= MsgButtons.YesNo, Button1Content= "Unterbrechung löschen" , Button2Content= "Eingabe korrigieren" }, MsgIcons.Warning) == MsgResult.Button1))
                    )
                { item.Grund = "durch User gelöscht"; item.TechDaten.DeletedNow(); continue; }  //warum nicht einfach löschen? (wegen DeleteQuestion und da unklar ist, das durch hinzufügen/löschen nicht auch eine änderung am eigentlichne Auftragsdaten vorliegt)

                // Reached when the user chose to correct an entry, for example one with an empty
                // reason, Von set and Bis null; the save is then aborted without a further
                // message.
                if ((String.IsNullOrEmpty(item.Grund

                    )) && ((item.Zeitraum.Von != null) || (item.Zeitraum.Bis != null)))
                    return false;
            }

            // Here errorMsg is still null, because earlier errors have already returned.
            // Soft-deleted steps are ignored. A missing name stops the loop, so missing
            // abbreviations of later steps are not listed.
            if (Data.VerwendetStufen)
            {
                foreach (AuftraegeStufen item in Data.OriginalItem.Stufen.Where(s => !s.TechDaten.Geloescht).ToArray())
                {
                    if (String.IsNullOrEmpty(item.Bezeichnung))
                    {
                        errorMsg += "- bei mindestens einer Stufe fehlt die Bezeichnung<br />";
                        break;
                    }
                    if (String.IsNullOrEmpty(item.Kuerzel)) errorMsg += "- bei der Stufe \"" + item.Bezeichnung + "\" fehlt das Kürzel<br />";
                }
                var remainingStufen = Data.OriginalItem.Stufen.Where(s => !s.TechDaten.Geloescht).ToArray();
                // Having no remaining steps aborts with its own message before any collected
                // errors are shown.
                if (remainingStufen.Length == 0)
                {
                    Msg.Show("Auftrag speichern", "Keine Abschnitte vorhanden", "Dieser Auftrag verwendet Abschnitte, jedoch wurden keine Abschnitte angelegt. Korrigieren Sie dies, bevor Sie fortfahren.");
                    return false;
                }
                if (errorMsg != null)
                {
                    Msg.Show("Auftrag speichern", "Speichern nicht möglich", "Es müssen vor dem Speichern alle Pflichtfelder ausgefüllt werden. Folgende Fehler sind aufgetreten:<br /><br />" + errorMsg + "<br />Beheben Sie die Probleme, bevor Sie den Auftrag speichern oder brechen Sie den Vorgang ab.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For order types with InGe support, each step that has IntKAbschnitt takes the Name and
        /// ShortName of its BamfKursabschnitte display attribute. This covers deleted steps as
        /// well, and it runs before validation checks the names.
        /// </summary>
        private void EnsureAbschnittNames()
        {
            // A null Typ yields null, which is not true, so the adjustment is skipped.
            if (Data.Typ?.InGeUnterstuetzung == true)
            {
                foreach (AuftraegeStufen stufe in Data.OriginalItem.Stufen)
                {
                    if (stufe.IntKAbschnitt.HasValue)
                    {
                        DisplayAttribute displayAttribute = EnumToDisplayAttributeConverter.Instance.Convert((BamfKursabschnitte)stufe.IntKAbschnitt.Value);
                        if (stufe.Bezeichnung != displayAttribute.Name)
                        {
                            stufe.Bezeichnung = displayAttribute.Name;
                        }

                        if (stufe.Kuerzel != displayAttribute.ShortName)
                        {
                            stufe.Kuerzel = displayAttribute.ShortName;
                        }
                    }
                }
            }
        }
    }
}
