/*
 * Manages the responsibility entries of the order in view, whose ID is Parent.SourceId. It loads
 * that order's undeleted entries together with their types and linked employees, and builds new
 * entries, either blank or from a template. Each action first passes a chain of permission checks.
 * Selected entries can also be copied onto other orders picked in a dialog, with all writes saved
 * through one data context.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.AppContexts;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace Priletra.life.Managers.Responsibilities;

public partial class OrderResponsibilitiesDataViewModel : ResponsibilitiesDataViewModelBase<OrderResponsiblityViewModel, AuftraegeZustaendigkeiten>
{
    public OrderResponsibilitiesDataViewModel(ResponsibilitiesViewModel parent) : base(parent) { }

    /// <summary>
    /// The tags ADD, EDIT, COPY and DEL match cases in ProtectAction, so a new menu tag without a
    /// case there makes it throw ArgumentException.
    /// </summary>
    public override ActionItemBase[] ActionMenuItems => [new ActionItem("Zuständigkeit hinzufügen...", "symbol-add-small", ActionCommand, "ADD"),
                                                        new ActionItem("Gewählten Eintrag bearbeiten...", "pencil-small", ActionCommand, "EDIT"),
                                                        new ActionSeparatorItem(),
                                                        new ActionItem("Gewählten Eintrag kopieren...", "clipboard-copy-small", ActionCommand, "COPY"),
                                                        new ActionSeparatorItem(),
                                                        new ActionItem("Gewählten Eintrag löschen...", "trash-small", ActionCommand, "DEL")];

    public override Type SourceEntityType => typeof(Auftraege);
    /// <summary>
    /// Narrows the responsibility types this view works with to those that have IstAuftragZust set.
    /// </summary>
    protected override Expression<Func<Zustaendigkeiten, bool>> AdditionalTypePredicate => z => z.IstAuftragZust;

    internal override void ProtectAction(string actionName, Action callback)
    {
        // The page-level save right is checked first and throws PermissionException before any
        // view or command check runs.
        if (!PermissionManager.AllowSavePage<Content.Auftrag.Stammdaten.AuftraegeBearbeitenPage>())
            throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung um diese Aktion auszuführen.");

        // After the save right, the view needs write access before any per-action command check
        // below.
        PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "66393210-DEBA-4D2E-B099-043F9BE3FAD4", Parent.Parent);

        // ADD, AddFromActionMenu, EDIT and COPY share one command permission and DEL has its own;
        // any other name throws.
        switch (actionName)
        {
            case "ADD":
            case "AddFromActionMenu":
            case "EDIT":
            case "COPY":
                PermissionManager.ProtectCommand("A04DA632-36BB-41C9-8EE6-756D59BB5830", Parent.Parent, callback);
                break;
            case "DEL":
                PermissionManager.ProtectCommand("544CA999-084B-4192-8396-5378AEA83B10", Parent.Parent, callback);
                break;
            default: throw new ArgumentException("Parameter '" + actionName + "' is not supported !");
        }
    }

    internal override OrderResponsiblityViewModel CreateNewItem(OrderResponsiblityViewModel template = null)
    {
        // A new entry belongs to the current order and its period starts today at midnight, with
        // no end date set.
        OrderResponsiblityViewModel result = new(new AuftraegeZustaendigkeiten()
        {
            AuftragID = Parent.SourceId,
            Zeitraum = new ZeitraumType { Von = DateTime.Now.Date }
        });

        // With a template, ReadValues loads the template's stored entry into the new view model,
        // so OrderId takes the template's AuftragID.
        if (template != null)
            result.ReadValues(template.OriginalItem);

        return result;
    }

    internal override ResponsibilityEditViewModel<AuftraegeZustaendigkeiten> CreateNewEditItem(OrderResponsiblityViewModel item)
    {
        // The edit view model receives only the types GetAllowedTypes returns for this item, which
        // limits what the user can pick.
        ResponsibilityTypeViewModel[] types = GetAllowedTypes(item);
        return new ResponsibilityEditViewModel<AuftraegeZustaendigkeiten>(item, types);
    }

    protected override async void StartCopy(OrderResponsiblityViewModel[] Items)
    {
        // One selected entry switches the dialog texts to the singular wording and names that
        // entry.
        bool IsSingleCopy = Items.Length == 1;
        var FirstItem = Items.First();
        string msg = IsSingleCopy ?
            $"Diese Aktion überträgt die Zuständigkeit \"{FirstItem.DisplayName}\" auf andere Aufträge.<br/>Sollte die Zuständigkeit bei einem Auftrag oder einer Maßnahme bereits vorhanden sein, wird diese aktualisiert.<br/><br/>Im Folgenden wählen Sie den Auftrag oder die Aufträge aus, auf die die Zuständigkeit übertragen werden soll." :
            $"Diese Aktion überträgt die {Items.Length} ausgewählten Zuständigkeiten auf andere Aufträge.<br/>Sollten Zuständigkeiten bei einem Auftrag oder einer Maßnahme bereits vorhanden sein, werden diese aktualisiert.<br/><br/>Im Folgenden wählen Sie den Auftrag oder die Aufträge aus, auf die die Zuständigkeiten übertragen werden sollen.";

        // Any answer other than Ok ends the copy before the order picker opens.
        if (Msg.Show("Zuständigkeiten",
                     IsSingleCopy ? "Zuständigkeit kopieren" : "Zuständigkeiten kopieren",
                     msg, MsgButtons.OkCancel) != MsgResult.Ok)
            return;

        // A null result from the multi-select picker leaves nothing copied and shows no further
        // message.
        var Aufträge = Dialog.ShowSelectDialog<Auftraege[]>(typeof(AuftraegePage), "Auftrag oder Aufträge auswählen", SelectionModes.MultiSelection);
        if (Aufträge != null)
        {
            // The busy indicator stays up for the whole await and is cleared before the result
            // message is built.
            SetBusy("Zuständigkeiten werden kopiert...");
            bool succeeded = await CopyCore(Items, Aufträge);
            ClearBusy();

            msg = IsSingleCopy ?
                $"Dies Zuständigkeit \"{FirstItem.DisplayName}\" wurde auf {Aufträge.Length.SelectCaseNz("den Auftrag", "die {} Aufträge")} übertragen." :
                $"Die {Items.Length} Zuständigkeiten wurden auf {Aufträge.Length.SelectCaseNz("den Auftrag", "die {} Aufträge")} übertragen.";

            // The completion message appears only when CopyCore reports success.
            if (succeeded)
                Msg.Show("Zuständigkeiten", "Vorgang abgeschlossen", msg, MsgButtons.Ok, MsgIcons.Information);
        }
    }

    /// <summary>
    /// Copies the entries onto each chosen order; an entry of the same responsibility that the
    /// order already holds is updated instead. An order is not copied onto itself.
    /// </summary>
    private async Task<bool> CopyCore(OrderResponsiblityViewModel[] Items, Auftraege[] Aufträge)
    {
        // One context serves every order and entry, and nothing is written until the single
        // SaveChangesAsync at the end.
        await using var db = ConnectionManager.NewDataContext(nameof(CopyCore));
        // Entries are skipped for an order they already belong to; copying an entry of order 5
        // onto orders 5 and 7 writes only to order 7.
        foreach (var auftrag in Aufträge)
            foreach (var item in Items.Where(x => x.OriginalItem.AuftragID != auftrag.ID))
            {
                // An undeleted entry on the target order with the same ZustaendigkeitID is updated
                // in place; otherwise a new entity with its own TechDaten is added.
                var target = await db.AuftraegeZustaendigkeiten.FirstOrDefaultAsync(x => x.AuftragID == auftrag.ID && x.ZustaendigkeitID == item.OriginalItem.ZustaendigkeitID && !x.TechDaten.Geloescht)
                             ?? db.AuftraegeZustaendigkeiten.Add(new AuftraegeZustaendigkeiten { TechDaten = new TechDatenType() }).Entity;
                // Plain values only: key, navigations and the owned value types stay the target's own.
                item.OriginalItem.CopyProperties(target, p => p.Name != nameof(AuftraegeZustaendigkeiten.ID) && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)));
                // A fresh ZeitraumType keeps the target from sharing the source's instance; a null
                // source period gives null Von and Bis.
                target.Zeitraum = new ZeitraumType { Von = item.OriginalItem.Zeitraum?.Von, Bis = item.OriginalItem.Zeitraum?.Bis };
                // CopyProperties carried the source's AuftragID over as a plain int, so it is
                // reset here to the target order.
                target.AuftragID = auftrag.ID;
            }
        // Returns true whenever the save completes, because an exception propagates to the caller
        // rather than producing false.
        await db.SaveChangesAsync();
        return true;
    }

    internal override async Task LoadDataAsync(QlDataContext db)
    {
        // The base load runs first, and the Types lookup below reads from what it leaves in place.
        await base.LoadDataAsync(db);

        // Loaded without tracking, so these entities are detached from db and later edits do not
        // flow into this context.
        var existingEntries = await
                db.AuftraegeZustaendigkeiten.AsNoTracking()
                 .Where(x => x.AuftragID == Parent.SourceId && !x.TechDaten.Geloescht)
                 .ToArrayAsync();

        var linkedEmployees = await LoadLinkedEmployeesAsync(existingEntries);

        // Types.Single throws if an entry's ZustaendigkeitID matches no type or more than one, and
        // an entry without a matching employee gets null.
        Items = new ObservableCollection<OrderResponsiblityViewModel>(existingEntries.Select(x => new OrderResponsiblityViewModel(x, 
                                                                                                                                Types.Single(y => y.ID == x.ZustaendigkeitID),
                                                                                                                                linkedEmployees.SingleOrDefault(y => y.Id == x.MitarbeiterID))));
    }

    internal bool SaveData(int Id)
    {
        while (true)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                // Yes returns true and No returns false; any other answer, Cancel included, loops
                // back and runs the try again.
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte,
                                 Strings.SaveErrorMessageTitle,
                                 Strings.SaveErrorMessageIgnoreCancelRetry,
                                 MsgButtons.YesNoCancel,
                                 MsgIcons.WarningOrange,
                                 MsgResult.No,
                                 ex))
                {
                    case MsgResult.Yes: return true;
                    case MsgResult.No: return false;
                }
            }
        }
    }
}
