/*
 * Lists the current client's Ablaufpläne, filtered by the entity subtype being loaded and by
 * whether the view shows templates, and manages them through dialogs. LoadData takes the subtype
 * from the load message and keeps it in LoadType, so a later ViewType change reloads the same
 * subtype. Add, duplicate and edit all go through EditByDialog, which first refreshes the shared
 * category list and keeps reopening the dialog until a save succeeds or the user cancels. Deleting
 * is a soft delete that is written back per item. The class also builds flat print data and can
 * upload a plan with its contents as a template to the central data client.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.connect.core.Clients;
using Priletra.life.Content.Ziele;
using Priletra.life.data;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Infrastructure.EventMessaging;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using ValueTypeClasses = Priletra.life.data.ValueTypeClasses;
using EntityClasses = Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Ablaufpläne
{
    public class AblaufplänePageViewModel : ListDataItemsViewModel<IAblaufplanViewModel>, ISupportPrinting
    {
        /// <summary>
        /// Only grows: LoadCategoriesAsync appends categories that are not yet in the list, and
        /// nothing here clears it, so the list stays free of duplicates across repeated edits.
        /// </summary>
        readonly List<string>         categories            = new List<string>();
        /// <summary>
        /// EditByDialog checks the Id of the clicked command: OK saves and Cancel restores the
        /// original values.
        /// </summary>
        readonly DevExpress.Mvvm.UICommand OkDialogCommand     = new DevExpress.Mvvm.UICommand() { Id = DevExpress.Mvvm.MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        readonly DevExpress.Mvvm.UICommand CancelDialogCommand = new DevExpress.Mvvm.UICommand() { Id = DevExpress.Mvvm.MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        /// <summary>
        /// Holds the subtype from the last load message so that OnViewTypeChanged can reload the
        /// same kind of plans; a null value selects the base-type query.
        /// </summary>
        Type LoadType;

        #region Properties

        #region ISupportPrinting

        /// <summary>
        /// Print settings for ISupportPrinting; the printable data itself comes from
        /// GetPrintDataAsync.
        /// </summary>
        public PrintDocument PrintDocument { get; set; } = PrintDocument.DLLehrpläne;

        public int? PrintSubId { get; set; }

        public bool OneTimeDefinitionRequest { get; set; }

        public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Mandant;

        public bool IsExport { get; set; }

        #endregion

        public List<string> Categories => categories;

        #endregion

        #region Boundable

        /// <summary>
        /// The switch between plans and templates is shown only when either of these
        /// IdentityManager database flags is set.
        /// </summary>
        public Visibility ViewTypeSelectionVisibility => (IdentityManager.IsSeltaniaCrmDB || IdentityManager.IsSeltaniaDevDB).ToVisibility();

        /// <summary>
        /// Has no backing field, so OnViewTypeChanged raises its change notification by hand.
        /// </summary>
        public bool IsTemplateMode => ViewType == AblaufplanungViewType.AblaufplanVorlagen;

        public AblaufplanungViewType ViewType
        {
            get => GetValue<AblaufplanungViewType>();
            // SetValue calls OnViewTypeChanged only when the value actually changes.
            set => SetValue(value, OnViewTypeChanged);
        }

        void OnViewTypeChanged()
        {
            // Reloads the data, because the template filter is applied in LoadDataAsync and not in
            // the view.
            LoadData(new LoadEventMessage(this, LoadReasons.Refresh, LoadType));
            Changed(nameof(IsTemplateMode));
        }

        #endregion

        #region Buttons

        internal void StartAdd()
        {
            AddByDialog();
        }

        /// <summary>
        /// With a template, copies the plan and, after a successful save, its content rows; without
        /// one, opens an empty plan for the current client.
        /// </summary>
        internal void AddByDialog(IAblaufplanViewModel template = null)
        {
            IAblaufplanViewModel ablaufplan;
            if (template != null)
            {
                // Any answer other than Yes cancels the duplication before anything is created.
                var result = Msg.Show("Ablaufpläne", "Ablaufplan duplizieren", $"Im Folgenden wird der Ablaufplan '{template.Bezeichnung}' inklusive der Inhalten dupliziert.<br/><br/>Es wird das Bearbeitungsfenster geöffnet und Sie können etwaige Änderungen vornehmen.<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.None, MsgResult.No);
                if (result != MsgResult.Yes) return;

                // Picks the wrapper by runtime type so that the copy has the same subtype, and
                // ReadValues fills it from the template's original entity; every other type
                // becomes a plain AblaufplanViewModel.
                switch (template)
                {
                    case AusbildungsbausteinViewModel:
                        var newAusbildungsbaustein = new AusbildungsbausteinViewModel(new EntityClasses.LehrpläneAusbildungsbausteine());
                        newAusbildungsbaustein.ReadValues(template.GetOriginalItem() as EntityClasses.LehrpläneAusbildungsbausteine);
                        ablaufplan = newAusbildungsbaustein;
                        break;

                    case QualifizierungsbausteinViewModel:
                        var newQualifizierungsbaustein = new QualifizierungsbausteinViewModel(new EntityClasses.LehrpläneQualifizierungsbausteine());
                        newQualifizierungsbaustein.ReadValues(template.GetOriginalItem() as EntityClasses.LehrpläneQualifizierungsbausteine);
                        ablaufplan = newQualifizierungsbaustein;
                        break;

                    default:
                        var newAblaufplan = new AblaufplanViewModel(new EntityClasses.Lehrpläne());
                        newAblaufplan.ReadValues(template.GetOriginalItem());
                        ablaufplan = newAblaufplan;
                        break;
                }

                // An Id of 0 makes EditByDialog treat the copy as new and add it to Items.
                // Clearing TemplateId means a later upload creates a new server template instead
                // of overwriting the one belonging to the source plan.
                ablaufplan.Id = default;
                ablaufplan.TechDaten = new ValueTypeClasses.TechDatenType();
                ablaufplan.Properties.IsTemplate = IsTemplateMode;
                ablaufplan.Properties.TemplateId = null;
                // Runs only after the copy has been saved; the id passed in is the copy's saved Id
                // and becomes the LehrplanID of every copied content row.
                EditByDialog(ablaufplan, async id =>
                {
                    await using var db = ConnectionManager.NewDataContext(nameof(AddByDialog));
                    // Reads the content rows of the source plan that are not marked as deleted;
                    // deleted rows are not copied.
                    var rows = db.LehrpläneInhalte
                        .Where(x => x.LehrplanID == template.Id && x.TechDaten.Geloescht == false).ToArray();

                    foreach (var item in rows)
                    {
                        // Zeitraum is built as a new object, so the copied row does not share the
                        // source row's instance.
                        var newRow = new EntityClasses.LehrpläneInhalte
                        {
                            Abschnitt         = item.Abschnitt,
                            Abschnittsname    = item.Abschnittsname,
                            BezugARP          = item.BezugARP,
                            BezugRLP          = item.BezugRLP,
                            Kategorie         = item.Kategorie,
                            KompetenzID       = item.KompetenzID,
                            Methode           = item.Methode,
                            Reihenfolge       = item.Reihenfolge,
                            Thema             = item.Thema,
                            Eigenschaften     = item.Eigenschaften,
                            Zeitraum          = new ValueTypeClasses.RelativerZeitraumType { Einheit = item.Zeitraum.Einheit, Wert = item.Zeitraum.Wert },
                            LehrplanID        = id
                        };
                        db.LehrpläneInhalte.Add(newRow);
                    }
                    // All copied rows are written in a single save.
                    await db.SaveChangesAsync();
                });
            }
            else
            {
                // A new plan belongs to the current client and starts with a Zeitraum whose
                // Einheit is 4.
                ablaufplan = new AblaufplanViewModel(new EntityClasses.Lehrpläne
                {
                    MandantID = IdentityManager.ClientId,
                    Zeitraum  = new ValueTypeClasses.RelativerZeitraumType { Einheit = 4 },
                });
                ablaufplan.Properties.IsTemplate = IsTemplateMode;
                EditByDialog(ablaufplan);
            }
        }

        /// <summary>
        /// If nothing is selected, SelectedItem is null and AddByDialog takes the path for an empty
        /// new plan.
        /// </summary>
        internal void StartDuplicate()
        {
            AddByDialog(SelectedItem);
        }

        internal void StartEdit()
        {
            EditByDialog(SelectedItem);
        }

        /// <summary>
        /// Runs as async void, so callers do not wait for it. The loop ends on a successful save,
        /// on Cancel or on any other dialog result; a failed save opens the dialog again with the
        /// edited data.
        /// </summary>
        internal async void EditByDialog(IAblaufplanViewModel item, Func<int, Task> successAction = null)
        {
            // Brings the category list up to date before the edit view model is built.
            await LoadCategoriesAsync();

            while (true)
            {
                IDialogService dataService;
                AblaufplanEditViewModel editViewModel;
                // Templates use their own dialog service and edit view model; both dialogs share
                // the same OK and Cancel commands.
                if (item.Properties.IsTemplate)
                {
                    dataService = GetDialogService("TemplateEditDialog");
                    editViewModel = new AblaufplanTemplateEditViewModel(this, item);
                }
                else
                {
                    dataService = GetDialogService("EditDialog");
                    editViewModel = new AblaufplanEditViewModel(this, item);
                }

                var res = dataService.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Ablaufplan bearbeiten", editViewModel);
                switch (res.Id)
                {
                    case DevExpress.Mvvm.MessageResult.OK:
                        // isAdding is taken before UpdateItemAsync. After the save, item.Id is
                        // passed to successAction as the key for the copied rows.
                        item = editViewModel.Data;
                        var isAdding = item.Id == 0;

                        if (await item.UpdateItemAsync())
                        {
                            if (successAction != null) await successAction.Invoke(item.Id);
                            if (isAdding) Items.Add(item);
                            return;
                        }
                        // Save failed: break leaves only the switch, and the while loop shows the
                        // dialog again with the changed item.
                        break;
                    case DevExpress.Mvvm.MessageResult.Cancel:
                        item.RestoreOriginalValues();
                        return;
                    // Closing the dialog any other way returns without restoring the original
                    // values.
                    default:
                        return;
                }
            }
        }

        internal void StartDelete()
        {
            DeleteByDialog(SelectedItems.ToArray());
        }

        /// <summary>
        /// Each plan is marked as deleted and saved on its own. Only plans whose save succeeds are
        /// logged and removed from Items, so failed ones stay in the list.
        /// </summary>
        internal async void DeleteByDialog(IAblaufplanViewModel[] items)
        {
            var text = items.Length == 1
                ? "Möchten Sie den ausgewählten Ablaufplan wirklich löschen?"
                : $"Möchten Sie die ausgewählten {SelectedItems.Count} Ablaufpläne wirklich löschen?";
            text += "<br/><br/>Sofern die gelöschten Abschnitte zur Ablaufplanung oder für Unterrichte verwendet werden, hat die Löschung keinen Einfluss darauf.";

            var title = items.Length == 1 ? "Ablaufplan löschen" : "Ablaufpläne löschen";
            var result = Msg.Show("Ablaufpläne", title, text, MsgButtons.YesNo, MsgIcons.Warning, MsgResult.None);
            if (result != MsgResult.Yes) return;

            foreach (var Ablaufplan in items)
            {
                Ablaufplan.TechDaten.DeletedNow();
                var ok = await Ablaufplan.UpdateItemAsync();
                if (ok)
                {
                    Log.Info($"Ablaufplan gelöscht: Id {Ablaufplan.Id}");
                    Items.Remove(Ablaufplan);
                }
            }
        }

        #endregion

        #region Loaders

        /// <summary>
        /// Queries the current client's non-deleted plans for distinct categories that are not
        /// already in Categories, and appends them. With existing ["A"] and rows with A, B, B, the
        /// query returns only B.
        /// </summary>
        internal async Task LoadCategoriesAsync()
        {
            await using var db = ConnectionManager.NewDataContext(nameof(LoadCategoriesAsync));
            var arr = await db.Lehrpläne
                .AsNoTracking()
                .Where(x => x.MandantID == IdentityManager.ClientId 
                         && !x.TechDaten.Geloescht
                         && !Categories.Contains(x.Kategorie))
                .Select(x => x.Kategorie)
                .Distinct()
                .ToArrayAsync();
            foreach (var category in arr)
                Categories.Add(category);
        }

        /// <summary>
        /// async void: the busy message stays until the reload has finished. data.Parameters is
        /// expected to hold a Type or null.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            SetBusy("Ablaufpläne werden abgerufen...");
            LoadType = (Type)data.Parameters;
            await LoadDataAsync(LoadType);
            ClearBusy();
        }

        async Task LoadDataAsync(Type loadType)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));

            //Laden der Daten
            IQueryable<EntityClasses.Lehrpläne> query;
            // The subtype queries return only those rows; the fallback OfType on the base type
            // returns every plan, including both subtypes.
            if (loadType == typeof(EntityClasses.LehrpläneAusbildungsbausteine))
            {
                query = db.Lehrpläne.OfType<EntityClasses.LehrpläneAusbildungsbausteine>();
            }
            else if (loadType == typeof(EntityClasses.LehrpläneQualifizierungsbausteine))
            {
                query = db.Lehrpläne.OfType<EntityClasses.LehrpläneQualifizierungsbausteine>();
            }
            else
            {
                query = db.Lehrpläne.OfType<EntityClasses.Lehrpläne>();
            }

            // The rows are read into memory first and then wrapped by runtime type. The specific
            // subtypes come first, and the cast in the last arm gives the switch expression its
            // common type IAblaufplanViewModel.
            var arr = (await query
                .AsNoTracking()
                .Where(x => x.MandantID == IdentityManager.ClientId 
                         && !x.TechDaten.Geloescht)
                .ToArrayAsync())
                .Select(x => x switch
                {
                    EntityClasses.LehrpläneAusbildungsbausteine n => new AusbildungsbausteinViewModel(n),
                    EntityClasses.LehrpläneQualifizierungsbausteine n => new QualifizierungsbausteinViewModel(n),
                    _ => new AblaufplanViewModel(x) as IAblaufplanViewModel,
                })
                .ToArray();

            // The template filter runs in memory: in the AblaufplanVorlagen view only items with
            // IsTemplate remain, in every other view only items without it.
            arr = ViewType == AblaufplanungViewType.AblaufplanVorlagen
                ? arr.Where(x => x.Properties.IsTemplate).ToArray()
                : arr.Where(x =>!x.Properties.IsTemplate).ToArray();

            // Replaces the whole collection instead of changing the old one.
            Items = new ObservableCollection<IAblaufplanViewModel>(arr);
        }

        /// <summary>
        /// Always accepts load and save requests; SaveData has nothing to store, because edits are
        /// saved in EditByDialog.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) => true;

        public override bool SaveDataRequested(SaveEventMessage data) => true;

        public override bool SaveData(SaveEventMessage data) => true;

        #endregion

        #region Printing

        public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
        {
            return new EntityDataProvider.NavigationProperties("Ablaufpläne", "");
        }
        public Dictionary<string, object> GetPrintVariables()
        {
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Builds the print rows from a snapshot of Items. Lehrplantyp is 0 for a plain plan, 1 for
        /// an Ausbildungsbaustein and 2 for a Qualifizierungsbaustein, which also brings its
        /// subtype's extra fields. The result is returned as an already completed task.
        /// </summary>
        public Task<object> GetPrintDataAsync()
        {
            var result = new List<AblaufplanPrintModel>();

            foreach (var item in Items.ToArray())
            {
                var printItem = new AblaufplanPrintModel
                {
                    Kategorie      = item.Kategorie,
                    Bemerkungen    = item.Notes,
                    Bezeichnung    = item.Bezeichnung,
                    Lernziel       = item.Lernziel,
                    Zeitraum       = item.Zeitraum,
                    Lehrplantyp    = 0, // Ablaufplan
                };

                // The type is taken from the original entity and not from the view model, and only
                // the subtype branches fill the extra fields.
                switch (item.GetOriginalItem())
                {
                    case EntityClasses.LehrpläneAusbildungsbausteine ausbaus:
                        printItem.Lehrplantyp = 1; // Ausbau
                        printItem.Anwendungsbereich = ausbaus.Anwendungsbereich;
                        printItem.Berufsbezeichnung = ausbaus.Berufsbezeichnung;
                        printItem.StellungGesamtausbildung = ausbaus.StellungGesamtausbildung;
                        printItem.Ausbildungsjahr = ausbaus.Ausbildungsjahr;
                        break;
                    case EntityClasses.LehrpläneQualifizierungsbausteine qualbaus:
                        printItem.Lehrplantyp = 2; // Qualbau
                        printItem.Berufsbezeichnung = qualbaus.Berufsbezeichnung;
                        break;
                    default:
                        // Ablaufplan -> Default ohne Sonderfälle
                        break;
                }

                result.Add(printItem);
            }

            return Task.FromResult<object>(result);
        }

        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e) { }

        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e) => Task.CompletedTask;

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e) { }

        public void PrintFinished(object sender, EventArgs e) { }

        #endregion
   
        #region Template

        /// <summary>
        /// Runs as async void with a busy message around the upload.
        /// </summary>
        public async void StartUploadTemplate(IAblaufplanViewModel item)
        {
            SetBusy("Vorlage wird hochgeladen...");
            await UploadTemplateAsync(item);
            ClearBusy();
        }

        /// <summary>
        /// Looks up the server template for this app version and Auftragstyp. If one exists and
        /// belongs to another plan, the user must first agree to overwrite it. The user then
        /// chooses whether to add a new version or overwrite the current one. If no template
        /// exists, a new one is always added.
        /// </summary>
        static async Task UploadTemplateAsync(IAblaufplanViewModel item)
        {
            using var client = IdentityManager.GetCentralDataClient();

            var appVersion       = App.Info.Version.ToString();
            var apgabentypId     = (int)item.Properties.Auftragstyp;
            var actTemplate      = await client.GetAblaufplanungTemplateAsync<AblaufplanungTnTemplate>(appVersion, apgabentypId);
            var actTemplateExist = actTemplate != null;
            var addNewVersion    = false;
            
            if (actTemplateExist)
            {
                // If the existing server template already comes from this plan, the overwrite
                // question is skipped and only the version question is asked.
                if (actTemplate.Ablaufplan.Id != item.Id)
                {
                    var firstQuestion = Msg.Show("Ablaufpläne", "Vorlage bereits vorhanden",
                        $"Für den gewählten Auftragstypen existiert bereits die Vorlage \"{actTemplate.Ablaufplan.Name}\" im Server.<br/>"
                      + "<br/>"
                      + "Soll diese Vorlage überschrieben werden?",
                        MsgButtons.YesNo, MsgIcons.Question, MsgResult.None
                    );
                    if (firstQuestion != MsgResult.Yes) return;
                }

                var secondQuestion = Msg.Show("Ablaufpläne", "Vorgehensweise wählen",
                    "Gilt diese Vorlage erst ab dieser Version von Priletra.life?<br/>"
                  + "<br/>"
                  + "Wenn ja, wird eine neue Version im Server angelegt.<br/>"
                  + "Wenn nein, wird die jetzige Version überschrieben.",
                    MsgButtons.YesNo, MsgIcons.Question, MsgResult.None
                );
                addNewVersion = secondQuestion == MsgResult.Yes;
            }
            else
            {
                addNewVersion = true;
            }

            var jsonData = await CreateJsonDataAsync(item);

            // Adds a new template when a new version was chosen or the plan has never been
            // uploaded. For example, answering No to the version question still adds a new
            // template if TemplateId is empty; otherwise the existing template is updated by
            // TemplateId.
            if (addNewVersion || !item.Properties.TemplateId.HasValue)
            {
                var id = await client.AddAblaufplanungTemplateAsync(appVersion, (int)item.Properties.Auftragstyp, item.Bezeichnung, item.Notes, jsonData);
                // A returned id is stored in the plan and saved locally, so that later uploads can
                // update this template.
                if (id != null)
                {
                    item.Properties.TemplateId = id.Value;
                    await item.UpdateItemAsync();
                }
            }
            else
            {
                await client.UpdateAblaufplanungTemplateAsync(item.Properties.TemplateId.Value, (int)item.Properties.Auftragstyp, item.Bezeichnung, item.Notes, jsonData);
            }
        }

        /// <summary>
        /// Serializes the plan together with its non-deleted content rows, sorted by Reihenfolge,
        /// as an AblaufplanungTnTemplate using System.Text.Json.
        /// </summary>
        static async Task<string> CreateJsonDataAsync(IAblaufplanViewModel item)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(CreateJsonDataAsync));

            var arr = (
                await db.LehrpläneInhalte
                    .AsNoTracking()
                    .Where(x => x.LehrplanID == item.Id
                                && !x.TechDaten.Geloescht)
                    .OrderBy(x => x.Reihenfolge)
                    .ToArrayAsync()
                )
                .Select(x => new LehrplanInhaltViewModel(x))
                .ToArray();

            var template = new AblaufplanungTnTemplate(item, arr);
            return JsonSerializer.Serialize(template);
        }

        #endregion
    }
}
